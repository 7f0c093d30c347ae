namespace BrisaZo.Controls;

using BrisaZo.Hardware;

/// <summary>
/// Represents a button switch action item in a combobox.
/// </summary>
public class ButtonSwitchActionComboItem
{
	/// <summary>
	/// Create new instance of <see cref="ButtonSwitchActionComboItem"/> class.
	/// </summary>
	/// <param name="buttonSwitchAction">Button switch action this item represents.</param>
	public ButtonSwitchActionComboItem(ButtonSwitchAction buttonSwitchAction) => ButtonSwitchAction = buttonSwitchAction;

	/// <summary>
	/// Gets the button switch action this item represents.
	/// </summary>
	public ButtonSwitchAction ButtonSwitchAction { get; }

	/// <summary>
	/// Gets text to display in combobox.
	/// </summary>
	/// <returns>Text for combobox item.</returns>
	public override string ToString() => ButtonSwitchAction.GetDescription();
}
