/*
 * Choices NewBrisaZoDialog can return, with Cancel fixed at zero.
 */
using System.Windows.Forms;

namespace BrisaZo
{
    public enum NewBrisaZoDialogResult
    {
        Cancel = 0,
        CreateNewNetId = 1,
        ImportConfig = 2
    }
}
