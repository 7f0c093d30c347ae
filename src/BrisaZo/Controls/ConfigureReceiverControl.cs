/*
 * Shows a USB-connected receiver's network id, radio channel and five-tier light mapping in
 * editable controls, and writes the edited values back to the device. LoadConfigurationFromDevice
 * must run first. It reads the device into an AndonReceiverConfig, keeps a deep copy in
 * _savedConfig as the baseline, and records the serial number and radio MAC id that later saves
 * use to find the device again. LoadConfiguration fills the controls from any config, discarding
 * changes reloads the baseline, and ImportFromStoredConfig overwrites the fields from stored
 * settings. SaveToDevice checks the form, reopens the device and writes the values.
 */
using System.ComponentModel;
using System.Text.RegularExpressions;
using BrisaZo.Extensions;
using BrisaZo.FTDI;
using BrisaZo.Hardware;
using BrisaZo.Hardware.Config;
using BrisaZo.Properties;

namespace BrisaZo.Controls;

public partial class ConfigureReceiverControl : UserControl, IDeviceConfigurationControl
{
    /// <summary>
    /// Snapshot of the editable device settings, used both for the values read from the device and
    /// for the baseline kept in _savedConfig.
    /// </summary>
    private class AndonReceiverConfig : IDeepCloneable<AndonReceiverConfig>
    {
        public string AndonNetId { get; set; }
        public RadioRegion RadioRegion { get; set; }
        public byte RadioChannelNo { get; set; }
        public ReceiverTierConfig ReceiverTierConfig { get; set; }

        public AndonReceiverConfig DeepClone()
        {
            var clone = (AndonReceiverConfig) MemberwiseClone();
            // MemberwiseClone leaves the tier config reference shared with the source, so it is
            // replaced with its own DeepClone result.
            clone.ReceiverTierConfig = ReceiverTierConfig.DeepClone();
            
            return clone;
        }
    }
    
    private readonly IMainDialogFeedback _mainDialogFeedback;

    private readonly string _radioChannelTitle;
    private string _serialNumber;
    private string _radioMacId;
    /// <summary>
    /// Baseline for discard, the import region check and save; it stays null until
    /// LoadConfigurationFromDevice has run.
    /// </summary>
    private AndonReceiverConfig _savedConfig;

    public string SerialNumber => _serialNumber;
    public string RadioMacId => _radioMacId;

    public FactoryDeviceType[] GetValidFactoryDeviceTypes()
    {
        return new FactoryDeviceType[] { FactoryDeviceType.WeAssistTransceiver };
    }

    public ConfigureReceiverControl(IMainDialogFeedback mainDialogFeedback)
    {
        _mainDialogFeedback = mainDialogFeedback ?? throw new ArgumentNullException(nameof(mainDialogFeedback));
        
        InitializeComponent();
        
        // The designer text is kept as a format string because LoadConfiguration overwrites the
        // label's Text; formatting the label's current text instead would lose the placeholder
        // after the first load.
        _radioChannelTitle = RadioChannelTitle.Text;

        ComboBoxExtensions.AddReceiverTierActionItems(ReceiverTierAction5, 5);
        ComboBoxExtensions.AddReceiverTierActionItems(ReceiverTierAction4, 4);
        ComboBoxExtensions.AddReceiverTierActionItems(ReceiverTierAction3, 3);
        ComboBoxExtensions.AddReceiverTierActionItems(ReceiverTierAction2, 2);
        ComboBoxExtensions.AddReceiverTierActionItems(ReceiverTierAction1, 1);
        ComboBoxExtensions.AddRadioChannelNoItems(RadioChannelCombo);
        
        RadioNetworkTextBox.Validating += RadioNetworkTextBox_Validating;
    }

    private void RadioNetworkTextBox_Validating(object sender, CancelEventArgs e)
    {
        // Accepts three groups of one or two hex digits, with optional dashes between them, and
        // rewrites them dash-separated in upper case. For example, "a1b2c3" splits into a1, b2 and
        // c3 and becomes "A1-B2-C3", while "1-2-3" stays "1-2-3" with no padding.
        var match = Regex.Match(RadioNetworkTextBox.Text, "^([0-9a-fA-F]{1,2})-{0,1}([0-9a-fA-F]{1,2})-{0,1}([0-9a-fA-F]{1,2})$".C());
        // Text that does not match is left as typed, and validation is not cancelled; SaveToDevice
        // rejects it later with MacIdConverter.IsValidMacId.
        if (!match.Success)
            return;

        RadioNetworkTextBox.Text = $"{match.Groups[1].Value}-{match.Groups[2].Value}-{match.Groups[3].Value}".C().ToUpper();
    }

