namespace BrisaZo
{
    partial class NewBrisaZoForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewBrisaZoForm));
            this.label2 = new System.Windows.Forms.Label();
            this.ImportFromFileButton = new System.Windows.Forms.Button();
            this.CreateNewButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // ImportFromFileButton
            // 
            resources.ApplyResources(this.ImportFromFileButton, "ImportFromFileButton");
            this.ImportFromFileButton.Name = "ImportFromFileButton";
            this.ImportFromFileButton.UseVisualStyleBackColor = true;
            this.ImportFromFileButton.Click += new System.EventHandler(this.ImportFromFileButton_Click);
            // 
            // CreateNewButton
            // 
            resources.ApplyResources(this.CreateNewButton, "CreateNewButton");
            this.CreateNewButton.Name = "CreateNewButton";
            this.CreateNewButton.UseVisualStyleBackColor = true;
            this.CreateNewButton.Click += new System.EventHandler(this.CreateNewButton_Click);
            // 
            // NewBrisaZoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CreateNewButton);
            this.Controls.Add(this.ImportFromFileButton);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewBrisaZoForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button ImportFromFileButton;
        private System.Windows.Forms.Button CreateNewButton;
    }
}
