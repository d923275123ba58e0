/*
 * Runs the corporate income tax return form. The constructor creates one view model, binds the
 * grid of numbered lines to the definition that view model reads, and binds the three input panels
 * to its return object. Editing the current-amount column triggers a recalculation. Each pass
 * collects every line's amount into a dictionary keyed by line number, evaluates each row's
 * formula against it, and writes the changed results back to both the grid and the bound items.
 * The license result kept in _aktivan gates XML export and printing, and _menjano tracks unsaved
 * edits so that closing can offer to save.
 */
using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;

namespace Norvovik.View
{
    using System.Collections.Specialized;
    using System.IO;
    using System.Windows.Forms;
    using System.Drawing;

    public partial class PrijavaPdFormIrms : Form
    {
        /// <summary>
        /// One view model for the form's whole life; NoviObracun rebinds the grid and panels to
        /// what it returns, so every handler reads the same Prijava.
        /// </summary>
        private Norvovik.ViewModel.PdPrijavaVmIrms _vm;
        /// <summary>
        /// Grid column indexes checked by the draw and edit handlers; only an edit in COL_TEKUCA
        /// starts a recalculation.
        /// </summary>
        private const int COL_TEKUCA = 3;
        private const int COL_PRETHODNA = 4;
        private const int COL_NAPOMENA = 1;
        /// <summary>
        /// Column names are used for GetData/SetData, so those lookups keep working if column
        /// positions change, unlike the indexes above.
        /// </summary>
        private const string COL_REDNIBROJ = "RedniBroj";
        private const string COL_FORMULA = "Formula";
        private const string COL_IZNOS1 = "Iznos1";
        private const string COL_IZNOS2 = "Iznos2";

