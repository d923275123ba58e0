/*
 * Event handlers for a form built around the view model `_vm` and its `Prijava` object. Printing,
 * page entry and load all lean on the view model. Printing and page entry call `PripremiPd` first.
 * Printing then saves and fills a report from the grid and `Prijava`. Load enables the save-XML
 * and print buttons from the `ProveriLic` result and labels the five earlier years. Amount
 * validation recomputes two totals.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.Taxis.Obrasci;
using Norvovik.ViewModel;
using Norvovik.Izvestaji;

namespace Norvovik.View
{
    public partial class PrijavaPdForm24 : Form
    {
        #region myopen

        private void button1_Click(object sender, EventArgs e)
        {
            // When `_aktivan` is false, only `_aktivanPoruka` is shown and nothing is prepared,
            // saved or printed.
            if (!_aktivan)
            {
                MessageBox.Show(_aktivanPoruka, "Neispravna licenca",MessageBoxButtons.OK);
                return;
            }
            Stampa();
        }

        void Stampa()
        {
            // `PripremiPd` and then `Snimi` run before the report is built, so the report reads
            // whatever state they leave in `_vm` and the grid.
            _vm.PripremiPd();
            Snimi();
            IzvestajiFlex   izvestaj = new IzvestajiFlex();
            // A one-element list wraps `Prijava` so the same object can serve as the record set
            // for both subreports.
            var             lista = new List<IPortalCitReturn2025>(1){_vm.Prijava};
            if(izvestaj.Varijable == null)
		        izvestaj.Varijable = new NameValueCollection();
            izvestaj.Subreport1          = "PDPrijavaZaglSubreport";
            FirmaPodaci             fp = NorvovikSys.FirmaP;
            // Header variables come from the company data in `NorvovikSys.FirmaP` and from
            // `Prijava` and `Zaglavlje`, and are added by name.
            izvestaj.Varijable.Add("hBanka", fp.Banka);
            izvestaj.Varijable.Add("hBanka1", fp.Banka1);
            izvestaj.Varijable.Add("hZiroRacun", fp.ZiroRacun);
            izvestaj.Varijable.Add("hZiroRacun1", fp.ZiroRacun1);
            izvestaj.Varijable.Add("hOvlascenoLicePIB", _vm.Prijava.OvlascenoLicePIB);
            izvestaj.Varijable.Add("hOvlascenoLicePrezimeIme", _vm.Prijava.OvlascenoLicePrezimeIme);
            izvestaj.Varijable.Add("hOpstina", _vm.Zaglavlje.SjedisteObveznika);

            izvestaj.RecordSet           = gridPd.DataSource;
            izvestaj.Subreport2          = "DodatakPGSubreport";
            izvestaj.RecordSetSubreport  = lista;
            izvestaj.RecordSetSubreport2 = lista;
            // The layout is chosen by year: 2022 or later uses the 2022 file, while 2021 or
            // earlier uses the older file.
            if (NorvovikSys.GodinaInt >= 2022)
                izvestaj.Prikaz("PdPrijava", "Formulari\\PDPrijavaPorezaNaDobit2022.flxr");
            else
                izvestaj.Prikaz("PdPrijava", "Formulari\\PDPrijavaPorezaNaDobit.flxr");
        }

        private void chkPreracunajAope_CheckedChanged(object sender, EventArgs e)
        {
            // This only stores the checkbox state in `_preracunIznosa`; nothing is recalculated
            // here.
            _preracunIznosa = chkPreracunajAope.Checked;
        }

        private void pageZaglavlje_Enter(object sender, EventArgs e)
        {
            // Entering this page reruns `PripremiPd`, so its contents are rebuilt from current
            // data on each visit.
            _vm.PripremiPd();
        }

        private void inputGroupHeader2_CollapsedChanged(object sender, EventArgs e)
        {

        }


        #endregion

        private void tabPagePg1_Enter(object sender, EventArgs e)
        {
            // Each visit to this page also reruns `PripremiPd`.
            _vm.PripremiPd();
        }

        private void tabPagePg2_Enter(object sender, EventArgs e)
        {
            _vm.PripremiPd();    
        }

        private void PrijavaPdForm_Load(object sender, EventArgs e)
        {
            // The `ProveriLic` result gates both the save-XML button and the print button.
            bool ok = ProveriLic();
            btnSnimiXml.Enabled = ok;
            button1.Enabled = ok;
            // Each label pair gets the next earlier year. For example, with `GodinaInt` 2024 the
            // labels read 2023, 2022, 2021, 2020 and 2019 for the Pg?1 through Pg?5 pairs.
            int g = NorvovikSys.GodinaInt;
            g--;
            inputLabelGodinaPg11.Text = string.Format("{0} ____ Godina: ", g);
            inputLabelGodinaPg21.Text = string.Format("{0} ____ Godina: ", g);
            g--;
            inputLabelGodinaPg12.Text = string.Format("{0} ____ Godina: ", g);
            inputLabelGodinaPg22.Text = string.Format("{0} ____ Godina: ", g);
            g--;
            inputLabelGodinaPg13.Text = string.Format("{0} ____ Godina: ", g);
            inputLabelGodinaPg23.Text = string.Format("{0} ____ Godina: ", g);
            g--;
            inputLabelGodinaPg14.Text = string.Format("{0} ____ Godina: ", g);
            inputLabelGodinaPg24.Text = string.Format("{0} ____ Godina: ", g);
            g--;
            inputLabelGodinaPg15.Text = string.Format("{0} ____ Godina: ", g);
            inputLabelGodinaPg25.Text = string.Format("{0} ____ Godina: ", g);

        }

        private void InputNumericIznosPg12_Validated(object sender, EventArgs e)
        {
            IPortalCitReturn2025    p = _vm.Prijava;

            // Each total is rebuilt from its five parts, for example 100 + 0 + 50 + 0 + 0 = 150,
            // and then written back to the boxes so the displayed totals match.
            p.IznosPG1_2 = p.IznosPG1_21 + p.IznosPG1_22 + p.IznosPG1_23 + p.IznosPG1_24 + p.IznosPG1_25;
            p.IznosPG2_2 = p.IznosPG2_21 + p.IznosPG2_22 + p.IznosPG2_23 + p.IznosPG2_24 + p.IznosPG2_25;

            inputNumericBoxIznosPG1_2.Value = p.IznosPG1_2;
            inputNumericBoxIznosPG2_2.Value = p.IznosPG2_2;
        }

        private void BtnSnimi_Click(object sender, EventArgs e)
        {
            try
            {
                // `PonistiPdStavke` runs before `Snimi`. An exception from either is shown through
                // `MsgBox.Greska` and is not rethrown.
                _vm.PonistiPdStavke();
                _vm.Snimi();
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod snimanja obrasca", ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer's component container is disposed only on an explicit dispose, and only
            // when it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
