/*
 * Shows the full details of an exception (Errors.DisplayError) in a read-only text box.
 */
using System.Windows.Forms;

namespace Norvovik.Util.Forme
{
    public partial class ErrHandler : Form
    {
        public ErrHandler()
        {
            InitializeComponent();
        }

        /// <summary>Tekst greške koji se prikazuje.</summary>
        public string ErrText
        {
            get { return this.txtGreska.Text; }
            set { this.txtGreska.Text = value; }
        }
    }
}
