/*
 * An incoming invoice read from the QR code of its fiscal receipt: the supplier, lines and totals as
 * the tax authority's verification returns them, the facility it is booked to and the supplier's
 * partner code. Knjizi books it into the purchase book (Ura) through IUlazniRacuniService and, when
 * the import type asks for it, into a wholesale (Kalk0) or retail (KalkMP0) calculation; the article
 * import (PoveziArtikleNaRacun) writes the matched article codes on its lines.
 */
using Fiskalizacija.VerifyInvoice;
using Microsoft.Extensions.DependencyInjection;
using Norvovik.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using VelriTec.Application;
using VelriTec.Application.Sifarnici.Dto;
using VelriTec.Models;
using VelriTec.Models.NorvovikSys;
using VelriTec.Repositories;

namespace Norvovik.ViewModel
{
    public class UlazniRacunViewModel
    {
        private readonly IUlazniRacuniService _ulazniRacuniService;
        private readonly IPartnerRepository _partnerRepository;
        private OpcijeUlazniRacun _opcije;

        /// <summary>
        /// The service is the caller's, so the import type set on it (TipImporta) decides the
        /// facility, the expense account and which calculation Knjizi makes.
        /// </summary>
        public UlazniRacunViewModel(IUlazniRacuniService ulazniRacuniService)
        {
            _ulazniRacuniService = ulazniRacuniService;
            _partnerRepository = Servisi.ServiceProvider.GetRequiredService<IPartnerRepository>();
        }

        public string Objekat { get; set; }
        public string Partner { get; set; }
        public ObservableCollection<StavkeViewModel> Stavke { get; set; } = new ObservableCollection<StavkeViewModel>();

        public VerifyInvoiceResponse Racun { get; private set; }
        public string Ikof { get; private set; }
        public string Dokument { get; set; }
        public string BrojFiskalRacuna { get; private set; }
        public DateTime Datum { get; set; }
        public DateTime DatumRacuna { get; private set; }
        public DateTime DatumPrijema { get; set; }
        public DateTime Dospece { get; set; }
        public string KontoTroska { get; set; }
        public decimal IznosRacuna { get; private set; }
        public decimal IznosPdv { get; private set; }

        /// <summary>
        /// Bases and VAT per rate: general (above 19%), lower (other rates above 5%), reduced
        /// (15%); Osnovica0 is the base without VAT.
        /// </summary>
        public decimal OsnovicaOs { get; private set; }
        public decimal PdvOs { get; private set; }
        public decimal OsnovicaNs { get; private set; }
        public decimal PdvNs { get; private set; }
        public decimal OsnovicaSs { get; private set; }
        public decimal PdvSs { get; private set; }
        public decimal Osnovica0 { get; private set; }
        public decimal StopaPdvNs { get; private set; } = 7;

        public List<string> Notifications { get; } = new List<string>();

