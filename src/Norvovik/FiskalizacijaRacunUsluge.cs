/*
 * Service invoices (RacunU0 header, RacunU lines) for the fiscal service, in the same way as
 * FiskalizacijaRacunVp does for wholesale invoices (Racun0/Racun): FiskalizujAsync loads the
 * invoice through GetRacun, sends the bill and writes the returned codes and dates back to RacunU0.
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
/// Fiskalizacija računa usluga. Kao FiskalizacijaRacunVp, instanca pripada firmi i godini koje su
/// aktivne kad je napravljena.
/// </summary>
public class FiskalizacijaRacunUsluge
{
    private readonly IFiskalizacijaService _service;
    private readonly ILogger<FiskalizacijaRacunUsluge> _logger;

    private string _pib;
    private string _tcrCode;
    private bool _storno;

    public FiskalizacijaRacunUsluge()
    {
        var firma = NorvovikSys.FirmaP;

        _pib = firma.Pib;

        _logger = ApplicationLogging.LoggerFactory.CreateLogger<FiskalizacijaRacunUsluge>();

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
            // stay in RacunU0 without a JIKR. A later GetRacun sees exactly that combination and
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
                            "Update RacunU0 SET Ikof = @ikof, Jikr = @jikr, QrCode = @qrcode, OperaterCode = @operaterCode, BuCode = @buCode, TcrCode = @tcrCode, BrojNoCash = @brojNoCash, InvNum = @invNum Where Broj = @broj",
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
                            con.Execute("Update RacunU0 set DatumFiskal = " + date + " , DatumOtpremnice = " + datumOtpr +
                                        " where Broj = @broj", new { broj });
                        }
                        else
                        {
                            con.Execute(
                                "Update RacunU0 set DatumFiskal = @datumFiskal, DatumOtpremnice = @datumOtpr where broj = @broj",
                                new
                                {
                                    broj = bill.Broj,
                                    datumFiskal = odgovor.Date.Floor(TimeSpan.FromSeconds(1)),
                                    datumOtpr = (odgovor.OrderDate ?? odgovor.Date).Floor(TimeSpan.FromSeconds(1))
                                });
                        }
                    }

                    // Telemetry is sent only when the result was stored.
                    Telemetry.TrackEvent("FiskalizacijaUsluge");
                }

            return odgovor;
        }
        catch (Exception e)
        {
            throw;
        }
    }

    /// <summary>
    /// Loads the invoice with its buyer and lines and returns a bill ready for the fiscal service,
    /// or null when no service invoice or credit note (Promena 229, 237-239) has that number. The
    /// dates are adjusted in place before the bill is built, in this order: offline resend,
    /// late-invoice rules, then the fiscal-date fixes. Any failed check throws with a message for
    /// the user.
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
                _logger.LogError(e, "Greška kod promene strukture baze RacunU");
                throw;
            }

            var firma = NorvovikSys.FirmaP;

            // The amount columns are placeholder zeros; the real totals are computed later from
            // the lines by GetTotals.
            var sql0 =
                @"Select r.Broj, r.Dokument, r.Datum, r.Partner, r.Objekat, r.Placanje, r.Promena, r.DatumFiskal, r.Ikof, r.Jikr, r.CeneSaPdv, r.Valuta as Dospece, r.Opis, 0 as Iznos, 0 as IznosRabat, 0 as IznosPdv, 0 as IznosSaPdv, r.Opis, r.IkofRef, r.BrojNoCash, r.DatumOtpremnice from RacunU0 as r Where r.Broj = @broj and Promena IN (229, 237, 238, 239)";
            var fakture = con.Query<RacunDto>(sql0, new { broj }, buffered: true);

            var faktura = fakture.FirstOrDefault();
            if (faktura == null) return null;

            // The Objekat row supplies the TCR code that selects the fiscal settings; when no row
            // matches, _tcrCode keeps its earlier value.
            var p = con.Query<ObjekatDto>("select Objekat as Sifra, TcrCode, BuCode from Objekat where Objekat = @objekat", new { objekat = faktura.Objekat }).FirstOrDefault();
            if (p != null) _tcrCode = p.TcrCode;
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
                    con.Execute("update racunu0 set TekstPre = @opisOffline where Broj = @broj", new { opisOffline = offline, broj });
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
                        con.Execute("update racunu0 set TekstPre = @opisOffline where Broj = @broj",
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

            // The buyer is read and checked as for wholesale invoices.
            var buyer = FiskalizacijaRacunVp.UcitajKupca(con, faktura.Partner, countryCodeExists);

            // The next sequence number is the highest BrojNoCash for the business unit in the
            // invoice year, plus one. MAX gives one null row when no invoices exist, so the first
            // number is 1 and, for example, a maximum of 41 gives 42. A stored BrojNoCash above
            // zero is kept, so a resend reuses its number.
            var brojCash = 0;
            var query =
            con.Query<int?>(
                "select max(BrojNoCash) as br from RacunU0 where BuCode = @bu and year(Datum) = @godina",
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
                "Select r.Broj, r.Kolicina, r.Cena, r.CenaSaPdv, a.Artikal, a.NazivArtikla, r.Rabat, r.Tarifa, r.Stopa, a.Jm from RacunU as r left Join Artikli as a on r.Sifra = a.Sifra Where r.Broj = @broj Order by r.RedBroj",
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
                        "select Broj, Dokument, Partner, Ikof, DatumFiskal, Iznos, Datum, Jikr, TcrCode, BuCode, OperaterCode from RacunU0 where Ikof = @ikofRef", new { ikofRef }, buffered: true)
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
                            "Select r.Broj, r.Kolicina, r.Cena, r.CenaSaPdv, a.Artikal, a.NazivArtikla, r.Rabat, r.Tarifa, r.Stopa, a.Jm from RacunU as r left Join Artikli as a on r.Sifra = a.Sifra Where r.Broj = @broj Order by r.RedBroj",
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
    /// Adds the fiscal columns and the country field to an older database, one step at a time,
    /// each step guarded by PoljePostoji, so repeated calls change nothing. It opens its own
    /// connection, and GetRacun calls it before every load.
    /// </summary>
    public static void PromeniStrukturu()
    {
        using (var con = NorvovikKonekcija.GetOpenConnection())
        {
            if (!NorvovikKonekcija.PoljePostoji("Ikof", "RacunU0"))
            {
                // Classic databases get the counters as NOT NULL with a default of 0; other
                // connections get nullable counters.
                if (NorvovikKonekcija.ConTip == TipKonekcije.Klasican)
                    con.Execute(
                        "Alter Table RacunU0 ADD Ikof nvarchar(34),	QrCode varchar(250), Jikr nvarchar(36), OperaterCode nvarchar(10), BuCode nvarchar(10), TcrCode nvarchar(10) NULL, DatumFiskal datetime NULL, BrojNoCash int NOT NULL DEFAULT(0), BrojCash int NOT NULL DEFAULT(0), CeneSaPdv bit NULL, InvNum nvarchar(50), IkofRef nvarchar(34)");
                else
                    con.Execute(
                        "Alter Table RacunU0 ADD Ikof nvarchar(34),	QrCode varchar(250), Jikr nvarchar(36), OperaterCode nvarchar(10), BuCode nvarchar(10), TcrCode nvarchar(10) NULL, DatumFiskal datetime NULL, BrojNoCash int NULL, BrojCash int NULL, CeneSaPdv bit NULL, InvNum nvarchar(50), IkofRef nvarchar(34)");

                // Runs only right after the bulk add, so existing rows start their counters at 0
                // instead of null.
                con.Execute("Update RacunU0 set BrojCash = 0, BrojNoCash = 0");
            }

            if (!NorvovikKonekcija.PoljePostoji("IkofRef", "RacunU0"))
            {
                con.Execute(
                    "Alter Table RacunU0 ADD IkofRef nvarchar(34)");
            }

            if (!NorvovikKonekcija.PoljePostoji("CeneSaPdv", "RacunU0"))
            {
                con.Execute(
                    "Alter Table RacunU0 ADD BrojNoCash int NULL, BrojCash int NULL, CeneSaPdv bit NULL");
            }

            if (!NorvovikKonekcija.PoljePostoji("InvNum", "RacunU0"))
            {
                con.Execute(
                    "Alter Table RacunU0 ADD InvNum varchar(50)");
            }

            if (!NorvovikKonekcija.PoljePostoji("CenaSaPdv", "RacunU"))
            {
                if (NorvovikKonekcija.ConTip == TipKonekcije.Klasican)
                    con.Execute("Alter Table RacunU ADD CenaSaPdv numeric(18,4)");
                else
                    con.Execute("Alter Table RacunU ADD CenaSaPdv Currency");
                // Existing lines get a VAT-inclusive price derived from net price and rate; for
                // example, 10.0000 at 21 becomes 12.1000.
                con.Execute("Update RacunU set CenaSaPdv = Round(Cena * (1 + (Stopa / 100)), 4)");
            }

            if (!NorvovikKonekcija.PoljePostoji("BuCode", "Objekat"))
            {
                con.Execute("Alter Table Objekat ADD BuCode nvarchar(10) NULL");
            }

            if (!NorvovikKonekcija.PoljePostoji("TcrCode", "Objekat"))
            {
                con.Execute("Alter Table Objekat ADD TcrCode nvarchar(10) NULL");
            }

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
