/*
 * Hosts a C1FlexGrid whose DataSource is a list of StavkaIzvestaja rows, with grid row r showing
 * item r-1 under a single header row. The constructor wires the edit and draw handlers, checks the
 * licence and then starts a new calculation. BeforeEdit stops edits on rows that carry a formula,
 * and AfterEdit marks the form as changed and recalculates the current-period column. The flags
 * _menjano, _radimFormule and _preracunIznosa are shared by these handlers and by the Closing
 * prompt.
 */
using AutoMapper;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using Norvovik.Izvestaji;
using Norvovik.Taxis.Model;
using Norvovik.Util.Forme;
using Norvovik.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Norvovik.View
{
    public partial class PrijavaPdForm : Form
    {
        private Norvovik.ViewModel.PdPrijavaVm _vm;
        /// <summary>
        /// Integer indices are compared with e.Col in the handlers, while the string names below
        /// select the same grid columns by name through grid.Cols[...] during recalculation.
        /// </summary>
        private const int COL_TEKUCA = 3;
        private const int COL_PRETHODNA = 4;
        private const int COL_NAPOMENA = 1;
        private const string COL_REDNIBROJ = "RedniBroj";
        private const string COL_FORMULA = "Formula";
        private const string COL_IZNOS1 = "Iznos1";
        private const string COL_IZNOS2 = "Iznos2";
        /// <summary>
        /// Set by any finished edit; only the Closing handler reads it.
        /// </summary>
        private bool _menjano;
        private bool _radimFormule;
        private bool _aktivan;
        /// <summary>
        /// Defaults to true; when false, both edit handlers return early, but AfterEdit still sets
        /// _menjano first.
        /// </summary>
        private bool _preracunIznosa = true;
        private string _aktivanPoruka = "";
        public PrijavaPdForm()
        {
            InitializeComponent();
            _vm = new Norvovik.ViewModel.PdPrijavaVm();
            this.gridPd.BeforeEdit += GridPdOnBeforeEdit;
            this.gridPd.AfterEdit += GridPdOnAfterEdit;
            this.gridPd.OwnerDrawCell += GridPdOnOwnerDrawCell;
            // Only an answer of Yes saves; answering No, or having no changes, lets the form close
            // without saving.
            this.Closing += (sender, args) =>
            {
                if (_menjano && MsgBox.Show("Snimi izmene pre izlaza", MessageBoxButtons.YesNo) ==
                    DialogResult.Yes)
                {
                    Snimi();
                }
            };
            this.Resize += (this.OnResize);
            // The grid has to be in OwnerDraw mode for OwnerDrawCell to fire at all.
            this.gridPd.DrawMode = DrawModeEnum.OwnerDraw;
            // The style name must match the lookup in GridPdOnOwnerDrawCell.
            var style = this.gridPd.Styles.Add("ZakljucajNivo0");
            style.BackColor = System.Drawing.Color.LightGray;
            style.ForeColor = System.Drawing.Color.Black;
            style.Font = new System.Drawing.Font(gridPd.Font, System.Drawing.FontStyle.Bold);

            this.WindowState= FormWindowState.Maximized;
            // A failed check only shows _aktivanPoruka; the form still goes on to NoviObracun.
            if (!ProveriLic())
            {
                Norvovik.Util.Forme.MsgBox.Show(_aktivanPoruka, "Licenca neispravna");
            }
            NoviObracun();
        }

        private bool ProveriLic()
        {
            try
            {
                var osnovneLic = new Norvovik.Util.Provera.ProveriVb();
                if (!osnovneLic.Postoji)
                { _aktivanPoruka = Norvovik.Bilans.Properties.Resources.porukaBilansLic; _aktivan = false; return _aktivan; }

                // An inactive licence still passes while the trial has not expired, and the
                // message is cleared in that case.
                if (!osnovneLic.Aktivan)
                {
                    _aktivanPoruka = Norvovik.Bilans.Properties.Resources.porukaBilansLic;
                    if (osnovneLic.ProbnaIstekla)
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

                if (!osnovneLic.VelriTec)
                { _aktivanPoruka = Norvovik.Bilans.Properties.Resources.porukaBilansLic2; _aktivan = false; return _aktivan; }
                if (!osnovneLic.Bilansi)
                { _aktivanPoruka = Norvovik.Bilans.Properties.Resources.porukBilansLic3; _aktivan = false; return _aktivan; }


                _aktivan = true;
                return _aktivan;
            }
            catch (Exception)
            {
                // Any exception from the check counts as a failed licence.
                _aktivanPoruka = "Greška kod startovanja programa err: 1001";
                _aktivan = false;
                return _aktivan;
            }
        }
        private void OnResize(object sender, EventArgs eventArgs)
        {
            GridHelper.FlexFiksirajKolonu( gridPd, 1);
        }

        private void GridPdOnOwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // While formulas are being applied, drawing is skipped so half-updated rows are not
            // styled.
            if (_radimFormule)
            {
                return;
            }

            var objekat = sender as C1.Win.C1FlexGrid.C1FlexGrid;
            if (objekat != null)
            {
                var name = objekat.Name;
            }
            else
            {
                return;
            }

            var stavka = (IList<StavkaIzvestaja>)objekat.DataSource;
            if (stavka == null)
            {
                return;
            }

            try
            {
                // Header rows and header columns keep their default look, and the check also keeps
                // e.Row - 1 from going below zero.
                if (e.Row < (objekat.Rows.Fixed) || e.Col < objekat.Cols.Fixed)
                { return; }
                StavkaIzvestaja strv = stavka[e.Row - 1];

                // The cell back colour is reset to white first. The later checks then override
                // it, so the last matching rule wins: a formula row in an amount column ends up
                // gray even when its italic flag asked for wheat.
                objekat.GetCellRange(e.Row, e.Col).StyleNew.BackColor = System.Drawing.Color.White;

                if (strv != null)
                {
                    // The flags are compared as the string "1". If either one is null, Equals
                    // throws, the empty catch swallows it, and the cell keeps the white back
                    // colour set above.
                    if (strv.BoldProperties.Equals("1"))
                    {
                        // Bold rows take the whole named style, replacing the cell style for this
                        // draw.
                        e.Style = objekat.Styles["ZakljucajNivo0"];
                    }

                    if (strv.ItalicProperties.Equals("1"))
                    {
                        objekat.GetCellRange(e.Row, e.Col).StyleNew.BackColor = System.Drawing.Color.Wheat;
                    }

                    if (!string.IsNullOrEmpty(strv.Formula))
                    {
                        if (e.Col == COL_PRETHODNA || e.Col == COL_TEKUCA)
                        {
                            objekat.GetCellRange(e.Row, e.Col).StyleNew.BackColor = System.Drawing.Color.LightGray;
                        }
                    }

                    // The per-item number format applies only to the two amount columns, so a row
                    // can show amounts with its own precision.
                    if (e.Col == COL_PRETHODNA || e.Col == COL_TEKUCA)
                    {

                        if (!string.IsNullOrEmpty(strv.FormatStr))
                        {
                            objekat.GetCellRange(e.Row, e.Col).StyleNew.Format = strv.FormatStr;
                        }
                    }



                }

            }
            catch (Exception ex)
            { }
        }

        private void GridPdOnAfterEdit(object sender, RowColEventArgs e)
        {


            _menjano = true;
            if (!_preracunIznosa)
            {
                return;
            }


            // Edits in any column other than the two amount columns change nothing beyond the
            // _menjano flag.
            if (e.Col != COL_TEKUCA && e.Col != COL_PRETHODNA)
            {
                return;
            }

            C1.Win.C1FlexGrid.C1FlexGrid grid = (C1.Win.C1FlexGrid.C1FlexGrid)sender;

            Column kolonaRedniBroj = grid.Cols[COL_REDNIBROJ];
            Column kolonaFormula = grid.Cols[COL_FORMULA];
            Column kolonaImeIznosa1 = grid.Cols[COL_IZNOS1];


            // Only edits in the current-period column start recalculation; an edit in the
            // prior-period column is saved as typed.
            if (e.Col == COL_TEKUCA)
            {
                try
                {
                    Dictionary<string, decimal> kolekcija = null;
                    // Amounts are collected again before each of the ten passes, so values written
                    // by one pass of PrimeniFormule become the inputs of the next.
                    for (var i = 0; i < 10; i++)
                    {
                        kolekcija = DajSveIznoseZaKolonu(grid, kolonaImeIznosa1.Name, kolonaRedniBroj.Name);
                        PrimeniFormule(grid, kolonaFormula, kolekcija, kolonaImeIznosa1);
                    }

                    kolekcija = DajSveIznoseZaKolonu(grid, kolonaImeIznosa1.Name, kolonaRedniBroj.Name);
                }
                catch (Exception v)
                {
                    MsgBox.Show($"Došlo je do greške prilikom preračuna iznosa. Opis : {v}");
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
            // Row 0 is the header; returning here also keeps stavka[e.Row - 1] from reading index
            // -1.
            if (e.Row == 0 || e.Col == 0)
            {
                return;
            }
            var grid = sender as C1.Win.C1FlexGrid.C1FlexGrid;
            if (grid == null)
            {
                return;
            }

            var stavka = (IList<StavkaIzvestaja>)grid.DataSource;
            if (stavka == null)
            {
                return;
            }

            // For example, grid row 3 maps to list item 2.
            StavkaIzvestaja strv = stavka[e.Row - 1];

            if (strv != null)
            {
                if (string.IsNullOrEmpty(strv.Formula))
                {
                    return;
                }
                // A formula row is blocked in every editable column, not only the amount columns,
                // since the check does not look at e.Col.
                e.Cancel = true;
            }

        }
        private void btnNovi_Click(object sender, EventArgs e)
        {
            NoviObracun();
        }
    }
}