        /// <summary>
        /// Reads the invoice behind the QR text. False when the text is not a QR code of a fiscal
        /// invoice (no IKOF or PIB), or when the portal has no such invoice (a notification says
        /// so).
        /// </summary>
        public async Task<bool> UcitajAsync(string qrText)
        {
            Notifications.Clear();
            var qr = InvoiceVerification.ParseQrCodeString(qrText);
            if (qr == null || string.IsNullOrWhiteSpace(qr.Iic) || string.IsNullOrWhiteSpace(qr.Tin))
            {
                return false;
            }

            var racun = await new InvoiceVerification().VerifyAsync(qrText);
            if (racun == null)
            {
                Notifications.Add("Sadržaj računa ne postoji registrovan na portalu poreske uprave. Račun verovatno nije fiskalizovan ili portal nije dostupan");
                return false;
            }

            _opcije = _ulazniRacuniService.GetOpcijeUlazniRacun(NorvovikSys.KnjStr);
            Racun = racun;
            Ikof = racun.Iic;
            Dokument = racun.InvoiceOrderNumber?.ToString() ?? qr.Ord;
            BrojFiskalRacuna = racun.InvoiceNumber;
            DatumRacuna = racun.DateTimeCreated ?? DateTime.Today;
            Datum = _opcije.Datum == DatumOpcije.DanasnjiDatum ? DateTime.Today : DatumRacuna.Date;
            DatumPrijema = _opcije.DatumPrijema == DatumOpcije.DanasnjiDatum ? DateTime.Today : DatumRacuna.Date;
            Dospece = (racun.PayDeadline ?? DatumRacuna).Date;
            IznosRacuna = racun.TotalPrice;
            IznosPdv = racun.TotalVATAmount ?? 0M;

            switch (_ulazniRacuniService.TipImporta)
            {
                case TipImportaQr.KalkulacijaMp:
                    Objekat = _opcije.ObjekatMp;
                    KontoTroska = _opcije.KontoTroskaMp ?? "5110";
                    break;
                case TipImportaQr.KalkulacijaVp:
                    Objekat = _opcije.ObjekatVp;
                    KontoTroska = _opcije.KontoTroskaVp ?? "5012";
                    break;
                default:
                    Objekat = _opcije.ObjekatKuf;
                    KontoTroska = _opcije.KontoTroskaKuf ?? "";
                    break;
            }

            // The supplier is found by its PIB; its remembered expense account comes first.
            Partner = null;
            var dobavljac = await _partnerRepository.GetDobavljacByPibAsync(racun.Seller?.IdNum);
            if (dobavljac == null)
            {
                Notifications.Add($"Dobavljač {racun.Seller?.Name} (PIB {racun.Seller?.IdNum}) ne postoji u šifarniku partnera");
            }
            else
            {
                Partner = dobavljac.Partner;
                var konto = _partnerRepository.GetPartnerKonto(Partner, TipKontaPartnera.DobavljacRacun)?.Konto ?? dobavljac.KontoTroska;
                if (!string.IsNullOrWhiteSpace(konto))
                {
                    KontoTroska = konto;
                }
            }

            Stavke.Clear();
            int id = 1;
            foreach (var item in racun.Items)
            {
                decimal stopa = item.VatRate ?? 0M;
                string sifra = item.Code;
                if (string.IsNullOrWhiteSpace(sifra) || sifra.ToLower() == "false" || sifra.ToLower() == "0")
                {
                    sifra = "";
                }
                sifra = sifra.Replace("#", "").Trim();
                var stavka = new StavkeViewModel
                {
                    Id = id++,
                    Code = sifra,
                    Name = item.Name?.Trim(),
                    Unit = item.Unit?.Trim(),
                    Quantity = item.Quantity,
                    UnitPriceBeforeVat = item.UnitPriceBeforeVat,
                    UnitPriceAfterVat = item.UnitPriceAfterVat,
                    PriceBeforeVat = item.PriceBeforeVat,
                    PriceAfterVat = item.PriceAfterVat,
                    VatRate = stopa,
                    VatAmount = item.VatAmount,
                    Rebate = item.Rebate ?? 0M,
                    RebateReducing = item.RebateReducing ?? false,
                    ExemptFromVat = item.ExemptFromVat,
                    Artikal = sifra,
                    Sifra = _opcije.GetSifraPoStopiPdv(stopa),
                    Tarifa = _opcije.GetTarifaPoStopiPdv(stopa, item.ExemptFromVat)
                };
                if (sifra.Length == 0) stavka.Artikal = stavka.Sifra.ToString();
                Stavke.Add(stavka);
            }

            // Per-rate totals come from the invoice; without them they are summed from the lines.
            var porezi = racun.SameTaxes != null && racun.SameTaxes.Any()
                ? racun.SameTaxes.Select(t => (Stopa: t.VatRate ?? 0M, Osnovica: t.PriceBeforeVat ?? 0M, Porez: t.VatAmount ?? 0M))
                : racun.Items.Select(i => (Stopa: i.VatRate ?? 0M, Osnovica: i.PriceBeforeVat, Porez: i.VatAmount ?? 0M));
            OsnovicaOs = PdvOs = OsnovicaNs = PdvNs = OsnovicaSs = PdvSs = Osnovica0 = 0M;
            foreach (var p in porezi)
            {
                if (p.Stopa > 19M)
                {
                    OsnovicaOs += p.Osnovica;
                    PdvOs += p.Porez;
                }
                else if (p.Stopa == 15M)
                {
                    OsnovicaSs += p.Osnovica;
                    PdvSs += p.Porez;
                }
                else if (p.Stopa > 5M)
                {
                    OsnovicaNs += p.Osnovica;
                    PdvNs += p.Porez;
                    StopaPdvNs = p.Stopa;
                }
                else
                {
                    Osnovica0 += p.Osnovica;
                }
            }

            return true;
        }

        /// <summary>
        /// Opens the supplier of the invoice as a new partner (code after the highest one).
        /// </summary>
        public async Task KreirajDobavljacaAsync()
        {
            var dobavljac = new DobavljacDto
            {
                Partner = await _partnerRepository.NextSifraPartneraAsync(),
                Naziv = Racun.Seller?.Name,
                Mesto = Racun.Seller?.Town,
                Ulica = Racun.Seller?.Address,
                Pib = Racun.Seller?.IdNum
            };
            Partner = await _partnerRepository.InsertDobavljacAsync(dobavljac);
        }

        /// <summary>
        /// The purchase book entry: bases and VAT per rate, all of the VAT deductible.
        /// </summary>
        public Ura ToUra()
        {
            return new Ura
            {
                Tip = _opcije.TipKnjigeUra,
                Dokument = Dokument,
                Datum = Datum,
                Partner = Partner,
                PartnerNaziv = Racun.Seller?.Name,
                Pib = Racun.Seller?.IdNum,
                IznosRn = IznosRacuna,
                Osnovica = OsnovicaOs + OsnovicaNs + OsnovicaSs,
                OsnovicaOs = OsnovicaOs,
                OsnovicaNs = OsnovicaNs,
                OsnovicaSs = OsnovicaSs,
                Osnovica0 = Osnovica0,
                PdvOs = PdvOs,
                PdvNs = PdvNs,
                PdvSs = PdvSs,
                PorUku = PdvOs + PdvNs + PdvSs,
                PorOdbi = PdvOs + PdvNs + PdvSs,
                PorNeodbi = 0M,
                Konto = KontoTroska,
                KontoKd = _opcije.KontoDobavljaca,
                Objekat = Objekat,
                Dospece = Dospece,
                DatumPrijema = DatumPrijema,
                DatumFakture = DatumRacuna,
                Ikof = Ikof,
                BrojFiskalRacuna = BrojFiskalRacuna
            };
        }

