/*
 * Shows a payroll list for the run chosen from IOPDobr: one row per worker with the net pay and
 * the bank and account from Radnik. The run list comes from FormIOPPD.UcitajObracune. Choosing a
 * run in the combo queries and shows its list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dapper;
using Plate.Obrasci.Models;

namespace Plate.Obrasci
{
    /// <summary>
    /// Platni spisak obracuna: za izabrani obracun iz baze plata (IOPDobr) po radniku neto iznos
    /// iz IOPPD (bruto umanjen za porez i doprinose na teret osiguranika) i racun za isplatu
    /// (banka i partija) iz tabele Radnik.
    /// </summary>
    public partial class FormSpiskovi : Form
    {
        public FormSpiskovi()
        {
            InitializeComponent();
        }

        private void FormSpiskovi_Load(object sender, EventArgs e)
        {
            try
            {
                // Obrazac postavlja konekciju ka bazi plata u Opcije.
                var obrazac = new SnimiXml.Obrazac();
                var lista = FormIOPPD.UcitajObracune();
                cmbObracun.DataSource = lista;
                var izabrani = lista.FirstOrDefault(o => o.ZaglavljeID == obrazac.BrojObracuna);
                if (izabrani != null)
                    cmbObracun.SelectedItem = izabrani;
            }
            catch (Exception ex)
            {
                Norvovik.Util.Forme.MsgBox.Greska("Greška kod čitanja obračuna iz baze plata", ex);
            }
        }

        private void cmbObracun_Format(object sender, ListControlConvertEventArgs e)
        {
            var o = e.ListItem as Obracuni;
            if (o != null)
                e.Value = string.Format("{0}: {1}/{2}", o.Broj, o.Mesec, o.Godina);
        }

        private void cmbObracun_SelectedIndexChanged(object sender, EventArgs e)
        {
            var o = cmbObracun.SelectedItem as Obracuni;
            if (o == null) return;
            try
            {
                List<PlatniSpisak> spisak;
                using (var con = Norvovik.Util.NorvovikKonekcija.GetOpenConnection(Opcije.Konekcija))
                {
                    // The LEFT JOIN keeps workers who have no Radnik row, leaving their bank and
                    // account empty. SUM over the group adds up several IOPPD rows of one worker.
                    // Example: Bruto 1000, Porez 90, PIO 150, Zdravstvo 85, Nezaposleni 5 gives
                    // Neto 670.
                    spisak = con.Query<PlatniSpisak>(
                        "SELECT IOPPD.ZaglavljeID AS Broj, IOPPD.Radnik, IOPPD.PrezimeIIme AS Ime, Radnik.Banka, Radnik.Partija, " +
                        "SUM(IOPPD.Bruto - IOPPD.Porez - IOPPD.PIO - IOPPD.Zdravstvo - IOPPD.Nezaposleni) AS Neto " +
                        "FROM IOPPD LEFT JOIN Radnik ON IOPPD.Radnik = Radnik.Radnik WHERE IOPPD.ZaglavljeID = @broj " +
                        "GROUP BY IOPPD.ZaglavljeID, IOPPD.Radnik, IOPPD.PrezimeIIme, Radnik.Banka, Radnik.Partija ORDER BY IOPPD.Radnik",
                        new { broj = o.ZaglavljeID }).ToList();
                }
                // The connection is already closed here; the list is fully read by ToList.
                gridSpisak.DataSource = spisak;
                // One row per worker, so the row count is the number of workers.
                lblUkupno.Text = string.Format("Broj radnika: {0}   Ukupno neto: {1:n2}", spisak.Count, spisak.Sum(s => s.Neto - s.Obustave));
            }
            catch (Exception ex)
            {
                Norvovik.Util.Forme.MsgBox.Greska("Greška kod čitanja platnog spiska", ex);
            }
        }
    }
}