    public void LoadConfigurationFromDevice(string serialNumber)
    {
        using BrisaZoReceiver device = (BrisaZoReceiver) BrisaZoDevice.Open(serialNumber, null);
        
        // Read device configuration settings
        AndonReceiverConfig deviceConfig = new()
        {
            AndonNetId = device.ReadAndonNetId(),
            RadioRegion = device.RadioRegion,
            RadioChannelNo = device.ReadHfChannel(),
            ReceiverTierConfig = device.ReadReceiverTierConfig()
        };
        
        device.Close();

        // The baseline is a separate copy, so SaveToDevice can update it without touching the
        // config passed to LoadConfiguration.
        _savedConfig = deviceConfig.DeepClone();
        _serialNumber = serialNumber;
        _radioMacId = device.RadioMacId;

        LoadConfiguration(deviceConfig);
    }

    private void LoadConfiguration(AndonReceiverConfig config)
    {
        RadioNetworkTextBox.Text = config.AndonNetId;
        // Fills the cached title's placeholder with the region's band text; the region is shown
        // but never edited here.
        RadioChannelTitle.Text = string.Format(_radioChannelTitle, config.RadioRegion.RadioBandText());
        ComboBoxExtensions.SelectRadioChannelNo(RadioChannelCombo, config.RadioChannelNo);

        // The network id and channel are already in the controls when this throws, but the tier
        // combos and mapping radios are not yet changed.
        if (config.ReceiverTierConfig.TierActions.Length != 5)
            throw new Exception("Expected 5 TierActions in ReceiverTierConfig".NT());
        
        ComboBoxExtensions.SelectReceiverTierAction(ReceiverTierAction1, config.ReceiverTierConfig.TierActions[0]);
        ComboBoxExtensions.SelectReceiverTierAction(ReceiverTierAction2, config.ReceiverTierConfig.TierActions[1]);
        ComboBoxExtensions.SelectReceiverTierAction(ReceiverTierAction3, config.ReceiverTierConfig.TierActions[2]);
        ComboBoxExtensions.SelectReceiverTierAction(ReceiverTierAction4, config.ReceiverTierConfig.TierActions[3]);
        ComboBoxExtensions.SelectReceiverTierAction(ReceiverTierAction5, config.ReceiverTierConfig.TierActions[4]);

        // Only the exact order ShowTierState1 to ShowTierState5 counts as the default mapping; any other order,
        // including a reordering, selects the advanced mapping and shows the combos.
        if (config.ReceiverTierConfig.TierActions[0] == ReceiverTierAction.ShowTierState1 &&
            config.ReceiverTierConfig.TierActions[1] == ReceiverTierAction.ShowTierState2 &&
            config.ReceiverTierConfig.TierActions[2] == ReceiverTierAction.ShowTierState3 &&
            config.ReceiverTierConfig.TierActions[3] == ReceiverTierAction.ShowTierState4 &&
            config.ReceiverTierConfig.TierActions[4] == ReceiverTierAction.ShowTierState5)
        {
            DefaultMappingRadio.Checked = true;
        }
        else
        {
            AdvancedMappingRadio.Checked = true;
        }

        // Checking a radio that is already checked raises no CheckedChanged event, so the panel
        // visibility is set explicitly here.
        SetDialogState();
    }

    private void SaveToDeviceButton_Click(object sender, EventArgs e)
    {
        SaveToDevice();
    }

    private void ImportFromFileButton_Click(object sender, EventArgs e)
    {
        _mainDialogFeedback.ImportFromFile();
    }

    private void ResetToFactoryButton_Click(object sender, EventArgs e)
    {
        _mainDialogFeedback.ResetToFactoryDefaults();
    }

    private void DiscardChangesButton_Click(object sender, EventArgs e)
    {
        // Restores the values last read from or written to the device; it needs
        // LoadConfigurationFromDevice to have filled _savedConfig.
        LoadConfiguration(_savedConfig);
    }

