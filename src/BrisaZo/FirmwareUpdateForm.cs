/*
 * Runs a firmware update for one device and then checks that it took effect. The constructor finds
 * the catalogue entry for the device's factory type and blocks the start button on a newer
 * installed revision or a different key number. Starting the update hands a snapshot to a
 * BackgroundWorker. The worker sends the files over YModem, waits for an acknowledgement, reopens
 * the restarted device and verifies its state. Progress reaches the UI through ReportProgress, and
 * the completion handler reports the outcome and closes the form.
 */
using System.ComponentModel;
using BrisaZo.Firmware;
using BrisaZo.Hardware;
using BrisaZo.Models;
using BrisaZo.Repositories;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using Timer = System.Windows.Forms.Timer;

namespace BrisaZo;

public class FirmwareUpdateForm : Form, IFWUpdateProgress
{
    private readonly BrisaZoDeviceInfo _deviceInfo;
    /// <summary>
    /// Catalogue revision for this device type; both the constructor and the worker compare against
    /// it, and it is the revision expected after restart.
    /// </summary>
    private readonly int _availableFirmwareRevision;

    /// <summary>
    /// Upper bound on the wait for the device's acknowledgement after the YModem session ends.
    /// </summary>
    private static readonly TimeSpan FirmwareAckTimeout = TimeSpan.FromSeconds(30);

    // FW needs some time so that the network device (LDT or Android) can discover down
    private static readonly TimeSpan FirmwareRestartDelay = TimeSpan.FromSeconds(3);

    public FirmwareUpdateForm(BrisaZoDeviceInfo deviceInfo)
    {
        InitializeComponent();
        _deviceInfo = deviceInfo ?? throw new ArgumentNullException(nameof(deviceInfo));

        RadioMacIdLabel.Text = _deviceInfo.RadioMacId;
        DeviceTypeLabel.Text = _deviceInfo.FactoryDeviceType.ToString();
        InstalledRevLabel.Text = _deviceInfo.FirmwareRevision.ToString();

        // note SingleOrDefault should not be used with value types because it cannot check for "was no element found"
        DeviceFirmwareUpdate deviceFirmwareUpdate = FirmwareRepository.GetFirmwareUpdateDocument().Devices.Single(x => x.FactoryDeviceType == _deviceInfo.FactoryDeviceType);
        _availableFirmwareRevision = deviceFirmwareUpdate.Revision;
        AvailableRevLabel.Text = _availableFirmwareRevision.ToString();

        UpdateProgressLabel.Text = string.Empty;

        // Equal revisions pass, so the same firmware can be reinstalled: installed 12 with 10
        // available disables the start button, while 10 with 10 leaves it enabled. The key number
        // is only compared when the revision test passes, so the newer-firmware message wins when
        // both apply.
        if (_deviceInfo.FirmwareRevision > _availableFirmwareRevision)
        {
            DescriptionLabel.Text = string.Format(BrisaZo.Properties.Resources.FirmwareUpdate_NewFirmwareInstalled, Application.ProductName);
            StartUpdateButton.Enabled = false;
        }
        else if (_deviceInfo.FirmwarePubKeyNumber != deviceFirmwareUpdate.FirmwarePubKeyNumber)
        {
            DescriptionLabel.Text = BrisaZo.Properties.Resources.FirmwareUpdate_InvalidFirmwarePublicKeyNumber;
            StartUpdateButton.Enabled = false;
        }
    }

