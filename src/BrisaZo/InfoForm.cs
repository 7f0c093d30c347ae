/*
 * The About dialog: the logo, the product name, then version, build time and release type from the
 * embedded release information. Without release information the assembly version is shown and the
 * build counts as no official release. Enter, Escape or the button close it.
 */
using System.ComponentModel;
using System.Reflection;
using BrisaZo.Models;

namespace BrisaZo;

public class InfoForm : Form
{
    public InfoForm()
    {
        InitializeComponent();

        var releaseVersionInfo = ToolBox.ReadReleaseVersionInfo();
        // ReadReleaseVersionInfo can return null, so the null-conditional access picks the
        // executing assembly's version string when no release information exists.
        var version = releaseVersionInfo?.Version ?? Assembly.GetExecutingAssembly().GetName().Version.ToString();

        ProductLabel.Text = Application.ProductName;
        // The build-time line is appended only when release information exists. Info_BuildTime is
        // a format string that takes BuildTime as its single argument.
        VersionLabel.Text = Properties.Resources.Info_Version + " " + version +
                            (releaseVersionInfo is null ? string.Empty :
                                Environment.NewLine + string.Format(Properties.Resources.Info_BuildTime, releaseVersionInfo.BuildTime));
        // The switch is on a nullable ReleaseType. Both null (no release information) and any type
        // other than RTM or Beta, such as ReleaseType.DevSnapshot, fall to the default arm and
        // show the two-line no-official-release text.
        ReleaseTypeLabel.Text = releaseVersionInfo?.ReleaseType switch
        {
            ReleaseType.RTM => Properties.Resources.Info_VersionRTM,
            ReleaseType.Beta => Properties.Resources.Info_VersionBeta,
            _ => Properties.Resources.Info_NoOfficialRelease + Environment.NewLine + Properties.Resources.Info_OnlyTesting,
        };
    }

    private void CloseButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private IContainer components = null;

    private PictureBox LogoPictureBox;
    private Label ProductLabel;
    private Label VersionLabel;
    private Label ReleaseTypeLabel;
    private Button CloseButton;

    /// <summary>
    /// The window title takes the Menu_About text with its trailing dots trimmed. For example, a
    /// menu entry "About BrisaZo..." gives the title "About BrisaZo". BeginInit and SuspendLayout
    /// are paired with EndInit and ResumeLayout so that layout runs once, after every control is
    /// set.
    /// </summary>
    private void InitializeComponent()
    {
        LogoPictureBox = new PictureBox();
        ProductLabel = new Label();
        VersionLabel = new Label();
        ReleaseTypeLabel = new Label();
        CloseButton = new Button();
        ((ISupportInitialize)LogoPictureBox).BeginInit();
        SuspendLayout();
        // 
        // LogoPictureBox
        // 
        LogoPictureBox.Image = new Bitmap(Properties.Resources.Garnelia_Logo_RGB_150px);
        LogoPictureBox.Location = new Point(12, 12);
        LogoPictureBox.Name = "LogoPictureBox";
        LogoPictureBox.Size = new Size(150, 60);
        LogoPictureBox.TabStop = false;
        // 
        // ProductLabel
        // 
        ProductLabel.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
        ProductLabel.Location = new Point(180, 12);
        ProductLabel.Name = "ProductLabel";
        ProductLabel.Size = new Size(280, 24);
        // 
        // VersionLabel
        // 
        VersionLabel.Location = new Point(180, 44);
        VersionLabel.Name = "VersionLabel";
        VersionLabel.Size = new Size(280, 40);
        // 
        // ReleaseTypeLabel
        // 
        ReleaseTypeLabel.Location = new Point(180, 90);
        ReleaseTypeLabel.Name = "ReleaseTypeLabel";
        ReleaseTypeLabel.Size = new Size(280, 40);
        // 
        // CloseButton
        // 
        CloseButton.Location = new Point(375, 140);
        CloseButton.Name = "CloseButton";
        CloseButton.Size = new Size(85, 28);
        CloseButton.Text = "OK";
        CloseButton.UseVisualStyleBackColor = true;
        CloseButton.Click += CloseButton_Click;
        // 
        // InfoForm
        // 
        AcceptButton = CloseButton;
        CancelButton = CloseButton;
        ClientSize = new Size(472, 180);
        Controls.Add(LogoPictureBox);
        Controls.Add(ProductLabel);
        Controls.Add(VersionLabel);
        Controls.Add(ReleaseTypeLabel);
        Controls.Add(CloseButton);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "InfoForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = string.Format(Properties.Resources.Menu_About, Application.ProductName).TrimEnd('.');
        ((ISupportInitialize)LogoPictureBox).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
