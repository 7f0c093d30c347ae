/*
 * Modal two-choice dialog: each button stores its choice and closes the form, and
 * ShowAskUserDialog returns the stored choice once ShowDialog ends.
 */
using System;
using System.Windows.Forms;
using BrisaZo.Properties;

namespace BrisaZo
{
    public partial class NewBrisaZoForm : Form
    {
        private NewBrisaZoDialogResult _result;

        public NewBrisaZoForm()
        {
            InitializeComponent();
        }

        public static NewBrisaZoDialogResult ShowAskUserDialog(IWin32Window owner)
        {
            using var form = new NewBrisaZoForm();
            form.ShowDialog(owner);
            // Closing the window any other way returns the enum's default value, since neither
            // button set _result.
            return form._result;
        }

        private void CreateNewButton_Click(object sender, EventArgs e)
        {
            _result = NewBrisaZoDialogResult.CreateNewNetId;
            Close();
        }

        private void ImportFromFileButton_Click(object sender, EventArgs e)
        {
            _result = NewBrisaZoDialogResult.ImportConfig;
            Close();
        }
    }
}