        /// <summary>
        /// Retail calculation (Promena 105): prices of the lines with VAT become the retail prices.
        /// </summary>
        public Kalkulacija ToKalkulacija()
        {
            var kalk = new Kalkulacija();
            Zaglavlje(kalk, 105);
            foreach (var item in Stavke)
            {
                kalk.Stavke.Add(Stavka(new KalkulacijaStavka(), item));
            }
            return kalk;
        }

        /// <summary>
        /// Wholesale calculation (Promena 125): the line's code is kept as its barcode and its VAT
        /// as RIzn.
        /// </summary>
        public KalkulacijaVp ToKalkulacijaVp()
        {
            var kalk = new KalkulacijaVp();
            Zaglavlje(kalk, 125);
            foreach (var item in Stavke)
            {
                var stavka = (KalkulacijaVpStavka)Stavka(new KalkulacijaVpStavka(), item);
                stavka.Barkod = item.Code;
                stavka.RIzn = item.VatAmount ?? 0M;
                kalk.Stavke.Add(stavka);
            }
            return kalk;
        }

        private void Zaglavlje(KalkulacijaBase kalk, int promena)
        {
            kalk.Id = -1;
            kalk.Datum = Datum;
            kalk.DatumFakture = DatumRacuna;
            kalk.Dospece = Dospece;
            kalk.Iznos = IznosRacuna;
            kalk.IznosPdv = PdvOs;
            kalk.StopaPdv = 21;
            kalk.IznosPdv2 = PdvNs;
            kalk.StopaPdv2 = StopaPdvNs;
            kalk.IznosPdv3 = PdvSs;
            kalk.StopaPdv3 = 15;
            kalk.TipkPdv = (short)_opcije.TipKnjigeUra;
            kalk.TipuPdv = 1; //redovna faktura
            kalk.BrFakture = Dokument;
            kalk.Partner = Partner;
            kalk.Knjizeno = false;
            kalk.Promena = promena;
            kalk.Objekat = Objekat;
            kalk.Protokol = 0;
            kalk.Placanje = 1;
            kalk.Placeno = 0;
            kalk.Ikof = Ikof;
        }

        private KalkulacijaStavka Stavka(KalkulacijaStavka stavka, StavkeViewModel item)
        {
            // Units are limited to three characters, and a blank unit becomes "kom".
            string jm = string.IsNullOrWhiteSpace(item.Unit) ? "kom" : item.Unit;
            if (jm.Length > 3) jm = jm.Substring(0, 3);
            stavka.KalkulacijaId = -1;
            stavka.Artikal = _opcije.CodeSaUlaznogRacuna ? item.Code : item.Artikal;
            stavka.Sifra = item.Sifra;
            stavka.Naziv = item.Name;
            stavka.Kolicina = item.Quantity;
            stavka.FakCena = item.UnitPriceBeforeVat;
            stavka.NabCena = item.UnitPriceBeforeVat;
            stavka.Rabat = item.Rebate ?? 0M;
            stavka.PdrIzn = item.VatAmount ?? 0M;
            stavka.Marza = 0M;
            stavka.MarzaPr = 0M;
            stavka.Stopa = item.VatRate ?? 0M;
            stavka.StopaPdv = item.VatRate ?? 0M;
            stavka.Republicki = item.VatRate ?? 0M;
            stavka.Cena = item.Cena > 0M ? item.Cena : decimal.Round(item.UnitPriceAfterVat, 2);
            stavka.Jm = jm;
            stavka.Knjizeno = false;
            stavka.Tarifa = item.Tarifa;
            return stavka;
        }

        /// <summary>
        /// Books the invoice into Ura and, for a calculation import, into the calculation; returns
        /// the services' messages (a duplicate is refused there with its own message).
        /// </summary>
        public async Task<string> KnjiziAsync()
        {
            var poruka = await _ulazniRacuniService.KreirajUraAsync(ToUra());
            if (_ulazniRacuniService.TipImporta == TipImportaQr.KalkulacijaMp)
            {
                poruka += Environment.NewLine + await _ulazniRacuniService.KreirajKalkMp(ToKalkulacija());
            }
            else if (_ulazniRacuniService.TipImporta == TipImportaQr.KalkulacijaVp)
            {
                poruka += Environment.NewLine + await _ulazniRacuniService.KreirajKalkVp(ToKalkulacijaVp());
            }
            return poruka;
        }
    }
}
