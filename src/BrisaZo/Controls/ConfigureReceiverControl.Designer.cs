namespace BrisaZo.Controls;

partial class ConfigureReceiverControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureReceiverControl));
            this.RadioChannelCombo = new System.Windows.Forms.ComboBox();
            this.RadioNetworkTextBox = new System.Windows.Forms.TextBox();
            this.RadioChannelTitle = new System.Windows.Forms.Label();
            this.RadioNetworkIdTitle = new System.Windows.Forms.Label();
            this.SaveToDeviceButton = new System.Windows.Forms.Button();
            this.RadioNetworkIdExample = new System.Windows.Forms.Label();
            this.DeviceImage = new System.Windows.Forms.PictureBox();
            this.DiscardChangesButton = new System.Windows.Forms.Button();
            this.ResetToFactoryButton = new System.Windows.Forms.Button();
            this.ImportFromFileButton = new System.Windows.Forms.Button();
            this.ConfigHintLabel = new System.Windows.Forms.Label();
            this.TierStateControl5 = new BrisaZo.Controls.TierStateControl();
            this.TierStateControl4 = new BrisaZo.Controls.TierStateControl();
            this.TierStateControl3 = new BrisaZo.Controls.TierStateControl();
            this.TierStateControl2 = new BrisaZo.Controls.TierStateControl();
            this.TierStateControl1 = new BrisaZo.Controls.TierStateControl();
            this.AdvancedMappingPanel = new System.Windows.Forms.Panel();
            this.ReceiverTierAction1 = new System.Windows.Forms.ComboBox();
            this.ReceiverTierAction2 = new System.Windows.Forms.ComboBox();
            this.ReceiverTierAction3 = new System.Windows.Forms.ComboBox();
            this.ReceiverTierAction4 = new System.Windows.Forms.ComboBox();
            this.ReceiverTierAction5 = new System.Windows.Forms.ComboBox();
            this.SignalTowerSocket = new System.Windows.Forms.PictureBox();
            this.SignalTowerDevice = new System.Windows.Forms.Panel();
            this.ConfigGroupBox = new System.Windows.Forms.GroupBox();
            this.AdvancedMappingRadio = new System.Windows.Forms.RadioButton();
            this.DefaultMappingRadio = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.DeviceImage)).BeginInit();
            this.AdvancedMappingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SignalTowerSocket)).BeginInit();
            this.ConfigGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // RadioChannelCombo
            // 
            this.RadioChannelCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RadioChannelCombo.FormattingEnabled = true;
            resources.ApplyResources(this.RadioChannelCombo, "RadioChannelCombo");
            this.RadioChannelCombo.Name = "RadioChannelCombo";
            // 
            // RadioNetworkTextBox
            // 
            resources.ApplyResources(this.RadioNetworkTextBox, "RadioNetworkTextBox");
            this.RadioNetworkTextBox.Name = "RadioNetworkTextBox";
            // 
            // RadioChannelTitle
            // 
            resources.ApplyResources(this.RadioChannelTitle, "RadioChannelTitle");
            this.RadioChannelTitle.Name = "RadioChannelTitle";
            // 
            // RadioNetworkIdTitle
            // 
            resources.ApplyResources(this.RadioNetworkIdTitle, "RadioNetworkIdTitle");
            this.RadioNetworkIdTitle.Name = "RadioNetworkIdTitle";
            // 
            // SaveToDeviceButton
            // 
            resources.ApplyResources(this.SaveToDeviceButton, "SaveToDeviceButton");
            this.SaveToDeviceButton.Name = "SaveToDeviceButton";
            this.SaveToDeviceButton.UseVisualStyleBackColor = true;
            this.SaveToDeviceButton.Click += new System.EventHandler(this.SaveToDeviceButton_Click);
            // 
            // RadioNetworkIdExample
            // 
            resources.ApplyResources(this.RadioNetworkIdExample, "RadioNetworkIdExample");
            this.RadioNetworkIdExample.Name = "RadioNetworkIdExample";
            // 
            // DeviceImage
            // 
            this.DeviceImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.DeviceImage, "DeviceImage");
            this.DeviceImage.Name = "DeviceImage";
            this.DeviceImage.TabStop = false;
            // 
            // DiscardChangesButton
            // 
            resources.ApplyResources(this.DiscardChangesButton, "DiscardChangesButton");
            this.DiscardChangesButton.Name = "DiscardChangesButton";
            this.DiscardChangesButton.UseVisualStyleBackColor = true;
            this.DiscardChangesButton.Click += new System.EventHandler(this.DiscardChangesButton_Click);
            // 
            // ResetToFactoryButton
            // 
            resources.ApplyResources(this.ResetToFactoryButton, "ResetToFactoryButton");
            this.ResetToFactoryButton.Name = "ResetToFactoryButton";
            this.ResetToFactoryButton.UseVisualStyleBackColor = true;
            this.ResetToFactoryButton.Click += new System.EventHandler(this.ResetToFactoryButton_Click);
            // 
            // ImportFromFileButton
            // 
            resources.ApplyResources(this.ImportFromFileButton, "ImportFromFileButton");
            this.ImportFromFileButton.Name = "ImportFromFileButton";
            this.ImportFromFileButton.UseVisualStyleBackColor = true;
            this.ImportFromFileButton.Click += new System.EventHandler(this.ImportFromFileButton_Click);
            // 
            // ConfigHintLabel
            // 
            resources.ApplyResources(this.ConfigHintLabel, "ConfigHintLabel");
            this.ConfigHintLabel.Name = "ConfigHintLabel";
            // 
            // TierStateControl5
            // 
            resources.ApplyResources(this.TierStateControl5, "TierStateControl5");
            this.TierStateControl5.Name = "TierStateControl5";
            this.TierStateControl5.TabStop = false;
            // 
            // TierStateControl4
            // 
            resources.ApplyResources(this.TierStateControl4, "TierStateControl4");
            this.TierStateControl4.Name = "TierStateControl4";
            this.TierStateControl4.TabStop = false;
            // 
            // TierStateControl3
            // 
            resources.ApplyResources(this.TierStateControl3, "TierStateControl3");
            this.TierStateControl3.Name = "TierStateControl3";
            this.TierStateControl3.TabStop = false;
            // 
            // TierStateControl2
            // 
            resources.ApplyResources(this.TierStateControl2, "TierStateControl2");
            this.TierStateControl2.Name = "TierStateControl2";
            this.TierStateControl2.TabStop = false;
            // 
            // TierStateControl1
            // 
            resources.ApplyResources(this.TierStateControl1, "TierStateControl1");
            this.TierStateControl1.Name = "TierStateControl1";
            this.TierStateControl1.TabStop = false;
            // 
            // AdvancedMappingPanel
            // 
            this.AdvancedMappingPanel.Controls.Add(this.ReceiverTierAction1);
            this.AdvancedMappingPanel.Controls.Add(this.ReceiverTierAction2);
            this.AdvancedMappingPanel.Controls.Add(this.ReceiverTierAction3);
            this.AdvancedMappingPanel.Controls.Add(this.ReceiverTierAction4);
            this.AdvancedMappingPanel.Controls.Add(this.ReceiverTierAction5);
            this.AdvancedMappingPanel.Controls.Add(this.SignalTowerSocket);
            this.AdvancedMappingPanel.Controls.Add(this.SignalTowerDevice);
            this.AdvancedMappingPanel.Controls.Add(this.TierStateControl5);
            this.AdvancedMappingPanel.Controls.Add(this.TierStateControl1);
            this.AdvancedMappingPanel.Controls.Add(this.TierStateControl4);
            this.AdvancedMappingPanel.Controls.Add(this.TierStateControl2);
            this.AdvancedMappingPanel.Controls.Add(this.TierStateControl3);
            resources.ApplyResources(this.AdvancedMappingPanel, "AdvancedMappingPanel");
            this.AdvancedMappingPanel.Name = "AdvancedMappingPanel";
            // 
            // ReceiverTierAction1
            // 
            this.ReceiverTierAction1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ReceiverTierAction1.FormattingEnabled = true;
            resources.ApplyResources(this.ReceiverTierAction1, "ReceiverTierAction1");
            this.ReceiverTierAction1.Name = "ReceiverTierAction1";
            // 
            // ReceiverTierAction2
            // 
            this.ReceiverTierAction2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ReceiverTierAction2.FormattingEnabled = true;
            resources.ApplyResources(this.ReceiverTierAction2, "ReceiverTierAction2");
            this.ReceiverTierAction2.Name = "ReceiverTierAction2";
            // 
            // ReceiverTierAction3
            // 
            this.ReceiverTierAction3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ReceiverTierAction3.FormattingEnabled = true;
            resources.ApplyResources(this.ReceiverTierAction3, "ReceiverTierAction3");
            this.ReceiverTierAction3.Name = "ReceiverTierAction3";
            // 
            // ReceiverTierAction4
            // 
            this.ReceiverTierAction4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ReceiverTierAction4.FormattingEnabled = true;
            resources.ApplyResources(this.ReceiverTierAction4, "ReceiverTierAction4");
            this.ReceiverTierAction4.Name = "ReceiverTierAction4";
            // 
            // ReceiverTierAction5
            // 
            this.ReceiverTierAction5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ReceiverTierAction5.FormattingEnabled = true;
            resources.ApplyResources(this.ReceiverTierAction5, "ReceiverTierAction5");
            this.ReceiverTierAction5.Name = "ReceiverTierAction5";
            // 
            // SignalTowerSocket
            // 
            resources.ApplyResources(this.SignalTowerSocket, "SignalTowerSocket");
            this.SignalTowerSocket.Name = "SignalTowerSocket";
            this.SignalTowerSocket.TabStop = false;
            // 
            // SignalTowerDevice
            // 
            this.SignalTowerDevice.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.SignalTowerDevice, "SignalTowerDevice");
            this.SignalTowerDevice.Name = "SignalTowerDevice";
            // 
            // ConfigGroupBox
            // 
            resources.ApplyResources(this.ConfigGroupBox, "ConfigGroupBox");
            this.ConfigGroupBox.Controls.Add(this.AdvancedMappingRadio);
            this.ConfigGroupBox.Controls.Add(this.DefaultMappingRadio);
            this.ConfigGroupBox.Controls.Add(this.AdvancedMappingPanel);
            this.ConfigGroupBox.Name = "ConfigGroupBox";
            this.ConfigGroupBox.TabStop = false;
            // 
            // AdvancedMappingRadio
            // 
            resources.ApplyResources(this.AdvancedMappingRadio, "AdvancedMappingRadio");
            this.AdvancedMappingRadio.Name = "AdvancedMappingRadio";
            this.AdvancedMappingRadio.UseVisualStyleBackColor = true;
            this.AdvancedMappingRadio.CheckedChanged += new System.EventHandler(this.AdvancedMappingRadio_CheckedChanged);
            // 
            // DefaultMappingRadio
            // 
            resources.ApplyResources(this.DefaultMappingRadio, "DefaultMappingRadio");
            this.DefaultMappingRadio.Checked = true;
            this.DefaultMappingRadio.Name = "DefaultMappingRadio";
            this.DefaultMappingRadio.TabStop = true;
            this.DefaultMappingRadio.UseVisualStyleBackColor = true;
            this.DefaultMappingRadio.CheckedChanged += new System.EventHandler(this.DefaultMappingRadio_CheckedChanged);
            // 
            // ConfigureReceiverControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ConfigGroupBox);
            this.Controls.Add(this.ConfigHintLabel);
            this.Controls.Add(this.DiscardChangesButton);
            this.Controls.Add(this.ResetToFactoryButton);
            this.Controls.Add(this.ImportFromFileButton);
            this.Controls.Add(this.DeviceImage);
            this.Controls.Add(this.RadioNetworkIdExample);
            this.Controls.Add(this.SaveToDeviceButton);
            this.Controls.Add(this.RadioNetworkIdTitle);
            this.Controls.Add(this.RadioChannelTitle);
            this.Controls.Add(this.RadioNetworkTextBox);
            this.Controls.Add(this.RadioChannelCombo);
            this.Name = "ConfigureReceiverControl";
            ((System.ComponentModel.ISupportInitialize)(this.DeviceImage)).EndInit();
            this.AdvancedMappingPanel.ResumeLayout(false);
            this.AdvancedMappingPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SignalTowerSocket)).EndInit();
            this.ConfigGroupBox.ResumeLayout(false);
            this.ConfigGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
    }
    #endregion

    private System.Windows.Forms.ComboBox RadioChannelCombo;
    private System.Windows.Forms.TextBox RadioNetworkTextBox;
    private System.Windows.Forms.Label RadioChannelTitle;
    private System.Windows.Forms.Label RadioNetworkIdTitle;
    private System.Windows.Forms.Button SaveToDeviceButton;
    private System.Windows.Forms.Label RadioNetworkIdExample;
    private System.Windows.Forms.PictureBox DeviceImage;
    private System.Windows.Forms.Button DiscardChangesButton;
    private System.Windows.Forms.Button ResetToFactoryButton;
    private System.Windows.Forms.Button ImportFromFileButton;
    private System.Windows.Forms.Label ConfigHintLabel;
    private TierStateControl TierStateControl5;
    private TierStateControl TierStateControl4;
    private TierStateControl TierStateControl3;
    private TierStateControl TierStateControl2;
    private TierStateControl TierStateControl1;
    private System.Windows.Forms.Panel AdvancedMappingPanel;
    private System.Windows.Forms.Panel SignalTowerDevice;
    private System.Windows.Forms.PictureBox SignalTowerSocket;
    private System.Windows.Forms.ComboBox ReceiverTierAction1;
    private System.Windows.Forms.ComboBox ReceiverTierAction2;
    private System.Windows.Forms.ComboBox ReceiverTierAction3;
    private System.Windows.Forms.ComboBox ReceiverTierAction4;
    private System.Windows.Forms.ComboBox ReceiverTierAction5;
    private System.Windows.Forms.GroupBox ConfigGroupBox;
    private System.Windows.Forms.RadioButton AdvancedMappingRadio;
    private System.Windows.Forms.RadioButton DefaultMappingRadio;
}
