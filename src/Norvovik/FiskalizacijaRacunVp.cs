/*
 * Builds a fiscal bill from a wholesale invoice header in Racun0 and its lines in Racun, sends it
 * through the injected fiscal service, and writes the returned codes and dates back to Racun0.
 * FiskalizujAsync and StornoAsync both start with GetRacun, which first runs PromeniStrukturu to
 * add missing columns and views. It then reads the header, resolves the fiscal settings, adjusts
 * dates and the tax period, and checks the buyer and seller. It also assigns the next sequence
 * number and links the original bill for corrective invoices. GetRacun and GetSettings share the
 * instance fields _tcrCode and _storno, so one instance carries state from call to call; _storno
 * is cleared at the start of FiskalizujAsync. After a successful cancellation, KreirajFakturuIzBill turns the
 * returned bill into a new local invoice.
 */
using Norvovik.Model;
using ZaltaRio.Client;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.Util.Sql;
using VelriTec.Application;
using VelriTec.Application.Faktura.Dto;
using VelriTec.Models;
using VelriTec.Repositories;
using Fiskalizacija;
using Fiskalizacija.Data;
using Fiskalizacija.Efi;
using Fiskalizacija.Models;
using Fiskalizacija.Services;
using DatumExtensions = Fiskalizacija.Services.DatumExtensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Norvovik;

/// <summary>
/// Every constructor call reads the company PIB, resolves its services from the global provider and
/// binds the invoice repository to the current company and year, so an instance belongs to the
/// company and year that are active when it is created.
/// </summary>
public class FiskalizacijaRacunVp : IFiskalizacijaRacunService
{
    private readonly IFiskalizacijaService _service;
    private readonly ILogger<FiskalizacijaRacunVp> _logger;
    private readonly IFakturaRepository _fakturaRepository;
    private readonly ILookupsRepository _lookupsRepository;
    private readonly IPartnerRepository _partnerRepository;

    /// <summary>
    /// Read from the company data once in the constructor; GetSettings filters fiscal settings by
    /// it, and GetTrackInfo reports it.
    /// </summary>
    private string _pib;
    private string _objekat;
    /// <summary>
    /// Filled by GetRacun from the invoice's Objekat row, or by GetSettings from the first settings
    /// record when still empty; it picks which settings record applies on the next call.
    /// </summary>
    private string _tcrCode;
    /// <summary>
    /// Set by StornoAsync and by GetRacun when the invoice carries IkofRef; it sends GetRacun's
    /// date handling down the cancellation branch and skips the offline path.
    /// </summary>
    private bool _storno;

    public FiskalizacijaRacunVp()
    {
        var firma = NorvovikSys.FirmaP;

        _pib = firma.Pib;

        _logger = ApplicationLogging.LoggerFactory.CreateLogger<FiskalizacijaRacunVp>();

        // Both folders are relative paths, so they are created under the process's current
        // directory; a failure only shows a message, and construction continues.
        try
        {
            if (!Directory.Exists("logs"))
                Directory.CreateDirectory("logs");

            if (!Directory.Exists("data"))
                Directory.CreateDirectory("data");
        }
        catch (Exception e)
        {
            MsgBox.Greska("Neispravno kreiranje foldera za logovanje poruka");
        }

        _service = Servisi.ServiceProvider.GetRequiredService<IFiskalizacijaService>();
        // The EFI address comes from the "Efi Tax adresa" setting; an empty one keeps the built-in
        // production address.
        if (!string.IsNullOrWhiteSpace(Properties.Settings.Default.EfiTaxProduction))
            Fiscalization.SERVICE_URL_PRODUCTION = Properties.Settings.Default.EfiTaxProduction;
        _fakturaRepository = Servisi.ServiceProvider.GetRequiredService<IFakturaRepository>();
        // The repository must know the company and year before any lookup, because
        // KreirajFakturuIzBill and FaktureLista read through it in that context.
        _fakturaRepository.SetFirmaGodina(new FirmaGodinaPar(NorvovikSys.KnjStr, NorvovikSys.GodinaInt));
        _lookupsRepository = Servisi.ServiceProvider.GetRequiredService<ILookupsRepository>();
        _partnerRepository = Servisi.ServiceProvider.GetRequiredService<IPartnerRepository>();
    }

    /// <summary>
    /// Builds the properties that go with telemetry; TcrCode may still be null before the first
    /// GetRacun, and Dictionary accepts null values, so the entry is always added.
    /// </summary>
    public IDictionary<string, string> GetTrackInfo()
    {
        IDictionary<string, string> properties = new Dictionary<string, string>();

        properties.Add("Pib", _pib);
        properties.Add("TcrCode", _tcrCode);
        // Tenant is added only when a session exists, so callers must not expect the key.
        if (GlobalSettings.Sesija != null)
        {
            properties.Add("Tenant", GlobalSettings.Sesija.Tenant.Name);
        }

        return properties;
    }

    /// <summary>
    /// Loads every settings record for the company PIB. With no TCR code known yet, it takes the
    /// first record and adopts its TcrCode; otherwise it returns the record with a matching
    /// TcrCode, or null when none matches, which GetRacun turns into an exception.
    /// </summary>
    private async Task<FiscalSettings> GetSettings()
    {
        var fiscalSettingsRepository = Servisi.ServiceProvider.GetRequiredService<IFiscalSettingsRepository>();
        FiscalSettings fiscalSettings = null;
        var dodsettings = await fiscalSettingsRepository.GetByPib(_pib);

        if (string.IsNullOrEmpty(_tcrCode))
        {
            fiscalSettings = dodsettings.FirstOrDefault();
            if (fiscalSettings != null) _tcrCode = fiscalSettings.TcrCode;
        }
        else
        {
            fiscalSettings = dodsettings.FirstOrDefault(x => x.TcrCode == _tcrCode);
        }

        return fiscalSettings;
    }

    /// <summary>
    /// Returns the shop entry for the company PIB from data/shop.json. If the file exists but holds
    /// no entry with that PIB, FirstOrDefault gives null. If the file is missing, a one-item list
    /// is built from the company data and written, so later calls read it back.
    /// </summary>
    public static ZaltaRio.Model.Shop GetShop()
    {
        // Starts from an empty FirmaPodaci so that an exception from NorvovikSys.FirmaP leaves a
        // usable object with empty fields instead of stopping the method.
        var firma = new FirmaPodaci();
        try
        {
            firma = NorvovikSys.FirmaP;
        }
        catch (Exception e)
        {
        }

        var path = Path.Combine("data", "shop.json");
        ZaltaRio.Model.Shop shop;
        if (File.Exists(path))
        {
            using var file = File.OpenText(path);
            var serializer = new JsonSerializer();
            shop = ((List<ZaltaRio.Model.Shop>)serializer.Deserialize(file, typeof(List<ZaltaRio.Model.Shop>)))
                .FirstOrDefault(x => x.TaxNumber == firma.Pib);
        }
        else
        {
            shop = new ZaltaRio.Model.Shop();
            try
            {
                shop.CompanyName = firma.Naziv;
                shop.CompanyAddress = firma.Adresa;
                shop.TaxNumber = firma.Pib;
                shop.PhoneNumber = firma.Telefon;
            }
            catch (Exception)
            {
            }

            var shops = new List<ZaltaRio.Model.Shop>();
            shops.Add(shop);
            File.WriteAllText(path, JsonConvert.SerializeObject(shops));
        }

        return shop;
    }

