/*
 * Drives the calculation screen of the tax return form and its saving and printing. NoviObracun
 * binds the definition grid and the return to the view model and switches the extra amount fields
 * on or off by the return's format flags. PrimeniFormule evaluates each row's formula against the
 * amounts map built by DajSveIznoseZaKolonu and writes changed results back to both the grid cell
 * and its bound StavkaIzvestaja item. XML export and printing both call _vm.PripremiPd and then
 * Snimi, which clears _menjano. The _aktivan license flag gates both actions, and Load also
 * disables their buttons.
 */
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1InputPanel;
using Norvovik.Izvestaji;
using Norvovik.Taxis.Model;
using Norvovik.Taxis.Obrasci;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.ViewModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Norvovik.View
{
    public partial class PrijavaPdForm : Form
    {

        /// <summary>
        /// Three layouts result. With neither flag set, fields 55–62 and 49a–49c are hidden and
        /// unbound. With Pd2018 only, 55–59 are shown while 60–62 and 49a–49c stay hidden and
        /// unbound. With Pd2023, every field is shown and bound. If both flags are set, the Pd2023
        /// layout wins.
        /// </summary>
        private void NoviObracun()
        {
            var definicija = _vm.ProcitajDefiniciju();
            gridPd.SetDataBinding(definicija, null);

            // The amount controls bind through PdBindingSource, so pointing it at _vm.Prijava must
            // come before their DataField values are set or cleared below.
            PdBindingSource.DataSource = _vm.Prijava;
            if (_vm.Pd2018 || _vm.Pd2023)
            {
                lblIznos55.Visibility = Visibility.Visible;
                numIznos55.Visibility = Visibility.Visible;
                lblIznos56.Visibility = Visibility.Visible;
                numIznos56.Visibility = Visibility.Visible;
                lblIznos57.Visibility = Visibility.Visible;
                numIznos57.Visibility = Visibility.Visible;
                lblIznos58.Visibility = Visibility.Visible;
                numIznos58.Visibility = Visibility.Visible;
                lblIznos59.Visibility = Visibility.Visible;
                numIznos59.Visibility = Visibility.Visible;
                if (_vm.Pd2023)
                {
                    numIznos49a.Visibility = Visibility.Visible;
                    numIznos49b.Visibility = Visibility.Visible;
                    numIznos49c.Visibility = Visibility.Visible;
                    numIznos60.Visibility = Visibility.Visible;
                    numIznos61.Visibility = Visibility.Visible;
                    numIznos62.Visibility = Visibility.Visible;

                    // In the 2023 layout the single 49 amount is unbound, and the split 49a, 49b
                    // and 49c fields take its place.
                    numIznos49.DataField = null;
                    numIznos49.DataBindings.Clear();
                    numIznos49a.DataField = "Iznos49a";
                    numIznos49b.DataField = "Iznos49b";
                    numIznos49c.DataField = "Iznos49c";
                    numIznos60.DataField = "Iznos60";
                    numIznos61.DataField = "Iznos61";
                    numIznos62.DataField = "Iznos62";
                    lblIznos60.Visibility = Visibility.Visible;
                    lblIznos61.Visibility = Visibility.Visible;
                    lblIznos62.Visibility = Visibility.Visible;
                    lblIznos49a.Visibility = Visibility.Visible;
                    lblIznos49b.Visibility = Visibility.Visible;
                    lblIznos49c.Visibility = Visibility.Visible;
                }
                else
                {
                    // Clearing DataBindings means the hidden controls no longer read or write
                    // properties of the bound return, so they cannot carry stale values into it.
                    numIznos49a.DataField = null;
                    numIznos49a.DataBindings.Clear();
                    numIznos49b.DataBindings.Clear();
                    numIznos49c.DataBindings.Clear();
                    numIznos60.DataBindings.Clear();
                    numIznos61.DataBindings.Clear();
                    numIznos62.DataBindings.Clear();
                    lblIznos60.Visibility = Visibility.Hidden;
                    numIznos60.Visibility = Visibility.Hidden;
                    lblIznos61.Visibility = Visibility.Hidden;
                    numIznos61.Visibility = Visibility.Hidden;
                    lblIznos62.Visibility = Visibility.Hidden;
                    numIznos62.Visibility = Visibility.Hidden;
                    lblIznos49a.Visibility = Visibility.Hidden;
                    numIznos49a.Visibility = Visibility.Hidden;
                    lblIznos49b.Visibility = Visibility.Hidden;
                    numIznos49b.Visibility = Visibility.Hidden;
                    lblIznos49c.Visibility = Visibility.Hidden;
                    numIznos49c.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                // In the oldest format none of the later fields exist, so all of them lose their
                // bindings before being hidden.
                numIznos55.DataBindings.Clear();
                numIznos56.DataBindings.Clear();
                numIznos57.DataBindings.Clear();
                numIznos58.DataBindings.Clear();
                numIznos59.DataBindings.Clear();
                numIznos49a.DataField = null;
                numIznos49a.DataBindings.Clear();
                numIznos49b.DataBindings.Clear();
                numIznos49c.DataBindings.Clear();
                numIznos60.DataBindings.Clear();
                numIznos61.DataBindings.Clear();
                numIznos62.DataBindings.Clear();

                lblIznos55.Visibility = Visibility.Hidden;
                numIznos55.Visibility = Visibility.Hidden;
                lblIznos56.Visibility = Visibility.Hidden;
                numIznos56.Visibility = Visibility.Hidden;
                lblIznos57.Visibility = Visibility.Hidden;
                numIznos57.Visibility = Visibility.Hidden;
                lblIznos58.Visibility = Visibility.Hidden;
                numIznos58.Visibility = Visibility.Hidden;
                lblIznos59.Visibility = Visibility.Hidden;
                numIznos59.Visibility = Visibility.Hidden;
                lblIznos60.Visibility = Visibility.Hidden;
                numIznos60.Visibility = Visibility.Hidden;
                lblIznos61.Visibility = Visibility.Hidden;
                numIznos61.Visibility = Visibility.Hidden;
                lblIznos62.Visibility = Visibility.Hidden;
                numIznos62.Visibility = Visibility.Hidden;
                lblIznos49a.Visibility = Visibility.Hidden;
                numIznos49a.Visibility = Visibility.Hidden;
                lblIznos49b.Visibility = Visibility.Hidden;
                numIznos49b.Visibility = Visibility.Hidden;
                lblIznos49c.Visibility = Visibility.Hidden;
                numIznos49c.Visibility = Visibility.Hidden;

            }
        }

        private void btnKreirajDef_Click(object sender, EventArgs e)
        {
            _vm.KreirajDefiniciju();
        }


        /// <summary>
        /// Row 0 of the grid is the header, so grid row i maps to item i - 1 of the data source.
        /// The data source must be an IList&lt;StavkaIzvestaja&gt;, or the cast below throws. Rows
        /// without a formula are left untouched. _radimFormule stays true for the whole pass and is
        /// cleared only after the loop ends.
        /// </summary>
        private void PrimeniFormule(C1FlexGridBase currentGrid, Column colFormula, Dictionary<string, decimal> iznosi, Column colIznos)
        {
            _radimFormule = true;
            for (var i = 1; i < currentGrid.Rows.Count; i++)
            {
                string formula = Convert.ToString(currentGrid.GetData(i, colFormula.Name));
                if (!string.IsNullOrEmpty(formula))
                {
                    var iznos = _vm.PrimeniFormulu(iznosi, formula);
                    string c = Convert.ToString(currentGrid.GetData(i, colIznos.Name));
                    // Nothing is written when the result would not change what the cell shows. An
                    // empty cell with a result of 0 stays empty, and a cell holding "150" with a
                    // formula result of 150 is skipped. A non-numeric cell text makes the
                    // conversion below throw a FormatException.
                    if (string.IsNullOrEmpty(c) && iznos == 0)
                    {
                        continue;
                    }

                    if (!string.IsNullOrEmpty(c) && Convert.ToDecimal(c) == iznos)
                    {
                        continue;
                    }
                    currentGrid.SetData(i, colIznos.Name, iznos);
                    var row = ((IList<StavkaIzvestaja>)currentGrid.DataSource)[i - 1];
                    // The value is read back after SetData, and the bound item's Iznos1 or Iznos2
                    // is assigned only when it differs. Columns other than COL_IZNOS1 and
                    // COL_IZNOS2 are updated in the grid only.
                    decimal upisanaVrijednost = Convert.ToDecimal(currentGrid.GetData(i, colIznos.Name));
                    if (colIznos.Name.Equals(COL_IZNOS1))
                    {
                        if(row.Iznos1 != upisanaVrijednost)
                        {
                            row.Iznos1 = iznos;
                        }
                    }
                    else if (colIznos.Name.Equals(COL_IZNOS2))
                    {
                        if (row.Iznos2 != upisanaVrijednost)
                        {
                            row.Iznos2 = iznos;
                        }
                    }
                }
            }
            _radimFormule = false;
            currentGrid.Refresh();
        }

        /// <summary>
        /// Builds the lookup that formulas are evaluated against, keyed by the row-number text.
        /// Rows with an empty row number are skipped. An amount that cannot be converted becomes 0,
        /// and a null cell also gives 0. For example, rows ("1", 100), ("", 5) and ("2", "abc")
        /// give {"1": 100, "2": 0}. A repeated row number makes Dictionary.Add throw an
        /// ArgumentException.
        /// </summary>
        public Dictionary<string, decimal> DajSveIznoseZaKolonu(C1FlexGrid currentView, string colIznos, string colRb)
        {
            var lista = new Dictionary<string, decimal>();
            for (int i = 1; i < currentView.Rows.Count; i++)
            {
                string redniBroj = Convert.ToString(currentView.GetData(i, colRb));
                decimal iznos = 0;
                try
                {
                    iznos = Convert.ToDecimal(currentView.GetData(i, colIznos));
                }
                catch
                {

                }
                if (!string.IsNullOrEmpty(redniBroj))
                {
                    lista.Add(redniBroj, iznos);
                }
            }
            return lista;
        }

        /// <summary>
        /// The steps run in a fixed order: license check, confirmation, preparation, save, folder
        /// creation, file dialog, then the XML write. A null result from PripremiPd ends the
        /// handler without saving anything.
        /// </summary>
        private void btnSnimiXml_Click(object sender, EventArgs e)
        {
            if (!_aktivan)
            {
                MessageBox.Show(_aktivanPoruka, "Neispravna licenca", MessageBoxButtons.OK);
                return;
            }
            if (MsgBox.Show("Snimi obrazac u XML fajl za slanje u poresku upravu?", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            var xmlObrazac = _vm.PripremiPd();
            if (xmlObrazac != null)
            {
                // The return is saved before the file dialog opens, so cancelling the dialog still
                // leaves it saved.
                Snimi();

                // Exports go to Desktop\Obrasci\PorezNaDobit, and each level is created if
                // missing.
                var desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                var resultFolder = Path.Combine(desktop, "Obrasci");
                if (!Directory.Exists(resultFolder))
                {
                    Directory.CreateDirectory(resultFolder);
                }
                resultFolder = Path.Combine(resultFolder, "PorezNaDobit");
                if (!Directory.Exists(resultFolder))
                {
                    Directory.CreateDirectory(resultFolder);
                }
                string naziv = NorvovikStr.FileNameClear(_vm.Prijava.Naziv);
                naziv = naziv.TrimStart().TrimEnd();
                // If the cleaned name is "Firma" with Sifra "01", Godina 2023 and Pib "100", the
                // suggested name is "Firma_01_2023_100_PDPrijava.xml".
                var fileName = $"{naziv}_{NorvovikSys.FirmaP.Sifra}_{NorvovikSys.FirmaP.Godina}_{NorvovikSys.FirmaP.Pib}_PDPrijava.xml";
                var saveFileDialog = new SaveFileDialog()
                {
                    Filter = "XML fajl (*.xml)|*.xml|Svi Fajlovi (*.*)|*.* ",
                    FileName = fileName,
                    InitialDirectory = resultFolder
                };
                // Cancelling the dialog or ending up with an empty path returns before the XML is
                // written.
                if (saveFileDialog.ShowDialog() == DialogResult.Cancel || String.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    return;
                }
                fileName = saveFileDialog.FileName;
                _vm.SnimiXml(fileName);
            }
        }

        /// <summary>
        /// Persists through the view model, then marks the form as unchanged.
        /// </summary>
        private void Snimi()
        {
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
        /// The return is prepared and saved before the report is built, so the printout matches
        /// what is stored. The main report reads the grid's rows. Both subreports read the same
        /// one-item list that holds the current return.
        /// </summary>
        private void Stampa()
        {
            _vm.PripremiPd();
            Snimi();
            var izvestaji = new IzvestajiFlex();
            IList<IPortalCitReturn2023> dodatakPg2023;
            if (_vm.Pd2018)
            {
                dodatakPg2023 = new List<IPortalCitReturn2023>();
            }
            else
            {
                dodatakPg2023 = new List<IPortalCitReturn2023>();
            }
            dodatakPg2023.Add(_vm.Prijava);

            // The header variables come from the firm settings and the return: bank names and
            // accounts, the authorised person, and the seat municipality.
            if (izvestaji.Varijable == null)
            {
                izvestaji.Varijable = new System.Collections.Specialized.NameValueCollection();
            }
            izvestaji.Subreport1 = "PDPrijavaZaglSubreport";
            FirmaPodaci fp = NorvovikSys.FirmaP;
            izvestaji.Varijable.Add("hBanka", fp.Banka);
            izvestaji.Varijable.Add("hBanka1", fp.Banka1);
            izvestaji.Varijable.Add("hZiroRacun", fp.ZiroRacun);
            izvestaji.Varijable.Add("hZiroRacun1", fp.ZiroRacun1);
            izvestaji.Varijable.Add("hOvlascenoLicePIB", _vm.Prijava.OvlascenoLicePIB);
            izvestaji.Varijable.Add("hOvlascenoLicePrezimeIme", _vm.Prijava.OvlascenoLicePrezimeIme);
            izvestaji.Varijable.Add("hOpstina", _vm.Zaglavlje.SjedisteObveznika);
            izvestaji.RecordSet = gridPd.DataSource;
            izvestaji.Subreport2 = "DodatakPGSubreport";
            izvestaji.RecordSetSubreport = dodatakPg2023;
            izvestaji.RecordSetSubreport2 = dodatakPg2023;
            // Years from 2022 on use the 2022 report layout, and earlier years use the older file.
            if (NorvovikSys.GodinaInt >= 2022)
            {
                izvestaji.Prikaz("PdPrijava", @"Formulari\PDPrijavaPorezaNaDobit2022.flxr", "");
            }
            else
            {
                izvestaji.Prikaz("PdPrijava", @"Formulari\PDPrijavaPorezaNaDobit.flxr", "");
            }
        }

        /// <summary>
        /// Stores the checkbox state in _preracunIznosa each time it changes.
        /// </summary>
        private void chkPreracunajAope_CheckedChanged(object sender, EventArgs e)
        {
            _preracunIznosa = chkPreracunajAope.Checked;
        }

        /// <summary>
        /// Each time this page is entered, the return is prepared again from the current data. The
        /// PG1 and PG2 page handlers below do the same.
        /// </summary>
        private void pageZaglavlje_Enter(object sender, EventArgs e)
        {
            _vm.PripremiPd();
        }

        private void inputGroupHeader2_CollapsedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The license is checked once here. Both export buttons are disabled when it is inactive,
        /// and their handlers check _aktivan again.
        /// </summary>
        private void PrijavaPdForm_Load(object sender, EventArgs e)
        {
            var aktivan = ProveriLic();
            btnSnimiXml.Enabled = aktivan;
            button1.Enabled = aktivan;
            int godina = NorvovikSys.GodinaInt;
            godina--; // tekuca 2019 treba da je 2018
            // Each year-label pair serves the matching row in PG1 and PG2, going five years back.
            // With GodinaInt 2024 the rows read 2023, 2022, 2021, 2020 and 2019.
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
        /// Recomputes both totals as the sum of their five parts and pushes them to the read-out
        /// boxes. For example, 10 + 20 + 0 + 5 + 0 gives 35.
        /// </summary>
        private void InputNumericIznosPg12_Validated(object sender, EventArgs e)
        {
            IPortalCitReturn2023 pd = _vm.Prijava;
            pd.IznosPG1_2 = pd.IznosPG1_21 + pd.IznosPG1_22 + pd.IznosPG1_23 + pd.IznosPG1_24 + pd.IznosPG1_25;
            pd.IznosPG2_2 = pd.IznosPG2_21 + pd.IznosPG2_22 + pd.IznosPG2_23 + pd.IznosPG2_24 + pd.IznosPG2_25;
            inputNumericBoxIznosPG1_2.Value = pd.IznosPG1_2;
            inputNumericBoxIznosPG2_2.Value = pd.IznosPG2_2;
        }

        private void lblIznos49_DoubleClick(object sender, EventArgs e)
        {
            
        }

        private void inputLabel12_DoubleClick(object sender, EventArgs e)
        {
            
        }
    }
}
