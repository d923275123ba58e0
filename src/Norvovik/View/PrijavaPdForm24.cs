/*
 * Hosts a Windows Forms editor for a report of numbered items shown in a C1FlexGrid, with a
 * binding source set to the view model's Prijava object, and exports the report to an XML file.
 * The constructor wires the grid events, checks the licence and loads a fresh definition from
 * PdPrijavaVm24. Editing an amount in the current-period column marks the form as changed and
 * re-runs every row formula several times. In each pass, DajSveIznoseZaKolonu snapshots the
 * amounts by ordinal and PrimeniFormule writes the results back to the grid and to the bound
 * items, while _radimFormule suppresses custom drawing and edit handling. _menjano drives the save
 * prompt on close, and _aktivan, set once by ProveriLic, gates XML export.
 */
namespace Norvovik.View;

#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1InputPanel;
using Norvovik.Izvestaji;
using Norvovik.Resources;
using Norvovik.Taxis.Model;
using Norvovik.Taxis.Obrasci;
using Norvovik.Util;
using Norvovik.Util.Extensions;
using Norvovik.Util.Forme;
using Norvovik.Util.Provera;
using Norvovik.ViewModel;

#endregion

public partial class PrijavaPdForm24 : Form
{
    /// <summary>
    /// Grid column index of the current-period amount. The draw handler uses it to shade and format
    /// cells, and an edit here is the only one that triggers formula recalculation.
    /// </summary>
    private const int COL_TEKUCA = 3;

    /// <summary>
    /// Grid column index of the previous-period amount. It is shaded and formatted like the current
    /// column, but editing it only marks the form as changed.
    /// </summary>
    private const int COL_PRETHODNA = 4;

    private const int COL_NAPOMENA = 1;

    /// <summary>
    /// The string constants are looked up by column name, not index, so they must match the bound
    /// StavkaIzvestaja property names.
    /// </summary>
    private const string COL_REDNIBROJ = "RedniBroj";

    private const string COL_FORMULA = "Formula";

    private const string COL_IZNOS1 = "Iznos1";

    private const string COL_IZNOS2 = "Iznos2";

    private readonly PdPrijavaVm24 _vm;

    /// <summary>
    /// Set by every completed grid edit and cleared only by Snimi. While it is true, closing the
    /// form asks whether to save.
    /// </summary>
    private bool _menjano;

    /// <summary>
    ///     True GRID ONEMOGUCUJE UNOS
    /// </summary>
    private bool _radimFormule;

    /// <summary>
    /// Result of ProveriLic, computed once in the constructor. When false, XML export is refused
    /// and _aktivanPoruka is shown instead.
    /// </summary>
    private bool _aktivan;
    /// <summary>
    /// Starts true. When false, grid edits only mark the form as changed and skip all formula
    /// recalculation.
    /// </summary>
    private bool _preracunIznosa = true;
    private string _aktivanPoruka = "";

