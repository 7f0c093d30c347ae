namespace BrisaZo.Controls
{
    partial class ConfigureButtonBoxControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureButtonBoxControl));
            this.ConfigTabControl = new System.Windows.Forms.TabControl();
            this.ActionTabPage = new System.Windows.Forms.TabPage();
            this.LongPressTitle = new System.Windows.Forms.Label();
            this.Button1LongPressActionCombo = new System.Windows.Forms.ComboBox();
            this.Button2LongPressActionCombo = new System.Windows.Forms.ComboBox();
            this.Button3LongPressActionCombo = new System.Windows.Forms.ComboBox();
            this.Button4LongPressActionCombo = new System.Windows.Forms.ComboBox();
            this.Button5LongPressActionCombo = new System.Windows.Forms.ComboBox();
            this.ShortPressTitle = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tierStateControl5 = new BrisaZo.Controls.TierStateControl();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tierStateControl4 = new BrisaZo.Controls.TierStateControl();
            this.tierStateControl3 = new BrisaZo.Controls.TierStateControl();
            this.tierStateControl2 = new BrisaZo.Controls.TierStateControl();
            this.tierStateControl1 = new BrisaZo.Controls.TierStateControl();
            this.Button1ShortPressActionCombo = new System.Windows.Forms.ComboBox();
            this.Button2ShortPressActionCombo = new System.Windows.Forms.ComboBox();
            this.Button3ShortPressActionCombo = new System.Windows.Forms.ComboBox();
            this.Button4ShortPressActionCombo = new System.Windows.Forms.ComboBox();
            this.Button5ShortPressActionCombo = new System.Windows.Forms.ComboBox();
            this.ButtonTabPage = new System.Windows.Forms.TabPage();
            this.ColorCombo = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.ExternalPowerPanel = new System.Windows.Forms.Panel();
            this.ExternalPowerShowTier5Radio = new System.Windows.Forms.RadioButton();
            this.ExternalPowerShowTier4Radio = new System.Windows.Forms.RadioButton();
            this.ExternalPowerShowTier3Radio = new System.Windows.Forms.RadioButton();
            this.ExternalPowerShowTier2Radio = new System.Windows.Forms.RadioButton();
            this.ExternalPowerShowTier1Radio = new System.Windows.Forms.RadioButton();
            this.ExternalPowerSameAsBatteryRadio = new System.Windows.Forms.RadioButton();
            this.BatteryPanel = new System.Windows.Forms.Panel();
            this.BatteryPowerOffRadio = new System.Windows.Forms.RadioButton();
            this.BatteryPowerOnWhenPressedRadio = new System.Windows.Forms.RadioButton();
            this.ExternalPowerTitle = new System.Windows.Forms.Label();
            this.BatteryTitle = new System.Windows.Forms.Label();
            this.RadioNetworkIdExample = new System.Windows.Forms.Label();
            this.RadioNetworkIdTitle = new System.Windows.Forms.Label();
            this.RadioChannelTitle = new System.Windows.Forms.Label();
            this.RadioNetworkTextBox = new System.Windows.Forms.TextBox();
            this.RadioChannelCombo = new System.Windows.Forms.ComboBox();
            this.SaveToDeviceButton = new System.Windows.Forms.Button();
            this.ImportFromFileButton = new System.Windows.Forms.Button();
            this.ExportToFileButton = new System.Windows.Forms.Button();
            this.ResetToFactoryButton = new System.Windows.Forms.Button();
            this.DiscardChangesButton = new System.Windows.Forms.Button();
            this.brisaZoBoxControl = new BrisaZo.Controls.BrisaZoBoxControl();
            this.label1 = new System.Windows.Forms.Label();
            this.ConfigTabControl.SuspendLayout();
            this.ActionTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.ButtonTabPage.SuspendLayout();
            this.ExternalPowerPanel.SuspendLayout();
            this.BatteryPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ConfigTabControl
            // 
            resources.ApplyResources(this.ConfigTabControl, "ConfigTabControl");
            this.ConfigTabControl.Controls.Add(this.ActionTabPage);
            this.ConfigTabControl.Controls.Add(this.ButtonTabPage);
            this.ConfigTabControl.Name = "ConfigTabControl";
            this.ConfigTabControl.SelectedIndex = 0;
            // 
            // ActionTabPage
            // 
            this.ActionTabPage.Controls.Add(this.LongPressTitle);
            this.ActionTabPage.Controls.Add(this.Button1LongPressActionCombo);
            this.ActionTabPage.Controls.Add(this.Button2LongPressActionCombo);
            this.ActionTabPage.Controls.Add(this.Button3LongPressActionCombo);
            this.ActionTabPage.Controls.Add(this.Button4LongPressActionCombo);
            this.ActionTabPage.Controls.Add(this.Button5LongPressActionCombo);
            this.ActionTabPage.Controls.Add(this.ShortPressTitle);
            this.ActionTabPage.Controls.Add(this.label2);
            this.ActionTabPage.Controls.Add(this.label6);
            this.ActionTabPage.Controls.Add(this.panel3);
            this.ActionTabPage.Controls.Add(this.tierStateControl5);
            this.ActionTabPage.Controls.Add(this.pictureBox1);
            this.ActionTabPage.Controls.Add(this.tierStateControl4);
            this.ActionTabPage.Controls.Add(this.tierStateControl3);
            this.ActionTabPage.Controls.Add(this.tierStateControl2);
            this.ActionTabPage.Controls.Add(this.tierStateControl1);
            this.ActionTabPage.Controls.Add(this.Button1ShortPressActionCombo);
            this.ActionTabPage.Controls.Add(this.Button2ShortPressActionCombo);
            this.ActionTabPage.Controls.Add(this.Button3ShortPressActionCombo);
            this.ActionTabPage.Controls.Add(this.Button4ShortPressActionCombo);
            this.ActionTabPage.Controls.Add(this.Button5ShortPressActionCombo);
            resources.ApplyResources(this.ActionTabPage, "ActionTabPage");
            this.ActionTabPage.Name = "ActionTabPage";
            this.ActionTabPage.UseVisualStyleBackColor = true;
            // 
            // LongPressTitle
            // 
            resources.ApplyResources(this.LongPressTitle, "LongPressTitle");
            this.LongPressTitle.Name = "LongPressTitle";
            // 
            // Button1LongPressActionCombo
            // 
            this.Button1LongPressActionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Button1LongPressActionCombo.FormattingEnabled = true;
            resources.ApplyResources(this.Button1LongPressActionCombo, "Button1LongPressActionCombo");
            this.Button1LongPressActionCombo.Name = "Button1LongPressActionCombo";
            // 
            // Button2LongPressActionCombo
            // 
            this.Button2LongPressActionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Button2LongPressActionCombo.FormattingEnabled = true;
            resources.ApplyResources(this.Button2LongPressActionCombo, "Button2LongPressActionCombo");
            this.Button2LongPressActionCombo.Name = "Button2LongPressActionCombo";
            // 
            // Button3LongPressActionCombo
            // 
            this.Button3LongPressActionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Button3LongPressActionCombo.FormattingEnabled = true;
            resources.ApplyResources(this.Button3LongPressActionCombo, "Button3LongPressActionCombo");
            this.Button3LongPressActionCombo.Name = "Button3LongPressActionCombo";
            // 
            // Button4LongPressActionCombo
            // 
            this.Button4LongPressActionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Button4LongPressActionCombo.FormattingEnabled = true;
            resources.ApplyResources(this.Button4LongPressActionCombo, "Button4LongPressActionCombo");
            this.Button4LongPressActionCombo.Name = "Button4LongPressActionCombo";
            // 
            // Button5LongPressActionCombo
            // 
            this.Button5LongPressActionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Button5LongPressActionCombo.FormattingEnabled = true;
            resources.ApplyResources(this.Button5LongPressActionCombo, "Button5LongPressActionCombo");
            this.Button5LongPressActionCombo.Name = "Button5LongPressActionCombo";
            // 
            // ShortPressTitle
            // 
            resources.ApplyResources(this.ShortPressTitle, "ShortPressTitle");
            this.ShortPressTitle.Name = "ShortPressTitle";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // tierStateControl5
            // 
            resources.ApplyResources(this.tierStateControl5, "tierStateControl5");
            this.tierStateControl5.Name = "tierStateControl5";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // tierStateControl4
            // 
            resources.ApplyResources(this.tierStateControl4, "tierStateControl4");
            this.tierStateControl4.Name = "tierStateControl4";
            // 
            // tierStateControl3
            // 
            resources.ApplyResources(this.tierStateControl3, "tierStateControl3");
            this.tierStateControl3.Name = "tierStateControl3";
            // 
            // tierStateControl2
            // 
            resources.ApplyResources(this.tierStateControl2, "tierStateControl2");
            this.tierStateControl2.Name = "tierStateControl2";
            // 
            // tierStateControl1
            // 
            resources.ApplyResources(this.tierStateControl1, "tierStateControl1");
            this.tierStateControl1.Name = "tierStateControl1";
            // 
            // Button1ShortPressActionCombo
            // 
            this.Button1ShortPressActionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Button1ShortPressActionCombo.FormattingEnabled = true;
            resources.ApplyResources(this.Button1ShortPressActionCombo, "Button1ShortPressActionCombo");
            this.Button1ShortPressActionCombo.Name = "Button1ShortPressActionCombo";
            // 
            // Button2ShortPressActionCombo
            // 
            this.Button2ShortPressActionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Button2ShortPressActionCombo.FormattingEnabled = true;
            resources.ApplyResources(this.Button2ShortPressActionCombo, "Button2ShortPressActionCombo");
            this.Button2ShortPressActionCombo.Name = "Button2ShortPressActionCombo";
            // 
            // Button3ShortPressActionCombo
            // 
            this.Button3ShortPressActionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Button3ShortPressActionCombo.FormattingEnabled = true;
            resources.ApplyResources(this.Button3ShortPressActionCombo, "Button3ShortPressActionCombo");
            this.Button3ShortPressActionCombo.Name = "Button3ShortPressActionCombo";
            // 
            // Button4ShortPressActionCombo
            // 
            this.Button4ShortPressActionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Button4ShortPressActionCombo.FormattingEnabled = true;
            resources.ApplyResources(this.Button4ShortPressActionCombo, "Button4ShortPressActionCombo");
            this.Button4ShortPressActionCombo.Name = "Button4ShortPressActionCombo";
            // 
            // Button5ShortPressActionCombo
            // 
            this.Button5ShortPressActionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Button5ShortPressActionCombo.FormattingEnabled = true;
            resources.ApplyResources(this.Button5ShortPressActionCombo, "Button5ShortPressActionCombo");
            this.Button5ShortPressActionCombo.Name = "Button5ShortPressActionCombo";
            // 
            // ButtonTabPage
            // 
            this.ButtonTabPage.Controls.Add(this.ColorCombo);
            this.ButtonTabPage.Controls.Add(this.label7);
            this.ButtonTabPage.Controls.Add(this.ExternalPowerPanel);
            this.ButtonTabPage.Controls.Add(this.BatteryPanel);
            this.ButtonTabPage.Controls.Add(this.ExternalPowerTitle);
            this.ButtonTabPage.Controls.Add(this.BatteryTitle);
            resources.ApplyResources(this.ButtonTabPage, "ButtonTabPage");
            this.ButtonTabPage.Name = "ButtonTabPage";
            this.ButtonTabPage.UseVisualStyleBackColor = true;
            // 
            // ColorCombo
            // 
            this.ColorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColorCombo.FormattingEnabled = true;
            resources.ApplyResources(this.ColorCombo, "ColorCombo");
            this.ColorCombo.Name = "ColorCombo";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // ExternalPowerPanel
            // 
            this.ExternalPowerPanel.Controls.Add(this.ExternalPowerShowTier5Radio);
            this.ExternalPowerPanel.Controls.Add(this.ExternalPowerShowTier4Radio);
            this.ExternalPowerPanel.Controls.Add(this.ExternalPowerShowTier3Radio);
            this.ExternalPowerPanel.Controls.Add(this.ExternalPowerShowTier2Radio);
            this.ExternalPowerPanel.Controls.Add(this.ExternalPowerShowTier1Radio);
            this.ExternalPowerPanel.Controls.Add(this.ExternalPowerSameAsBatteryRadio);
            resources.ApplyResources(this.ExternalPowerPanel, "ExternalPowerPanel");
            this.ExternalPowerPanel.Name = "ExternalPowerPanel";
            // 
            // ExternalPowerShowTier5Radio
            // 
            resources.ApplyResources(this.ExternalPowerShowTier5Radio, "ExternalPowerShowTier5Radio");
            this.ExternalPowerShowTier5Radio.Name = "ExternalPowerShowTier5Radio";
            this.ExternalPowerShowTier5Radio.TabStop = true;
            this.ExternalPowerShowTier5Radio.UseVisualStyleBackColor = true;
            // 
            // ExternalPowerShowTier4Radio
            // 
            resources.ApplyResources(this.ExternalPowerShowTier4Radio, "ExternalPowerShowTier4Radio");
            this.ExternalPowerShowTier4Radio.Name = "ExternalPowerShowTier4Radio";
            this.ExternalPowerShowTier4Radio.TabStop = true;
            this.ExternalPowerShowTier4Radio.UseVisualStyleBackColor = true;
            // 
            // ExternalPowerShowTier3Radio
            // 
            resources.ApplyResources(this.ExternalPowerShowTier3Radio, "ExternalPowerShowTier3Radio");
            this.ExternalPowerShowTier3Radio.Name = "ExternalPowerShowTier3Radio";
            this.ExternalPowerShowTier3Radio.TabStop = true;
            this.ExternalPowerShowTier3Radio.UseVisualStyleBackColor = true;
            // 
            // ExternalPowerShowTier2Radio
            // 
            resources.ApplyResources(this.ExternalPowerShowTier2Radio, "ExternalPowerShowTier2Radio");
            this.ExternalPowerShowTier2Radio.Name = "ExternalPowerShowTier2Radio";
            this.ExternalPowerShowTier2Radio.TabStop = true;
            this.ExternalPowerShowTier2Radio.UseVisualStyleBackColor = true;
            // 
            // ExternalPowerShowTier1Radio
            // 
            resources.ApplyResources(this.ExternalPowerShowTier1Radio, "ExternalPowerShowTier1Radio");
            this.ExternalPowerShowTier1Radio.Name = "ExternalPowerShowTier1Radio";
            this.ExternalPowerShowTier1Radio.TabStop = true;
            this.ExternalPowerShowTier1Radio.UseVisualStyleBackColor = true;
            // 
            // ExternalPowerSameAsBatteryRadio
            // 
            resources.ApplyResources(this.ExternalPowerSameAsBatteryRadio, "ExternalPowerSameAsBatteryRadio");
            this.ExternalPowerSameAsBatteryRadio.Name = "ExternalPowerSameAsBatteryRadio";
            this.ExternalPowerSameAsBatteryRadio.TabStop = true;
            this.ExternalPowerSameAsBatteryRadio.UseVisualStyleBackColor = true;
            // 
            // BatteryPanel
            // 
            this.BatteryPanel.Controls.Add(this.BatteryPowerOffRadio);
            this.BatteryPanel.Controls.Add(this.BatteryPowerOnWhenPressedRadio);
            resources.ApplyResources(this.BatteryPanel, "BatteryPanel");
            this.BatteryPanel.Name = "BatteryPanel";
            // 
            // BatteryPowerOffRadio
            // 
            resources.ApplyResources(this.BatteryPowerOffRadio, "BatteryPowerOffRadio");
            this.BatteryPowerOffRadio.Name = "BatteryPowerOffRadio";
            this.BatteryPowerOffRadio.TabStop = true;
            this.BatteryPowerOffRadio.UseVisualStyleBackColor = true;
            this.BatteryPowerOffRadio.CheckedChanged += new System.EventHandler(this.BatteryPowerOffRadio_CheckedChanged);
            // 
            // BatteryPowerOnWhenPressedRadio
            // 
            resources.ApplyResources(this.BatteryPowerOnWhenPressedRadio, "BatteryPowerOnWhenPressedRadio");
            this.BatteryPowerOnWhenPressedRadio.Name = "BatteryPowerOnWhenPressedRadio";
            this.BatteryPowerOnWhenPressedRadio.TabStop = true;
            this.BatteryPowerOnWhenPressedRadio.UseVisualStyleBackColor = true;
            this.BatteryPowerOnWhenPressedRadio.CheckedChanged += new System.EventHandler(this.BatteryPowerOnWhenPressedRadio_CheckedChanged);
            // 
            // ExternalPowerTitle
            // 
            resources.ApplyResources(this.ExternalPowerTitle, "ExternalPowerTitle");
            this.ExternalPowerTitle.Name = "ExternalPowerTitle";
            // 
            // BatteryTitle
            // 
            resources.ApplyResources(this.BatteryTitle, "BatteryTitle");
            this.BatteryTitle.Name = "BatteryTitle";
            // 
            // RadioNetworkIdExample
            // 
            resources.ApplyResources(this.RadioNetworkIdExample, "RadioNetworkIdExample");
            this.RadioNetworkIdExample.Name = "RadioNetworkIdExample";
            // 
            // RadioNetworkIdTitle
            // 
            resources.ApplyResources(this.RadioNetworkIdTitle, "RadioNetworkIdTitle");
            this.RadioNetworkIdTitle.Name = "RadioNetworkIdTitle";
            // 
            // RadioChannelTitle
            // 
            resources.ApplyResources(this.RadioChannelTitle, "RadioChannelTitle");
            this.RadioChannelTitle.Name = "RadioChannelTitle";
            // 
            // RadioNetworkTextBox
            // 
            resources.ApplyResources(this.RadioNetworkTextBox, "RadioNetworkTextBox");
            this.RadioNetworkTextBox.Name = "RadioNetworkTextBox";
            // 
            // RadioChannelCombo
            // 
            resources.ApplyResources(this.RadioChannelCombo, "RadioChannelCombo");
            this.RadioChannelCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RadioChannelCombo.FormattingEnabled = true;
            this.RadioChannelCombo.Name = "RadioChannelCombo";
            // 
            // SaveToDeviceButton
            // 
            resources.ApplyResources(this.SaveToDeviceButton, "SaveToDeviceButton");
            this.SaveToDeviceButton.Name = "SaveToDeviceButton";
            this.SaveToDeviceButton.UseVisualStyleBackColor = true;
            this.SaveToDeviceButton.Click += new System.EventHandler(this.SaveToDeviceButton_Click);
            // 
            // ImportFromFileButton
            // 
            resources.ApplyResources(this.ImportFromFileButton, "ImportFromFileButton");
            this.ImportFromFileButton.Name = "ImportFromFileButton";
            this.ImportFromFileButton.UseVisualStyleBackColor = true;
            this.ImportFromFileButton.Click += new System.EventHandler(this.ImportFromFileButton_Click);
            // 
            // ExportToFileButton
            // 
            resources.ApplyResources(this.ExportToFileButton, "ExportToFileButton");
            this.ExportToFileButton.Name = "ExportToFileButton";
            this.ExportToFileButton.UseVisualStyleBackColor = true;
            this.ExportToFileButton.Click += new System.EventHandler(this.ExportToFileButton_Click);
            // 
            // ResetToFactoryButton
            // 
            resources.ApplyResources(this.ResetToFactoryButton, "ResetToFactoryButton");
            this.ResetToFactoryButton.Name = "ResetToFactoryButton";
            this.ResetToFactoryButton.UseVisualStyleBackColor = true;
            this.ResetToFactoryButton.Click += new System.EventHandler(this.ResetToFactoryButton_Click);
            // 
            // DiscardChangesButton
            // 
            resources.ApplyResources(this.DiscardChangesButton, "DiscardChangesButton");
            this.DiscardChangesButton.Name = "DiscardChangesButton";
            this.DiscardChangesButton.UseVisualStyleBackColor = true;
            this.DiscardChangesButton.Click += new System.EventHandler(this.DiscardChangesButton_Click);
            // 
            // brisaZoBoxControl
            // 
            this.brisaZoBoxControl.ButtonColor1 = BrisaZo.Hardware.ButtonColor.LightsOff;
            this.brisaZoBoxControl.ButtonColor2 = BrisaZo.Hardware.ButtonColor.LightsOff;
            this.brisaZoBoxControl.ButtonColor3 = BrisaZo.Hardware.ButtonColor.LightsOff;
            this.brisaZoBoxControl.ButtonColor4 = BrisaZo.Hardware.ButtonColor.LightsOff;
            this.brisaZoBoxControl.ButtonColor5 = BrisaZo.Hardware.ButtonColor.LightsOff;
            this.brisaZoBoxControl.DisplayMode = BrisaZo.Controls.BrisaZoBoxDisplayMode.Box5T;
            resources.ApplyResources(this.brisaZoBoxControl, "brisaZoBoxControl");
            this.brisaZoBoxControl.Name = "brisaZoBoxControl";
            this.brisaZoBoxControl.SelectedButtonNo = 1;
            this.brisaZoBoxControl.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ConfigureButtonBoxControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.brisaZoBoxControl);
            this.Controls.Add(this.DiscardChangesButton);
            this.Controls.Add(this.ResetToFactoryButton);
            this.Controls.Add(this.ExportToFileButton);
            this.Controls.Add(this.ImportFromFileButton);
            this.Controls.Add(this.SaveToDeviceButton);
            this.Controls.Add(this.RadioNetworkIdExample);
            this.Controls.Add(this.RadioNetworkIdTitle);
            this.Controls.Add(this.RadioChannelTitle);
            this.Controls.Add(this.RadioNetworkTextBox);
            this.Controls.Add(this.RadioChannelCombo);
            this.Controls.Add(this.ConfigTabControl);
            this.Name = "ConfigureButtonBoxControl";
            this.ConfigTabControl.ResumeLayout(false);
            this.ActionTabPage.ResumeLayout(false);
            this.ActionTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ButtonTabPage.ResumeLayout(false);
            this.ButtonTabPage.PerformLayout();
            this.ExternalPowerPanel.ResumeLayout(false);
            this.ExternalPowerPanel.PerformLayout();
            this.BatteryPanel.ResumeLayout(false);
            this.BatteryPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TabControl ConfigTabControl;
        private System.Windows.Forms.TabPage ActionTabPage;
        private System.Windows.Forms.TabPage ButtonTabPage;
        private System.Windows.Forms.ComboBox Button1ShortPressActionCombo;
        private System.Windows.Forms.ComboBox Button2ShortPressActionCombo;
        private System.Windows.Forms.ComboBox Button3ShortPressActionCombo;
        private System.Windows.Forms.ComboBox Button4ShortPressActionCombo;
        private System.Windows.Forms.ComboBox Button5ShortPressActionCombo;
        private System.Windows.Forms.Label RadioNetworkIdExample;
        private System.Windows.Forms.Label RadioNetworkIdTitle;
        private System.Windows.Forms.Label RadioChannelTitle;
        private System.Windows.Forms.TextBox RadioNetworkTextBox;
        private System.Windows.Forms.ComboBox RadioChannelCombo;
        private System.Windows.Forms.Panel ExternalPowerPanel;
        private System.Windows.Forms.Panel BatteryPanel;
        private System.Windows.Forms.RadioButton BatteryPowerOffRadio;
        private System.Windows.Forms.RadioButton BatteryPowerOnWhenPressedRadio;
        private System.Windows.Forms.Label ExternalPowerTitle;
        private System.Windows.Forms.Label BatteryTitle;
        private System.Windows.Forms.Button SaveToDeviceButton;
        private System.Windows.Forms.RadioButton ExternalPowerShowTier4Radio;
        private System.Windows.Forms.RadioButton ExternalPowerShowTier3Radio;
        private System.Windows.Forms.RadioButton ExternalPowerShowTier2Radio;
        private System.Windows.Forms.RadioButton ExternalPowerShowTier1Radio;
        private System.Windows.Forms.RadioButton ExternalPowerSameAsBatteryRadio;
        private System.Windows.Forms.RadioButton ExternalPowerShowTier5Radio;
        private System.Windows.Forms.Panel panel3;
        private TierStateControl tierStateControl5;
        private System.Windows.Forms.PictureBox pictureBox1;
        private TierStateControl tierStateControl4;
        private TierStateControl tierStateControl3;
        private TierStateControl tierStateControl2;
        private TierStateControl tierStateControl1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox ColorCombo;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button ImportFromFileButton;
        private System.Windows.Forms.Button ExportToFileButton;
        private System.Windows.Forms.Button ResetToFactoryButton;
        private System.Windows.Forms.Button DiscardChangesButton;
        private BrisaZoBoxControl brisaZoBoxControl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label ShortPressTitle;
        private System.Windows.Forms.Label LongPressTitle;
        private System.Windows.Forms.ComboBox Button1LongPressActionCombo;
        private System.Windows.Forms.ComboBox Button2LongPressActionCombo;
        private System.Windows.Forms.ComboBox Button3LongPressActionCombo;
        private System.Windows.Forms.ComboBox Button4LongPressActionCombo;
        private System.Windows.Forms.ComboBox Button5LongPressActionCombo;
    }
}