    /// <summary>
    /// Checks run in a fixed order: a missing invoice gives -200, an invoice that already has a
    /// JIKR returns its stored codes without sending, and a zero total that is not corrective gives
    /// -300. Only then is the bill sent. Whatever the service returns, including null, goes back to
    /// the caller.
    /// </summary>
    public async Task<FiscalBillOutput> FiskalizujAsync(int broj, SubseqDelivTypeSType? subseqDelivTypeSType,
        string period = null)
    {
        _storno = false;
        var bill = await GetRacun(broj, period);
        if (bill == null)
            return new FiscalBillOutput()
            {
                Fiskalized = false,
                ErrorCode = -200, //Ne postoji račun
                ErrorMessage = "Račun ne postoji"
            };


        // The delivery type is applied after loading and before sending, so it reaches the service
        // in the bill sent; the enum is stored as its integer value.
        if (subseqDelivTypeSType != null) bill.DelivType = (int)subseqDelivTypeSType;
        if (!string.IsNullOrEmpty(bill.Jikr))
        {
            return new FiscalBillOutput()
            {
                Fiskalized = true,
                Jikr = bill.Jikr,
                Ikof = bill.Ikof,
                Date = bill.OrderDate,
                InvNum = bill.OrderNo,
                InvOrdNum = bill.InvOrdNum,
                ErrorCode = -100, //Račun je ranije poslat
                ErrorMessage = "Račun je već ranije fiskalizovan"
            };
        }

        // The total is compared after rounding to two decimals with the default banker's rounding,
        // so 0.004 and even 0.005 both become 0.00 and are rejected. Corrective bills pass with a
        // zero total because the service still has to register them.
        if (decimal.Round(bill.TotalPrice, 2) == 0 && bill.CorrectiveInvoice == null)
            return new FiscalBillOutput()
            {
                Fiskalized = false,
                ErrorCode = -300, //Račun nema vrijednost
                ErrorMessage = PorukeFiskalizacije.TekstNulaEura(bill.Dokument)
            };

        try
        {
            var odgovor = await _service.FiskalizujRacun(bill);
            // Results are stored for offline responses as well, so the IKOF and sequence number
            // stay in Racun0 without a JIKR. A later GetRacun sees exactly that combination and
            // takes its offline resend path.
            if (odgovor != null)
                if (odgovor.Fiskalized || odgovor.OffLine)
                {
                    using (var con = NorvovikKonekcija.GetOpenConnection())
                    {
                        // The QR code is taken from the bill object and not from the response.
                        var qrCode = bill.QrCode;
                        // BrojNoCash receives the sequence number the service returned; GetRacun
                        // takes the maximum of this column per business unit and year to number
                        // the next bill.
                        con.Execute(
                            "Update Racun0 SET Ikof = @ikof, Jikr = @jikr, QrCode = @qrcode, OperaterCode = @operaterCode, BuCode = @buCode, TcrCode = @tcrCode, BrojNoCash = @brojNoCash, InvNum = @invNum Where Broj = @broj",
                            new
                            {
                                ikof = odgovor.Ikof,
                                jikr = odgovor.Jikr,
                                qrcode = qrCode,
                                operaterCode = bill.OperaterCode,
                                buCode = bill.BusinessUnitCode,
                                tcrCode = bill.TcrCode,
                                brojNoCash = odgovor.InvOrdNum,
                                invNum = odgovor.InvNum,
                                broj
                            });
                        // The cloud connection gets dates written inline as hash-delimited
                        // literals; the invariant culture keeps the slashes and the 24-hour time
                        // the same on every regional setting.
                        var date = odgovor.Date.ToString("# yyyy/MM/dd HH:mm:ss #", CultureInfo.InvariantCulture);
                        // When the response has no separate order date, the fiscal date is used as
                        // the delivery date too.
                        var datumOtpr =
                            (odgovor.OrderDate ?? odgovor.Date).ToString("# yyyy/MM/dd HH:mm:ss #",
                                CultureInfo.InvariantCulture);

                        // The cloud connection embeds the two literals in the SQL text; every
                        // other connection passes parameters, with both values first passed
                        // through Floor with a one-second span.
                        if (NorvovikKonekcija.ConTip == TipKonekcije.Oblak)
                        {
                            con.Execute("Update Racun0 set DatumFiskal = " + date + " , DatumOtpremnice = " + datumOtpr +
                                        " where Broj = @broj", new { broj });
                        }
                        else
                        {
                            con.Execute(
                                "Update Racun0 set DatumFiskal = @datumFiskal, DatumOtpremnice = @datumOtpr where broj = @broj",
                                new
                                {
                                    broj = bill.Broj,
                                    datumFiskal = odgovor.Date.Floor(TimeSpan.FromSeconds(1)),
                                    datumOtpr = (odgovor.OrderDate ?? odgovor.Date).Floor(TimeSpan.FromSeconds(1))
                                });
                        }
                    }

                    // Telemetry is sent only when the result was stored.
                    Telemetry.TrackEvent("FiskalizacijaVp");
                }

            return odgovor;
        }
        catch (Exception e)
        {
            throw;
        }
    }

    /// <summary>
    /// _storno is set before loading so that GetRacun uses the cancellation date rules. The invoice
    /// must exist, must have a JIKR, and must be neither negative nor already corrective. The
    /// service then builds and sends the reversal, and on success a local reversing invoice is
    /// created.
    /// </summary>
    public async Task<CancelBillOutput> StornoAsync(int broj)
    {
        _storno = true;
        var bill = await GetRacun(broj, null);
        if (bill == null)
            return new CancelBillOutput()
            {
                Fiskalized = false,
                ErrorCode = -200, //Ne postoji račun
                ErrorMessage = "Račun ne postoji"
            };
        // An invoice without a JIKR was never registered, so there is nothing to cancel; it
        // returns -100 with an explanatory message.
        if (string.IsNullOrEmpty(bill.Jikr))
        {
            return new CancelBillOutput()
            {
                Fiskalized = false,
                Jikr = bill.Jikr,
                Ikof = bill.Ikof,
                Date = bill.OrderDate,
                ErrorCode = -100, //Račun nije izdat
                ErrorMessage = "Račun NIJE FISKALIZOVAN PA NE MOŽE BITI STORNIRAN"
            };
        }

        // A negative total or an IKOF reference marks the invoice as a reversal itself; for
        // example, a total of -120.00 is refused here so that a reversal is never reversed again.
        if (bill.TotalPrice < 0 || !string.IsNullOrEmpty(bill.IkofRefOrigin))
        {
            return new CancelBillOutput()
            {
                Fiskalized = false,
                Jikr = bill.Jikr,
                Ikof = bill.Ikof,
                Date = bill.OrderDate,
                ErrorCode = -100,
                ErrorMessage = "Račun JE VEĆ STORNIRAN PA NE MOŽE BITI STORNIRAN PONOVO"
            };
        }

        try
        {
            var odgovor = await _service.StornoRacuna(bill);

            // The property pattern needs a non-null response with Fiskalized true and ErrorCode 0;
            // any other outcome is returned unchanged and no local invoice is created.
            if (odgovor is { Fiskalized: true, ErrorCode: 0 })
            {
                // KreirajFakturuIzBill loads the original invoice by the bill's Broj, so Broj is
                // replaced with the new invoice id only after that call.
                int broj1 = await KreirajFakturuIzBill(odgovor.Bill);
                odgovor.Bill.Broj = broj1;
            }


            return odgovor;
        }
        catch (Exception e)
        {
            // The error is logged and rethrown, so callers still see the original exception.
            _logger.LogError(e, "Greška kod fiskalizacije Računa");
            throw;
        }
    }

