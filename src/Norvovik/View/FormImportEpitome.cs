/*
 * Reads a text file through ImportEpitome into a list of rows shown in flexCasino, builds a
 * journal (TPrometBr) from those rows, posts it, and can export it to Excel. _epitomeReport and
 * _nalog are shared state: each file selection or import resets _nalog to null. The journal is
 * then built lazily, either when the Nalog tab is selected or when posting, whichever comes first.
 * Its date comes from dtDatum, which is prefilled with the first imported row's date.
 */
using C1.Win.C1FlexGrid;
using Norvovik.Model;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.ViewModel;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Forms;


namespace Norvovik.View
{
    public partial class FormImportEpitome : Form
    {

        private readonly ImportEpitome _importer;

        private IList<RedEpitomeImport> _epitomeReport = new List<RedEpitomeImport>();
        /// <summary>
        /// Null means no journal has been built yet for the current import.
        /// </summary>
        private TPrometBr _nalog;

        /// <summary>
        /// The same journal type is used both to get the next journal number and to build the
        /// journal.
        /// </summary>
        private readonly int _tipNalogaHotelReal =
            Norvovik.Properties.Settings.Default.TipNalogaEpitomeRealizacija;
        public FormImportEpitome()
        {
            InitializeComponent();
            _importer = new ImportEpitome();
            // Stays disabled until a file has been chosen, so ImportFajla is never called with an
            // empty path from here.
            btnImport.Enabled = false;
        }

        private void btnOtvoriFajl_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog { DefaultExt = "Tekstualni fajl|*.txt" };
            dialog.DefaultExt = "txt";
            dialog.Filter = @"Tekst Fajl|*.txt";
            dialog.Title = @"Otvori fajl za import";
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                textBox1.Text = dialog.FileName;
                btnImport.Enabled = true;
                btnKnjizi.Enabled = false;
                _nalog = null;
                _epitomeReport = null;
                // Choosing a file imports it right away; the Import button only repeats the import
                // of the same path.
                _epitomeReport = _importer.ImportFajla(textBox1.Text);
                // On a null result the grid keeps its old binding and posting stays disabled.
                if (_epitomeReport != null)
                {
                    flexCasino.SetDataBinding(_epitomeReport, "");

                    btnKnjizi.Enabled = true;
                    // An empty list still enables posting, but dtDatum keeps its current value.
                    if (_epitomeReport.Count > 0)
                    {
                        dtDatum.Value = _epitomeReport[0].Datum;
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
                // Re-reads the path in textBox1, so an edited or changed file can be imported
                // again without reopening the dialog.
                _epitomeReport = _importer.ImportFajla(textBox1.Text);
                if (_epitomeReport != null)
                {
                    flexCasino.SetDataBinding(_epitomeReport, "");

                    btnKnjizi.Enabled = true;
                    if (_epitomeReport.Count > 0)
                    {
                        dtDatum.Value = _epitomeReport[0].Datum;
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
                // _nalog is null until the journal tab has been opened, so posting straight after
                // an import builds it here first.
                if (_nalog == null)
                {
                    var brojNaloga = _importer.DajBrojNaloga(_tipNalogaHotelReal);
                    txtNal.Text = brojNaloga;
                    _nalog = _importer.NapraviNalog(brojNaloga, dtDatum.Value.Date, _tipNalogaHotelReal, _epitomeReport);
                    if (_nalog != null)
                        flexNalog.SetDataBinding(_nalog.TPromet, "");
                }
                // Posts whatever journal exists, whether it was built just now or earlier on the
                // Nalog tab.
                _importer.Knjizi(_nalog);
                MsgBox.Show("Završeno knjiženje naloga");
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod knjiženja", ex);
            }
        }
        void ExportExcel()
        {
            var fileName = NorvovikStr.FileNameReplace($"Nalog{txtNal.Text}.xlsx");
            var sfdd = new SaveFileDialog { Filter = @"*.xlsx|*.xlsx", FileName = fileName };
            if ((sfdd.ShowDialog() != DialogResult.Cancel) && (sfdd.FileName != ""))
            {
                // Uses _nalog.Nalog as the sheet name, so a journal must already be built; the
                // button sits on the Nalog tab, whose selection builds it.
                flexNalog.SaveExcel(sfdd.FileName, _nalog.Nalog, FileFlags.IncludeFixedCells | FileFlags.AsDisplayed);
                // Opens the saved workbook with the application associated with .xlsx.
                System.Diagnostics.Process.Start(sfdd.FileName);
            }
        }

        private void dockingTabImport_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 is tabNalog, the second page added. The null check builds the journal only
            // once per import.
            if ((dockingTabImport.SelectedIndex == 1) && (_nalog == null))
            {
                var brojNaloga = _importer.DajBrojNaloga(_tipNalogaHotelReal);
                txtNal.Text = brojNaloga;
                _nalog = _importer.NapraviNalog(brojNaloga, dtDatum.Value.Date, _tipNalogaHotelReal, _epitomeReport);
                if (_nalog != null)
                    flexNalog.SetDataBinding(_nalog.TPromet, "");
            }
        }

        private void btnNalogUExcel_Click(object sender, EventArgs e)
        {
            ExportExcel();
        }
    }
}
