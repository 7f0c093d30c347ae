/*
 * Waits on a start page for exactly one USB device and raises DeviceDetected when one appears. Two
 * designer timers drive it: a 50 ms timer repaints so that OnPaint turns the hourglass, and a 1000
 * ms timer scans USB. The scan timer is switched off during each scan and switched back on unless
 * a device was reported, so a detection stops both polling and spinning. A serial number given to
 * the constructor is skipped until it leaves the device list.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

using BrisaZo.FTDI;

namespace BrisaZo.Controls
{
    public enum ButtonPressType
    {
        ShortPress = 0,
        LongPress = 1
    }

    public interface IBackgroundScanControl
    {
        bool BackgroundScanEnabled { get; set; }
    }

    public partial class ScanForDeviceControl : System.Windows.Forms.UserControl, IBackgroundScanControl
    {
        /// <summary>
        /// Degrees, advanced on each paint and kept in the range (0, 360].
        /// </summary>
        private float _currentAngle = 0;

        /// <summary>
        /// Degrees per paint; with RotationTimer at 50 ms this is about 40 degrees per second.
        /// </summary>
        private readonly float _rotationStep = 2;

        private readonly Image _loadingImage = BrisaZo.Properties.Resources.hourglass_48x48;

        public bool BackgroundScanEnabled { get; set; } = true;

        /// <summary>
        /// Cleared once no listed device has this serial, so a later reconnect of that device is
        /// reported.
        /// </summary>
        private string _ignoreSerialNumber;

        public event EventHandler<DeviceDetectedEventArgs> DeviceDetected;

        public ScanForDeviceControl(string ignoreSerialNumber)
        {
            InitializeComponent();

            this.DoubleBuffered = true;
            _ignoreSerialNumber = ignoreSerialNumber;
            this.UsbDriverInstallLabel.Visible = false;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // The angle only moves while scanning is pending, so the hourglass freezes once a
            // device is reported or while a scan's message box is open.
            if (this.ScanUSBTimer.Enabled)
            {
                _currentAngle += _rotationStep;
            }
            // One subtraction suffices because the step is only 2, e.g. 361 becomes 1.
            if (_currentAngle > 360)
            {
                _currentAngle -= 360;
            }

            base.OnPaint(e);

            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            // An etched divider: a dark line plus a light line one pixel right, midway between
            // TitleLabel's left and QuickstartLabel's right.
            int x = (this.TitleLabel.Left + this.QuickstartLabel.Right) / 2;
            g.DrawLine(System.Drawing.SystemPens.ControlDark, x, this.QuickstartLabel.Top, x, this.QuickstartLabel.Bottom);
            g.DrawLine(System.Drawing.SystemPens.ControlLight, x + 1, this.QuickstartLabel.Top, x + 1, this.QuickstartLabel.Bottom);

            // Pivot point below TitleLabel's centre; e.g. Bottom 100, WaitLabel.Top 200, 48 px
            // image gives y = (100+200-48)/2 = 126, and the image is drawn centred on it.
            g.TranslateTransform(((this.TitleLabel.Width / 2) + this.TitleLabel.Left), ((this.TitleLabel.Bottom + this.WaitLabel.Top - _loadingImage.Height) / 2.0f));
            g.RotateTransform(_currentAngle);
            g.TranslateTransform(-(_loadingImage.Width / 2.0f), -(_loadingImage.Height / 2.0f));
            g.DrawImage(_loadingImage, 0, 0, _loadingImage.Width, _loadingImage.Height);
        }

        private void RotationTimer_Tick(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void ScanUSBTimer_Tick(object sender, EventArgs e)
        {
            if(!BackgroundScanEnabled)
            {
                return;
            }

            bool deviceDetected = false;
            // Off first so no tick can re-enter while the modal message box pumps messages; the
            // finally block turns it back on.
            ScanUSBTimer.Enabled = false;
            try
            {
                // With the driver missing, the label stays up and the finally block retries every
                // second.
                if (!Device.IsFtdiDriverInstalledAndWorking())
                {
                    this.UsbDriverInstallLabel.Visible = true;
                    return;
                }

                this.UsbDriverInstallLabel.Visible = false;

                var deviceInfoList = Hardware.BrisaZoDevice.GetDeviceInfoList(false);
                if(!deviceInfoList.Any(x => x.SerialNumber == _ignoreSerialNumber))
                {
                    _ignoreSerialNumber = string.Empty;
                }

                // The warning shows again each second after it is dismissed, until at most one
                // device remains.
                if (deviceInfoList.Count > 1)
                {
                    System.Windows.Forms.MessageBox.Show(this, string.Format(BrisaZo.Properties.Resources.ScanForDeviceControl_ScanUSBTimer_Tick_MoreThanOneDevice, System.Windows.Forms.Application.ProductName, deviceInfoList.Count), BrisaZo.Properties.Resources.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                if (deviceInfoList.Count == 1)
                {
                    var deviceInfo = deviceInfoList.Single();
                    // The device that was ignored at start is still attached, so keep waiting.
                    if(deviceInfo.SerialNumber == _ignoreSerialNumber)
                    {
                        return;
                    }

                    // Set before invoking, so the timer stays off even if a handler throws.
                    deviceDetected = true;
                    DeviceDetected?.Invoke(this, new DeviceDetectedEventArgs { DeviceInfo = deviceInfo });
                }
            }
            finally
            {
                if(!deviceDetected)
                {
                    ScanUSBTimer.Enabled = true;
                }
            }
        }
    }
}