    /// <summary>
    /// Creates the two reporting views when they are missing, with SQL written for the connection
    /// type. The cloud variant uses nested parenthesised joins without schema prefixes; the classic
    /// variant uses dbo. Both select the fiscal columns, so the views can be created only after
    /// PromeniStrukturu has added them.
    /// </summary>
    public static void ProveriPoglede(IDbConnection con)
    {
        if (!NorvovikKonekcija.PogledPostoji("RacuniSviVp21", con.ConnectionString))
        {
            var pr = "";
            if (NorvovikKonekcija.ConTip == TipKonekcije.Oblak)
            {
                pr =
                    "create view RacuniSviVp21 as SELECT Racun.Broj, Racun.RedBroj, Artikli.Artikal, Artikli.Sifra, Artikli.Barkod, Artikli.NazivArtikla, Racun.Opis AS OpisArtikla, Artikli.JM, Racun.Kolicina, Racun.Cena, Racun.CenaSaPdv, Racun.Iznos, Racun.Rabat, Round(Racun.Iznos*(Racun.Rabat/100),4) AS RabatIz, Round(Racun.Kolicina*Racun.Cena * (1 + Racun.Stopa / 100) *(Racun.Rabat/100),4) AS RabatIzSaPdv, Round(Racun.Kolicina*Racun.Cena*(1-Racun.Rabat/100) * (1 + (Racun.Stopa / 100)) ,4) AS IznosSaPdv, Racun.Tarifa, Racun.Stopa, Round(((Racun.Kolicina * Racun.Cena) * (1 - (Racun.Rabat / 100))) * (Racun.Stopa / 100),4) AS IznosPoreza, Racun0.Dokument, Racun0.Datum, Racun0.Partner, Partneri.NazivFirme, Partneri.Mesto, Partneri.BrojPoste, Partneri.Ulica, Partneri.PIB, Partneri.RegBroj, Racun0.Objekat, Racun0.Valuta, Racun0.DatumIzjave, Racun0.Otpremnica, Racun0.DatumOtpremnice, Racun0.Profaktura, Racun0.DatumProfakture, Racun0.Putnik, putnici.Ime, Racun0.NacinOtpreme, Racun0.TekstPre, Racun0.TekstPosle, Racun0.Opis, Racun0.Promena, Objekat.Naziv AS NazivObj, Racun0.Placanje, Racun0.Ikof, Racun0.Jikr, Racun0.DatumFiskal, Racun0.QrCode, Racun0.OperaterCode, Racun0.BuCode, Racun0.TcrCode, Racun0.InvNum FROM (((Racun0 LEFT JOIN Partneri ON Racun0.Partner = Partneri.Partner) LEFT JOIN putnici ON Racun0.Putnik = putnici.Putnik) LEFT JOIN Objekat ON Racun0.Objekat = Objekat.Objekat) LEFT JOIN (Racun LEFT JOIN Artikli ON Racun.Sifra = Artikli.Sifra) ON Racun0.Broj = Racun.Broj;";
            }
            else
            {
                pr =
                    @"CREATE  View [dbo].[RacuniSviVp21] AS SELECT dbo.Racun.Broj, dbo.Racun.RedBroj, dbo.Artikli.Artikal, dbo.Artikli.NazivArtikla, dbo.Artikli.Barkod, dbo.Artikli.ISBN AS KatBroj, dbo.Racun.Opis AS OpisArtikla, dbo.Artikli.JM,  dbo.Racun.Kolicina, dbo.Racun.Cena, dbo.Racun.Iznos, dbo.Racun.Rabat as Rabat, Round(dbo.Racun.Iznos * ((dbo.Racun.Rabat) / 100),4) AS RabatIz, dbo.Racun.Stopa, ROUND(((dbo.Racun.Kolicina * dbo.Racun.Cena) * (1 - ((dbo.Racun.Rabat) / 100))) * (dbo.Racun.Stopa / 100), 4) AS IznosPoreza, dbo.Racun0.Dokument, dbo.Racun0.Datum, dbo.Racun0.Partner, dbo.Partneri.NazivFirme, dbo.Partneri.Mesto, dbo.Partneri.BrojPoste, dbo.Partneri.Ulica, dbo.Partneri.PIB, dbo.Partneri.RegBroj, dbo.Racun0.Objekat, dbo.Racun0.Valuta, dbo.Racun0.Izjava, dbo.Racun0.DatumIzjave, dbo.Racun0.Otpremnica, dbo.Racun0.DatumOtpremnice, dbo.Racun0.Profaktura, dbo.Racun0.DatumProfakture, dbo.Racun0.Putnik, dbo.Putnici.ime, dbo.Racun0.NacinOtpreme, dbo.Racun0.TekstPre, dbo.Racun0.TekstPosle, dbo.Racun0.Opis, dbo.Racun.Porez, dbo.Racun0.Promena, dbo.Objekat.Naziv as NazivObj, Round(dbo.Racun.Kolicina * IsNull(dbo.Artikli.Tezina,0), 4) as TezinaF, Round(dbo.Racun.Kolicina * IsNull(dbo.Artikli.NetoTezina,0), 4) as NetoTezinaF, Case 	When dbo.Artikli.Pakovanje Is Null Then 0 	When dbo.Artikli.Pakovanje = 0 Then 0 	Else cast(cast(Round(dbo.Racun.Kolicina / dbo.Artikli.Pakovanje,0) as real) * dbo.Artikli.Zapremina as Int) 	End as ZapreminaF, dbo.Artikli.Pakovanje, Case    	When dbo.Artikli.Pakovanje Is Null 		Then cast('0' as Nvarchar(5)) 	When dbo.Artikli.Pakovanje = 0 		Then cast('0' as Nvarchar(5)) 	When cast(dbo.Racun.Kolicina * 10000 as int) % cast(dbo.Artikli.Pakovanje * 10000 as int) = 0 		Then cast(cast(dbo.Racun.Kolicina / dbo.Artikli.Pakovanje as int) as nvarchar(5)) 	Else cast(cast(FLOOR(dbo.Racun.Kolicina / dbo.Artikli.Pakovanje) as int) as nvarchar(4)) + N'+' 	End As Paketa, 	Racun0.Ikof, Racun0.Jikr, Racun0.DatumFiskal, Racun0.QrCode, Racun0.OperaterCode, Racun0.BuCode, Racun0.TcrCode, Racun0.InvNum, 0 as CeneSaPdv FROM dbo.Racun0 LEFT OUTER JOIN dbo.Partneri ON dbo.Racun0.Partner = dbo.Partneri.Partner  LEFT OUTER JOIN dbo.Objekat ON dbo.Racun0.Objekat = dbo.Objekat.Objekat  LEFT OUTER JOIN dbo.Putnici ON dbo.Racun0.Putnik = dbo.Putnici.putnik  INNER JOIN dbo.Racun  LEFT OUTER JOIN dbo.Artikli  ON dbo.Racun.Sifra = dbo.Artikli.Sifra  ON dbo.Racun0.Broj = dbo.Racun.Broj";
            }

            con.Execute(pr);
        }

        if (!NorvovikKonekcija.PogledPostoji("RacuniRekPDV21", con.ConnectionString))
        {
            var pr = "";
            if (NorvovikKonekcija.ConTip == TipKonekcije.Oblak)
            {
                // The shared script is written for the dbo schema; the cloud connection runs it
                // with every dbo. prefix removed.
                pr = KonstanteSql.RacuniRekPDV21Sql.Replace("dbo.", "");
            }
            else
            {
                pr = KonstanteSql.RacuniRekPDV21Sql;
            }

            con.Execute(pr);
        }
    }

