/*
 * Imports the rows of an Excel recapitulation through ImportRekapitulacijeExcel, together with a
 * template path, and shows them in flexCasino. It then builds a ledger entry (TPrometBr) from
 * those rows, shows its lines in flexNalog, posts it and can save it to Excel. The form shares two
 * pieces of state, _spisakZaImport and _nalog. Every new import resets _nalog to null. The entry
 * is then rebuilt on demand, either on switching to the second tab or on clicking Knjiži.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.ViewModel;
using Norvovik.Model;
using C1.Win.C1FlexGrid;
using Norvovik.Izvestaji.Model;

namespace Norvovik.View
{
    public partial class FormImportRekapitulacijaExcel : Form
    {
        /// <summary>
        /// The same entry type goes to both DajBrojNaloga and NapraviNalog, so the number and the
        /// entry are built for one type.
        /// </summary>
        readonly short _tipNalogaPlate = Properties.Settings.Default.TipNalogaPlate;
        readonly ImportRekapitulacijeExcel _importer;
        IList<RedRekapitulacija> _spisakZaImport= new List<RedRekapitulacija>();
        /// <summary>
        /// Null means no entry has been built since the last import. The builders in
        /// btnKnjizi_Click and dockingTabImport_SelectedIndexChanged run only while it is null.
        /// </summary>
        TPrometBr _nalog;

        public FormImportRekapitulacijaExcel()
        {
            InitializeComponent();
            _importer = new ImportRekapitulacijeExcel();
            // Stays disabled until a file has been picked in btnOtvoriFajl_Click.
            btnImport.Enabled = false;
            txtImeFajlaPodloga.Text = Properties.Settings.Default.PutanjaPodlogeRekapitulacijaPlate;
        }

        private void btnOtvoriFajl_Click(object sender, EventArgs e)
        {
            var open = new OpenFileDialog { DefaultExt = "Tekstualni fajl|*.txt" };
            open.DefaultExt = "xlsx";
            open.Filter = "Excel Fajl|*.xlsx";
            open.Title = "Otvori fajl za import";

            if (open.ShowDialog(this) == DialogResult.OK)
            {
                textBox1.Text = open.FileName;
                btnImport.Enabled = true;
                btnKnjizi.Enabled = false;
                _nalog = null;
                _spisakZaImport = null;
                // Picking a file imports it at once, with the same steps as btnImport_Click. On a
                // null result, flexCasino keeps its previous binding and posting stays disabled.
                _spisakZaImport= _importer.ImportFajla(textBox1.Text, txtImeFajlaPodloga.Text);
                if (_spisakZaImport != null)
                {
                    flexCasino.SetDataBinding(_spisakZaImport, "");
                    btnKnjizi.Enabled = true;
                    if (_spisakZaImport.Count > 0)
                    {
                        dtDatum.Value = dtDatumNalogaPicker.Value.Date;
                    }
                }
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                btnKnjizi.Enabled = false;
                _nalog = null;
                // Re-reads the file and the template path. _nalog was cleared just before, so the
                // next post or tab switch builds a new entry from these rows.
                _spisakZaImport= _importer.ImportFajla(textBox1.Text, txtImeFajlaPodloga.Text);
                if (_spisakZaImport != null)
                {
                    flexCasino.SetDataBinding(_spisakZaImport, "");
                    btnKnjizi.Enabled = true;
                    if (_spisakZaImport.Count > 0)
                    {
                        dtDatum.Value = dtDatumNalogaPicker.Value.Date;
                    }
                }
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod knjiženja", ex);
            }
        }

        private void btnKnjizi_Click(object sender, EventArgs e)
        {
            try
            {
                // The entry is built only once per import. A second click posts the same _nalog
                // again without rebuilding it.
                if (_nalog == null)
                {
                    var broj = _importer.DajBrojNaloga(_tipNalogaPlate);
                    txtNal.Text = broj;
                    _nalog = _importer.NapraviNalog(broj, dtDatumNalogaPicker.Value.Date, _tipNalogaPlate, _spisakZaImport);
                    // A null entry ends the click without a message and without posting.
                    if (_nalog == null)
                        return;
                    flexNalog.SetDataBinding(_nalog.TPromet, "");
                }
                _importer.Knjizi(_nalog);
                MsgBox.Show("Završeno knjiženje naloga");
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod knjiženja", ex);
            }

        }

        private void ExportExcel()
        {
            if (_nalog == null)
                return;
            // For example, txtNal "12" gives "Nalog12.xlsx".
            var ime = "Nalog" + txtNal.Text + ".xlsx";
            // The entry number is part of the file name, so it goes through
            // NorvovikStr.FileNameReplace.
            ime = NorvovikStr.FileNameReplace(ime);
            var dijalozIzvoz = new SaveFileDialog
            {
                Filter = "*.xlsx|*.xlsx",
                FileName = ime
            };
            if (dijalozIzvoz.ShowDialog() != DialogResult.Cancel && dijalozIzvoz.FileName != "")
            {
                // _nalog.Nalog becomes the sheet name. The file is then opened with the program
                // registered for .xlsx.
                flexNalog.SaveExcel(dijalozIzvoz.FileName, _nalog.Nalog, FileFlags.IncludeFixedCells | FileFlags.AsDisplayed);
                System.Diagnostics.Process.Start(dijalozIzvoz.FileName);
            }
        }

        private void dockingTabImport_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 is tabNalog, the second page added to dockingTabImport.
            if (dockingTabImport.SelectedIndex == 1 && _nalog == null)
            {
                var broj = _importer.DajBrojNaloga(_tipNalogaPlate);
                txtNal.Text = broj;
                _nalog = _importer.NapraviNalog(broj, dtDatumNalogaPicker.Value.Date,_tipNalogaPlate, _spisakZaImport);
                if (_nalog != null)
                    flexNalog.SetDataBinding(_nalog.TPromet, "");
            }
        }

        private void btnNalogUExcel_Click(object sender, EventArgs e)
        {
            ExportExcel();
        }

        private void dtDatumNalogaPicker_ValueChanged(object sender, EventArgs e)
        {
            // The entry date comes from dtDatumNalogaPicker. dtDatum only mirrors it on the Nalog
            // tab.
            dtDatum.Value = dtDatumNalogaPicker.Value.Date;
        }
    }
}
