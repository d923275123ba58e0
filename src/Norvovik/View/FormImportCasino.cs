/*
 * Imports the casino's daily Excel report and books it as one journal: the report rows are shown
 * first, Napravi nalog builds the journal with the next number of its type, and Knjiži posts it.
 * Picking another file drops the journal built from the earlier one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Norvovik.Model;
using Norvovik.Model.Cylavia;
using Norvovik.Util.Forme;
using Norvovik.ViewModel;

namespace Norvovik.View
{
    public partial class FormImportCasino : Form
    {
        /// <summary>
        /// Journal type of the casino report; ImportCasino numbers the journals of this type.
        /// </summary>
        private const short VrstaNaloga = 4;

        private readonly ImportCasino _importer = new ImportCasino();
        private IList<RedCasino> _casinoReport;
        private TPrometBr _nalog;

        public FormImportCasino()
        {
            InitializeComponent();
        }

        private void btnOtvoriFajl_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Excel fajl|*.xls;*.xlsx", Title = "Otvori fajl za import" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                txtFajl.Text = dialog.FileName;
            }
            try
            {
                _nalog = null;
                txtNalog.Text = "";
                grdNalog.DataSource = null;
                btnKnjizi.Enabled = false;
                _casinoReport = _importer.ImportFajla(txtFajl.Text);
                grdCasino.DataSource = _casinoReport;
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod importa fajla", ex);
            }
        }

        private void btnNapraviNalog_Click(object sender, EventArgs e)
        {
            if (_casinoReport == null)
                return;
            try
            {
                var brojNaloga = _importer.DajBrojNaloga(VrstaNaloga);
                txtNalog.Text = brojNaloga;
                _nalog = _importer.NapraviNalog(brojNaloga, dtDatum.Value.Date, VrstaNaloga, _casinoReport);
                grdNalog.DataSource = _nalog == null ? null : new List<TPromet>(_nalog.TPromet);
                btnKnjizi.Enabled = _nalog != null;
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod pravljenja naloga", ex);
            }
        }

        private void btnKnjizi_Click(object sender, EventArgs e)
        {
            try
            {
                _importer.Knjizi(_nalog);
                MsgBox.Show("Završeno knjiženje naloga");
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod knjiženja", ex);
            }
        }
    }
}
