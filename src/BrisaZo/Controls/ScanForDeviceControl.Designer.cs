namespace BrisaZo.Controls
{
    partial class ScanForDeviceControl
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanForDeviceControl));
            this.TitleLabel = new System.Windows.Forms.Label();
            this.RotationTimer = new System.Windows.Forms.Timer(this.components);
            this.WaitLabel = new System.Windows.Forms.Label();
            this.ScanUSBTimer = new System.Windows.Forms.Timer(this.components);
            this.QuickstartTitleLabel = new System.Windows.Forms.Label();
            this.QuickstartLabel = new System.Windows.Forms.Label();
            this.UsbDriverInstallLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            resources.ApplyResources(this.TitleLabel, "TitleLabel");
            this.TitleLabel.Name = "TitleLabel";
            // 
            // RotationTimer
            // 
            this.RotationTimer.Enabled = true;
            this.RotationTimer.Interval = 50;
            this.RotationTimer.Tick += new System.EventHandler(this.RotationTimer_Tick);
            // 
            // WaitLabel
            // 
            resources.ApplyResources(this.WaitLabel, "WaitLabel");
            this.WaitLabel.Name = "WaitLabel";
            // 
            // ScanUSBTimer
            // 
            this.ScanUSBTimer.Enabled = true;
            this.ScanUSBTimer.Interval = 1000;
            this.ScanUSBTimer.Tick += new System.EventHandler(this.ScanUSBTimer_Tick);
            // 
            // QuickstartTitleLabel
            // 
            resources.ApplyResources(this.QuickstartTitleLabel, "QuickstartTitleLabel");
            this.QuickstartTitleLabel.Name = "QuickstartTitleLabel";
            // 
            // QuickstartLabel
            // 
            resources.ApplyResources(this.QuickstartLabel, "QuickstartLabel");
            this.QuickstartLabel.Name = "QuickstartLabel";
            // 
            // UsbDriverInstallLabel
            // 
            resources.ApplyResources(this.UsbDriverInstallLabel, "UsbDriverInstallLabel");
            this.UsbDriverInstallLabel.Name = "UsbDriverInstallLabel";
            // 
            // ScanForDeviceControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.UsbDriverInstallLabel);
            this.Controls.Add(this.QuickstartLabel);
            this.Controls.Add(this.QuickstartTitleLabel);
            this.Controls.Add(this.WaitLabel);
            this.Controls.Add(this.TitleLabel);
            this.Name = "ScanForDeviceControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label TitleLabel;
        private System.Windows.Forms.Timer RotationTimer;
        private System.Windows.Forms.Label WaitLabel;
        private System.Windows.Forms.Timer ScanUSBTimer;
        private System.Windows.Forms.Label QuickstartTitleLabel;
        private System.Windows.Forms.Label QuickstartLabel;
        private System.Windows.Forms.Label UsbDriverInstallLabel;
    }
}
