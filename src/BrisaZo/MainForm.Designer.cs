namespace BrisaZo
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.OpenStoredConfigDialog = new System.Windows.Forms.OpenFileDialog();
            this.SaveStoredConfigDialog = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // OpenStoredConfigDialog
            // 
            this.OpenStoredConfigDialog.DefaultExt = "json";
            resources.ApplyResources(this.OpenStoredConfigDialog, "OpenStoredConfigDialog");
            this.OpenStoredConfigDialog.RestoreDirectory = true;
            // 
            // SaveStoredConfigDialog
            // 
            this.SaveStoredConfigDialog.DefaultExt = "json";
            resources.ApplyResources(this.SaveStoredConfigDialog, "SaveStoredConfigDialog");
            this.SaveStoredConfigDialog.RestoreDirectory = true;
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.OpenFileDialog OpenStoredConfigDialog;
        private System.Windows.Forms.SaveFileDialog SaveStoredConfigDialog;
    }
}
