/*
 * Lets the user pick a payroll run from IOPDobr, import it into the report, view and edit its
 * "Unos" rows, and save or reopen it as XML. Obrazac holds all the state: its BrojObracuna decides
 * which run is imported, and every action ends in Prikazi, which rebinds the grid to Izvjestaj1.
 * When BrojObracuna already matches a listed run at load time, that run is imported at once.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Plate.Obrasci.SnimiXml;

namespace Plate.Obrasci
{
    /// <summary>
    /// IOPPD obrazac: bira se obracun iz baze plata (IOPDobr), uvozi se u Izvjestaj
    /// (Obrazac.ImportIzObracuna), pregleda i snima u XML (Obrazac.Snimi, sa proverom licence).
    /// Broj obracuna i konekcija mogu doci iz komandne linije (/IOPPD broj PROVIDER=...).
    /// </summary>
    public partial class FormIOPPD : Form
    {
        private Obrazac _obrazac;

        public FormIOPPD()
        {
            InitializeComponent();
        }

        private void FormIOPPD_Load(object sender, EventArgs e)
        {
            try
            {
                _obrazac = new Obrazac();
                cmbObracun.DataSource = UcitajObracune();
                // A run is chosen and imported here only if Obrazac already holds a matching
                // number; otherwise the combo just shows its first item and nothing is loaded.
                var izabrani = ((ObracuniLista)cmbObracun.DataSource).FirstOrDefault(o => o.ZaglavljeID == _obrazac.BrojObracuna);
                if (izabrani != null)
                {
                    cmbObracun.SelectedItem = izabrani;
                    Ucitaj();
                }
            }
            catch (Exception ex)
            {
                Norvovik.Util.Forme.MsgBox.Greska("Greška kod čitanja obračuna iz baze plata", ex);
            }
        }

        /// <summary>
        /// Obracuni iz tabele IOPDobr baze plata.
        /// </summary>
        internal static ObracuniLista UcitajObracune()
        {
            const string sql = "SELECT * FROM IOPDobr ORDER BY ZaglavljeID";
            var lista = new ObracuniLista();
            // Opcije.Access picks the Access reader or the other provider for the same query.
            // FormSpiskovi reuses this list.
            lista.NapuniListu(Opcije.Access
                ? Norvovik.Util.NorvovikKonekcija.GetDataTableAccess(sql, Opcije.Konekcija)
                : Norvovik.Util.NorvovikKonekcija.GetDataTable(sql, Opcije.Konekcija));
            return lista;
        }

        private void cmbObracun_Format(object sender, ListControlConvertEventArgs e)
        {
            var o = e.ListItem as Obracuni;
            if (o != null)
                e.Value = string.Format("{0}: {1}/{2}", o.Broj, o.Mesec, o.Godina);
        }

        private void btnUcitaj_Click(object sender, EventArgs e)
        {
            var o = cmbObracun.SelectedItem as Obracuni;
            if (o == null) return;
            // ImportIzObracuna takes no argument, so the chosen number must be set on Obrazac
            // before it runs.
            _obrazac.BrojObracuna = o.ZaglavljeID;
            try
            {
                Ucitaj();
            }
            catch (Exception ex)
            {
                Norvovik.Util.Forme.MsgBox.Greska("Greška kod uvoza obračuna", ex);
            }
        }

        private void Ucitaj()
        {
            _obrazac.ImportIzObracuna();
            Prikazi();
        }

        private void Prikazi()
        {
            // Clearing the source first makes the grid rebind even when Izvjestaj1 is the same
            // object as before.
            gridUnos.DataSource = null;
            gridUnos.DataSource = _obrazac.Izvjestaj1;
            gridUnos.DataMember = "Unos";
            var izvjestaj = _obrazac.Izvjestaj1;
            // The label changes only when both the totals and the header have a row, so otherwise
            // it keeps its previous text.
            if (izvjestaj.Ukupno.Count > 0 && izvjestaj.Zaglavlje.Count > 0)
                lblUkupno.Text = string.Format("{0}/{1}   Broj lica: {2}   Bruto: {3:n2}", izvjestaj.Zaglavlje[0].ObracunskiPeriodMjesec, izvjestaj.Zaglavlje[0].ObracunskiPeriodGodina, izvjestaj.Ukupno[0]._Ukupno_BrojLica, izvjestaj.Ukupno[0]._Ukupno_BrutoIznos);
        }

        private void btnSnimi_Click(object sender, EventArgs e)
        {
            if (_obrazac == null || _obrazac.Izvjestaj1.Zaglavlje.Count == 0) return;
            // Commits a cell still being edited into the data, so Zbir includes it in the totals
            // before saving.
            gridUnos.EndEdit();
            _obrazac.Zbir();
            Prikazi();
            _obrazac.Snimi(null);
        }

        private void btnOtvori_Click(object sender, EventArgs e)
        {
            if (_obrazac == null) return;
            _obrazac.OtvoriXML();
            Prikazi();
        }
    }
}