    private void UpdateWorker_DoWork(object? sender, DoWorkEventArgs e)
    {
        FirmwareUpdateStartInfo info = (FirmwareUpdateStartInfo)e.Argument;

        BrisaZoDevice? device = null;
        // From here on any exception is caught below and returned as a failed FirmwareUpdateResult
        // instead of escaping the worker.
        try
        {
            FirmwareFilesCollection firmwareFiles = FirmwareRepository.GetFirmwareFile(info.FactoryDeviceType);

            try
            {
                // Only the not-opened status is reworded to name the radio id; other open errors
                // pass through unchanged.
                device = BrisaZoDevice.Open(_deviceInfo.SerialNumber);
            }
            catch (FTDI.FtdiException ex) when (ex.Status == FTDI.FtdiStatus.DeviceNotOpened)
            {
                throw new Exception(string.Format(BrisaZo.Properties.Resources.FirmwareUpdate_NoAccess,
                    _deviceInfo.RadioMacId));
            }

            // Re-read from the live device rather than the snapshot shown in the dialog.
            if (device.FirmwareRevision > _availableFirmwareRevision)
            {
                throw new Exception(string.Format(BrisaZo.Properties.Resources.FirmwareUpdate_NewFirmwareInstalled,
                    Application.ProductName));
            }

            device.StartFirmwareUpdate();

            // The binary is always sent first, and the parameter and signature files follow only
            // when the repository supplied them. The session end is sent after all of them.
            // Passing this form as the progress sink routes YModem's progress to ReportProgress.
            YModem.SendFile(device.FtdiDevice, _T.C("firmware.binary"), firmwareFiles.FirmwareBinary, _T.NT("firmware"), this);
            if (firmwareFiles.FirmwareParams != null)
            {
                YModem.SendFile(device.FtdiDevice, _T.C("firmware.params"), firmwareFiles.FirmwareParams, _T.NT("parameter"), this);
            }
            if (firmwareFiles.FirmwareSignature != null)
            {
                YModem.SendFile(device.FtdiDevice, _T.C("firmware.signature"), firmwareFiles.FirmwareSignature, _T.NT("signature"), this);
            }

            YModem.SendEndOfSession(device.FtdiDevice, this);

            ReportProgress(new FWUpdateProgressInfo { Message = BrisaZo.Properties.Resources.FirmwareUpdate_ActivatingNewFirmware, CurrentStep = 1, TotalSteps = 1 });

            try
            {
                // Timeout and invalid acknowledgement become distinct messages that keep the
                // original as inner exception; other exceptions reach the outer catch unchanged.
                device.WaitForAck(FirmwareAckTimeout);
            }
            catch (TimeoutException ex)
            {
                throw new Exception(BrisaZo.Properties.Resources.FirmwareUpdate_DidNotComplete_NoAck, ex);
            }
            catch (InvalidAckException ex)
            {
                throw new Exception(BrisaZo.Properties.Resources.FirmwareUpdate_DidNotComplete_InvalidAck, ex);
            }

            // Clearing the variable stops the finally block from disposing the device a second
            // time.
            device.Close();
            device.Dispose();
            device = null;

            ReportProgress(new FWUpdateProgressInfo { Message = BrisaZo.Properties.Resources.FirmwareUpdate_CheckConfig, CurrentStep = 1, TotalSteps = 1 });

            // Sleeps on the worker thread, so the dialog stays responsive.
            Thread.Sleep(FirmwareRestartDelay);

            // The checks run in order and the first failing one decides the message: firmware
            // still required, invalid signature, bootloader still running, then a wrong revision,
            // for example the device reporting 9 when 10 was sent.
            using (BrisaZoDevice newDevice = BrisaZoDevice.Open(_deviceInfo.SerialNumber))
            {
                HardwareInfo newHardwareInfo = newDevice.ReadHardwareInfo();
                newDevice.Close();

                if (newHardwareInfo.FirmwareRequired)
                {
                    throw new Exception(BrisaZo.Properties.Resources.FirmwareUpdate_Failed_FirmwareRequired);
                }
                else if (newHardwareInfo.InvalidSignature)
                {
                    throw new Exception(BrisaZo.Properties.Resources.FirmwareUpdate_Failed_InvalidSignature);
                }
                else if (newHardwareInfo.BootloaderRunning)
                {
                    throw new Exception(BrisaZo.Properties.Resources.FirmwareUpdate_Failed_BootloaderRunning);
                }
                else if (newHardwareInfo.FirmwareRevision != info.NewFirmwareRevision)
                {
                    throw new Exception(string.Format(BrisaZo.Properties.Resources.FirmwareUpdate_Failed_WrongVersion, newHardwareInfo.FirmwareRevision, info.NewFirmwareRevision));
                }

                e.Result = new FirmwareUpdateResult { Success = true };
            }
        }
        catch (Exception ex)
        {
            e.Result = new FirmwareUpdateResult { Success = false, Exception = ex };
        }
        finally
        {
            // Non-null only when the try left before the device was closed above, so a failed
            // update still releases the connection.
            device?.Dispose();
        }
    }