    public void SaveToDevice()
    {
        RadioChannelComboItem radioChannelComboItem = (RadioChannelComboItem) RadioChannelCombo.SelectedItem;

        // The id is checked before the wait cursor is set or the device is opened, so an invalid
        // id ends the save without any USB access.
        if (!MacIdConverter.IsValidMacId(RadioNetworkTextBox.Text))
        {
            MessageBox.Show(this, Resources.InvalidNetworkId, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        ReceiverTierAction[] tierActions;
        
        if (AdvancedMappingRadio.Checked)
        {
            tierActions = new []
            {
                ComboBoxExtensions.SelectedReceiverTierAction(ReceiverTierAction1),
                ComboBoxExtensions.SelectedReceiverTierAction(ReceiverTierAction2),
                ComboBoxExtensions.SelectedReceiverTierAction(ReceiverTierAction3),
                ComboBoxExtensions.SelectedReceiverTierAction(ReceiverTierAction4),
                ComboBoxExtensions.SelectedReceiverTierAction(ReceiverTierAction5)
            };
        } 
        else if (DefaultMappingRadio.Checked)
        {
            // 0, 1, 2, 3, 4
            tierActions = new[]{ReceiverTierAction.ShowTierState1, ReceiverTierAction.ShowTierState2, ReceiverTierAction.ShowTierState3, ReceiverTierAction.ShowTierState4, ReceiverTierAction.ShowTierState5};
        } 
        else
        {
            // This is reached only when neither mapping radio is checked.
            throw new Exception("Invalid mapping radio selection".NT());
        }

        UseWaitCursor = true;
        
        try
        {
            BrisaZoDeviceInfo info = ToolBox.CheckConnectedDeviceAction(_serialNumber, _radioMacId, Resources.SaveToConnectedDevice, false, new[]{FactoryDeviceType.WeAssistTransceiver}, this);
            
            // A null result ends the save without writing; the finally block still clears the wait
            // cursor.
            if (info == null)
                return;
            
            using BrisaZoReceiver device = (BrisaZoReceiver) BrisaZoDevice.Open(info.SerialNumber, null);

            device.WriteUserDeviceType(UserDeviceType.Receiver);
            device.WriteAndonNetId(RadioNetworkTextBox.Text);
            device.WriteHfChannel(radioChannelComboItem.ChannelNo);
            device.WriteReceiverTierConfig(new ReceiverTierConfig { TierActions = tierActions });

            device.Close();
        }
        catch (FtdiException ex)
        {
            ToolBox.ShowUsbCommunicationException(ex, this);
            return;
        }
        finally
        {
            UseWaitCursor = false;
        }

        // The baseline takes the written network id, channel and tier mapping, so discarding
        // changes after a save returns to them.
        _savedConfig.RadioChannelNo = radioChannelComboItem.ChannelNo;
        _savedConfig.AndonNetId = RadioNetworkTextBox.Text;
        _savedConfig.ReceiverTierConfig = new ReceiverTierConfig { TierActions = tierActions };

        DialogResult dialogResult = MessageBox.Show(this, Resources.ConfigureReceiverControl_SaveToDevice_SuccessfullyWritten, Resources.MessageBoxTitle,
            MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        
        // Any answer other than Yes leaves this page for the device scan page.
        if (dialogResult != DialogResult.Yes)
            _mainDialogFeedback.SwitchToScanForDevicePage(true);
    }

    public void ImportFromStoredConfig(StoredDeviceConfig storedDeviceConfig)
    {
        // The stored region is compared against the device's baseline region, because the region
        // shown here comes from the device.
        if (storedDeviceConfig.RadioRegion != _savedConfig.RadioRegion)
        {
            var dialogResult = MessageBox.Show(this, string.Format(Resources.Import_RadioRegion_Different,
                    storedDeviceConfig.RadioRegion.RadioBandText(), _savedConfig.RadioRegion.RadioBandText()),
                Resources.MessageBoxTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            if (dialogResult != DialogResult.OK)
                return;
            
            // This changes the caller's StoredDeviceConfig object so that its region matches the
            // device.
            storedDeviceConfig.RadioRegion = _savedConfig.RadioRegion;
        }
        
        ComboBoxExtensions.SelectRadioChannelNo(RadioChannelCombo, storedDeviceConfig.RadioChannelNo);
        RadioNetworkTextBox.Text = storedDeviceConfig.AndonNetId;
        // Stored settings do not set the tier mapping here: the combos are reset to ShowTierState1 to
        // ShowTierState5 and the default mapping is checked.
        ComboBoxExtensions.SelectReceiverTierAction(ReceiverTierAction1, ReceiverTierAction.ShowTierState1);
        ComboBoxExtensions.SelectReceiverTierAction(ReceiverTierAction2, ReceiverTierAction.ShowTierState2);
        ComboBoxExtensions.SelectReceiverTierAction(ReceiverTierAction3, ReceiverTierAction.ShowTierState3);
        ComboBoxExtensions.SelectReceiverTierAction(ReceiverTierAction4, ReceiverTierAction.ShowTierState4);
        ComboBoxExtensions.SelectReceiverTierAction(ReceiverTierAction5, ReceiverTierAction.ShowTierState5);
        DefaultMappingRadio.Checked = true;
        
        SetDialogState();
    }

    public void DialogPageLoaded()
    {
        // Do nothing
    }

    /// <summary>
    /// A radio raises CheckedChanged both when it gains and when it loses the check, so each
    /// handler only refreshes the panel visibility.
    /// </summary>
    private void DefaultMappingRadio_CheckedChanged(object sender, EventArgs e)
    {
        SetDialogState();
    }

    private void ReverseMappingRadio_CheckedChanged(object sender, EventArgs e)
    {
        SetDialogState();
    }

    private void AdvancedMappingRadio_CheckedChanged(object sender, EventArgs e)
    {
        SetDialogState();
    }

    /// <summary>
    /// The per-tier combo panel is shown only while the advanced mapping is selected.
    /// </summary>
    private void SetDialogState()
    {
        AdvancedMappingPanel.Visible = AdvancedMappingRadio.Checked;
    }
}
