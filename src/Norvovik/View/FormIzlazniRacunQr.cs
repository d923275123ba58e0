/*
 * Books an issued invoice into the book of outgoing invoices from the QR code of its fiscal
 * receipt: the view model reads the receipt (from the archive or the tax authority's portal) and
 * fills the buyer, totals, VAT breakdown and lines; the user can correct the document, date,
 * facility, revenue account and book type, link the lines to articles, and book it. The import
 * source comes from the caller.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Norvovik.Util.Forme;
using Norvovik.ViewModel;
using VelriTec.Application;

namespace Norvovik.View
{
    public partial class FormIzlazniRacunQr : Form
    {
        private readonly IzlazniRacunViewModel _vm = new IzlazniRacunViewModel();
        private TipImportaIzlazniRacunQr _tip = TipImportaIzlazniRacunQr.IzlazniRacun;

        public FormIzlazniRacunQr()
        {
            InitializeComponent();
            txtDokument.DataBindings.Add("Text", _vm, nameof(IzlazniRacunViewModel.Dokument), true, DataSourceUpdateMode.OnValidation);
            dtDatum.DataBindings.Add("Value", _vm, nameof(IzlazniRacunViewModel.Datum), true, DataSourceUpdateMode.OnValidation);
            txtObjekat.DataBindings.Add("Text", _vm, nameof(IzlazniRacunViewModel.Objekat), true, DataSourceUpdateMode.OnValidation);
            txtKontoPrihoda.DataBindings.Add("Text", _vm, nameof(IzlazniRacunViewModel.KontoPrihoda), true, DataSourceUpdateMode.OnValidation);
            cmbTipKnjige.DisplayMember = nameof(TipKnjigeViewModel.Naziv);
            cmbTipKnjige.DataSource = _vm.TipoviKnjige;
            cmbTipKnjige.DataBindings.Add("SelectedItem", _vm, nameof(IzlazniRacunViewModel.TipKnjigeUra), true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// tip is the import source by number or name; anything else keeps the issued invoice.
        /// </summary>
        public void Prikaz(string tip)
        {
            if (Enum.TryParse(tip?.Trim(), true, out TipImportaIzlazniRacunQr t) && Enum.IsDefined(typeof(TipImportaIzlazniRacunQr), t))
                _tip = t;
            Text = "Izlazni račun (QR kod) - " + _tip;
            ShowDialog();
        }

        private void PrikaziPoruke()
        {
            lstPoruke.Items.Clear();
            foreach (var poruka in _vm.Notifications)
                lstPoruke.Items.Add(poruka);
            foreach (var greska in _vm.Errors.Where(x => !string.IsNullOrEmpty(x.Message)))
                lstPoruke.Items.Add(greska.Message);
        }

        private async void btnUcitaj_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtQrCode.Text))
            {
                MsgBox.Show("Upišite ili skenirajte QR kod računa.");
                return;
            }
            try
            {
                Cursor = Cursors.WaitCursor;
                btnKnjizi.Enabled = btnArtikli.Enabled = false;
                _vm.QrCode = txtQrCode.Text.Trim();
                bool ok = await _vm.ParsirajParametre(_vm.QrCode, _tip);
                if (!ok && _vm.Notifications.Count == 0)
                {
                    MsgBox.Show("QR kod nije ispravan: to nije QR kod fiskalnog računa (https://mapr.tax.gov.me/ic/...).");
                    return;
                }
                // The view model's values are read into the bound fields again (Mono's bindings do
                // not follow PropertyChanged of a plain object).
                foreach (Control polje in panel1.Controls)
                    foreach (Binding b in polje.DataBindings)
                        b.ReadValue();
                lblKupac.Text = $"Kupac: {_vm.Kupac?.Naziv} ({_vm.Kupac?.Pib})  Račun: {_vm.BrojRacuna}  {_vm.DatumRacuna:dd.MM.yyyy HH:mm}";
                lblIznos.Text = $"Iznos {_vm.IznosRacuna:n2}, PDV {_vm.IznosPdv:n2}";
                grdStavke.DataSource = _vm.Stavke;
                btnKnjizi.Enabled = ok;
                btnArtikli.Enabled = ok && _vm.Stavke.Count > 0;
                PrikaziPoruke();
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod učitavanja računa", ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private async void btnArtikli_Click(object sender, EventArgs e)
        {
            try
            {
                await new FormImportArtikala().Prikaz(_vm);
                grdStavke.Refresh();
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod povezivanja artikala", ex);
            }
        }

        private async void btnKnjizi_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                MsgBox.Show(await _vm.KreirajIra());
                PrikaziPoruke();
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod knjiženja računa", ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
