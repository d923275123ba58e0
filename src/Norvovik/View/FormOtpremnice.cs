/*
 * Loads dispatch notes for a date range into a grid, turns them through the view model into a
 * calculation shown on a second tab, and then saves, prints or exports it to Excel. The
 * calculation tab is enabled only after "Prenesi u Diskont" builds a calculation, and any edit on
 * the dispatch grid disables it again, so the user must rebuild before reaching it. SumaGrida
 * keeps a totals row at grid row 1 for both loading and editing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using Norvovik.Izvestaji;

using Norvovik.Util.Forme;
using Norvovik.ViewModel;

namespace Norvovik.View
{
    public partial class FormOtpremnice : Form
    {
        /// <summary>
        /// Holds the dispatch list and the current calculation between button clicks; created once
        /// per form.
        /// </summary>
        OtpremnicaDiskontViewModel _vm;

        public FormOtpremnice()
        {
            InitializeComponent();
           

            dtpDatum.Value = DateTime.Today;
            _vm = new OtpremnicaDiskontViewModel();
            // Locks the calculation tab until a calculation exists.
            dockingTabKalk.TabPages[1].Enabled = false;
        }

        private void btnPrikaz_Click(object sender, EventArgs e)
        {
            // Only the date parts are passed, so the picked times of day do not narrow the range.
            _vm.OtvoriOtpremnice(dtpDatum.Value.Date, dtpDatumDo.Value.Date);
            otpremniceBindingSource.DataSource = _vm.OtpremnicaLista;
            flexOtpremnice.SetDataBinding(otpremniceBindingSource, null, true);
            SumaGrida(flexOtpremnice);
        }

        private void btnNapraviKalkulaciju_Click(object sender, EventArgs e)
        {
            _vm.NapraviKalkulaciju();
            kalkulacijaBindingSource.DataSource = _vm.Kalkulacija;
            // Binds the grid to the calculation's "Stavke" child list rather than to the
            // calculation object itself.
            flexKalkulacijaStavke.SetDataBinding(kalkulacijaBindingSource, "Stavke", true);

            dockingTabKalk.TabPages[1].Enabled = true;
            // Lets the enabled state of the tab take effect before it is selected.
            Application.DoEvents();
            dockingTabKalk.SelectedIndex = 1;

            // Binding the same control property twice throws, so the header fields are bound only
            // on the first build.
            if (txtDokument.DataBindings.Count == 0)
            {
                txtDokument.DataBindings.Add("Text", _vm.Kalkulacija, "Dokument");
                txtObjekat.DataBindings.Add("Text", _vm.Kalkulacija, "Objekat");
                dtDatumKalk.DataBindings.Add("Value", _vm.Kalkulacija, "Datum");
            }

            // Totals are written once as "N2" text, e.g. 1234.5 shows as "1,234.50" in an English
            // culture, and are not bound.
            txtProdajna.Text = _vm.KalkulacijaZbir.Prodajna.ToString("N2");
            txtNabavna.Text = _vm.KalkulacijaZbir.Nabavna.ToString("N2");
            txtPorezKalk.Text = _vm.KalkulacijaZbir.Porez.ToString("N2");
            txtFakturna.Text = _vm.KalkulacijaZbir.Fakturna.ToString("N2");
        }

        private void FormOtpremnice_Load(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
        }

        private void ExportOtpremniceExcel()
        {
            var imeFajla = Izvestaji.Report.GetExcelFileName("OtpremniceDiskont");
            SaveFileDialog saveDlg = new SaveFileDialog { Filter = "*.xls|*.xls", FileName = imeFajla };
            if (saveDlg.ShowDialog() != DialogResult.Cancel && saveDlg.FileName != "")
            {
                // The sheet is named from the start date as day then month, e.g. 5 March gives
                // "Dat0503"; the header and totals rows are exported as displayed, and the saved
                // file is then opened.
                flexOtpremnice.SaveExcel(saveDlg.FileName, $"Dat{dtpDatum.Value.Date:ddMM}", FileFlags.IncludeFixedCells | FileFlags.AsDisplayed);
                System.Diagnostics.Process.Start(saveDlg.FileName);
            }
        }

        private void ExportKalkExcel()
        {
            var imeFajla = Izvestaji.Report.GetExcelFileName("KalkulacijaDiskont");
            SaveFileDialog saveDlg = new SaveFileDialog { Filter = "*.xls|*.xls", FileName = imeFajla };
            if (saveDlg.ShowDialog() != DialogResult.Cancel && saveDlg.FileName != "")
            {
                // The sheet name takes the document number text as typed, e.g. "Kalk1-00000".
                flexKalkulacijaStavke.SaveExcel(saveDlg.FileName, $"Kalk{txtDokument.Text}", FileFlags.IncludeFixedCells | FileFlags.AsDisplayed);
                System.Diagnostics.Process.Start(saveDlg.FileName);
            }
        }

        private void btnKreirajKalk_Click(object sender, EventArgs e)
        {
            try
            {
                // When Snimi returns false nothing is shown and the form stays open.
                if (_vm.Snimi())
                {
                    MessageBox.Show("Kalkulacija završena, broj: " + _vm.Kalkulacija.Dokument);
                    Close();
                }
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Nije ispravno kreirana kalkulacija", ex);
            }

        }

        public static void SumaGrida(C1FlexGrid grid)
        {
            try
            {
                // Row 1 is reserved as the totals row; with one fixed row and only one data row
                // there is nothing to total, so it returns.
                if (grid.Rows.Fixed == 1)
                {
                    if (grid.Rows.Count > 2)
                    {
                        grid.Rows.Fixed = 2;
                    }
                    else
                    {
                        return;
                    }
                }
                foreach (Column col in grid.Cols)
                {
                    // The "REDBROJ" column shows the count of visible data rows from index 2 on,
                    // e.g. three visible rows give "3".
                    if (col.Name.ToUpper().Equals("REDBROJ"))
                    {
                        col.Format = "n0";
                        int suma = 0;
                        for (int j = 2; j < grid.Rows.Count; j++)
                        {
                            if (grid.Rows[j].IsVisible) suma = suma + 1;
                        }
                        grid[1, col.Index] = suma.ToString(CultureInfo.CurrentCulture);
                    }
                    if (col.DataType == typeof(decimal) || col.DataType == typeof(double))
                    {
                        col.Format = "n2";
                        decimal suma = 0;
                        for (int j = 2; j < grid.Rows.Count; j++)
                        {
                            // Only visible rows whose column 1 converts to true are summed, e.g.
                            // values 10.5, 3 and 2 with flags true, false, true total "12.50".
                            if (grid.Rows[j].IsVisible && Convert.ToBoolean(grid.GetData(j, 1)))
                            {
                                // Cell values are turned to text and parsed in the current
                                // culture; values that do not parse are skipped.
                                if (decimal.TryParse(grid[j, col.Index].ToString(), out decimal iznos))
                                {
                                    suma += iznos;
                                }
                            }
                        }
                        grid[1, col.Index] = suma.ToString("n2");
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void flexOtpremnice_AfterEdit(object sender, RowColEventArgs e)
        {
            SumaGrida(flexOtpremnice);
            // An edit may change what the calculation was built from, so the tab is locked until
            // it is rebuilt.
            dockingTabKalk.TabPages[1].Enabled = false;
        }

        private void btnOtprExcel_Click(object sender, EventArgs e)
        {
            ExportOtpremniceExcel();
        }

        private void btnKalkExcel_Click(object sender, EventArgs e)
        {
            ExportKalkExcel();
        }

        private void Stampa()
        {
            IzvestajiFlex p = new IzvestajiFlex();

            // Copies the items into a list used as the report's record set.
            IList<Norvovik.Izvestaji.Model.KalkulacijaStavka> lista = _vm.Kalkulacija.Stavke.ToList();

            if (p.Varijable == null) p.Varijable = new NameValueCollection();
            p.Varijable.Add("FldDokument", _vm.Kalkulacija.Dokument);
            p.Varijable.Add("FldDatum", $"{_vm.Kalkulacija.Datum:dd.MM.yyyy}");
            p.Varijable.Add("FldObjekat", _vm.Kalkulacija.Objekat);

            // The company's bank names and account numbers are added to the report header
            // variables.
            var fp = Norvovik.Util.NorvovikSys.FirmaP;
            p.Varijable.Add("hBanka", fp.Banka);
            p.Varijable.Add("hBanka1", fp.Banka1);
            p.Varijable.Add("hZiroRacun", fp.ZiroRacun);
            p.Varijable.Add("hZiroRacun1", fp.ZiroRacun1);
            p.RecordSet = lista;
            // Shows the "OtpremnicaZbirno" report from the "Formulari\Izvestaji.flxr" file.
            p.Prikaz("OtpremnicaZbirno", "Formulari\\Izvestaji.flxr", "", null);
        }

        private void cmdStampa_Click(object sender, EventArgs e)
        {
            Stampa();
        }
    }
}