        public PrijavaPdFormIrms()
        {
            InitializeComponent();
            _vm = new ViewModel.PdPrijavaVmIrms();
            // BeforeEdit and AfterEdit run around every cell edit; AfterEdit is where
            // recalculation happens.
            gridPd.BeforeEdit += GridPdOnBeforeEdit;
            gridPd.AfterEdit += GridPdOnAfterEdit;
            gridPd.OwnerDrawCell += GridPdOnOwnerDrawCell;
            // Offers to save only when _menjano is set; answering No lets the form close without
            // saving.
            Closing += (sender, args) =>
            {
                if (_menjano && Util.Forme.MsgBox
                        .Show("Snimi izmene pre izlaza", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Snimi();
                }
            };
            Resize += OnResize;
            // Owner draw must be on for GridPdOnOwnerDrawCell to run; the ZakljucajNivo0 style
            // created next is assigned there to rows whose BoldProperties is "1".
            gridPd.DrawMode = DrawModeEnum.OwnerDraw;
            var zakljucajNivo0 = gridPd.Styles.Add("ZakljucajNivo0");
            zakljucajNivo0.BackColor = Color.LightGray;
            zakljucajNivo0.ForeColor = Color.Black;
            zakljucajNivo0.Font = new Font(gridPd.Font, FontStyle.Bold);
            WindowState = FormWindowState.Maximized;
            // A failed check only warns here; _aktivan, set inside ProveriLic, is what later
            // blocks export and print, and Load checks again.
            if (!ProveriLic())
            {
                Util.Forme.MsgBox.Show(_aktivanPoruka, "Licenca neispravna");
            }

            NoviObracun();
        }

        /// <summary>
        /// Sets _aktivan and _aktivanPoruka and returns _aktivan. The checks run in order: missing
        /// license, inactive license (still allowed, with an empty message, while the trial has not
        /// expired), no VelriTec, then no Bilansi. Any exception gives false with a fixed error
        /// message.
        /// </summary>
        private bool ProveriLic()
        {
            try
            {
                var pv = new Util.Provera.ProveriVb();
                if (!pv.Postoji)
                {
                    _aktivanPoruka = Norvovik.Bilans.Properties.Resources.porukaBilansLic;
                    _aktivan = false;
                    return _aktivan;
                }

                if (!pv.Aktivan)
                {
                    _aktivanPoruka = Norvovik.Bilans.Properties.Resources.porukaBilansLic;
                    if (pv.ProbnaIstekla)
                    {
                        _aktivan = false;
                    }
                    else
                    {
                        _aktivan = true;
                        _aktivanPoruka = "";
                    }

                    return _aktivan;
                }

                if (!pv.VelriTec)
                {
                    _aktivanPoruka = Norvovik.Bilans.Properties.Resources.porukaBilansLic2;
                    _aktivan = false;
                    return _aktivan;
                }

                if (!pv.Bilansi)
                {
                    _aktivanPoruka = Norvovik.Bilans.Properties.Resources.porukBilansLic3;
                    _aktivan = false;
                    return _aktivan;
                }

                _aktivan = true;
                return _aktivan;
            }
            catch (Exception)
            {
                _aktivanPoruka = "Greška kod startovanja programa err: 1001";
                _aktivan = false;
                return _aktivan;
            }
        }

        private void OnResize(object sender, EventArgs eventArgs)
        {
            Izvestaji.GridHelper.FlexFiksirajKolonu(gridPd, 1);
        }

        private void GridPdOnOwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Skipped while PrimeniFormule writes cells, so styles are not changed in the middle
            // of a recalculation.
            if (_radimFormule)
            {
                return;
            }

            var currentView = sender as C1FlexGrid;
            if (currentView == null)
            {
                return;
            }

            var dataSource = (IList<Taxis.Model.StavkaIzvestaja>)currentView.DataSource;
            if (dataSource == null)
            {
                return;
            }

            try
            {
                // Fixed header rows and columns keep their default drawing.
                if (e.Row < currentView.Rows.Fixed || e.Col < currentView.Cols.Fixed)
                {
                    return;
                }

                // Grid row r maps to list item r - 1 because the grid has one fixed header row;
                // for example, grid row 1 is item 0.
                var izvestaja = dataSource[e.Row - 1];
                // Column styles are shared by every row, so the color is reset to white before
                // each cell; otherwise the last row drawn would leave its color on the whole
                // column.
                currentView.Cols[e.Col].StyleNew.BackColor = Color.White;
                if (izvestaja != null)
                {
                    if (izvestaja.BoldProperties.Equals("1"))
                    {
                        e.Style = currentView.Styles["ZakljucajNivo0"];
                    }

                    if (izvestaja.ItalicProperties.Equals("1"))
                    {
                        currentView.Cols[e.Col].StyleNew.BackColor = Color.Wheat;
                    }

                    if (!string.IsNullOrEmpty(izvestaja.Formula))
                    {
                        // Formula rows show their amount columns in gray, which marks those
                        // amounts as computed.
                        if (e.Col == COL_PRETHODNA || e.Col == COL_TEKUCA)
                        {
                            currentView.Cols[e.Col].StyleNew.BackColor = Color.LightGray;
                        }
                    }

                    if (e.Col == COL_PRETHODNA || e.Col == COL_TEKUCA)
                    {
                        if (!string.IsNullOrEmpty(izvestaja.FormatStr))
                        {
                            // A per-row format string overrides the column format only for the two
                            // amount cells of that row.
                            currentView.GetCellRange(e.Row, e.Col).StyleNew.Format = izvestaja.FormatStr;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void GridPdOnAfterEdit(object sender, RowColEventArgs e)
        {
            // Marked as changed on every edit, even when recalculation is switched off.
            _menjano = true;
            if (!_preracunIznosa)
            {
                return;
            }

            if (e.Col != COL_TEKUCA && e.Col != COL_PRETHODNA)
            {
                return;
            }

            var currentView = (C1FlexGrid)sender;
            Column colRb = currentView.Cols[COL_REDNIBROJ];
            Column colFormula = currentView.Cols[COL_FORMULA];
            Column colIznos = currentView.Cols[COL_IZNOS1];
            // An edit in COL_PRETHODNA passes the check above but never recalculates.
            if (e.Col == COL_TEKUCA)
            {
                try
                {
                    Dictionary<string, decimal> iznosi = null;
                    for (int i = 0; i < 10; i++)
                    {
                        // Always reads the Iznos1 column, keyed by the RedniBroj column.
                        iznosi = DajSveIznoseZaKolonu(currentView, colIznos.Name, colRb.Name);
                        PrimeniFormule(currentView, colFormula, iznosi, colIznos);
                    }
                }
                catch (Exception exception)
                {
                    // Any failure, including a duplicate line number in the dictionary build, ends
                    // the passes and is reported with the full exception text.
                    _radimFormule = false;
                    Util.Forme.MsgBox.Show(string.Format("Došlo je do greške prilikom preračuna iznosa. Opis : {0}",
                        exception));
                }
            }
        }

        private void GridPdOnBeforeEdit(object sender, RowColEventArgs e)
        {
            if (_radimFormule)
            {
                return;
            }

            if (!_preracunIznosa)
            {
                return;
            }

            if (e.Row == 0 || e.Col == 0)
            {
                return;
            }

            var currentView = sender as C1FlexGrid;
            if (currentView == null)
            {
                return;
            }

            var dataSource = (IList<Taxis.Model.StavkaIzvestaja>)currentView.DataSource;
            if (dataSource == null)
            {
                return;
            }
        }

        private void btnNovi_Click(object sender, EventArgs e)
        {
            NoviObracun();
        }

        /// <summary>
        /// Reads a fresh definition, binds the grid to it, and rebinds all panels to the view
        /// model's Prijava; the label shows the current firm's name, code and year.
        /// </summary>
        private void NoviObracun()
        {
            var firma = Norvovik.Util.NorvovikSys.FirmaP;
            lblNazivFirme.Text = string.Format("{0} - {1} - {2}", firma.Naziv, firma.Sifra, firma.Godina);
            var dataSource = _vm.ProcitajDefiniciju();
            gridPd.SetDataBinding(dataSource, null);
            PdBindingSource.DataSource = _vm.Prijava;
        }

        private void btnKreirajDef_Click(object sender, EventArgs e)
        {
            _vm.KreirajDefiniciju();
        }

        /// <summary>
        /// Evaluates the formula of every data row against iznosi and writes the result only where
        /// it differs from the cell, so unchanged rows are left alone.
        /// </summary>
        private void PrimeniFormule(C1FlexGridBase currentGrid, Column colFormula, Dictionary<string, decimal> iznosi,
            Column colIznos)
        {
            for (int i = 1; i < currentGrid.Rows.Count; i++)
            {
                // Set before the first SetData so that owner draw and BeforeEdit ignore these
                // writes; it is cleared only after the loop ends.
                _radimFormule = true;
                var formulaGrida = Convert.ToString(currentGrid.GetData(i, colFormula.Name));
                if (!string.IsNullOrEmpty(formulaGrida))
                {
                    var rez = _vm.PrimeniFormulu(iznosi, formulaGrida);
                    var trenutnaVrednost = Convert.ToString(currentGrid.GetData(i, colIznos.Name));
                    // With an empty cell and a result of 0, nothing is written. With a cell of 5
                    // and a result of 5, nothing is written either. With a cell of 5 and a result
                    // of 7, the value 7 is written.
                    if (!string.IsNullOrEmpty(trenutnaVrednost) || rez != 0)
                    {
                        if (string.IsNullOrEmpty(trenutnaVrednost) || Convert.ToDecimal(trenutnaVrednost) != rez)
                        {
                            currentGrid.SetData(i, colIznos.Name, rez);
                            // The bound item for the same row, at i - 1, also receives rez when
                            // its Iznos1 differs from the cell just written.
                            var stavka = (currentGrid.DataSource as IList<Taxis.Model.StavkaIzvestaja>)[i - 1];
                            var upisano = Convert.ToDecimal(currentGrid.GetData(i, colIznos.Name));
                            if (colIznos.Name.Equals(COL_IZNOS1))
                            {
                                if (stavka.Iznos1 != upisano)
                                {
                                    stavka.Iznos1 = rez;
                                }
                            }
                            else if (colIznos.Name.Equals(COL_IZNOS2))
                            {
                                if (stavka.Iznos1 != upisano)
                                {
                                    stavka.Iznos1 = rez;
                                }
                            }
                        }
                    }
                }
            }

            _radimFormule = false;
            currentGrid.Refresh();
        }

        /// <summary>
        /// Builds a map from line number to amount. An amount that cannot be converted counts as 0,
        /// and rows with an empty line number are left out. A repeated line number makes Add throw.
        /// </summary>
        public Dictionary<string, decimal> DajSveIznoseZaKolonu(C1FlexGrid currentView, string colIznos, string colRb)
        {
            var rez = new Dictionary<string, decimal>();
            for (int i = 1; i < currentView.Rows.Count; i++)
            {
                var rbTrenutno = Convert.ToString(currentView.GetData(i, colRb));
                decimal iznosTrenutno = 0;
                try
                {
                    iznosTrenutno = Convert.ToDecimal(currentView.GetData(i, colIznos));
                }
                catch
                {
                }

                if (!string.IsNullOrEmpty(rbTrenutno))
                {
                    rez.Add(rbTrenutno, iznosTrenutno);
                }
            }

            return rez;
        }

        /// <summary>
        /// Mirrors the checkbox; it starts true, matching the checkbox's initial Checked state.
        /// </summary>
        private bool _preracunIznosa = true;
        private bool _menjano;
        /// <summary>
        /// True while formula results are being written into the grid.
        /// </summary>
        private bool _radimFormule;
        private string _aktivanPoruka = "";
        private bool _aktivan;

        /// <summary>
        /// Needs an active license and a Yes answer. The file is saved and written only when
        /// PripremiPd returns a non-null result.
        /// </summary>
        private void btnSnimiXml_Click(object sender, EventArgs e)
        {
            if (!_aktivan)
            {
                MessageBox.Show(_aktivanPoruka, "Neispravna licenca", MessageBoxButtons.OK);
                return;
            }

            if (Util.Forme.MsgBox.Show("Snimi obrazac u XML fajl za slanje u poresku upravu?",
                    MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            if (_vm.PripremiPd() != null)
            {
                Snimi();
                // snimanje fajla
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Obrasci");
                // Builds the folder Desktop\Obrasci\PorezNaDobit, creating each level that is
                // missing.
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                folder = Path.Combine(folder, "PorezNaDobit");
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                var firma = Util.NorvovikSys.FirmaP;
                var kopirajClipboard = Norvovik.Properties.Settings.Default.KopirajPrijaveClipboard;
                // The firm name is cleaned for file-name use and trimmed. The proposed name
                // follows the pattern name_code_year_PIB_PDPrijavaIrms.xml, and the user may
                // change it in the dialog.
                var imeFirme = Util.NorvovikStr.FileNameClear(firma.Naziv);
                imeFirme = imeFirme.TrimStart().TrimEnd();
                string fileName =
                    $"{imeFirme}_{Util.NorvovikSys.FirmaP.Sifra}_{Util.NorvovikSys.FirmaP.Godina}_{Util.NorvovikSys.FirmaP.Pib}_PDPrijavaIrms.xml";
                using (var frm = new FormSnimiIrmsPrijavu())
                {
                    frm.Prikaz(folder, fileName, Util.TipPoreskePrijave.Pd_Irms, kopirajClipboard, "", Util.NorvovikSys.GodinaStr, firma.Pib, firma.Naziv);
                    // Cancelling, or leaving the file name empty, stops the export before anything
                    // is written.
                    if ((frm.DialogResult == DialogResult.Cancel) || (string.IsNullOrEmpty(frm.FileName)))
                    {
                        return;
                    }

                    fileName = frm.FileName;
                    // Writes to the chosen path with the clipboard and XML options taken from the
                    // dialog.
                    _vm.SnimiXml(fileName, frm.KopirajUClipboard, frm.SnimanjeuXml);

                    Telemetry.TrackEvent("PrijavaPdIrmsSnimljenXml");
                }
            }
        }

        private void Snimi()
        {
            // Clearing _menjano after saving keeps the closing prompt from asking again.
            _vm.Snimi();
            _menjano = false;
        }

        private void c1ZaglavljeInputPanel_Click(object sender, EventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (!_aktivan)
            {
                MessageBox.Show(_aktivanPoruka, "Neispravna licenca", MessageBoxButtons.OK);
                return;
            }

            Stampa();
        }

        /// <summary>
        /// Prepares and saves the return first. The grid items become the main record set, and a
        /// one-element list holding Prijava feeds both subreports. The header variables come from
        /// the current firm.
        /// </summary>
        private void Stampa()
        {
            var pd = _vm.PripremiPd();
            Snimi();
            var r = new Izvestaji.IzvestajiFlex();
            IList<Taxis.Obrasci.Irms.PD> lista = new List<Taxis.Obrasci.Irms.PD> { _vm.Prijava };
            if (r.Varijable == null)
            {
                r.Varijable = new NameValueCollection();
            }

            r.Subreport1 = "PDPrijavaZaglSubreport";
            var firma = Util.NorvovikSys.FirmaP;
            r.Varijable.Add("hBanka", firma.Banka);
            r.Varijable.Add("hBanka1", firma.Banka1);
            r.Varijable.Add("hZiroRacun", firma.ZiroRacun);
            r.Varijable.Add("hZiroRacun1", firma.ZiroRacun1);
            r.Varijable.Add("hOvlascenoLicePIB", firma.PibRadnika);
            r.Varijable.Add("hOvlascenoLicePrezimeIme", firma.Direktor);
            r.Varijable.Add("hOpstina", firma.Mesto);
            r.RecordSet = gridPd.DataSource;
            r.Subreport2 = "DodatakPGSubreport";
            r.RecordSetSubreport = lista;
            r.RecordSetSubreport2 = lista;
            // Years from 2022 on use the 2022 layout; for example, 2021 uses the older layout.
            if (Util.NorvovikSys.GodinaInt >= 2022)
            {
                r.Prikaz("PdPrijava", "Formulari\\PDPrijavaPorezaNaDobit2022.flxr");
            }
            else
            {
                r.Prikaz("PdPrijava", "Formulari\\PDPrijavaPorezaNaDobit.flxr");
            }
        }

        private void chkPreracunajAope_CheckedChanged(object sender, EventArgs e)
        {
            _preracunIznosa = chkPreracunajAope.Checked;
        }

        private void pageZaglavlje_Enter(object sender, EventArgs e)
        {
            _vm.PripremiPd();
        }

        private void inputGroupHeader2_CollapsedChanged(object sender, EventArgs e)
        {
        }

        private void PrijavaPdForm_Load(object sender, EventArgs e)
        {
            // Re-checks the license and enables the export and print buttons to match the result.
            var jePrijava = ProveriLic();
            btnSnimiXml.Enabled = jePrijava;
            button1.Enabled = jePrijava;
            // The five year labels count back from the working year. With 2025, PG11 and PG21 show
            // 2024, and so on down to PG15 and PG25, which show 2020.
            var godina = Util.NorvovikSys.GodinaInt;
            godina--;
            inputLabelGodinaPg11.Text = $"{godina} ____ Godina: ";
            inputLabelGodinaPg21.Text = $"{godina} ____ Godina: ";
            godina--;
            inputLabelGodinaPg12.Text = $"{godina} ____ Godina: ";
            inputLabelGodinaPg22.Text = $"{godina} ____ Godina: ";
            godina--;
            inputLabelGodinaPg13.Text = $"{godina} ____ Godina: ";
            inputLabelGodinaPg23.Text = $"{godina} ____ Godina: ";
            godina--;
            inputLabelGodinaPg14.Text = $"{godina} ____ Godina: ";
            inputLabelGodinaPg24.Text = $"{godina} ____ Godina: ";
            godina--;
            inputLabelGodinaPg15.Text = $"{godina} ____ Godina: ";
            inputLabelGodinaPg25.Text = $"{godina} ____ Godina: ";
        }

        private void tabPagePg1_Enter(object sender, EventArgs e)
        {
            _vm.PripremiPd();
        }

        private void tabPagePg2_Enter(object sender, EventArgs e)
        {
            _vm.PripremiPd();
        }

        /// <summary>
        /// Shared by all ten year boxes of both annexes, so either total is recomputed whichever
        /// box changes. For example, 100 + 200 + 0 + 0 + 50 gives 350.
        /// </summary>
        private void InputNumericIznosPg12_Validated(object sender, EventArgs e)
        {
            var prijava = _vm.Prijava;
            prijava.IznosPG1_2 = prijava.IznosPG1_21 + prijava.IznosPG1_22 + prijava.IznosPG1_23 + prijava.IznosPG1_24 +
                                 prijava.IznosPG1_25;
            prijava.IznosPG2_2 = prijava.IznosPG2_21 + prijava.IznosPG2_22 + prijava.IznosPG2_23 + prijava.IznosPG2_24 +
                                 prijava.IznosPG2_25;
            // The totals are pushed into the two boxes as well as into the model.
            inputNumericBoxIznosPG1_2.Value = prijava.IznosPG1_2;
            inputNumericBoxIznosPG2_2.Value = prijava.IznosPG2_2;
        }

        private void BtnSnimi_Click(object sender, EventArgs e)
        {
            try
            {
                // PonistiPdStavke runs before the save, in the same try, so an error from either
                // call is shown instead of being thrown.
                _vm.PonistiPdStavke();
                Snimi();
            }
            catch (Exception exception)
            {
                Util.Forme.MsgBox.Greska("Greška kod snimanja obrasca",exception);
            }
        }
    }
}
