/*
 * Books an incoming invoice from the QR code of its fiscal receipt: the content registered with the
 * tax authority is read from the verification service and shown with its lines, Artikli links the
 * lines to the catalogue's articles (FormImportArtikala), and Knjiži books it into the purchase book
 * (Ura) and, for a calculation import, into the wholesale or retail calculation. The import type
 * (invoice book or wholesale/retail calculation) comes from the caller.
 */
using System;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.ViewModel;
using VelriTec.Application;

namespace Norvovik.View
{
    public partial class FormUlazniRacun : Form
    {
        private readonly IUlazniRacuniService _ulazniRacuniService;
        private UlazniRacunViewModel _racun;

        public FormUlazniRacun()
        {
            InitializeComponent();
            _ulazniRacuniService = Servisi.ServiceProvider.GetRequiredService<IUlazniRacuniService>();
        }

        /// <summary>
        /// tipKnjige is the import type by number or name (1 invoice book, 2 wholesale, 3 retail
        /// calculation); anything else keeps the invoice book.
        /// </summary>
        public void Prikaz(string tipKnjige)
        {
            // The import options must be loaded before the type is set (TipImporta reads them).
            _ulazniRacuniService.GetOpcijeUlazniRacun(NorvovikSys.KnjStr);
            if (Enum.TryParse(tipKnjige?.Trim(), true, out TipImportaQr tip) && Enum.IsDefined(typeof(TipImportaQr), tip))
                _ulazniRacuniService.TipImporta = tip;
            else
                _ulazniRacuniService.TipImporta = TipImportaQr.UlazniRacun;
            Text = "Ulazni račun - " + _ulazniRacuniService.TipImporta;
            ShowDialog();
        }

        private async void btnProvjeri_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtQrCode.Text))
            {
                MsgBox.Show("Upišite ili skenirajte QR kod računa.");
                return;
            }
            try
            {
                Cursor = Cursors.WaitCursor;
                btnArtikli.Enabled = btnKnjizi.Enabled = false;
                var racun = new UlazniRacunViewModel(_ulazniRacuniService);
                if (!await racun.UcitajAsync(txtQrCode.Text.Trim()))
                {
                    MsgBox.Show(racun.Notifications.Count > 0 ? racun.Notifications[0] : "QR kod nije ispravan: to nije QR kod fiskalnog računa (nema IKOF-a i PIB-a prodavca).");
                    return;
                }
                _racun = racun;
                lblProdavac.Text = $"{racun.Racun.Seller?.Name} ({racun.Racun.Seller?.IdNum}) {racun.Racun.Seller?.Address} {racun.Racun.Seller?.Town}" +
                                   (string.IsNullOrEmpty(racun.Partner) ? "  - nije u šifarniku partnera" : "  - partner " + racun.Partner);
                lblRacun.Text = $"Račun {racun.BrojFiskalRacuna}, {racun.DatumRacuna:dd.MM.yyyy HH:mm}, IKOF {racun.Ikof}";
                lblIznos.Text = $"Iznos {racun.IznosRacuna:n2}, PDV {racun.IznosPdv:n2}";
                txtDokument.Text = racun.Dokument;
                dtDatum.Value = racun.Datum;
                txtObjekat.Text = racun.Objekat;
                txtKontoTroska.Text = racun.KontoTroska;
                grdStavke.DataSource = racun.Stavke;
                btnArtikli.Enabled = racun.Stavke.Count > 0;
                btnKnjizi.Enabled = true;
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod provjere računa", ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private async void btnKnjizi_Click(object sender, EventArgs e)
        {
            try
            {
                _racun.Dokument = txtDokument.Text.Trim();
                _racun.Datum = dtDatum.Value.Date;
                _racun.Objekat = txtObjekat.Text.Trim();
                _racun.KontoTroska = txtKontoTroska.Text.Trim();
                if (string.IsNullOrEmpty(_racun.Partner))
                {
                    if (MessageBox.Show($"Dobavljač {_racun.Racun.Seller?.Name} (PIB {_racun.Racun.Seller?.IdNum}) ne postoji u šifarniku partnera. Otvoriti ga?", Text,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return;
                    await _racun.KreirajDobavljacaAsync();
                    lblProdavac.Text += " (otvoren: " + _racun.Partner + ")";
                }
                Cursor = Cursors.WaitCursor;
                MsgBox.Show(await _racun.KnjiziAsync());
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

        private async void btnArtikli_Click(object sender, EventArgs e)
        {
            try
            {
                await new FormImportArtikala().Prikaz(_racun);
                grdStavke.Refresh();
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod povezivanja artikala", ex);
            }
        }
    }
}