    // this is called in the context of the background thread, so we need to switch to Main thread to view the progress
    public void ReportProgress(FWUpdateProgressInfo progressInfo)
    {
        // BeginInvoke queues the call on the UI thread and returns at once, so the worker does not
        // wait for the label to repaint.
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new ReportProgressDelegate(ReportProgress), new object[] { progressInfo });
        }
        else
        {
            UpdateProgressLabel.Text = progressInfo.Message;
            // Maximum is set before Value so that a step above the old maximum is not rejected as
            // out of range.
            UpdateProgressBar.Maximum = progressInfo.TotalSteps;
            UpdateProgressBar.Value = progressInfo.CurrentStep;
        }
    }

    private delegate void ReportProgressDelegate(FWUpdateProgressInfo progressInfo);

    private void UpdateWorker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
    {
        if (e.Result is not FirmwareUpdateResult result)
        {
            throw new ArgumentNullException(nameof(e), _T.NT("result of background worker not set"));
        }

        // Stopping first leaves the label visible and in normal style while the message box is
        // shown.
        StopWarningFlicker();

        if (result.Success)
        {
            MessageBox.Show(this, BrisaZo.Properties.Resources.FirmwareUpdateForm_CompletedSuccessfully,
                BrisaZo.Properties.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        else
        {
            // Failure text combines the exception type name and message; the form closes after
            // either box is dismissed.
            MessageBox.Show(this, string.Format(BrisaZo.Properties.Resources.FirmwareUpdate_Failed_Message, result.Exception?.GetType().Name, result.Exception?.Message),
                BrisaZo.Properties.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        Close();
    }

    private void StartUpdateButton_Click(object sender, EventArgs e)
    {
        // With both buttons disabled and no control box, the dialog stays open until the
        // completion handler closes it.
        AbortButton.Enabled = false;
        StartUpdateButton.Enabled = false;

        StartWarningFlicker();

        // The worker picks the files by this type and uses this revision for the final check.
        FirmwareUpdateStartInfo info = new FirmwareUpdateStartInfo
        {
            SerialNumber = _deviceInfo.SerialNumber,
            FactoryDeviceType = _deviceInfo.FactoryDeviceType,
            NewFirmwareRevision = _availableFirmwareRevision
        };
        UpdateWorker.RunWorkerAsync(info);
    }

    private void StartWarningFlicker()
    {
        FlickerWarningTimer.Enabled = true;
        DescriptionLabel.ForeColor = Color.Red;
        DescriptionLabel.Font = new Font(DescriptionLabel.Font, FontStyle.Bold);
    }

    private void StopWarningFlicker()
    {
        FlickerWarningTimer.Enabled = false;
        DescriptionLabel.ForeColor = Color.Black;
        DescriptionLabel.Font = new Font(DescriptionLabel.Font, FontStyle.Regular);
        DescriptionLabel.Visible = true;
    }

    // the warning label with color and bold font type flickers
    private void FlickerWarningTimer_Tick(object sender, EventArgs e)
    {
        // Disabling and re-enabling restarts the timer with the new interval. The label is shown
        // for 1000 ms and hidden for 350 ms, and the designer's 500 ms only times the first tick,
        // which hides it.
        FlickerWarningTimer.Enabled = false;
        if (DescriptionLabel.Visible)
        {
            DescriptionLabel.Visible = false;
            FlickerWarningTimer.Interval = 350;
        }
        else
        {
            DescriptionLabel.Visible = true;
            FlickerWarningTimer.Interval = 1000;
        }
        FlickerWarningTimer.Enabled = true;
    }

    private void AbortButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// The flicker timer was created inside components, so it is disposed with the form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private class FirmwareUpdateStartInfo
    {
        public string SerialNumber { get; set; }
        public FactoryDeviceType FactoryDeviceType { get; set; }
        public int NewFirmwareRevision { get; set; }
    }

    /// <summary>
    /// Exception is null on success and holds the error shown on failure.
    /// </summary>
    private class FirmwareUpdateResult
    {
        public bool Success { get; set; }
        public Exception? Exception { get; set; }
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    private Label RadioMacIdTitle;
    private Label DeviceTypeTitle;
    private Label RadioMacIdLabel;
    private Label DeviceTypeLabel;
    private Label InstalledRevTitle;
    private Label AvailableRevTitle;
    private Label InstalledRevLabel;
    private Label AvailableRevLabel;
    private ProgressBar UpdateProgressBar;
    private Label UpdateProgressLabel;
    private Button StartUpdateButton;
    private Label DescriptionLabel;
    private Button AbortButton;
    private BackgroundWorker UpdateWorker;
    private Timer FlickerWarningTimer;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(FirmwareUpdateForm));
        RadioMacIdTitle = new Label();
        DeviceTypeTitle = new Label();
        RadioMacIdLabel = new Label();
        DeviceTypeLabel = new Label();
        InstalledRevTitle = new Label();
        AvailableRevTitle = new Label();
        InstalledRevLabel = new Label();
        AvailableRevLabel = new Label();
        UpdateProgressBar = new ProgressBar();
        UpdateProgressLabel = new Label();
        StartUpdateButton = new Button();
        DescriptionLabel = new Label();
        AbortButton = new Button();
        UpdateWorker = new BackgroundWorker();
        FlickerWarningTimer = new Timer(components);
        SuspendLayout();
        // 
        // RadioMacIdTitle
        // 
        resources.ApplyResources(RadioMacIdTitle, "RadioMacIdTitle");
        RadioMacIdTitle.Name = "RadioMacIdTitle";
        // 
        // DeviceTypeTitle
        // 
        resources.ApplyResources(DeviceTypeTitle, "DeviceTypeTitle");
        DeviceTypeTitle.Name = "DeviceTypeTitle";
        // 
        // RadioMacIdLabel
        // 
        resources.ApplyResources(RadioMacIdLabel, "RadioMacIdLabel");
        RadioMacIdLabel.Name = "RadioMacIdLabel";
        // 
        // DeviceTypeLabel
        // 
        resources.ApplyResources(DeviceTypeLabel, "DeviceTypeLabel");
        DeviceTypeLabel.Name = "DeviceTypeLabel";
        // 
        // InstalledRevTitle
        // 
        resources.ApplyResources(InstalledRevTitle, "InstalledRevTitle");
        InstalledRevTitle.Name = "InstalledRevTitle";
        // 
        // AvailableRevTitle
        // 
        resources.ApplyResources(AvailableRevTitle, "AvailableRevTitle");
        AvailableRevTitle.Name = "AvailableRevTitle";
        // 
        // InstalledRevLabel
        // 
        resources.ApplyResources(InstalledRevLabel, "InstalledRevLabel");
        InstalledRevLabel.Name = "InstalledRevLabel";
        // 
        // AvailableRevLabel
        // 
        resources.ApplyResources(AvailableRevLabel, "AvailableRevLabel");
        AvailableRevLabel.Name = "AvailableRevLabel";
        // 
        // UpdateProgressBar
        // 
        resources.ApplyResources(UpdateProgressBar, "UpdateProgressBar");
        UpdateProgressBar.Name = "UpdateProgressBar";
        // 
        // UpdateProgressLabel
        // 
        resources.ApplyResources(UpdateProgressLabel, "UpdateProgressLabel");
        UpdateProgressLabel.Name = "UpdateProgressLabel";
        // 
        // StartUpdateButton
        // 
        resources.ApplyResources(StartUpdateButton, "StartUpdateButton");
        StartUpdateButton.Name = "StartUpdateButton";
        StartUpdateButton.UseVisualStyleBackColor = true;
        StartUpdateButton.Click += StartUpdateButton_Click;
        // 
        // DescriptionLabel
        // 
        resources.ApplyResources(DescriptionLabel, "DescriptionLabel");
        DescriptionLabel.Name = "DescriptionLabel";
        // 
        // AbortButton
        // 
        resources.ApplyResources(AbortButton, "AbortButton");
        AbortButton.Name = "AbortButton";
        AbortButton.UseVisualStyleBackColor = true;
        AbortButton.Click += AbortButton_Click;
        // 
        // UpdateWorker
        // 
        UpdateWorker.DoWork += UpdateWorker_DoWork;
        UpdateWorker.RunWorkerCompleted += UpdateWorker_RunWorkerCompleted;
        // 
        // FlickerWarningTimer
        // 
        FlickerWarningTimer.Interval = 500;
        FlickerWarningTimer.Tick += FlickerWarningTimer_Tick;
        // 
        // FirmwareUpdateForm
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        ControlBox = false;
        Controls.Add(AbortButton);
        Controls.Add(DescriptionLabel);
        Controls.Add(StartUpdateButton);
        Controls.Add(UpdateProgressLabel);
        Controls.Add(UpdateProgressBar);
        Controls.Add(AvailableRevLabel);
        Controls.Add(InstalledRevLabel);
        Controls.Add(AvailableRevTitle);
        Controls.Add(InstalledRevTitle);
        Controls.Add(DeviceTypeLabel);
        Controls.Add(RadioMacIdLabel);
        Controls.Add(DeviceTypeTitle);
        Controls.Add(RadioMacIdTitle);
        FormBorderStyle = FormBorderStyle.Fixed3D;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "FirmwareUpdateForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
