/*
 * A splash window with no code beyond building its controls.
 */
using System.Windows.Forms;

namespace DraraLin
{
    public partial class frmSplash : Form
    {
        public frmSplash()
        {
            InitializeComponent();
        }
    }
}