    private System.ComponentModel.IContainer components;
    private C1DockingTab c1DockingTab1;
    private C1DockingTabPage pageZaglavlje;
    private C1DockingTabPage tabPageStavke;
    private C1FlexGrid gridPd;
    private BindingSource PdBindingSource;
    private Button btnNovi;
    private Button btnSnimiXml;
    private C1InputPanel c1ZaglavljeInputPanel;
    private InputGroupHeader hdrPortalCitReturn;
    private InputLabel lblPIB;
    private InputTextBox txtPIB;
    private InputLabel lblGodina;
    private InputNumericBox numGodina;
    private InputLabel lblOd;
    private InputDatePicker dtpOd;
    private InputLabel lblDo;
    private InputDatePicker dtpDo;
    private InputLabel lblNaziv;
    private InputTextBox txtNaziv;
    private InputLabel lblAdresa;
    private InputTextBox txtAdresa;
    private InputLabel lblTelefon;
    private InputTextBox txtTelefon;
    private InputLabel lblOvlascenoLicePIB;
    private InputTextBox txtOvlascenoLicePIB;
    private InputLabel lblOvlascenoLicePrezimeIme;
    private InputTextBox txtOvlascenoLicePrezimeIme;
    private InputLabel lblKontaktEmail;
    private InputTextBox txtKontaktEmail;
    private InputLabel lblKontaktTelefon;
    private InputTextBox txtKontaktTelefon;
    private InputCheckBox chkRezident;
    private InputCheckBox chkIzmijenjena;
    private InputLabel lblIznos1;
    private InputNumericBox numIznos1;
    private InputLabel lblIznos2;
    private InputNumericBox numIznos2;
    private InputLabel lblIznos3;
    private InputNumericBox numIznos3;
    private InputLabel lblIznos4;
    private InputNumericBox numIznos4;
    private InputLabel lblIznos5;
    private InputNumericBox numIznos5;
    private InputLabel lblIznos6;
    private InputNumericBox numIznos6;
    private InputLabel lblIznos7;
    private InputNumericBox numIznos7;
    private InputLabel lblIznos8;
    private InputNumericBox numIznos8;
    private InputLabel lblIznos9;
    private InputNumericBox numIznos9;
    private InputLabel lblIznos10;
    private InputNumericBox numIznos10;
    private InputLabel lblIznos11;
    private InputNumericBox numIznos11;
    private InputLabel lblIznos12;
    private InputNumericBox numIznos12;
    private InputLabel lblIznos13;
    private InputNumericBox numIznos13;
    private InputLabel lblIznos14;
    private InputNumericBox numIznos14;
    private InputLabel lblIznos15a;
    private InputNumericBox numIznos15a;
    private InputLabel lblIznos16;
    private InputNumericBox numIznos16;
    private InputLabel lblIznos17;
    private InputNumericBox numIznos17;
    private InputLabel lblIznos18a;
    private InputNumericBox numIznos18a;
    private InputLabel lblIznos19;
    private InputNumericBox numIznos19;
    private InputLabel lblIznos20;
    private InputNumericBox numIznos20;
    private InputLabel lblIznos21;
    private InputNumericBox numIznos21a;
    private InputLabel lblIznos22;
    private InputNumericBox numIznos22;
    private InputLabel lblIznos23;
    private InputNumericBox numIznos23;
    private InputLabel lblIznos24;
    private InputNumericBox numIznos24;
    private InputLabel lblIznos25;
    private InputNumericBox numIznos25;
    private InputLabel lblIznos26;
    private InputNumericBox numIznos26;
    private InputLabel lblIznos27;
    private InputNumericBox numIznos27;
    private InputLabel lblIznos28;
    private InputNumericBox numIznos28;
    private InputLabel lblIznos29;
    private InputNumericBox numIznos29;
    private InputLabel lblIznos30;
    private InputNumericBox numIznos30;
    private InputLabel lblIznos31;
    private InputNumericBox numIznos31;
    private InputLabel lblIznos32;
    private InputNumericBox numIznos32;
    private InputLabel lblIznos33;
    private InputNumericBox numIznos33;
    private InputLabel lblIznos34;
    private InputNumericBox numIznos34;
    private InputLabel lblIznos35;
    private InputNumericBox numIznos35;
    private InputLabel lblIznos36;
    private InputNumericBox numIznos36;
    private InputLabel lblIznos37;
    private InputNumericBox numIznos37;
    private InputLabel lblIznos38;
    private InputNumericBox numIznos38;
    private InputLabel lblIznos39;
    private InputNumericBox numIznos39;
    private InputLabel lblIznos40;
    private InputNumericBox numIznos40;
    private InputLabel lblIznos41;
    private InputNumericBox numIznos41;
    private InputLabel lblIznos42;
    private InputNumericBox numIznos42;
    private InputLabel lblIznos43;
    private InputNumericBox numIznos43;
    private InputLabel lblIznos44;
    private InputNumericBox numIznos44;
    private InputLabel lblIznos45;
    private InputNumericBox numIznos45;
    private InputLabel lblIznos46;
    private InputNumericBox numIznos46;
    private InputLabel lblIznos47;
    private InputNumericBox numIznos47;
    private InputLabel lblIznos48;
    private InputNumericBox numIznos48;
    private InputLabel lblIznos49a;
    private InputNumericBox numIznos49a;
    private InputLabel lblIznos50;
    private InputNumericBox numIznos50;
    private InputLabel lblIznos52;
    private InputNumericBox numIznos52;
    private InputLabel lblIznos53;
    private InputNumericBox numIznos53;
    private InputLabel lblIznos54;
    private InputNumericBox numIznos54;
    private InputLabel lblBrojDokumentaOrgId;
    private InputTextBox txtBrojDokumentaOrgId;
    private InputLabel lblBrojDokumentaRbr;
    private InputNumericBox numBrojDokumentaRbr;
    private InputCheckBox chkBrojDokumentaRbrSpecified;
    private InputLabel lblBrojDokumentaGodina;
    private InputTextBox txtBrojDokumentaGodina;
    private InputLabel lblAkcija;
    private InputTextBox txtAkcija;
    private Button button1;
    private CheckBox chkPreracunajAope;
    private C1DockingTabPage tabPagePg1;
    private C1DockingTabPage tabPagePg2;
    private C1InputPanel c1InputPanel1;
    private InputGroupHeader inputGroupHeader1;
    private InputLabel inputLabel1;
    private InputTextBox inputTextBox1;
    private InputLabel inputLabel5;
    private InputTextBox inputTextBox2;
    private InputLabel inputLabel12;
    private InputNumericBox inputNumericBox2;
    private InputLabel inputLabel13;
    private InputNumericBox inputNumericBoxIznosPG1_2;
    private InputLabel inputLabelGodinaPg11;
    private InputNumericBox inputNumericBox4;
    private InputLabel inputLabelGodinaPg12;
    private InputNumericBox inputNumericBox5;
    private InputLabel inputLabelGodinaPg13;
    private InputNumericBox inputNumericBox6;
    private InputLabel inputLabelGodinaPg14;
    private InputNumericBox inputNumericBox7;
    private InputLabel inputLabelGodinaPg15;
    private InputNumericBox inputNumericBox8;
    private InputLabel inputLabelIznmosPg3;
    private InputNumericBox inputNumericBox9;
    private C1InputPanel c1InputPanel2;
    private InputGroupHeader inputGroupHeader2;
    private InputLabel inputLabel2;
    private InputTextBox inputTextBox4;
    private InputLabel inputLabel3;
    private InputTextBox inputTextBox5;
    private InputLabel inputLabel7;
    private InputNumericBox inputNumericBox1;
    private InputLabel inputLabel8;
    private InputNumericBox inputNumericBoxIznosPG2_2;
    private InputLabel inputLabelGodinaPg21;
    private InputNumericBox inputNumericBox11;
    private InputLabel inputLabelGodinaPg22;
    private InputNumericBox inputNumericBox12;
    private InputLabel inputLabelGodinaPg23;
    private InputNumericBox inputNumericBox13;
    private InputLabel inputLabelGodinaPg24;
    private InputNumericBox inputNumericBox14;
    private InputLabel inputLabelGodinaPg25;
    private InputNumericBox inputNumericBox15;
    private InputLabel inputLabel21;
    private InputNumericBox inputNumericBox16;
    private Label lblNazivFirme;
    private InputLabel lblIznos55a;
    private InputNumericBox numIznos55a;
    private InputLabel lblIznos56;
    private InputNumericBox numIznos56;
    private InputLabel lblIznos57;
    private InputNumericBox numIznos57;
    private InputLabel lblIznos58;
    private InputNumericBox numIznos58;
    private InputLabel lblIznos51a;
    private InputLabel lblIznos51b;
    private InputLabel lblIznos51c;
    private InputNumericBox numIznos51a;
    private InputNumericBox numIznos51b;
    private InputNumericBox numIznos51c;
    private Button btnSnimi;
    private InputLabel lblIznos18b;
    private InputNumericBox numIznos18b;
    private InputNumericBox numIznos21b;
    private InputLabel inputLabel6;
    private InputLabel lblIznos55b;
    private InputNumericBox numIznos55b;
    private InputLabel lblIznos49b;
    private InputNumericBox numIznos49b;
    private InputLabel lblIznos55c;
    private InputNumericBox numIznos55c;
    private InputLabel lblIznos15b;
    private InputNumericBox numIznos15b;

