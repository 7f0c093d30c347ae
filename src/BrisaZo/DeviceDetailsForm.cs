/*
 * Shows a read-only summary of one device's details in a small fixed dialog. The constructor
 * formats each AdvancedDeviceInfo property through a localized resource template and writes the
 * joined text into a single read-only text box. The only user action is closing the dialog, which
 * Enter, Escape or the button all trigger.
 */
using System.ComponentModel;
using BrisaZo.Extensions;
using BrisaZo.Hardware;

namespace BrisaZo;

public class DeviceDetailsForm : Form
{
    /// <summary>
    /// The text is built once in the constructor, so later changes to this object do not show while
    /// the dialog is open.
    /// </summary>
    private readonly AdvancedDeviceInfo _advancedDeviceInfo;

    private void CloseButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    public DeviceDetailsForm(AdvancedDeviceInfo advancedDeviceInfo)
    {
        InitializeComponent();
        // Controls are created first, then a null argument is rejected with ArgumentNullException
        // before any text is formatted.
        _advancedDeviceInfo = advancedDeviceInfo ?? throw new ArgumentNullException(nameof(advancedDeviceInfo));

        // Each line comes from a resource format string with one placeholder. Doubled NewLine
        // pairs leave blank lines that split the text into sections: product number, radio
        // settings, device types, revision and signature state, then bootloader and test state.
        // The signature line negates InvalidSignature so that it answers whether the signature is
        // valid.
        textBox1.Text = string.Format(Properties.Resources.DeviceDetails_ProductNo, _advancedDeviceInfo.ProductNo) +
                        Environment.NewLine + Environment.NewLine +

                        string.Format(Properties.Resources.DeviceDetails_RadioMacId, _advancedDeviceInfo.RadioMacId) +
                        Environment.NewLine +
                        string.Format(Properties.Resources.DeviceDetails_RadioRegion, _advancedDeviceInfo.RadioRegion.RadioBandText()) +
                        Environment.NewLine +
                        string.Format(Properties.Resources.DeviceDetails_RadioChannel, _advancedDeviceInfo.HfChannel) +
                        Environment.NewLine +
                        string.Format(Properties.Resources.DeviceDetails_RadioNetworkId, _advancedDeviceInfo.AndonNetId) +
                        Environment.NewLine + Environment.NewLine +

                        string.Format(Properties.Resources.DeviceDetails_FactoryDeviceType,
                            _advancedDeviceInfo.FactoryDeviceType) + Environment.NewLine +
                        string.Format(Properties.Resources.DeviceDetails_UserDeviceType,
                            _advancedDeviceInfo.UserDeviceType) + Environment.NewLine + Environment.NewLine +

                        string.Format(Properties.Resources.DeviceDetails_HardwareRevision,
                            _advancedDeviceInfo.HardwareRevision) + Environment.NewLine +
                        string.Format(Properties.Resources.DeviceDetails_FirmwareRevision,
                            _advancedDeviceInfo.FirmwareRevision) + Environment.NewLine +
                        string.Format(Properties.Resources.DeviceDetails_BootloaderRevision,
                            _advancedDeviceInfo.BootloaderRevision) + Environment.NewLine +
                        string.Format(Properties.Resources.DeviceDetails_FirmwarePublicKeyNumber,
                            _advancedDeviceInfo.FirmwarePubKeyNumber) + Environment.NewLine +
                        string.Format(Properties.Resources.DeviceDetails_FirmwareRequired,
                            _advancedDeviceInfo.FirmwareRequired.YesNoText()) + Environment.NewLine +
                        string.Format(Properties.Resources.DeviceDetails_SignatureValid,
                            (!_advancedDeviceInfo.InvalidSignature).YesNoText()) + Environment.NewLine +
                        Environment.NewLine +

                        string.Format(Properties.Resources.DeviceDetails_BootloaderRunning,
                            _advancedDeviceInfo.BootloaderRunning.YesNoText()) + Environment.NewLine +
                        string.Format(Properties.Resources.DeviceDetails_ProductionTestState,
                            _advancedDeviceInfo.ProductionTestState)
            ;
    }

    /// <summary>
    /// InitializeComponent never assigns components here, so it stays null and only the base
    /// disposal runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    private Button CloseButton;
    /// <summary>
    /// Read-only and skipped by Tab, so the user can only select and copy the text.
    /// </summary>
    private TextBox textBox1;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(DeviceDetailsForm));
        CloseButton = new Button();
        textBox1 = new TextBox();
        SuspendLayout();
        // 
        // CloseButton
        // 
        resources.ApplyResources(CloseButton, "CloseButton");
        CloseButton.Name = "CloseButton";
        CloseButton.UseVisualStyleBackColor = true;
        CloseButton.Click += CloseButton_Click;
        // 
        // textBox1
        // 
        resources.ApplyResources(textBox1, "textBox1");
        textBox1.Name = "textBox1";
        textBox1.ReadOnly = true;
        textBox1.TabStop = false;
        // 
        // DeviceDetailsForm
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        AcceptButton = CloseButton;
        CancelButton = CloseButton;
        Controls.Add(textBox1);
        Controls.Add(CloseButton);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "DeviceDetailsForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        SizeGripStyle = SizeGripStyle.Hide;
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
