/*
 * Shows one fixed status image that is set up entirely by designer code.
 */
using System.Windows.Forms;

namespace BrisaZo.Controls
{
    public partial class TierStateControl : UserControl
    {

        public TierStateControl()
        {
            InitializeComponent();
            
        }
    }
}