    async private Task<List<Faktura>> FaktureLista()
    {
        // Only invoices with PromenaId 229 are listed.
        return (await _fakturaRepository.GetAsync(new FakturaFilter() { PromenaId = Konstante.PR_IZLAZNI_RACUN })).ToList();
    }

    public Task<BillDto> GetBillByIkof(string ikof)
    {
        return _service.GetBill(ikof);
    }

    /// <summary>
    /// Creates a local invoice from the bill returned by a cancellation. The buyer is found by the
    /// bill's PIB for a default partner, and the original invoice is loaded by bill.Broj. Its
    /// posting type, partner, VAT types, payment, title and account replace the defaults, and the
    /// new record is inserted; its id is returned.
    /// </summary>
    public async Task<int> KreirajFakturuIzBill(BillDto bill)
    {
        var kupac = await _partnerRepository.GetKupacLiteByPibAsync(bill.Buyer.Pib);
        var fakturaOrig = await _fakturaRepository.GetByIdAsync(bill.Broj, true);
        int promena = 225;

        string partner = kupac?.Partner;

        short? tipKPdv = 1;
        short? tipUPdv = 1;
        int? placanje = 1;
        string naslov = "Račun";
        string konto = "2020";

        if (fakturaOrig != null)
        {
            promena = fakturaOrig.Promena.Value;
            partner = fakturaOrig.Partner;
            tipKPdv = fakturaOrig.TipkPdv;
            tipUPdv = fakturaOrig.TipuPdv;
            placanje = fakturaOrig.Placanje;
            naslov = fakturaOrig.Naslov;
            konto = fakturaOrig.Konto;
        }

        var artikli = await _lookupsRepository.GetArtikliAsync(true);
        // The article list is passed in so that ToFaktura can map bill lines back to local
        // articles.
        var faktura = bill.ToFaktura(partner, promena, konto, naslov, placanje, tipKPdv, tipUPdv, artikli.ToList());
        // Description and TekstPre record the original document and its IKOF, so the reversal can
        // be traced back to the original from either field.
        faktura.Opis = "Storno računa: " + (fakturaOrig?.Dokument ?? bill.Dokument);
        faktura.TekstPre = "Ikof Orig: " + fakturaOrig?.Ikof;
        // The document name gets the suffix Stor; for example, F-15 becomes F-15Stor.
        faktura.Dokument = (fakturaOrig?.Dokument ?? bill.Dokument) + "Stor";
        if (fakturaOrig != null)
        {
            faktura.Putnik = fakturaOrig.Putnik;
            faktura.SaPorezom = fakturaOrig.SaPorezom;
        }
        var fakturaResult = await _fakturaRepository.InsertDokument(faktura);

        return fakturaResult.Id;
    }

    public async Task<List<Faktura>> ListaFaktura()
    {
        List<Faktura> lista = await FaktureLista();
        if ((lista != null) && lista.Any())
        {
            var zadnji = lista.LastOrDefault();
            var faktura1 = await _fakturaRepository.GetByDokumentAsync(zadnji.Dokument);
            var faktura = await _fakturaRepository.GetByIdAsync(zadnji.Id, true);
        }

        return lista;
    }

