namespace BrisaZo.Controls;
using BrisaZo.Hardware;

/// <summary>
/// Represents a color item in a combo box.
/// </summary>
public class ColorComboItem
{
	/// <summary>
	/// Create new instance of <see cref="ColorComboItem"/> class.
	/// </summary>
	/// <param name="buttonColor">Button color this item represents.</param>
	public ColorComboItem(ButtonColor buttonColor) => ButtonColor = buttonColor;

	/// <summary>
	/// Gets the color this item represents.
	/// </summary>
	public ButtonColor ButtonColor { get; }

	/// <summary>
	/// Get item text to display in <see cref="ComboBox"/>.
	/// </summary>
	/// <returns>Item text to display in <see cref="ComboBox"/>.</returns>
	public override string ToString() => ButtonColor.GetDescription();
}
