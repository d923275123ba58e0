/*
 * Bira mjesec obracuna PDV-a iz tabele PdvObr (od 2025. godine, IRMS oblik) i snima prijavu u XML kroz
 * Interfejs.PdvPrijava, isto kao komanda /PRPDV: provjera licence, izbor fajla i kopiranje u
 * Clipboard rade se u PdvPrijavaTaxis.
 */
using Norvovik.Util;
using Norvovik.Util.Forme;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Norvovik.View
{
    public partial class PdvPrijavaForm : Form
    {
        public PdvPrijavaForm()
        {
            InitializeComponent();
        }

        private void PdvPrijavaForm_Load(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = NorvovikKonekcija.GetDataTable("select Godina, Mesec from PdvObr");
                var periodi = dt.Rows.Cast<DataRow>()
                    .Select(r => new PdvPeriod(r["Godina"].ToString().Trim(), r["Mesec"].ToString().Trim()))
                    .Where(p => p.GodinaInt >= 2025)
                    .OrderByDescending(p => p.GodinaInt).ThenByDescending(p => p.MesecInt)
                    .ToList();
                cmbPeriod.DataSource = periodi;
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod čitanja obračuna PDV-a", ex);
            }
        }

        private void btnSnimi_Click(object sender, EventArgs e)
        {
            var period = cmbPeriod.SelectedItem as PdvPeriod;
            if (period == null)
            {
                MsgBox.Show("Ne postoji obračun za export");
                return;
            }
            Interfejs.PdvPrijava(NorvovikSys.KnjStr, period.Godina, period.Mesec);
        }

        private void btnZatvori_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