    public PrijavaPdForm24()
    {
        // Controls must exist before the grid events below are attached and before NoviObracun
        // binds data to the grid.
        InitializeComponent();
        _vm = new PdPrijavaVm24();
        gridPd.BeforeEdit += GridPdOnBeforeEdit;
        gridPd.AfterEdit += GridPdOnAfterEdit;
        gridPd.OwnerDrawCell += GridPdOnOwnerDrawCell;
        // Answering No to the prompt lets the form close and discards unsaved edits. Answering Yes
        // saves through the view model before closing.
        Closing += (sender, args) =>
        {
            // ako je menjano upitaj da li treba snimiti
            if (_menjano)
            {
                if (MsgBox.Show("Snimi izmene pre izlaza", MessageBoxButtons.YesNo) ==
                    DialogResult.Yes)
                {
                    Snimi();
                }
            }
        };

        Resize += OnResize;
        gridPd.DrawMode = DrawModeEnum.OwnerDraw;
        // The named style is registered once here and is looked up by name in
        // GridPdOnOwnerDrawCell for rows whose BoldProperties is "1".
        var style1 = gridPd.Styles.Add("ZakljucajNivo0");
        style1.BackColor = System.Drawing.Color.LightGray;
        style1.ForeColor = System.Drawing.Color.Black;
        style1.Font = new Font(gridPd.Font, FontStyle.Bold);

        WindowState = FormWindowState.Maximized;
        
        // A failed licence check only shows a message. The form still opens and allows editing,
        // but btnSnimiXml_Click later refuses to export.
        if (!ProveriLic())
        {
            MsgBox.Show(_aktivanPoruka, "Licenca neispravna");
        }

        NoviObracun();
    }

