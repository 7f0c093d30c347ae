/*
 * Main window that shows one page at a time: either a scan page that raises DeviceDetected, or a
 * receiver or button-box configuration page filled from the detected device. LoadDialogPage swaps
 * the page held in _currentPageControl and calls SetDialogState, which enables only the menu items
 * whose casts the current page supports. Every menu click goes through MenuHandler, whose
 * ModalDialogScanLock pauses the page's background scan while the action runs. The constructor
 * builds the menu before loading the first scan page, then starts a background update check and
 * marshals its result back to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BrisaZo.Controls;
using BrisaZo.Exceptions;
using BrisaZo.FTDI;
using BrisaZo.Hardware;
using BrisaZo.Hardware.Config;
using BrisaZo.Models;
using BrisaZo.Properties;
using BrisaZo.Repositories;

namespace BrisaZo
{
    public partial class MainForm : Form, IMainDialogFeedback
    {
        private const string ProductWebsiteUrl = "https://www.garnelia.com/brisazo";
        private const string ProductManualUrl = "https://www.garnelia.com/brisazo/manual";
        /// <summary>
        /// Used both by the silent check started in the constructor and by the manual check in the
        /// Info menu. The appSettings entry of the same name in BrisaZo.exe.config can point it
        /// elsewhere.
        /// </summary>
        private static readonly string ProductUpdateInfoUrl =
            ConfigurationManager.AppSettings[nameof(ProductUpdateInfoUrl)] ?? "https://www.garnelia.com/brisazo/updateinfo";

        /// <summary>
        /// LoadDialogPage is the only place that replaces this page, and the casts in the menu
        /// actions depend on its type.
        /// </summary>
        private UserControl _currentPageControl;
        /// <summary>
        /// Kept so SetDialogState can enable or disable these items whenever the page changes.
        /// </summary>
        private ToolStripMenuItem _connectToNewDeviceMenu;
        private ToolStripMenuItem _saveToDeviceMenu;
        private ToolStripMenuItem _importFromFileMenu;
        private ToolStripMenuItem _exportToFileMenu;
        private ToolStripMenuItem _resetToFactoryDefaultsMenu;
        private ToolStripMenuItem _showDeviceDetailsMenu;
        private ToolStripMenuItem _firmwareUpdateMenu;

        /// <summary>
        /// Turns off background scanning on the current page while the lock is held; it is used
        /// with a using declaration, so scanning resumes even when the guarded action throws.
        /// </summary>
        private class ModalDialogScanLock : IDisposable
        {
            private readonly MainForm _mainForm;

            public ModalDialogScanLock(MainForm mainForm)
            {
                _mainForm = mainForm ?? throw new ArgumentNullException(nameof(mainForm));
                SetEnabledState(false);
            }

            private void SetEnabledState(bool value)
            {
                // Pages that do not implement IBackgroundScanControl are left untouched.
                if (_mainForm._currentPageControl is IBackgroundScanControl backgroundScanControl)
                {
                    backgroundScanControl.BackgroundScanEnabled = value;
                }
            }

            /// <summary>
            /// Reads _currentPageControl again at this point. If the action replaced the page, for
            /// example with a new scan page, scanning is re-enabled on the new page.
            /// </summary>
            public void Dispose()
            {
                SetEnabledState(true);
            }
        }

        public MainForm()
        {
            InitializeComponent();
            // Must run before LoadScanForDevicePage below, because SetDialogState dereferences the
            // menu item fields assigned here.
            InitializeMenu();

            OpenStoredConfigDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            SaveStoredConfigDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

            var releaseVersionInfo = ToolBox.ReadReleaseVersionInfo();
            // A null release info makes the null-conditional yield null, which is neither RTM nor
            // Beta, so the dev appendix is used; only a Beta release gets the beta appendix.
            if (releaseVersionInfo?.ReleaseType != ReleaseType.RTM)
            {
                if (releaseVersionInfo?.ReleaseType == ReleaseType.Beta)
                {
                    Text = Text + " " + Resources.MainForm_BetaAppendix;
                }
                else
                {
                    Text = Text + " " + Resources.MainForm_DevAppendix;
                }
            }

            // An empty ignore serial means the first scan skips no connected device.
            LoadScanForDevicePage(string.Empty);

            // Fire-and-forget on the thread pool, so the window opens without waiting for the
            // network.
            _ = Task.Run(() => DownloadUpdateInfoAsync());
        }

        private delegate void CheckOnlineUpdateDelegate(UpdateInfo updateInfo);

        private async Task DownloadUpdateInfoAsync()
        {
            UpdateInfo updateInfo = await ToolBox.DownloadUpdateInfoAsync(ProductUpdateInfoUrl);
            // BeginInvoke passes the result to the UI thread without blocking this background
            // task, because CheckOnlineUpdate shows dialogs owned by the form.
            BeginInvoke(new CheckOnlineUpdateDelegate(CheckOnlineUpdate), new object[] { updateInfo });
        }

        private void CheckOnlineUpdate(UpdateInfo updateInfo)
        {
            // The automatic notice is skipped while the form owns another open window, so it never
            // appears over a dialog the user is working in.
            if (OwnedForms.Any())
            {
                return;
            }

            ToolBox.CheckOnlineUpdate(updateInfo, ProductWebsiteUrl, false, true, this);
        }

        private void InitializeMenu()
        {
            var menuStrip = new MenuStrip();
            var languageMenu = new ToolStripMenuItem(Resources.Menu_Language);
            var currentLocale = Localization.GetCurrentLanguageLocale();
            foreach (var languageInfo in Localization.GetDisplayLanguageInfos())
            {
                // Each lambda captures the loop's own languageInfo, so every item switches to its
                // own locale.
                var languageMenuItem = new ToolStripMenuItem(languageInfo.MenuText, null, (sender, e) =>
                {
                    MenuHandler(() => SetLanguage(languageInfo.Locale));
                });
                // The active language is shown checked and disabled so it cannot be picked again.
                if (currentLocale == languageInfo.Locale)
                {
                    languageMenuItem.Enabled = false;
                    languageMenuItem.Checked = true;
                }
                languageMenu.DropDownItems.Add(languageMenuItem);
            }
            // The item fields are assigned inside the initializer so SetDialogState can toggle
            // them later, and every handler is routed through MenuHandler.
            menuStrip.Items.AddRange(new ToolStripItem[]
            {
            new ToolStripMenuItem(Resources.Menu_File, null, new ToolStripItem[]
            {
                _connectToNewDeviceMenu = new ToolStripMenuItem(Resources.Menu_ConnectAnother, null,
                    (sender, e) =>
                    {
                        MenuHandler(() => SwitchToScanForDevicePage(true));
                    }),
                _saveToDeviceMenu = new ToolStripMenuItem(Resources.Menu_SaveToDevice, null, (sender, e) =>
                    {
                        MenuHandler(() => MenuSaveToDevice_Click(sender, e));
                    }),
                new ToolStripSeparator(),
                _importFromFileMenu = new ToolStripMenuItem(Resources.Menu_ImportFromFile, null, (sender, e) =>
                    {
                        MenuHandler(() => ImportFromFile());
                    }),
                _exportToFileMenu = new ToolStripMenuItem(Resources.Menu_ExportToFile, null, (sender, e) =>
                    {
                        MenuHandler(() => ExportToFile());
                    }),
                new ToolStripSeparator(),
                new ToolStripMenuItem(Resources.Menu_Close, null, (sender, e) => { MenuHandler(() => MenuClose_Click(sender, e)); })
            }),
            languageMenu,
            new ToolStripMenuItem(Resources.Menu_Tools, null, new ToolStripItem[]
            {
                _resetToFactoryDefaultsMenu = new ToolStripMenuItem(Resources.Menu_ResetFactoryDefaults, null, ((sender, e) => { MenuHandler(() => ResetToFactoryDefaults()); })),
                _firmwareUpdateMenu = new ToolStripMenuItem(Resources.Menu_FirmwareUpdate, null, ((sender, e) => MenuHandler(() => ShowFirmwareUpdateDialog()))),
                new ToolStripSeparator(),
                _showDeviceDetailsMenu = new ToolStripMenuItem(Resources.Menu_ShowDeviceDetails, null,
                    ((sender, e) => { MenuHandler(() => MenuShowAdvancedDeviceInfo_Click(sender, e)); }))
            }),
            new ToolStripMenuItem(Resources.Menu_Info, null, new ToolStripItem[]
            {
                new ToolStripMenuItem(Resources.Menu_ProductWebsite, null, ((sender, e) =>
                {
                    MenuHandler(() => MenuOpenProductWebsite_Click(sender, e));
                })),
                new ToolStripMenuItem(Resources.Menu_UserManual, null, ((sender, e) =>
                {
                    MenuHandler(() => MenuOpenUserManualWebsite_Click(sender, e));
                })),
                new ToolStripSeparator(),
                new ToolStripMenuItem(Resources.Menu_SoftwareUpdate, null, ((sender, e) =>
                {
                    MenuHandler(() => MenuCheckForUpdate_Click(sender, e));
                })),
                new ToolStripSeparator(),
                new ToolStripMenuItem(string.Format(Resources.Menu_About, Application.ProductName), null, ((sender, e) =>
                {
                    MenuHandler(() => MenuOpenInfoForm_Click(sender, e));
                }))
            })
            });
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
        }

        /// <summary>
        /// Runs a menu action with background scanning paused; the lock is disposed when the method
        /// returns or the action throws.
        /// </summary>
        private void MenuHandler(Action action)
        {
            using var @lock = new ModalDialogScanLock(this);
            action.Invoke();
        }

        /// <summary>
        /// Cancelling the restart warning leaves the saved language unchanged.
        /// </summary>
        private void SetLanguage(string locale)
        {
            if (MessageBox.Show(this, Resources.MainForm_LanguageRestart, Resources.MessageBoxTitle, MessageBoxButtons.OKCancel,
                MessageBoxIcon.Warning) != DialogResult.OK)
            {
                return;
            }

            // The choice is saved before a second instance of the same executable is started and
            // this form is closed.
            Localization.SaveUserLanguageInfo(locale);
            Process.Start(Application.ExecutablePath);
            Close();
        }

        private void MenuSaveToDevice_Click(object sender, EventArgs e)
        {
            ((IDeviceConfigurationControl)_currentPageControl).SaveToDevice();
        }

        /// <summary>
        /// When a device is passed in, as after detection, the dialog targets it directly.
        /// Otherwise exactly one device must be connected, and zero or several abort with a
        /// warning.
        /// </summary>
        private void ShowFirmwareUpdateDialog(BrisaZoDeviceInfo deviceInfo = null)
        {
            if (deviceInfo is null)
            {
                var connectedDeviceInfos = BrisaZoDevice.GetDeviceInfoList(true);
                if (connectedDeviceInfos.Count > 1)
                {
                    MessageBox.Show(this, Resources.MainForm_MoreThanOneDeviceFirmwareUpdate, Resources.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (!connectedDeviceInfos.Any())
                {
                    MessageBox.Show(this, Resources.MainForm_NoDeviceConnectedForFirmwareUpdate, Resources.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Single is reached only when the count is exactly one.
                deviceInfo = connectedDeviceInfos.Single();
            }

            using var form = new FirmwareUpdateForm(deviceInfo);
            form.ShowDialog(this);
        }

        /// <summary>
        /// Uses the same exactly-one-device rule as ShowFirmwareUpdateDialog, then reads the
        /// details over USB before showing them.
        /// </summary>
        private void MenuShowAdvancedDeviceInfo_Click(object sender, EventArgs e)
        {
            var connectedDeviceInfos = BrisaZoDevice.GetDeviceInfoList(true);
            if (connectedDeviceInfos.Count > 1)
            {
                MessageBox.Show(this, Resources.MainForm_MoreThanOneDeviceForDetailsForm, Resources.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!connectedDeviceInfos.Any())
            {
                MessageBox.Show(this, Resources.MainForm_NoDeviceForDetailsForm, Resources.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            AdvancedDeviceInfo advancedDeviceInfo;
            try
            {
                // The using declaration disposes the device even if the read throws; the explicit
                // Close runs only on success.
                using var device = BrisaZoDevice.Open(connectedDeviceInfos.Single().SerialNumber);
                advancedDeviceInfo = device.ReadAdvancedDeviceInfo();
                device.Close();
            }
            catch (FtdiException ex)
            {
                // On a USB error the message is shown and no details window opens.
                ToolBox.ShowUsbCommunicationException(ex, this);
                return;
            }

            using var deviceDetails = new DeviceDetailsForm(advancedDeviceInfo);
            deviceDetails.ShowDialog(this);
        }

        private void MenuOpenInfoForm_Click(object sender, EventArgs e)
        {
            using var infoForm = new InfoForm();
            infoForm.ShowDialog(this);
        }

        private void MenuOpenProductWebsite_Click(object sender, EventArgs e)
        {
            ToolBox.OpenBrowser(ProductWebsiteUrl, this);
        }

        private void MenuOpenUserManualWebsite_Click(object sender, EventArgs e)
        {
            ToolBox.OpenBrowser(ProductManualUrl, this);
        }

        /// <summary>
        /// Synchronous manual check: any failure, from the network or elsewhere, ends in a question
        /// offering to open the product website instead.
        /// </summary>
        private void MenuCheckForUpdate_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var updateInfo = ToolBox.DownloadUpdateInfo(ProductUpdateInfoUrl);

                ToolBox.CheckOnlineUpdate(updateInfo, ProductWebsiteUrl, true, false, this);
            }
            catch (Exception)
            {
                var result = MessageBox.Show(this, Resources.MainForm_DownloadUpdateInfoFailed, Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    ToolBox.OpenBrowser(ProductWebsiteUrl, this);
                }
            }
            finally
            {
                // Restores the cursor on every path, including after the error prompt.
                Cursor.Current = Cursors.Default;
            }
        }

        private void MenuClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Swaps in a new page. Configuration pages load their settings from the device first, and
        /// deviceInfo, which is null for the scan page, is only dereferenced for such pages.
        /// </summary>
        private void LoadDialogPage(UserControl newPage, BrisaZoDeviceInfo deviceInfo)
        {
            var newPageControl = newPage as IDeviceConfigurationControl;
            if (newPageControl != null)
            {
                UseWaitCursor = true;
                try
                {
                    // Loading happens before the page is added, so on failure the new page is
                    // never shown and is disposed.
                    newPageControl.LoadConfigurationFromDevice(deviceInfo.SerialNumber);
                }
                catch (FtdiException ex)
                {
                    newPage.Dispose();
                    ToolBox.ShowUsbCommunicationException(ex, this);
                    // Falls back to a fresh scan page through a nested LoadDialogPage call; false
                    // means no serial is ignored, so the same device can be detected again.
                    SwitchToScanForDevicePage(false);
                    return;
                }
                finally
                {
                    UseWaitCursor = false;
                }
            }

            // The new page is added before the old one is removed and disposed, and
            // _currentPageControl is set only after that.
            newPage.Dock = DockStyle.Fill;
            Controls.Add(newPage);
            // Docked last, so the page fills the space below the menu strip.
            newPage.BringToFront();

            if (_currentPageControl != null)
            {
                Controls.Remove(_currentPageControl);
                _currentPageControl.Dispose();
                _currentPageControl = null;
            }

            _currentPageControl = newPage;
            // Must follow the assignment, since SetDialogState reads _currentPageControl.
            SetDialogState();

            if (newPageControl != null)
            {
                // Called last, once the page is in the form and the menu reflects it.
                newPageControl.DialogPageLoaded();
            }
        }

        /// <summary>
        /// The scan control receives the serial to skip, and its DeviceDetected handler drives the
        /// move to a configuration page.
        /// </summary>
        private void LoadScanForDevicePage(string ignoreSerialNumber)
        {
            var control = new ScanForDeviceControl(ignoreSerialNumber);
            control.DeviceDetected += ScanForDeviceControl_DeviceDetected;
            LoadDialogPage(control, null);
        }

        private void LoadConfigureButtonBoxPage(BrisaZoDeviceInfo deviceInfo)
        {
            var control = new ConfigureButtonBoxControl(this);
            LoadDialogPage(control, deviceInfo);
        }

        private void LoadConfigureReceiverPage(BrisaZoDeviceInfo deviceInfo)
        {
            var control = new ConfigureReceiverControl(this);
            LoadDialogPage(control, deviceInfo);
        }

        /// <summary>
        /// Decides what follows detection: a device in its bootloader must be updated, a newer
        /// available firmware is offered, and otherwise the page matching the factory device type
        /// is loaded.
        /// </summary>
        private void ScanForDeviceControl_DeviceDetected(object sender, DeviceDetectedEventArgs e)
        {
            // In this state, detection always ends in the update dialog and a new scan that
            // ignores the current page's serial, never in a configuration page.
            if (e.DeviceInfo.BootloaderRunning)
            {
                MessageBox.Show(this, Resources.MainForm_BootloaderRunning_FirmwareUpdateRequired, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ShowFirmwareUpdateDialog(e.DeviceInfo);
                SwitchToScanForDevicePage(true);
                return;
            }

            var availableRevision = FirmwareRepository.GetAvailableFirmwareRevision(e.DeviceInfo.FactoryDeviceType);
            // For example, an available revision of 5 against a device on revision 3 prompts the
            // user; declining continues to the configuration page with the old firmware.
            if (availableRevision > e.DeviceInfo.FirmwareRevision)
            {
                var response = MessageBox.Show(this, Resources.MainForm_NewFirmwareRevsision_FirmwareUpdateRecommended, Resources.MessageBoxTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (response == DialogResult.Yes)
                {
                    ShowFirmwareUpdateDialog(e.DeviceInfo);
                    SwitchToScanForDevicePage(true);
                    return;
                }
            }

            switch (e.DeviceInfo.FactoryDeviceType)
            {
                case FactoryDeviceType.WeAssistTransceiver:
                    LoadConfigureReceiverPage(e.DeviceInfo);
                    break;
                case FactoryDeviceType.WeAssistDashButton2T:
                case FactoryDeviceType.WeAssistDashButton5T:
                    LoadConfigureButtonBoxPage(e.DeviceInfo);
                    break;
                // Any other device type throws NotSupportedException out of the event handler.
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Menu states follow the page type: device actions are off on the scan page, and save,
        /// import and export turn on only when the page implements the interface their handlers
        /// cast to.
        /// </summary>
        private void SetDialogState()
        {
            // Exact type comparison, so a subclass of ScanForDeviceControl would count as a device
            // page.
            _connectToNewDeviceMenu.Enabled = _currentPageControl.GetType() != typeof(ScanForDeviceControl);
            _saveToDeviceMenu.Enabled = _currentPageControl is IDeviceConfigurationControl;
            _importFromFileMenu.Enabled = _currentPageControl is IDeviceConfigurationControl;
            _exportToFileMenu.Enabled = _currentPageControl is IDeviceConfigurationExportControl;
            _showDeviceDetailsMenu.Enabled =_currentPageControl.GetType() != typeof(ScanForDeviceControl);
            _resetToFactoryDefaultsMenu.Enabled = _currentPageControl.GetType() != typeof(ScanForDeviceControl);
            _firmwareUpdateMenu.Enabled = _currentPageControl.GetType() != typeof(ScanForDeviceControl);
        }


        /// <summary>
        /// With true, the serial of the current configuration page is passed on so the scan skips
        /// the device just handled; false, or a page that is not a configuration page, gives an
        /// empty serial.
        /// </summary>
        public void SwitchToScanForDevicePage(bool ignoreConnectedSerialNumber = true)
        {
            var ignoreSerial = string.Empty;
            if (ignoreConnectedSerialNumber)
            {
                ignoreSerial = (_currentPageControl as IDeviceConfigurationControl)?.SerialNumber ?? string.Empty;
            }
            LoadScanForDevicePage(ignoreSerial);
        }

        /// <summary>
        /// Cancelling the file dialog does nothing. A file that fails validation shows a warning
        /// with the exception message and leaves the page unchanged, while other exceptions
        /// propagate.
        /// </summary>
        public void ImportFromFile()
        {
            if (OpenStoredConfigDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            StoredDeviceConfig storedConfig;
            try
            {
                storedConfig = StoredConfigRepository.LoadDeviceConfig(OpenStoredConfigDialog.FileName);
            }
            catch (InvalidDocumentException ex)
            {
                MessageBox.Show(this, string.Format(Resources.MainForm_ImportFromFile_InvalidDocumentException, ex.Message),
                    Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ((IDeviceConfigurationControl)_currentPageControl).ImportFromStoredConfig(storedConfig);
        }

        public void ExportToFile()
        {
            // Relies on SetDialogState enabling this item only for export-capable pages; a null
            // config from the page ends the export before any file dialog appears.
            var storedConfig = ((IDeviceConfigurationExportControl)_currentPageControl).GetExportConfig();
            if (storedConfig is null)
            {
                return;
            }

            if (SaveStoredConfigDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            try
            {
                StoredConfigRepository.SaveDeviceConfig(SaveStoredConfigDialog.FileName, storedConfig);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                MessageBox.Show(this, ex.Message, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Resets the device shown on the current page, then reloads its settings so the page
        /// reflects the defaults.
        /// </summary>
        public void ResetToFactoryDefaults()
        {
            var deviceControl = (IDeviceConfigurationControl)_currentPageControl;
            UseWaitCursor = true;
            BrisaZoDeviceInfo deviceInfo;
            try
            {
                // Returns the device to act on, or null when the action should not go ahead, in
                // which case nothing is reset.
                deviceInfo = ToolBox.CheckConnectedDeviceAction(deviceControl.SerialNumber, deviceControl.RadioMacId, Resources.MainForm_ResetFactoryDefaults, true,
                    deviceControl.GetValidFactoryDeviceTypes(), this);
                if (deviceInfo is null)
                {
                    // Returning inside try still runs finally, so the wait cursor is cleared.
                    return;
                }

                using var device = BrisaZoDevice.Open(deviceInfo.SerialNumber);
                device.ResetToFactoryDefaults();
                device.Close();
                // Leaves a 100 ms pause between closing the device and the reload below, which
                // opens it again.
                Thread.Sleep(100);
                deviceControl.LoadConfigurationFromDevice(deviceInfo.SerialNumber);
            }
            catch (FtdiException ex)
            {
                // After a USB error in the reset or the reload, the success message does not
                // appear.
                ToolBox.ShowUsbCommunicationException(ex, this);
                return;
            }
            finally
            {
                UseWaitCursor = false;
            }

            MessageBox.Show(this, Resources.MainForm_ResetToFactroyDefaults_Success, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
