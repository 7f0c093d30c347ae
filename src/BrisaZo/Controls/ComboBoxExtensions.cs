/*
 * Provides extension methods that fill a combo box with wrapper items for radio channels, button
 * switch actions, receiver tier actions and button colors, and then select one by value. Each
 * Select method scans the items in order, selects the first item whose wrapped value equals the
 * argument, and throws if none does. This means a Select call only works after the matching Add
 * call on the same box. SelectedReceiverTierAction reads the value back by casting the selected
 * item, so it needs a box filled by AddReceiverTierActionItems with an item selected.
 */
namespace BrisaZo.Controls;

using BrisaZo.Hardware;

/// <summary>
/// Provides extension methods for <see cref="ComboBox"/> class to support various items.
/// </summary>
public static class ComboBoxExtensions
{
	/// <summary>
	/// Populates the <paramref name="comboBox"/> with radio channel numbers.
	/// </summary>
	/// <param name="comboBox">Combo box to populate.</param>
	public static void AddRadioChannelNoItems(this ComboBox comboBox)
	{
		// Adds six items for channels 0 through 5. The byte counter stops once it reaches 6, so it
		// never wraps around.
		for (byte i = 0; i <= 5; i++)
			comboBox.Items.Add(new RadioChannelComboItem(i));
	}

	/// <summary>
	/// Select the given channel number in the combo box.
	/// </summary>
	/// <param name="comboBox">Combo box to perform operation on.</param>
	/// <param name="channelNo">Channel number to select.</param>
	/// <exception cref="Exception">Thrown when channel number is invalid.</exception>
	public static void SelectRadioChannelNo(this ComboBox comboBox, byte channelNo)
	{
		// The typed foreach casts every item, so a box holding any other item type throws
		// InvalidCastException rather than reaching the throw below.
		foreach (RadioChannelComboItem item in comboBox.Items)
		{
			if (item.ChannelNo == channelNo)
			{
				// Assigning SelectedItem raises the box's selection-change events before this
				// method returns.
				comboBox.SelectedItem = item;
				return;
			}
		}

		// Reached when the channel is not in the list, such as 6, or when the box is still empty
		// because AddRadioChannelNoItems was not called first.
		throw new Exception(_T.NT("Invalid radio channel number"));
	}

	/// <summary>
	/// Adds button switch action items to the combobox.
	/// </summary>
	/// <param name="comboBox">Combobox to add values to.</param>
	/// <param name="buttonPressType">Button press type to add action items for.</param>
	public static void AddButtonSwitchActionItems(this ComboBox comboBox, ButtonPressType buttonPressType)
	{
		// KeepState always comes first. SamsAsShortPress is offered only for a long press and comes second.
		comboBox.Items.Add(new ButtonSwitchActionComboItem(ButtonSwitchAction.KeepState));
		if (buttonPressType == ButtonPressType.LongPress)
			comboBox.Items.Add(new ButtonSwitchActionComboItem(ButtonSwitchAction.SamsAsShortPress));

		// Adds the remaining actions in Enum.GetValues order and excludes the two already added,
		// so neither appears twice.
		foreach (var buttonSwitchAction in Enum
			.GetValues(typeof(ButtonSwitchAction)).Cast<ButtonSwitchAction>()
			.Where(x => x != ButtonSwitchAction.KeepState && x != ButtonSwitchAction.SamsAsShortPress)
		)
			comboBox.Items.Add(new ButtonSwitchActionComboItem(buttonSwitchAction));
	}

	/// <summary>
	/// Select the given button switch action in the combo box.
	/// </summary>
	/// <param name="comboBox">Combo box to perform operation on.</param>
	/// <param name="buttonSwitchAction">Button switch action to select.</param>
	/// <exception cref="Exception">Thrown when button switch action is invalid.</exception>
	public static void SelectButtonSwitchAction(this ComboBox comboBox, ButtonSwitchAction buttonSwitchAction)
	{
		foreach (ButtonSwitchActionComboItem item in comboBox.Items)
		{
			if (item.ButtonSwitchAction == buttonSwitchAction)
			{
				comboBox.SelectedItem = item;
				return;
			}
		}

		// Also thrown for SamsAsShortPress when the box was filled for a press type other than LongPress.
		throw new Exception(_T.NT("Invalid button switch action"));
	}

	/// <summary>
	/// Adds receiver action items based on tier no.
	/// </summary>
	/// <param name="comboBox">Combobox to add items to.</param>
	/// <param name="tierNo">Tier no to add action items for.</param>
	public static void AddReceiverTierActionItems(this ComboBox comboBox, int tierNo)
	{
		foreach (ReceiverTierAction receiverTierAction in Enum.GetValues(typeof(ReceiverTierAction)).Cast<ReceiverTierAction>())
		{
			// Tier 5 lists every action except PassInput. Any other tierNo, including values outside
			// the usual range, lists them all.
			if (tierNo == 5 && receiverTierAction == ReceiverTierAction.PassInput)
				continue;
			comboBox.Items.Add(new ReceiverTierActionComboItem(receiverTierAction));
		}
	}

	/// <summary>
	/// Select the given receiver tier action in the combo box.
	/// </summary>
	/// <param name="comboBox">Combo box to perform operation on.</param>
	/// <param name="receiverTierAction">Receiver tier action to select.</param>
	/// <exception cref="Exception">Thrown when receiver tier action is invalid.</exception>
	public static void SelectReceiverTierAction(this ComboBox comboBox, ReceiverTierAction receiverTierAction)
	{
		foreach (ReceiverTierActionComboItem item in comboBox.Items)
		{
			if (item.ReceiverTierAction == receiverTierAction)
			{
				comboBox.SelectedItem = item;
				return;
			}
		}

		// Thrown, for example, when selecting PassInput in a box filled for tier 5.
		throw new Exception(_T.NT("Invalid receiver tier action"));
	}

	/// <summary>
	/// Adds items for all button colors to combobox.
	/// </summary>
	/// <param name="comboBox">Combobox to add items to.</param>
	public static void AddButtonColorItems(this ComboBox comboBox)
	{
		// Every ButtonColor value becomes an item, so SelectButtonColor fails only on values
		// outside the enum or on a box that was never filled.
		foreach (ButtonColor buttonColor in Enum.GetValues(typeof(ButtonColor)).Cast<ButtonColor>())
			comboBox.Items.Add(new ColorComboItem(buttonColor));
	}

	/// <summary>
	/// Select the given button color in the combo box.
	/// </summary>
	/// <param name="comboBox">Combo box to perform operation on.</param>
	/// <param name="buttonColor">Button color to select.</param>
	/// <exception cref="Exception">Thrown when button color is invalid.</exception>
	public static void SelectButtonColor(this ComboBox comboBox, ButtonColor buttonColor)
	{
		foreach (ColorComboItem item in comboBox.Items)
		{
			if (item.ButtonColor == buttonColor)
			{
				comboBox.SelectedItem = item;
				return;
			}
		}

		throw new Exception(_T.NT("Invalid button color"));
	}

	/// <summary>
	/// Gets the selected receiver tier action of combobox.
	/// </summary>
	/// <param name="comboBox">Combobox to get action for.</param>
	/// <returns>Selected action in combobox.</returns>
	public static ReceiverTierAction SelectedReceiverTierAction(this ComboBox comboBox) =>
		((ReceiverTierActionComboItem)comboBox.SelectedItem).ReceiverTierAction;
}