    /// <summary>
    /// Checks run in a fixed order, and the first failing one sets the message and returns false.
    /// For example, with a licence that exists but is not Aktivan and whose trial has not expired,
    /// the result is true with an empty message, and the VelriTec and Bilansi checks are never
    /// reached. Any exception, including one from constructing ProveriVb, yields false with a fixed
    /// error text.
    /// </summary>
    private bool ProveriLic()
    {
        try
        {
            var pv = new ProveriVb();
            if (!pv.Postoji)
            {
                _aktivanPoruka = BilansResources.porukaBilansLic;
                _aktivan = false;
                return _aktivan;
            }

            if (!pv.Aktivan)
            {
                _aktivanPoruka = BilansResources.porukaBilansLic;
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
                _aktivanPoruka = BilansResources.porukaBilansLic2;
                _aktivan = false;
                return _aktivan;
            }

            if (!pv.Bilansi)
            {
                _aktivanPoruka = BilansResources.porukBilansLic3;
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
        // Runs on every resize of the form, passing column 1 of the grid to the helper.
        GridHelper.FlexFiksirajKolonu(gridPd, 1);
    }

    /// <summary>
    /// Paints per-row styling from the bound StavkaIzvestaja item. Bold rows get the registered
    /// grey bold style. Italic rows get a wheat background. Rows with a formula show a light-grey
    /// background in both amount columns, which overrides wheat because it is checked later. Each
    /// item's FormatStr becomes the number format of the two amount columns.
    /// </summary>
    private void GridPdOnOwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
    {
        var id = string.Empty;
        // Drawing is skipped while PrimeniFormule is writing cells, so that repaints triggered by
        // SetData do not read the list mid-update.
        if (_radimFormule)
        {
            return;
        }

        var grid = sender as C1FlexGrid;
        if (grid != null)
        {
            id = grid.Name;
        }
        else
        {
            return;
        }

        var lista = (IList<StavkaIzvestaja>)grid.DataSource;
        if (lista == null)
        {
            return;
        }

        try
        {
            // Fixed rows and columns, such as the header, are left to the grid's default drawing.
            if (e.Row < grid.Rows.Fixed || e.Col < grid.Cols.Fixed)
            {
                return;
            }

            // Maps grid row 1 to list item 0. This matches the data only while the grid has
            // exactly one fixed row.
            var stavka = lista[e.Row - 1];
            // The cell background defaults to white on every cell draw and is set on the cell
            // itself, so a colour chosen for one row does not carry over to other rows.
            var boja = System.Drawing.Color.White;
            if (stavka != null)
            {
                if (stavka.BoldProperties.Equals("1"))
                {
                    e.Style = grid.Styles["ZakljucajNivo0"];
                }

                if (stavka.ItalicProperties.Equals("1"))
                {
                    boja = System.Drawing.Color.Wheat;
                }

                if (!string.IsNullOrEmpty(stavka.Formula))
                {
                    if (e.Col == COL_PRETHODNA || e.Col == COL_TEKUCA)
                    {
                        boja = System.Drawing.Color.LightGray;
                    }
                }

                if (e.Col == COL_PRETHODNA || e.Col == COL_TEKUCA)
                {
                    if (!string.IsNullOrEmpty(stavka.FormatStr))
                    {
                        // The format is set on the cell's own style, so each row can display its
                        // amounts with a different format string.
                        grid.GetCellRange(e.Row, e.Col).StyleNew.Format = stavka.FormatStr;
                    }
                }
            }

            grid.GetCellRange(e.Row, e.Col).StyleNew.BackColor = boja;
        }
        catch (Exception exception)
        {
        }
    }

    /// <summary>
    ///     biram kolonu gridu za prepreacn
    /// </summary>
    private void GridPdOnAfterEdit(object sender, RowColEventArgs e)
    {
        _menjano = true;

        // Even when recalculation is off, the edit above has already marked the form as changed.
        if (!_preracunIznosa)
        {
            return;
        }

        if (e.Col != COL_TEKUCA && e.Col != COL_PRETHODNA)
        {
            return;
        }

        var grid = (C1FlexGrid)sender;

        // Columns are resolved by name so that the formula lookup and value writes do not depend
        // on column order.
        var colRedniBroj = grid.Cols[COL_REDNIBROJ];

        var colFormula = grid.Cols[COL_FORMULA];
        var colIznos = grid.Cols[COL_IZNOS1];

        // Edits in the previous-period column stop here, so recalculation always works on the
        // Iznos1 column.
        if (e.Col != COL_TEKUCA)
        {
            return;
        }

        try
        {
            Dictionary<string, decimal> dictIznosi = null;
            // Each pass takes a fresh snapshot of the amounts and then evaluates every formula
            // against that snapshot only. As a result, a formula that depends on another formula
            // row sees that row's new value one pass later. With row C = A + B and row D built
            // from C, the first pass updates C and the second updates D, so chains deeper than ten
            // levels stay partly stale.
            for (var i = 0; i < 10; i++)
            {
                dictIznosi = DajSveIznoseZaKolonu(grid, colIznos.Name, colRedniBroj.Name);
                PrimeniFormule(grid, colFormula, dictIznosi, colIznos);
            }

            dictIznosi = DajSveIznoseZaKolonu(grid, colIznos.Name, colRedniBroj.Name);
        }
        catch (Exception ex)
        {
            // Any failure in a pass is reported here, for example a non-numeric amount text
            // reaching Convert.ToDecimal or a repeated ordinal in the snapshot. Later passes are
            // abandoned, and values already written remain in place.
            MsgBox.Show($"Došlo je do greške prilikom preračuna iznosa. Opis : {ex}");
        }
    }

    private void GridPdOnBeforeEdit(object sender, RowColEventArgs e)
    {
        // Edits that start while formulas are being applied bypass the rest of this handler.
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

        var grid = sender as C1FlexGrid;
        if (grid == null)
        {
            return;
        }

        var lista = (IList<StavkaIzvestaja>)grid.DataSource;
        if (lista == null)
        {
            return;
        }

        var stavka = lista[e.Row - 1];
    }

    private void btnNovi_Click(object sender, EventArgs e)
    {
        NoviObracun();
    }


    /// <summary>
    /// Replaces the grid contents with a newly read definition list and points the header binding
    /// source at the view model's current Prijava. The constructor and the New button both rely on
    /// this path.
    /// </summary>
    private void NoviObracun()
    {
        var list = _vm.ProcitajDefiniciju();
        gridPd.SetDataBinding(list, null);
        PdBindingSource.DataSource = _vm.Prijava;
    }

    private void btnKreirajDef_Click(object sender, EventArgs e)
    {
        // Delegates entirely to the view model. Nothing on the form is rebound afterwards.
        _vm.KreirajDefiniciju();
    }

    /// <summary>
    ///     dozvoluje unos pri cemu primenjuje pravila koje ima materijalno kozistentan bilans
    /// </summary>
    private void PrimeniFormule(C1FlexGridBase currentGrid, Column colFormula,
        Dictionary<string, decimal> iznosi, Column colIznos)
    {
        // Raising the flag first keeps GridPdOnOwnerDrawCell and GridPdOnBeforeEdit inactive while
        // SetData below triggers grid events.
        _radimFormule = true;
        try
        {
            // Starts at row 1 to skip the header row, and uses rowIndex - 1 for the bound list
            // item.
            for (var rowIndex = 1; rowIndex < currentGrid.Rows.Count; rowIndex++)
            {
                var ocitanaFormuala = Convert.ToString(currentGrid.GetData(rowIndex, colFormula.Name));

                if (!string.IsNullOrEmpty(ocitanaFormuala))
                {
                    var formulaValue = _vm.PrimeniFormulu(iznosi, ocitanaFormuala);
                    var iznosVrednostNaIzvestaju = Convert.ToString(currentGrid.GetData(rowIndex, colIznos.Name));
                    // A blank cell counts as changed only if the formula gives a non-zero value.
                    // For example, a blank cell with a formula result of 0 is left blank, while a
                    // cell showing 12.50 against a result of 12.5 is equal as a decimal and is not
                    // rewritten.
                    var promenjeno = string.IsNullOrEmpty(iznosVrednostNaIzvestaju)
                        ? formulaValue != 0
                        : Convert.ToDecimal(iznosVrednostNaIzvestaju) != formulaValue;

                    if (promenjeno)
                    {
                        // The value is written both to the grid cell and, below, to the matching
                        // Iznos1 or Iznos2 property of the bound item, so that the list keeps the
                        // new amount whatever the grid's own write-back does. Any other column
                        // name updates only the grid.
                        currentGrid.SetData(rowIndex, colIznos.Name, formulaValue);
                        var o = ((IList<StavkaIzvestaja>)currentGrid.DataSource)[rowIndex - 1];

                        var vrednostIznosa = Convert.ToDecimal(currentGrid.GetData(rowIndex, colIznos.Name));


                        if (colIznos.Name.Equals(COL_IZNOS1))
                        {
                            if (o.Iznos1 != vrednostIznosa)
                            {
                                o.Iznos1 = formulaValue;
                            }
                        }
                        else
                        {
                            if (colIznos.Name.Equals(COL_IZNOS2))
                            {
                                if (o.Iznos2 != vrednostIznosa)
                                {
                                    o.Iznos2 = formulaValue;
                                }
                            }
                        }
                    }
                }
            }
        }
        // The flag is cleared in a finally block, so an exception from a formula does not leave
        // drawing and editing suppressed.
        finally
        {
            _radimFormule = false;
        }
        // A single refresh after all rows repaints with the formula shading and the new values,
        // now that drawing is enabled again.
        currentGrid.Refresh();
    }

    /// <summary>
    ///     iznosi se vracaju sa prikazanim vrednostima zaokruzenim
    /// </summary>
    public Dictionary<string, decimal> DajSveIznoseZaKolonu(C1FlexGrid currentView,
        string colIznos, string colRb)
    {
        var dictIznosi = new Dictionary<string, decimal>();
        for (var rowIndex = 1; rowIndex < currentView.Rows.Count; rowIndex++)
        {
            var redniBroj = Convert.ToString(currentView.GetData(rowIndex, colRb));
            decimal val = 0;
            try
            {
                val = Convert.ToDecimal(currentView.GetData(rowIndex, colIznos));
            }
            catch
            {
            }

            if (!string.IsNullOrEmpty(redniBroj))
            {
                dictIznosi.Add(redniBroj, val);
            }
        }

        return dictIznosi;
    }

    private void btnSnimiXml_Click(object sender, EventArgs e)
    {
        // The licence result computed at construction is the only gate here. The check is not
        // repeated at export time.
        if (!_aktivan)
        {
            MessageBox.Show(_aktivanPoruka, "Neispravna licenca", MessageBoxButtons.OK);
            return;
        }
        if (MsgBox.Show("Snimi obrazac u XML fajl za slanje u poresku upravu?", MessageBoxButtons.YesNo) ==
            DialogResult.No)
        {
            return;
        }

        var pdPrijava = _vm.PripremiPd();
        // A null result from the view model aborts the export before anything is saved or written.
        if (pdPrijava == null)
        {
            return;
        }

        // Saving happens before the file dialog opens, so the data is already saved and _menjano
        // cleared even if the user then cancels.
        Snimi();
        // Creates Desktop\Obrasci and then Desktop\Obrasci\PorezNaDobit one level at a time when
        // they are missing, and offers the result as the dialog's starting folder.
        var pDesktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        var obrasciDir = Path.Combine(pDesktop, "Obrasci");
        if (!Directory.Exists(obrasciDir))
        {
            Directory.CreateDirectory(obrasciDir);
        }

        obrasciDir = Path.Combine(obrasciDir, "PorezNaDobit");
        if (!Directory.Exists(obrasciDir))
        {
            Directory.CreateDirectory(obrasciDir);
        }

        // The suggested name starts with the company name, cleaned and trimmed of leading and
        // trailing whitespace, followed by the firm's code, year and tax number, each separated by
        // underscores.
        var prefix = Util.NorvovikStr.FileNameClear(((IPortalCitReturn)_vm.Prijava).Naziv);
        prefix = prefix.TrimStart();
        prefix = prefix.TrimEnd();
        var fileName =
            $"{prefix}_{Norvovik.Util.NorvovikSys.FirmaP.Sifra}_{Norvovik.Util.NorvovikSys.FirmaP.Godina}_{Norvovik.Util.NorvovikSys.FirmaP.Pib}_PDPrijava2025.xml";

        using var saveFileDialog = new SaveFileDialog
        {
            Filter = "XML fajl (*.xml)|*.xml|Svi Fajlovi (*.*)|*.* ",
            FileName = fileName,
            InitialDirectory = obrasciDir
        };

        if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
        {
            return;
        }

        if (string.IsNullOrEmpty(saveFileDialog.FileName))
        {
            return;
        }

        fileName = saveFileDialog.FileName;
        // The chosen path is handed to the view model for writing. The telemetry event is recorded
        // only after that call returns without throwing.
        _vm.SnimiXml(fileName);
        Norvovik.Telemetry.TrackEvent("PrijavaPd24SnimljenXml");
    }

    private void Snimi()
    {
        // The view model saves first, and only then is the changed flag cleared. If the save
        // throws, the flag stays set and the close prompt will ask again.
        _vm.Snimi();
        _menjano = false;
    }

    private void c1ZaglavljeInputPanel_Click(object sender, EventArgs e)
    {
    }
}
