/*
 * Checks an incoming invoice by the QR code of its fiscal receipt: the content registered with the
 * tax authority is read from the verification service and shown with its lines, and Artikli links
 * the lines to the catalogue's articles (FormImportArtikala). The import type (invoice book or
 * wholesale/retail calculation) comes from the caller.
 */
using System;
using System.Windows.Forms;
using Fiskalizacija.VerifyInvoice;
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
                return;
            try
            {
                Cursor = Cursors.WaitCursor;
                btnArtikli.Enabled = false;
                VerifyInvoiceResponse racun = await new InvoiceVerification().VerifyAsync(txtQrCode.Text.Trim());
                if (racun == null)
                {
                    MsgBox.Show("Sadržaj računa ne postoji registrovan na portalu poreske uprave.");
                    return;
                }
                var opcije = _ulazniRacuniService.GetOpcijeUlazniRacun(NorvovikSys.KnjStr);
                _racun = new UlazniRacunViewModel
                {
                    Objekat = _ulazniRacuniService.TipImporta == TipImportaQr.KalkulacijaMp ? opcije.ObjekatMp
                        : _ulazniRacuniService.TipImporta == TipImportaQr.KalkulacijaVp ? opcije.ObjekatVp : opcije.ObjekatKuf,
                    Partner = racun.Seller?.IdNum
                };
                int id = 1;
                foreach (var item in racun.Items)
                {
                    _racun.Stavke.Add(new StavkeViewModel
                    {
                        Id = id++,
                        Code = item.Code,
                        Name = item.Name?.Trim(),
                        Unit = item.Unit?.Trim(),
                        Quantity = item.Quantity,
                        UnitPriceBeforeVat = item.UnitPriceBeforeVat,
                        UnitPriceAfterVat = item.UnitPriceAfterVat,
                        PriceBeforeVat = item.PriceBeforeVat,
                        PriceAfterVat = item.PriceAfterVat,
                        VatRate = item.VatRate,
                        VatAmount = item.VatAmount,
                        Rebate = item.Rebate,
                        RebateReducing = item.RebateReducing ?? false,
                        ExemptFromVat = item.ExemptFromVat
                    });
                }
                lblProdavac.Text = $"{racun.Seller?.Name} ({racun.Seller?.IdNum}) {racun.Seller?.Address} {racun.Seller?.Town}";
                lblRacun.Text = $"Račun {racun.InvoiceNumber}, {racun.DateTimeCreated:dd.MM.yyyy HH:mm}, IKOF {racun.Iic}";
                lblIznos.Text = $"Iznos {racun.TotalPrice:n2}, PDV {racun.TotalVATAmount:n2}";
                grdStavke.DataSource = _racun.Stavke;
                btnArtikli.Enabled = _racun.Stavke.Count > 0;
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
