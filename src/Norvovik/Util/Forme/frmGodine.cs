/*
 * Year picker for one company (NorvovikSys.GodineIzbor). The current year is selected at the
 * start, so closing the window without a choice keeps it.
 */
using System.Linq;
using System.Windows.Forms;

namespace Norvovik.Util.Forme
{
    public partial class frmGodine : Form
    {
        private Godine _tekuca;

        public frmGodine()
        {
            InitializeComponent();
        }

        /// <summary>Izabrana godina, ili tekuća ako izbor nije potvrđen.</summary>
        public Godine Godina
        {
            get { return this.DialogResult == DialogResult.OK ? this.lstGodine.SelectedItem as Godine ?? _tekuca : _tekuca; }
        }

        public void Prikaz(string knj)
        {
            var godine = NorvovikSys.GetGodineLista(knj);
            _tekuca = godine.FirstOrDefault(g => g.Godina == NorvovikSys.GodinaStr) ?? godine.FirstOrDefault();
            this.lstGodine.DisplayMember = "Godina";
            this.lstGodine.DataSource = godine;
            if (_tekuca != null)
                this.lstGodine.SelectedItem = _tekuca;
            this.ShowDialog();
        }
    }
}
