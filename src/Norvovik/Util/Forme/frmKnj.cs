/*
 * Company and year picker (NorvovikSys.FirmaIzborKnj): the active companies from the system
 * database on the left, the selected company's years on the right. OK is possible only when both
 * are chosen; FirmaPod and Godina then hold the choice.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Norvovik.Util.Forme
{
    public partial class frmKnj : Form
    {
        public frmKnj()
        {
            InitializeComponent();
        }

        public FirmaPodaci FirmaPod
        {
            get { return this.lstFirme.SelectedItem as FirmaPodaci; }
        }

        public Godine Godina
        {
            get { return this.lstGodine.SelectedItem as Godine; }
        }

        /// <summary>Prikazuje firme iz sistemske baze; tekuća firma je izabrana.</summary>
        public void Prikaz()
        {
            this.lstFirme.DisplayMember = "SifraFirma";
            this.lstGodine.DisplayMember = "Godina";
            var firme = NorvovikSys.GetFirmaPodaciLista();
            this.lstFirme.DataSource = firme;
            var tekuca = firme.FirstOrDefault(f => f.Sifra == (NorvovikSys.KnjStr ?? "").ToUpper());
            if (tekuca != null)
                this.lstFirme.SelectedItem = tekuca;
            this.ShowDialog();
        }

        private void lstFirme_SelectedIndexChanged(object sender, EventArgs e)
        {
            FirmaPodaci firma = FirmaPod;
            var godine = firma == null ? null : NorvovikSys.GetGodineLista(firma.Sifra);
            this.lstGodine.DataSource = godine;
            var tekuca = godine?.FirstOrDefault(g => g.Godina == NorvovikSys.GodinaStr);
            if (tekuca != null)
                this.lstGodine.SelectedItem = tekuca;
            this.btnOk.Enabled = FirmaPod != null && Godina != null;
        }

        private void lstGodine_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnOk.Enabled = FirmaPod != null && Godina != null;
        }
    }
}