    /// <summary>
    /// Loads the invoice with its buyer and lines and returns a bill ready for the fiscal service,
    /// or null when no Promena 225 header has that number. The dates are adjusted in place before
    /// the bill is built, in this order: offline resend, late-invoice rules, then the fiscal-date
    /// fixes. Any failed check throws with a message for the user.
    /// </summary>
    async Task<BillDto> GetRacun(int broj, string period = null)
    {
        using (var con = NorvovikKonekcija.GetOpenConnection())
        {
            // A failure to add the CountryCode column arrives as NorvovikSqlException and only
            // switches the buyer query to a constant country. Any other schema error is logged and
            // rethrown.
            bool countryCodeExists = false;
            try
            {
                PromeniStrukturu();
                countryCodeExists = true;
            }
            catch (NorvovikSqlException e)
            {
                _logger.LogError(e, "Greška kod promene strukture tabele Partneri");
                countryCodeExists = false;
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Greška kod promene strukture baze RacunVP");
                throw;
            }

            var firma = NorvovikSys.FirmaP;

            // The amount columns are placeholder zeros; the real totals are computed later from
            // the lines by GetTotals.
            var sql0 =
                @"Select r.Broj, r.Dokument, r.Datum, r.Partner, r.Objekat, r.Placanje, r.Promena, r.DatumFiskal, r.Ikof, r.Jikr, r.CeneSaPdv, r.Valuta as Dospece, r.Opis, 0 as Iznos, 0 as IznosRabat, 0 as IznosPdv, 0 as IznosSaPdv, r.Opis, r.IkofRef, r.BrojNoCash, r.DatumOtpremnice from Racun0 as r Where r.Broj = @broj and Promena = 225";
            var fakture = con.Query<RacunDto>(sql0, new { broj }, buffered: true);

            var faktura = fakture.FirstOrDefault();
            if (faktura == null) return null;

            // The Objekat row supplies the TCR code that selects the fiscal settings; when no row
            // matches, _tcrCode keeps its earlier value.
            var p = con.Query<ObjekatDto>("select Objekat as Sifra, TcrCode, BuCode from Objekat where Objekat = @objekat", new { objekat = faktura.Objekat }).FirstOrDefault();
            if (p != null)
            {
                _tcrCode = p.TcrCode;
                _objekat = p.Sifra;
            }
            var fiscalSettings = await GetSettings();
            if (fiscalSettings == null)
                throw new Exception(
                    "Objekat nije povezan sa poslovnom jedinicom ili ne postoji konfiguracija za fakturisanje");

            // One snapshot of the current time is used for every date comparison below, so all the
            // rules see the same moment.
            var datumfiskal = DateTime.Now;

            // An invoice that references another IKOF is corrective and follows the cancellation
            // branch.
            if (!string.IsNullOrWhiteSpace(faktura.IkofRef)) _storno = true;

            string offline = null;
            var offlineIzdat = false;
            // This path applies to an invoice that got an IKOF but no JIKR and is not a reversal.
            // The period comes from the invoice date unless one was passed. When IstiIkof accepts
            // the original time, the bill is resent with that time and the same IKOF and sequence
            // number. Otherwise it is reissued with a new IKOF and both dates set to now.
            if (!_storno && string.IsNullOrEmpty(faktura.IkofRef) && !string.IsNullOrEmpty(faktura.Ikof) &&
                string.IsNullOrEmpty(faktura.Jikr))
            {
                if (string.IsNullOrEmpty(period))
                    period = OfflineRacun.Period(faktura.Datum);
                var datum = OfflineRacun.PrvobitnoVrijeme(faktura.DatumOtpremnice, faktura.DatumFiskal);

                if (OfflineRacun.IstiIkof(datum, datumfiskal))
                {
                    // Racun je pisan kraće vrijeme, salje se sa originalnim vremenom
                    _logger.LogInformation(
                        "Račun {Dokument} izdat u offline režimu {Vrijeme}: šalje se sa istim IKOF-om {Ikof}, redni broj {Redni}",
                        faktura.Dokument, datum, faktura.Ikof, faktura.BrojNoCash);
                    faktura.Datum = datum;
                    faktura.DatumFiskal = datum;
                }
                else
                {
                    _logger.LogInformation(
                        "Račun {Dokument} izdat u offline režimu {Vrijeme}: prošlo je više od 48 sati, dobija nov IKOF (stari {Ikof})",
                        faktura.Dokument, datum, faktura.Ikof);
                    // The note with the old IKOF and date is stored in TekstPre and also becomes
                    // the bill's Notes, so the link to the first issue is kept.
                    offline =
                        $"Izdat u Offline modu ikof: {faktura.Ikof} datum: {faktura.Datum:dd.MM.yyyy}";
                    con.Execute("update racun0 set TekstPre = @opisOffline where Broj = @broj", new { opisOffline = offline, broj });
                    faktura.Ikof = null;
                    // Zeroing BrojNoCash makes the numbering step below assign max plus one
                    // instead of the old number.
                    faktura.BrojNoCash = 0;
                    faktura.DatumFiskal = DatumExtensions.FixDate(DateTime.Now);
                    faktura.Datum = faktura.DatumFiskal;
                }

                // Marks the offline path as handled, so the late-invoice rules below are skipped.
                offlineIzdat = true;
            }

            if (!offlineIzdat)
            {
                if (!_storno)
                {
                    // Treats the invoice as late when it is from an earlier year, from an earlier
                    // month and today is past the 15th, or two or more months old. For example, a
                    // month-3 invoice on day 20 of month 4 is late, while on day 10 it is not. A
                    // December invoice in January is late on any day.
                    if ((faktura.Datum.Year < datumfiskal.Date.Year) ||
                        (faktura.Datum.Month < datumfiskal.Month && datumfiskal.Day > 15) ||
                        (datumfiskal.Month - faktura.Datum.Month > 1))
                    {
                        // An invoice never issued before gets a plain offline note. If the
                        // ZabranaFiskalProslaGodina setting is on and the invoice year equals the
                        // current year, it is refused instead.
                        if (string.IsNullOrEmpty(faktura.Ikof) && string.IsNullOrEmpty(faktura.IkofRef))
                        {
                            if (Properties.Settings.Default.ZabranaFiskalProslaGodina &&
                                faktura.Datum.Year == datumfiskal.Date.Year)
                                throw new Exception(
                                    "Račun nije moguće fiskalizovati, datum mora biti u aktivnom fiskalnom periodu - do 15-og za prethodni mjesec");
                            offline = $"Izdat u Offline modu datum: {faktura.Datum:dd.MM.yyyy}";

                            // The period is taken from the invoice date before that date is moved
                            // to now below, so the bill still reports the original month.
                            if (string.IsNullOrEmpty(period))
                                period = $"{faktura.Datum.Month:00}/{faktura.Datum.Year:0000}";
                        }
                        else
                        {
                            offline =
                                $"Izdat u Offline modu ikof: {faktura.Ikof} datum: {faktura.Datum:dd.MM.yyyy}";


                            if (string.IsNullOrEmpty(period))
                                period = $"{faktura.Datum.Month:00}/{faktura.Datum.Year:0000}";
                        }

                        // The offline note goes to TekstPre, the IKOF is cleared and both dates
                        // become now, so the late invoice is sent as a new bill tagged with its
                        // original period.
                        con.Execute("update racun0 set TekstPre = @opisOffline where Broj = @broj",
                            new { opisOffline = offline, broj });
                        faktura.Ikof = null;
                        faktura.DatumFiskal = DatumExtensions.FixDate(DateTime.Now);
                        faktura.Datum = faktura.DatumFiskal;
                    }

                    // Runs after the late branch may already have moved the dates to now, in which
                    // case this test fails and the else branch applies. For example, a month-3
                    // invoice checked on day 10 of month 4 matches here and gets the period
                    // 03/year.
                    if (faktura.Datum.Year < datumfiskal.Year ||
                        (faktura.Datum.Month < datumfiskal.Month &&
                         datumfiskal.Month - faktura.Datum.Month <= 1))
                    {
                        if (string.IsNullOrEmpty(period)) period = $"{faktura.Datum.Month:00}/{faktura.Datum.Year:0000}";

                        //Ako postoji ikof, daj datum fiskalizacije kao datum računa.
                        if (!string.IsNullOrEmpty(faktura.Ikof))
                        {
                            // An invoice that already has an IKOF is sent with the date that IKOF
                            // was made for.
                            faktura.Datum = faktura.DatumFiskal;
                        }
                        else
                        {
                            //ako je datum računa 00:00:00, vrijeme postavi na trenutno vrijeme
                            if (faktura.Datum.Hour == 0 && faktura.Datum.Minute == 0 && faktura.Datum.Second == 0)
                                faktura.Datum = new DateTime(faktura.Datum.Year, faktura.Datum.Month, faktura.Datum.Day,
                                    datumfiskal.Hour, datumfiskal.Minute, datumfiskal.Second);
                        }
                    }
                    else
                    {
                        // When the fiscal date is in the invoice's month, it replaces the invoice
                        // date; otherwise only a midnight time is filled in from the clock.
                        if (faktura.DatumFiskal.Year == faktura.Datum.Year &&
                            faktura.DatumFiskal.Month == faktura.Datum.Month)
                            {
                                faktura.Datum = faktura.DatumFiskal;
                            }
                            else
                            {
                                //ako je datum računa 00:00:00, vrijeme postavi na trenutno vrijeme
                                if (faktura.Datum.Hour == 0 && faktura.Datum.Minute == 0 && faktura.Datum.Second == 0)
                                    faktura.Datum = new DateTime(faktura.Datum.Year, faktura.Datum.Month,
                                        faktura.Datum.Day, datumfiskal.Hour, datumfiskal.Minute, datumfiskal.Second);
                            }

                        // Invoices more than two days away from now still get a period; for
                        // example, an invoice from day 1 checked on day 5 gets the current month's
                        // period.
                        if (Math.Abs((datumfiskal - faktura.Datum).TotalDays) > 2 &&
                            string.IsNullOrEmpty(period))
                            period = $"{faktura.Datum.Month:00}/{faktura.Datum.Year:0000}";
                    }
                }
                else
                {
                    // Reversals and corrective invoices always carry the invoice month as their
                    // period unless one was passed.
                    if (string.IsNullOrEmpty(period)) period = $"{faktura.Datum.Month:00}/{faktura.Datum.Year:0000}";

                    //ako je datum računa 00:00:00, vrijeme postavi na trenutno vrijeme
                    if (faktura.Datum.Hour == 0 && faktura.Datum.Minute == 0 && faktura.Datum.Second == 0)
                        faktura.Datum = new DateTime(faktura.Datum.Year, faktura.Datum.Month, faktura.Datum.Day,
                            datumfiskal.Hour, datumfiskal.Minute, datumfiskal.Second);
                }
            }

            // The fiscal date is reset to now in three cases: there is no IKOF, the year differs
            // from the invoice date, or the time is exactly midnight.
            if (string.IsNullOrEmpty(faktura.Ikof))
            {
                faktura.DatumFiskal = DatumExtensions.FixDate(DateTime.Now);
            }

            if (faktura.DatumFiskal.Year != faktura.Datum.Year)
            {
                faktura.DatumFiskal = DatumExtensions.FixDate(DateTime.Now);
            }

            if (faktura.DatumFiskal.Hour == 0 && faktura.DatumFiskal.Minute == 0 && faktura.DatumFiskal.Second == 0)
            {
                faktura.DatumFiskal = DatumExtensions.FixDate(DateTime.Now);
            }

            var buyer = UcitajKupca(con, faktura.Partner, countryCodeExists);

            // The next sequence number is the highest BrojNoCash for the business unit in the
            // invoice year, plus one. MAX gives one null row when no invoices exist, so the first
            // number is 1 and, for example, a maximum of 41 gives 42. A stored BrojNoCash above
            // zero is kept, so a resend reuses its number.
            var brojCash = 0;
            var query =
            con.Query<int?>(
                "select max(BrojNoCash) as br from Racun0 where BuCode = @bu and year(Datum) = @godina",
                new { bu = fiscalSettings.BusinessUnitCode, godina = faktura.Datum.Year }, buffered: true);
            if (query.Any())
            {
                var maxRac = query.FirstOrDefault();
                brojCash = maxRac ?? 0;
            }

            brojCash++;
            if (faktura.BrojNoCash > 0)
                brojCash = faktura.BrojNoCash;

            // One of two fixed codes is chosen by the Demo flag, and it must equal the configured
            // SoftwareCode, otherwise the bill is not built.
            var softwareCode = fiscalSettings.Demo == true ? "md094lw779" : "rb172cj201";
            if (softwareCode != fiscalSettings.SoftwareCode)
                throw new Exception(
                    "Konfiguracija za fakturisanje nije ispravna, kod softwera se ne poklapa sa podešavanjima");

            // A due date earlier than the invoice date is replaced with today.
            if (faktura.Dospece < faktura.Datum) faktura.Dospece = DateTime.Today;

            // Every build gets a new GUID, which the lines and payment reference as OrderId. An
            // offline note takes the place of the invoice description in Notes.
            var bill = new BillDto
            {
                Id = Guid.NewGuid().ToString(),
                Broj = faktura.Broj,
                InvOrdNum = brojCash,
                Dokument = faktura.Dokument,
                OrderDate = faktura.Datum,
                DatumFiskal = faktura.DatumFiskal,
                TotalPrice = faktura.IznosSaPdv,
                DiscountAmount = faktura.IznosRabat,
                TaxAmount = faktura.IznosPdv,
                BusinessUnitCode = fiscalSettings.BusinessUnitCode,
                TcrCode = fiscalSettings.TcrCode,
                OperaterCode = fiscalSettings.OperaterCode,
                SoftwareCode = softwareCode,
                Pib = firma.Pib,
                Ikof = faktura.Ikof,
                Jikr = faktura.Jikr,
                Objekat = faktura.Objekat,
                DueDate = faktura.Dospece,
                Notes = (!string.IsNullOrWhiteSpace(offline)) ? offline : faktura.Opis
            };
            // The order number joins unit, sequence, year and TCR with slashes; for example, unit
            // BU, number 42 and register TCR give BU/42/year/TCR.
            bill.OrderNo =
                $"{bill.BusinessUnitCode}/{bill.InvOrdNum}/{faktura.Datum.Year}/{bill.TcrCode}";

            // Lines keep their RedBroj order; the left join keeps lines whose article is missing,
            // with a null code and name.
            var stavke = con.Query<RacunStavkaDto>(
                "Select r.Broj, r.Kolicina, r.Cena, r.CenaSaPdv, a.Artikal, a.NazivArtikla, r.Rabat, r.Tarifa, r.Stopa, a.Jm from Racun as r left Join Artikli as a on r.Sifra = a.Sifra Where r.Broj = @broj Order by r.RedBroj",
                new { broj },
                buffered: true);

            var listaStavki = stavke.ToList();
            // Only a stored true counts as prices with VAT. Prices are rounded to four decimals
            // and tax rates to whole percent, so 20.6 becomes 21.
            bill.PriceWithVAT = faktura.CeneSaPdv == true;

            foreach (var stavka in listaStavki)
                bill.BillLines.Add(new BillLineDto
                {
                    OrderId = bill.Id,
                    Quantity = stavka.Kolicina,
                    Price = faktura.CeneSaPdv == true ? decimal.Round(stavka.CenaSaPdv, 4) : decimal.Round(stavka.Cena, 4),
                    ProductCode = stavka.Artikal,
                    ProductName = stavka.NazivArtikla,
                    Discount = stavka.Rabat,
                    TaxId = stavka.Tarifa,
                    TaxRate = decimal.Round(stavka.Stopa, 0),
                    UnitName = stavka.Jm
                });

            // The totals computed from the lines replace the header's zero placeholders.
            var totals = bill.GetTotals();
            bill.TotalPrice = totals.Total;
            bill.TaxAmount = totals.Tax;
            bill.DiscountAmount = totals.Discount;
            // A single payment to account (ACCOUNT) covers the whole total. Adding 0.00m gives the amount a
            // scale of two decimals, so a total of 100 is sent as 100.00.
            bill.BillPayments.Add(new BillPaymentDto
            {
                Amount = decimal.Round(bill.TotalPrice,2) + 0.00m,
                OrderId = bill.Id,
                PaymentType = PaymentFiskMethodType.ACCOUNT
            });

            // A corrective invoice needs the original bill with that IKOF. The correction type is
            // chosen from the sum of the original and new totals, and the buyer must match;
            // without an original, the bill is refused.
            if (!string.IsNullOrWhiteSpace(faktura.IkofRef))
            {
                var ikofRef = faktura.IkofRef;
                var faktura0 = con.Query<RacunDto>(
                        "select Broj, Dokument, Partner, Ikof, DatumFiskal, Iznos, Datum, Jikr, TcrCode, BuCode, OperaterCode from Racun0 where Ikof = @ikofRef", new { ikofRef }, buffered: true)
                    .FirstOrDefault();
                if (faktura0 != null)
                {
                    CorrectiveInvoiceDto corrective = new CorrectiveInvoiceDto
                    {
                        IkofRef = faktura0.Ikof,
                        IssueDateTime = faktura0.DatumFiskal,
                    };
                    corrective.Type = CorrectiveInvoiceType.CORRECTIVE;
                    bill.OrderStatusId = 99;
                    // When the original has no stored amount, it is recomputed from its lines.
                    // Each line is quantity times price with VAT times the share left after the
                    // discount, rounded to four decimals, and the sum is rounded to two; for
                    // example, 2 × 12.10 with a 10% discount gives 21.78.
                    if (faktura0.Iznos == 0)
                    {
                        var stavkeOrig =
                        con.Query<RacunStavkaDto>(
                            "Select r.Broj, r.Kolicina, r.Cena, r.CenaSaPdv, a.Artikal, a.NazivArtikla, r.Rabat, r.Tarifa, r.Stopa, a.Jm from Racun as r left Join Artikli as a on r.Sifra = a.Sifra Where r.Broj = @broj Order by r.RedBroj",
                            new { broj = faktura0.Broj },
                            buffered: true);
                        decimal iznos = 0;

                        foreach (var racunStavkaDto in stavkeOrig)
                        {
                            iznos += decimal.Round(racunStavkaDto.Kolicina * racunStavkaDto.CenaSaPdv * (1 - racunStavkaDto.Rabat / 100), 4);
                        }
                        faktura0.Iznos = decimal.Round(iznos, 2);
                    }
                    else
                    {
                        faktura0.Iznos = decimal.Round(faktura0.Iznos,2);
                    }

                    // The sum sets the type. Below 0.02 in absolute value, as with 100 and -100,
                    // it is CORRECTIVE. An equal amount is ERROR_CORRECTIVE. A positive correction, or a negative
                    // one smaller than the original, as with 100 and -30 leaving 70, is CORRECTIVE. A
                    // correction beyond the original, as with 100 and -130, is refused.
                    decimal zbir = faktura0.Iznos + decimal.Round(bill.TotalPrice,2);
                    
                    if (Math.Abs(zbir) < 0.02m)
                    {
                        corrective.Type = CorrectiveInvoiceType.CORRECTIVE;
                    }
                    else
                    {
                        if (decimal.Round(bill.TotalPrice,2) == faktura0.Iznos)
                        {
                            corrective.Type = CorrectiveInvoiceType.ERROR_CORRECTIVE;
                        }
                        else
                        {
                            if (bill.TotalPrice > 0)
                            {
                                corrective.Type = CorrectiveInvoiceType.CORRECTIVE;
                            }
                            else if (zbir > 0)
                            {
                                corrective.Type = CorrectiveInvoiceType.CORRECTIVE;
                            }
                            else
                            {
                                throw new Exception($"Korektivni račun {bill.TotalPrice:n4} je veći od iznosa originalnog računa {faktura0.Iznos:n4} Proverite iznose!");
                            }
                        }
                    }
                    

                    // The corrective and original invoices must have the same partner code.
                    if (faktura.Partner != faktura0.Partner)
                        throw new Exception(
                            "Korektivni račun i originalni račun imaju različitog kupca. Proverite kupca!");


                    // Attaching the corrective data also lets FiskalizujAsync send this bill when
                    // its total is zero.
                    bill.CorrectiveInvoice = corrective;
                }
                else
                {
                    throw new Exception(
                        "Ne postoji originalni račun za koji radite korekciju. Negativan iznos računa je dozvoljen samo na korektivnim računima");
                }
            }

            // Seller data comes from the company record; name, address and town are required, and
            // each missing one stops the build with its own message.
            bill.Seller = new SellerDto
            {
                Pib = firma.Pib, Name = firma.Naziv, Address = firma.Adresa, Town = firma.Mesto
            };


            if (string.IsNullOrWhiteSpace(bill.Seller.Name))
                throw new Exception("Morate uneti Naziv prodavca. F12 podaci firme");

            if (string.IsNullOrWhiteSpace(bill.Seller.Address))
                throw new Exception("Morate uneti Adresu prodavca. F12 podaci firme");

            if (string.IsNullOrWhiteSpace(bill.Seller.Town))
                throw new Exception("Morate uneti Mjesto prodavca. F12 podaci firme");

            // TaxPeriod is set only when one of the branches above produced a period or the caller
            // passed one.
            if (!string.IsNullOrWhiteSpace(period))
                bill.TaxPeriod = period;
            bill.Buyer = buyer;

            // Demo mode is switched on when either the fiscal settings or the application setting
            // asks for it.
            if (fiscalSettings.Demo == true || Properties.Settings.Default.Demo) bill.SetDemo(true);
            return bill;
        }
    }

