/*
 * Edits a button box's stored settings held in memory and writes them back to the box.
 * LoadConfigurationFromDevice reads the settings over USB, keeps a deep clone as the last saved
 * baseline, and makes the other copy the working config. LoadButtonConfig copies one button's
 * values into the shared editors. SaveButtonConfig copies the editors back into that button before
 * another button is shown, and before any save or export. SaveToDevice and GetExportConfig both go
 * through SaveConfig, which checks the network id first. Discard, import and the first-load prompt
 * all work by replacing or editing the working config and reloading the editors.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using BrisaZo.Extensions;
using BrisaZo.FTDI;
using BrisaZo.Hardware;
using BrisaZo.Hardware.Config;
using BrisaZo.Properties;

using static BrisaZo.ToolBox;

namespace BrisaZo.Controls
{
  public partial class ConfigureButtonBoxControl : UserControl, IDeviceConfigurationControl, IDeviceConfigurationExportControl
  {
    /// <summary>
    /// Raised only around the code's own change of the preview's selected button, so that
    /// SelectedButtonNoChanged does not save and reload while a load is already under way; the
    /// colour handler also honours it.
    /// </summary>
    private bool _ignoreChangedEvents;
    private readonly IMainDialogFeedback _mainDialogFeedback;

    /// <summary>
    /// The designer text of the title is kept as a format template, because LoadConfiguration
    /// overwrites RadioChannelTitle.Text with the formatted result and a second format must start
    /// again from the placeholder.
    /// </summary>
    private readonly string _radioChannelTitle;

    #region IDeviceConfigurationControl Properties

    private string _serialNumber;
    public string SerialNumber => _serialNumber;

    private string _radioMacId;
    public string RadioMacId => _radioMacId;

    #endregion

    /// <summary>
    /// Deep clone of the config as last read from or written to the box; only
    /// DiscardChangesButton_Click reads it, and it always clones it again so that the baseline is
    /// never edited.
    /// </summary>
    private StoredDeviceConfig _savedDeviceConfig;
    /// <summary>
    /// Working copy that every editor writes into; it is the same object that was passed to
    /// LoadConfiguration, not a copy of it.
    /// </summary>
    private StoredDeviceConfig _deviceConfig;

    /// <summary>
    /// Button whose values the shared editors show now; SaveButtonConfig writes into this button,
    /// so it must be updated before new values are loaded into the editors.
    /// </summary>
    private int _selectedButtonNo;

    /// <summary>
    /// The same list is passed to every Open and device check, so that only these two box types are
    /// accepted.
    /// </summary>
    public FactoryDeviceType[] GetValidFactoryDeviceTypes()
    {
      return new[] { FactoryDeviceType.WeAssistDashButton5T, FactoryDeviceType.WeAssistDashButton2T };
    }

    public ConfigureButtonBoxControl(IMainDialogFeedback mainDialogFeedback)
    {
      // Validated first, because the click handlers and SaveToDevice depend on it.
      _mainDialogFeedback = mainDialogFeedback ?? throw new ArgumentNullException(nameof(mainDialogFeedback));

      InitializeComponent();

      _radioChannelTitle = RadioChannelTitle.Text;

      // The combos are filled before their handlers are attached. Filling them therefore cannot
      // reach ColorCombo_SelectedValueChanged while _selectedButtonNo is still 0, a value that
      // would make it throw.
      RadioChannelCombo.AddRadioChannelNoItems();

      Button1ShortPressActionCombo.AddButtonSwitchActionItems(ButtonPressType.ShortPress);
      Button2ShortPressActionCombo.AddButtonSwitchActionItems(ButtonPressType.ShortPress);
      Button3ShortPressActionCombo.AddButtonSwitchActionItems(ButtonPressType.ShortPress);
      Button4ShortPressActionCombo.AddButtonSwitchActionItems(ButtonPressType.ShortPress);
      Button5ShortPressActionCombo.AddButtonSwitchActionItems(ButtonPressType.ShortPress);

      Button1LongPressActionCombo.AddButtonSwitchActionItems(ButtonPressType.LongPress);
      Button2LongPressActionCombo.AddButtonSwitchActionItems(ButtonPressType.LongPress);
      Button3LongPressActionCombo.AddButtonSwitchActionItems(ButtonPressType.LongPress);
      Button4LongPressActionCombo.AddButtonSwitchActionItems(ButtonPressType.LongPress);
      Button5LongPressActionCombo.AddButtonSwitchActionItems(ButtonPressType.LongPress);

      ColorCombo.AddButtonColorItems();

      RadioNetworkTextBox.Validating += RadioNetworkTextBox_Validating;
      brisaZoBoxControl.SelectedButtonNoChanged += BrisaZoBoxControl_SelectedButtonNoChanged;
      ColorCombo.SelectedValueChanged += ColorCombo_SelectedValueChanged;
    }

    /// <summary>
    /// Repaints only the preview box; the colour reaches the config later, through
    /// SaveButtonConfig. A _selectedButtonNo outside 1 to 5 throws.
    /// </summary>
    private void ColorCombo_SelectedValueChanged(object sender, EventArgs e)
    {
      if (_ignoreChangedEvents)
        return;

      var selectedColor = (ColorComboItem)ColorCombo.SelectedItem;

      if (_selectedButtonNo == 1)
        { brisaZoBoxControl.ButtonColor1 = selectedColor.ButtonColor; return; }
      if (_selectedButtonNo == 2)
        { brisaZoBoxControl.ButtonColor2 = selectedColor.ButtonColor; return; }
      if (_selectedButtonNo == 3)
        { brisaZoBoxControl.ButtonColor3 = selectedColor.ButtonColor; return; }
      if (_selectedButtonNo == 4)
        { brisaZoBoxControl.ButtonColor4 = selectedColor.ButtonColor; return; }
      if (_selectedButtonNo == 5)
        { brisaZoBoxControl.ButtonColor5 = selectedColor.ButtonColor; return; }

      throw new Exception(_T.NT("Unknown button no"));
    }

    /// <summary>
    /// A click on the preview first saves the editors into the old button and then loads the new
    /// one, through SelectButton.
    /// </summary>
    private void BrisaZoBoxControl_SelectedButtonNoChanged(object sender, EventArgs e)
    {
      if (_ignoreChangedEvents)
        return;

      SelectButton(brisaZoBoxControl.SelectedButtonNo);
    }

    /// <summary>
    /// Accepts three groups of one or two hex digits with optional dashes and rewrites them in
    /// upper case with dashes: "a1b2c3" becomes "A1-B2-C3", and "abcd" becomes "AB-C-D". Text that
    /// does not match is left as it is, and the event is never cancelled; SaveConfig rejects such
    /// text instead.
    /// </summary>
    private void RadioNetworkTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      var match = Regex.Match(RadioNetworkTextBox.Text, "^([0-9a-fA-F]{1,2})-{0,1}([0-9a-fA-F]{1,2})-{0,1}([0-9a-fA-F]{1,2})$".C());

      if (match.Success)
        RadioNetworkTextBox.Text = $"{match.Groups[1].Value}-{match.Groups[2].Value}-{match.Groups[3].Value}".C().ToUpper();
    }

    /// <summary>
    /// The serial number is stored before the box is opened, so that SaveToDevice later targets
    /// this box even if the read throws.
    /// </summary>
    public void LoadConfigurationFromDevice(string serialNumber)
    {
      _serialNumber = serialNumber;

      using (var buttonBox = (BrisaZoButtonBox)BrisaZoDevice.Open(serialNumber, GetValidFactoryDeviceTypes()))
      {
        _radioMacId = buttonBox.RadioMacId;

        var storedConfig = buttonBox.ReadStoredConfig();

        buttonBox.Close();

        // The baseline is cloned before LoadConfiguration takes storedConfig as the working copy;
        // without the clone, edits would also change the baseline.
        _savedDeviceConfig = storedConfig.DeepClone();

        // A two-button box shows a two-button preview. Any other count besides 2 or 5 throws after
        // the baseline has already been replaced.
        if (storedConfig.Buttons.Count == 2)
          brisaZoBoxControl.DisplayMode = BrisaZoBoxDisplayMode.Box2T;
        else if (storedConfig.Buttons.Count == 5)
          brisaZoBoxControl.DisplayMode = BrisaZoBoxDisplayMode.Box5T;
        else
          throw new Exception(_T.NT("Unsupported number of buttons"));

        LoadConfiguration(storedConfig);
      }
    }

    /// <summary>
    /// Makes config the working copy and resets the editors to button 1. It calls LoadButtonConfig
    /// directly, not SelectButton, so the editors' current values are dropped instead of being
    /// written into the new config.
    /// </summary>
    private void LoadConfiguration(StoredDeviceConfig config)
    {
      _deviceConfig = config;

      RadioNetworkTextBox.Text = _deviceConfig.AndonNetId;

      RadioChannelTitle.Text = string.Format(_radioChannelTitle, config.RadioRegion.RadioBandText());
      RadioChannelCombo.SelectRadioChannelNo(_deviceConfig.RadioChannelNo);

      // A button that is missing gets LightsOff. On a two-button config, for example, buttons 3 to
      // 5 show as off.
      brisaZoBoxControl.ButtonColor1 = _deviceConfig.Buttons.SingleOrDefault(x => x.ButtonNo == 1)?.Color ?? ButtonColor.LightsOff;
      brisaZoBoxControl.ButtonColor2 = _deviceConfig.Buttons.SingleOrDefault(x => x.ButtonNo == 2)?.Color ?? ButtonColor.LightsOff;
      brisaZoBoxControl.ButtonColor3 = _deviceConfig.Buttons.SingleOrDefault(x => x.ButtonNo == 3)?.Color ?? ButtonColor.LightsOff;
      brisaZoBoxControl.ButtonColor4 = _deviceConfig.Buttons.SingleOrDefault(x => x.ButtonNo == 4)?.Color ?? ButtonColor.LightsOff;
      brisaZoBoxControl.ButtonColor5 = _deviceConfig.Buttons.SingleOrDefault(x => x.ButtonNo == 5)?.Color ?? ButtonColor.LightsOff;

      LoadButtonConfig(1);
    }

    private void SelectButton(int buttonNo)
    {
      SaveButtonConfig();

      LoadButtonConfig(buttonNo);
    }

    /// <summary>
    /// Each lookup uses Single. A button or tier (1 to 5) that is missing or listed twice therefore
    /// throws.
    /// </summary>
    private void LoadButtonConfig(int buttonNo)
    {
      _selectedButtonNo = buttonNo;

      _ignoreChangedEvents = true;
      // The flag stops the preview's change event from calling SelectButton, which would save and
      // reload recursively.
      brisaZoBoxControl.SelectedButtonNo = _selectedButtonNo;
      _ignoreChangedEvents = false;

      var buttonConfig = _deviceConfig.Buttons.Single(x => x.ButtonNo == buttonNo);

      // Battery Behavior
      switch (buttonConfig.BatteryBehavior)
      {
        case ButtonBatteryBehavior.Off: BatteryPowerOffRadio.Checked = true; ExternalPowerSameAsBatteryRadio.Text = Resources.Off; break;
        case ButtonBatteryBehavior.OnWhenPressed: BatteryPowerOnWhenPressedRadio.Checked = true; ExternalPowerSameAsBatteryRadio.Text = Resources.On_when_pressed; break;
        // Enum values not listed here throw rather than leave the radios unchanged.
        default: throw new Exception();
      }

      // External Power Behavior
      switch (buttonConfig.ExternalPowerBehavior)
      {
        case ButtonExternalPowerBehavior.SameAsBattery: ExternalPowerSameAsBatteryRadio.Checked = true; break;
        case ButtonExternalPowerBehavior.ShowTier1: ExternalPowerShowTier1Radio.Checked = true; break;
        case ButtonExternalPowerBehavior.ShowTier2: ExternalPowerShowTier2Radio.Checked = true; break;
        case ButtonExternalPowerBehavior.ShowTier3: ExternalPowerShowTier3Radio.Checked = true; break;
        case ButtonExternalPowerBehavior.ShowTier4: ExternalPowerShowTier4Radio.Checked = true; break;
        case ButtonExternalPowerBehavior.ShowTier5: ExternalPowerShowTier5Radio.Checked = true; break;

        default: throw new Exception();
      }

      // If this changes the selection, the colour handler repaints the preview for
      // _selectedButtonNo, which has already been set above.
      ColorCombo.SelectButtonColor(buttonConfig.Color);

      Button1ShortPressActionCombo.SelectButtonSwitchAction(buttonConfig.Actions.Single(x => x.TierNo == 1).ShortPressSwitchAction);
      Button2ShortPressActionCombo.SelectButtonSwitchAction(buttonConfig.Actions.Single(x => x.TierNo == 2).ShortPressSwitchAction);
      Button3ShortPressActionCombo.SelectButtonSwitchAction(buttonConfig.Actions.Single(x => x.TierNo == 3).ShortPressSwitchAction);
      Button4ShortPressActionCombo.SelectButtonSwitchAction(buttonConfig.Actions.Single(x => x.TierNo == 4).ShortPressSwitchAction);
      Button5ShortPressActionCombo.SelectButtonSwitchAction(buttonConfig.Actions.Single(x => x.TierNo == 5).ShortPressSwitchAction);

      Button1LongPressActionCombo.SelectButtonSwitchAction(buttonConfig.Actions.Single(x => x.TierNo == 1).LongPressSwitchAction);
      Button2LongPressActionCombo.SelectButtonSwitchAction(buttonConfig.Actions.Single(x => x.TierNo == 2).LongPressSwitchAction);
      Button3LongPressActionCombo.SelectButtonSwitchAction(buttonConfig.Actions.Single(x => x.TierNo == 3).LongPressSwitchAction);
      Button4LongPressActionCombo.SelectButtonSwitchAction(buttonConfig.Actions.Single(x => x.TierNo == 4).LongPressSwitchAction);
      Button5LongPressActionCombo.SelectButtonSwitchAction(buttonConfig.Actions.Single(x => x.TierNo == 5).LongPressSwitchAction);

      SetDialogState();
    }

    /// <summary>
    /// The network id is checked before anything is flushed. On false, the working config is
    /// therefore untouched and focus is back on the text box.
    /// </summary>
    private bool SaveConfig()
    {
      if (!MacIdConverter.IsValidMacId(RadioNetworkTextBox.Text))
      {
        MessageBox.Show(this, Resources.InvalidNetworkId, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        RadioNetworkTextBox.Focus();
        return false;
      }

      SaveButtonConfig();

      _deviceConfig.AndonNetId = RadioNetworkTextBox.Text;

      // The channel cast assumes the channel combo has a selected item.
      _deviceConfig.RadioChannelNo = ((RadioChannelComboItem)RadioChannelCombo.SelectedItem).ChannelNo;

      return true;
    }

    /// <summary>
    /// Mirrors LoadButtonConfig in reverse. Any battery state other than off is stored as
    /// PowerOnWhenPressed.
    /// </summary>
    private void SaveButtonConfig()
    {
      var button = _deviceConfig.Buttons.Single(x => x.ButtonNo == _selectedButtonNo);

      button.BatteryBehavior = BatteryPowerOffRadio.Checked ? ButtonBatteryBehavior.Off :  ButtonBatteryBehavior.OnWhenPressed;

      // The chain falls back to ShowTier5 when none of the first five radios is checked.
      button.ExternalPowerBehavior =  ExternalPowerSameAsBatteryRadio.Checked ? ButtonExternalPowerBehavior.SameAsBattery :
                                      ExternalPowerShowTier1Radio.Checked ? ButtonExternalPowerBehavior.ShowTier1 :
                                      ExternalPowerShowTier2Radio.Checked ? ButtonExternalPowerBehavior.ShowTier2 :
                                      ExternalPowerShowTier3Radio.Checked ? ButtonExternalPowerBehavior.ShowTier3 :
                                      ExternalPowerShowTier4Radio.Checked ? ButtonExternalPowerBehavior.ShowTier4 :
                                      ButtonExternalPowerBehavior.ShowTier5;

      button.Color = ((ColorComboItem)ColorCombo.SelectedItem).ButtonColor;

      var tier1 = button.Actions.Single(x => x.TierNo == 1);
      var tier2 = button.Actions.Single(x => x.TierNo == 2);
      var tier3 = button.Actions.Single(x => x.TierNo == 3);
      var tier4 = button.Actions.Single(x => x.TierNo == 4);
      var tier5 = button.Actions.Single(x => x.TierNo == 5);

      tier1.ShortPressSwitchAction = ((ButtonSwitchActionComboItem)Button1ShortPressActionCombo.SelectedItem).ButtonSwitchAction;
      tier2.ShortPressSwitchAction = ((ButtonSwitchActionComboItem)Button2ShortPressActionCombo.SelectedItem).ButtonSwitchAction;
      tier3.ShortPressSwitchAction = ((ButtonSwitchActionComboItem)Button3ShortPressActionCombo.SelectedItem).ButtonSwitchAction;
      tier4.ShortPressSwitchAction = ((ButtonSwitchActionComboItem)Button4ShortPressActionCombo.SelectedItem).ButtonSwitchAction;
      tier5.ShortPressSwitchAction = ((ButtonSwitchActionComboItem)Button5ShortPressActionCombo.SelectedItem).ButtonSwitchAction;

      tier1.LongPressSwitchAction = ((ButtonSwitchActionComboItem)Button1LongPressActionCombo.SelectedItem).ButtonSwitchAction;
      tier2.LongPressSwitchAction = ((ButtonSwitchActionComboItem)Button2LongPressActionCombo.SelectedItem).ButtonSwitchAction;
      tier3.LongPressSwitchAction = ((ButtonSwitchActionComboItem)Button3LongPressActionCombo.SelectedItem).ButtonSwitchAction;
      tier4.LongPressSwitchAction = ((ButtonSwitchActionComboItem)Button4LongPressActionCombo.SelectedItem).ButtonSwitchAction;
      tier5.LongPressSwitchAction = ((ButtonSwitchActionComboItem)Button5LongPressActionCombo.SelectedItem).ButtonSwitchAction;
    }

    /// <summary>
    /// The "same as battery" choice repeats the text of the checked battery radio. For example,
    /// with Off checked it reads as the Same_as_with_battery_power format filled with Off's text.
    /// </summary>
    private void SetDialogState()
    {
      string batteryText = BatteryPowerOffRadio.Checked ? BatteryPowerOffRadio.Text : BatteryPowerOnWhenPressedRadio.Text;

      ExternalPowerSameAsBatteryRadio.Text = string.Format(Resources.Same_as_with_battery_power, batteryText);

      label6.Text = string.Format(Resources.ButtonPressedAction, _selectedButtonNo);
    }

    /// <summary>
    /// Both battery radios raise CheckedChanged when the choice flips, so the mains-power label
    /// follows the battery choice at once.
    /// </summary>
    private void BatteryPowerOffRadio_CheckedChanged(object sender, EventArgs e)
    {
      SetDialogState();
    }

    private void BatteryPowerOnWhenPressedRadio_CheckedChanged(object sender, EventArgs e)
    {
      SetDialogState();
    }

    private void SaveToDeviceButton_Click(object sender, EventArgs e)
    {
      SaveToDevice();
    }

    /// <summary>
    /// The steps are: validate and flush the editors, confirm which connected box to use, write the
    /// working config, update the baseline, then ask the user how to continue.
    /// </summary>
    public void SaveToDevice()
    {
      if (!SaveConfig())
        return;

      try
      {
        UseWaitCursor = true;

        // A null result ends the save with nothing written. The finally block still restores the
        // cursor.
        var deviceInfo = CheckConnectedDeviceAction(_serialNumber, _radioMacId, Resources.SaveToConnectedDevice, false, GetValidFactoryDeviceTypes(), this);

        if (deviceInfo is null)
          return;

        try
        {
          using( var buttonBox = (BrisaZoButtonBox)BrisaZoDevice.Open(deviceInfo.SerialNumber, GetValidFactoryDeviceTypes()) )
          {
            buttonBox.WriteStoredConfigDeltas(_deviceConfig);

            buttonBox.Close();
          }
        }
        catch (FtdiException ex)
        {
          ex.ShowUsbCommunicationException(this);
          return;
        }

        // The baseline moves forward only after a write has succeeded.
        _savedDeviceConfig = _deviceConfig.DeepClone();
      }
      finally
      {
        UseWaitCursor = false;
      }

      // Any answer other than Yes returns the user to the device scan page.
      if (MessageBox.Show(this, Resources.ConfigureButtonBoxControl_SaveToDevice_SuccessfullWritten,
        Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
        MessageBoxDefaultButton.Button1) != DialogResult.Yes)
      {
        _mainDialogFeedback.SwitchToScanForDevicePage(true);
      }
    }

    /// <summary>
    /// Edits the imported object in place and makes it the working config; the baseline is not
    /// changed, so Discard still returns to the values read from the box.
    /// </summary>
    public void ImportFromStoredConfig(StoredDeviceConfig storedDeviceConfig)
    {
      if (storedDeviceConfig.RadioRegion != _deviceConfig.RadioRegion)
      {
        if (MessageBox.Show(this,
            string.Format(Resources.Import_RadioRegion_Different, storedDeviceConfig.RadioRegion.RadioBandText(), _deviceConfig.RadioRegion.RadioBandText()),
            Resources.MessageBoxTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.OK)
        {
          return;
        }

        // The box keeps its own radio region, so the imported region is overwritten after the user
        // agrees.
        storedDeviceConfig.RadioRegion = _deviceConfig.RadioRegion;
      }

      // Buttons 3 to 5 that the import lacks are deep-cloned from the current working config. A
      // two-button file imported into a five-button box, for example, keeps the current buttons 3,
      // 4 and 5. Buttons 1 and 2 are never filled in this way, so they must be present in the
      // import.
      for (int buttonNo = 3; buttonNo <= 5; buttonNo++)
      {
        if (!storedDeviceConfig.Buttons.Exists(x => x.ButtonNo == buttonNo))
        {
          var defaultButton = _deviceConfig.Buttons.SingleOrDefault(x => x.ButtonNo == buttonNo);
          if (defaultButton != null)
            storedDeviceConfig.Buttons.Add(defaultButton.DeepClone());
        }
      }

      LoadConfiguration(storedDeviceConfig);
    }

    /// <summary>
    /// Returns the live working object, not a copy, or null when the network id is invalid.
    /// </summary>
    public StoredDeviceConfig GetExportConfig()
    {
      if (!SaveConfig())
        return null;

      return _deviceConfig;
    }

    private void DiscardChangesButton_Click(object sender, EventArgs e)
    {
      // The baseline is cloned so that it stays unchanged for later discards.
      var config = _savedDeviceConfig.DeepClone();

      LoadConfiguration(config);
    }

    private void ResetToFactoryButton_Click(object sender, EventArgs e)
    {
      _mainDialogFeedback.ResetToFactoryDefaults();
    }

    private void ExportToFileButton_Click(object sender, EventArgs e)
    {
      _mainDialogFeedback.ExportToFile();
    }

    private void ImportFromFileButton_Click(object sender, EventArgs e)
    {
      _mainDialogFeedback.ImportFromFile();
    }

    /// <summary>
    /// Needs a config that has already been loaded. A network id of "FF-FF-FF" is taken to mean the
    /// box has no network yet, so the user is asked to import or create one.
    /// </summary>
    public void DialogPageLoaded()
    {
      if (_deviceConfig.AndonNetId == "FF-FF-FF".C())
      {
        var result = NewBrisaZoForm.ShowAskUserDialog(this);

        if (result == NewBrisaZoDialogResult.ImportConfig)
          _mainDialogFeedback.ImportFromFile();
        else if (result == NewBrisaZoDialogResult.CreateNewNetId)
        {
          // Three random bytes are formatted as a new id in the text box only. That id reaches the
          // working config at the next SaveConfig.
          var random = new Random();
          var newNetId = new byte[3];
          random.NextBytes(newNetId);

          RadioNetworkTextBox.Text = MacIdConverter.FromByteArray(newNetId);
        }
      }
    }
  }
}