    /// <summary>
    /// Reads the invoice's buyer from Partneri and checks it for the fiscal bill; any failed check
    /// throws with a message for the user. It reads no invoice table, so FiskalizacijaRacunUsluge
    /// uses it for service invoices as well.
    /// </summary>
    internal static BuyerNorvovikDto UcitajKupca(IDbConnection con, string partner, bool countryCodeExists)
    {
        // When the CountryCode column could not be added, the fallback query returns MNE as a
        // constant, so every buyer is then handled as domestic by JeDomaci.
        var sql1 =
            @"Select Pib, NazivFirme as Name, Mesto as Town, Ulica as Address, CountryCode, Izjava as TIC From Partneri Where Partner = @partner";
        if (!countryCodeExists)
            sql1 =
                @"Select Pib, NazivFirme as Name, Mesto as Town, Ulica as Address, 'MNE' as CountryCode, Izjava as TIC From Partneri Where Partner = @partner";

        var buyer =
            con.Query<BuyerNorvovikDto>(sql1, new { partner }, buffered: true)
                .FirstOrDefault();

        // A missing partner row stops here, before any buyer field is read.
        if (buyer == null) throw new Exception("Kupac neispravan");

        // Blank address, town and TIC become null instead of empty strings.
        buyer.Address = string.IsNullOrWhiteSpace(buyer.Address) ? null : buyer.Address.Trim();
        buyer.Town = string.IsNullOrWhiteSpace(buyer.Town) ? null : buyer.Town.Trim();
        buyer.TIC = string.IsNullOrWhiteSpace(buyer.TIC) ? null : buyer.TIC.Trim();

        if (string.IsNullOrEmpty(buyer.Pib))
            throw new Exception(
                "Niste uneli PIB za Kupca, da bi faktura bila fiskalizovana PIB mora biti unet i ispravan");

        // The country decides how the PIB is cleaned; the result must be 8 to 14 characters
        // long, so 7 or 15 characters are refused.
        var pibIzDrzave = buyer.CountryCode.JeDomaci();
        buyer.Pib = buyer.Pib.Ocisti(pibIzDrzave);
        if (buyer.Pib.Length < 8 || buyer.Pib.Length > 14)
            throw new Exception("PIB za Kupca nije ispravan, da bi faktura bila fiskalizovana PIB mora biti ispravan");

        // A domestic PIB must pass JeIspravanDomaci or JePasos, and the country is then fixed
        // to MNE. A foreign code must parse as a CountryCodeSType name; Enum.Parse is
        // case-sensitive here, so a lowercase code fails and throws the country error.
        if (pibIzDrzave)
        {
            if (!buyer.Pib.JeIspravanDomaci() && !buyer.Pib.JePasos())
                throw new Exception($"PIB za Kupca nije ispravan („{buyer.Pib}”): domaći kupac ima 8 cifara (firma) ili 13 (JMBG); za stranog kupca upišite zemlju, a za lice sa pasošem PAS pa broj pasoša.");
            buyer.Country = CountryCodeSType.MNE; //Crna Gora
        }
        else
        {
            try
            {
                var kodZemlje = (CountryCodeSType)Enum.Parse(typeof(CountryCodeSType), buyer.CountryCode);
                buyer.Country = kodZemlje;
            }
            catch (Exception e)
            {
                throw new Exception("Neispravan Kod Zemlje kupca");
            }

            buyer.Pib = buyer.Pib.Replace(" ", "");
        }

        return buyer;
    }

    /// <summary>
    /// Adds the fiscal columns, view and country field to an older database, one step at a time,
    /// each step guarded by PoljePostoji, so repeated calls change nothing. It opens its own
    /// connection, and GetRacun calls it before every load.
    /// </summary>
    public static void PromeniStrukturu()
    {
        using (var con = NorvovikKonekcija.GetOpenConnection())
        {
            if (!NorvovikKonekcija.PoljePostoji("Ikof", "Racun0"))
            {
                // Classic databases get the counters as NOT NULL with a default of 0; other
                // connections get nullable counters.
                if (NorvovikKonekcija.ConTip == TipKonekcije.Klasican)
                    con.Execute(
                        "Alter Table Racun0 ADD Ikof nvarchar(34),	QrCode varchar(250), Jikr nvarchar(36), OperaterCode nvarchar(10), BuCode nvarchar(10), TcrCode nvarchar(10) NULL, DatumFiskal datetime NULL, BrojNoCash int NOT NULL DEFAULT(0), BrojCash int NOT NULL DEFAULT(0), CeneSaPdv bit NULL, InvNum nvarchar(50), IkofRef nvarchar(34)");
                else
                    con.Execute(
                        "Alter Table Racun0 ADD Ikof nvarchar(34),	QrCode varchar(250), Jikr nvarchar(36), OperaterCode nvarchar(10), BuCode nvarchar(10), TcrCode nvarchar(10) NULL, DatumFiskal datetime NULL, BrojNoCash int NULL, BrojCash int NULL, CeneSaPdv bit NULL, InvNum nvarchar(50), IkofRef nvarchar(34)");

                // Runs only right after the bulk add, so existing rows start their counters at 0
                // instead of null.
                con.Execute("Update Racun0 set BrojCash = 0, BrojNoCash = 0");
            }

            if (!NorvovikKonekcija.PoljePostoji("IkofRef", "Racun0"))
            {
                con.Execute(
                    "Alter Table Racun0 ADD IkofRef nvarchar(34)");
            }

            if (!NorvovikKonekcija.PoljePostoji("CeneSaPdv", "Racun0"))
            {
                con.Execute(
                    "Alter Table Racun0 ADD BrojNoCash int NULL, BrojCash int NULL, CeneSaPdv bit NULL");
            }

            if (!NorvovikKonekcija.PoljePostoji("InvNum", "Racun0"))
            {
                con.Execute(
                    "Alter Table Racun0 ADD InvNum varchar(50)");
            }

            if (!NorvovikKonekcija.PoljePostoji("CenaSaPdv", "Racun"))
            {
                if (NorvovikKonekcija.ConTip == TipKonekcije.Klasican)
                    con.Execute("Alter Table Racun ADD CenaSaPdv numeric(18,4)");
                else
                    con.Execute("Alter Table Racun ADD CenaSaPdv Currency");
                // Existing lines get a VAT-inclusive price derived from net price and rate; for
                // example, 10.0000 at 21 becomes 12.1000.
                con.Execute("Update Racun set CenaSaPdv = Round(Cena * (1 + (Stopa / 100)), 4)");
            }

            if (!NorvovikKonekcija.PoljePostoji("IkofRef", "Racun0"))
            {
                con.Execute("Alter Table Racun0 ADD IkofRef nvarchar(34)");
            }

            if (!NorvovikKonekcija.PoljePostoji("BuCode", "Objekat"))
            {
                con.Execute("Alter Table Objekat ADD BuCode nvarchar(10) NULL");
            }

            if (!NorvovikKonekcija.PoljePostoji("TcrCode", "Objekat"))
            {
                con.Execute("Alter Table Objekat ADD TcrCode nvarchar(10) NULL");
            }

            // The views select the columns added above, so they are checked only after those
            // columns exist.
            ProveriPoglede(con);

            // A failure here is rethrown as NorvovikSqlException, which GetRacun catches to fall
            // back to a constant country code instead of stopping.
            if (!NorvovikKonekcija.PoljePostoji("CountryCode", "Partneri"))
            {
                try
                {
                    con.Execute(
                        "Alter Table Partneri ADD CountryCode nvarchar(3) NULL");
                }
                catch (Exception e)
                {
                    throw new NorvovikSqlException(e.Message);
                }
            }
        }
    }
}
