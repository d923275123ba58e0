/*
 * Builds fiscal bill data from the Racun0 and Racun invoice tables, sends it to the fiscalization
 * service, and writes the returned codes and dates back to Racun0. FiskalizujAsync and StornoAsync
 * both start with GetRacun, which first runs PromeniStrukturu to add any missing fiscal columns
 * and views, then reads the invoice, the business unit settings, the buyer and the lines into a
 * BillDto. Service results are stored with direct SQL updates, and a successful cancellation also
 * inserts a new document through the invoice repository in KreirajFakturuIzBill. The instance
 * carries state between calls: _tcrCode picks the settings row, and _storno, once set, is never
 * set back to false by this class. The static helpers choose Firebird or MsSql SQL from
 * NorvovikKonekcija.ConTip.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Norvovik.Model;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.Util.Sql;
using ZaltaRio.Model;
using Fiskalizacija;
using Fiskalizacija.Data;
using Fiskalizacija.Efi;
using Fiskalizacija.Models;
using Fiskalizacija.Services;
using VelriTec.Application.Faktura.Dto;
using VelriTec.Application.Sifarnici.Dto;
using VelriTec.Models;
using VelriTec.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Norvovik
{
    /// <summary>
    /// Takes no constructor arguments; every dependency is resolved from the global
    /// Servisi.ServiceProvider, so the provider must be built before an instance is created.
    /// </summary>
    public class FiskalizacijaRacunVp : IFiskalizacijaRacunService
    {
        private readonly IFiskalizacijaService _service;
        private readonly ILogger<FiskalizacijaRacunVp> _logger;
        private readonly IFakturaRepository _fakturaRepository;
        private readonly ILookupsRepository _lookupsRepository;
        private readonly IPartnerRepository _partnerRepository;
        /// <summary>
        /// Company PIB captured once at construction; it is the key for the fiscal settings lookup
        /// and is reported in tracking data.
        /// </summary>
        string _pib;
        string _objekat;
        /// <summary>
        /// Chooses which fiscal settings row applies. GetRacun sets it from the invoice's Objekat,
        /// and GetSettings fills it from the first row when it is still empty.
        /// </summary>
        private string _tcrCode;
        /// <summary>
        /// When true, GetRacun skips the old-invoice date handling and always derives a tax period.
        /// StornoAsync sets it, and GetRacun sets it for any invoice that has an IkofRef.
        /// </summary>
        private bool _storno;

        /// <summary>
        /// Creates the relative "logs" and "data" folders under the working directory; GetShop
        /// writes data/shop.json, so that folder must exist first. If creating the folders fails,
        /// an error box is shown and construction still goes on.
        /// </summary>
        public FiskalizacijaRacunVp()
        {
            _pib = NorvovikSys.FirmaP.Pib;
            _logger = ApplicationLogging.LoggerFactory.CreateLogger<FiskalizacijaRacunVp>();
            try
            {
                if (!Directory.Exists("logs"))
                {
                    Directory.CreateDirectory("logs");
                }
                if (!Directory.Exists("data"))
                {
                    Directory.CreateDirectory("data");
                }
            }
            catch (Exception e)
            {
                MsgBox.Greska("Neispravno kreiranje foldera za logovanje poruka");
            }
            _service = Servisi.ServiceProvider.GetRequiredService<IFiskalizacijaService>();
            _fakturaRepository = Servisi.ServiceProvider.GetRequiredService<IFakturaRepository>();
            // Scopes the invoice repository to the current company and year before any query runs
            // through it.
            _fakturaRepository.SetFirmaGodina(new VelriTec.Application.FirmaGodinaPar(NorvovikSys.KnjStr, NorvovikSys.GodinaInt));
            _lookupsRepository = Servisi.ServiceProvider.GetRequiredService<ILookupsRepository>();
            _partnerRepository = Servisi.ServiceProvider.GetRequiredService<IPartnerRepository>();
        }

        /// <summary>
        /// TcrCode is null until GetRacun or GetSettings has run. The Tenant entry is added only
        /// when a POS session exists.
        /// </summary>
        public IDictionary<string, string> GetTrackInfo()
        {
            IDictionary<string, string> properties =
                new Dictionary<string, string>();
            properties.Add("Pib", _pib);
            properties.Add("TcrCode", _tcrCode);
            if (Pos.Client.GlobalSettings.Sesija != null)
            {
                string tenant = Pos.Client.GlobalSettings.Sesija.Tenant.Name;
                properties.Add("Tenant", tenant);
            }

            return properties;
        }

        /// <summary>
        /// Loads every settings row for _pib. With no TCR code yet it takes the first row and
        /// remembers its TcrCode; otherwise it needs an exact TcrCode match. For example, rows "A"
        /// and "B" with an empty _tcrCode return "A" and set _tcrCode to "A". It returns null when
        /// nothing matches, and GetRacun turns that into an exception.
        /// </summary>
        private async Task<FiscalSettings> GetSettings()
        {
            IFiscalSettingsRepository settingsRepository = Servisi.ServiceProvider.GetRequiredService<IFiscalSettingsRepository>();
            FiscalSettings settings = null;
            List<FiscalSettings> settingsList = await settingsRepository.GetByPib(_pib);
            if (string.IsNullOrEmpty(_tcrCode))
            {
                settings = settingsList.FirstOrDefault();
                if (settings != null)
                {
                    _tcrCode = settings.TcrCode;
                }
            }
            else
            {
                settings = settingsList.FirstOrDefault(x => x.TcrCode == _tcrCode);
            }

            return settings;
        }

        /// <summary>
        /// Returns the shop entry for the company PIB. If reading company data throws, an empty
        /// FirmaPodaci is used, so the PIB is null.
        /// </summary>
        public static Shop GetShop()
        {
            FirmaPodaci f;
            try
            {
                f = NorvovikSys.FirmaP;
            }
            catch (Exception e)
            {
                f = new FirmaPodaci();
            }

            Shop shop = null;
            string shopPath = Path.Combine("data", "shop.json");
            // An existing file is only read, never rewritten. If no entry's TaxNumber equals the
            // company PIB, FirstOrDefault yields null and null is returned.
            if (File.Exists(shopPath))
            {
                using (StreamReader file = File.OpenText(shopPath))
                {
                    shop = ((List<Shop>)new JsonSerializer().Deserialize(file, typeof(List<Shop>))).FirstOrDefault(x =>
                        x.TaxNumber == f.Pib);
                }
            }
            else
            {
                // With no file yet, a shop is built from company data and saved as a one-element
                // list, so later calls take the read branch.
                shop = new Shop();
                try
                {
                    shop.CompanyName = f.Naziv;
                    shop.CompanyAddress = f.Adresa;
                    shop.TaxNumber = f.Pib;
                    shop.PhoneNumber = f.Telefon;
                }
                catch (Exception e)
                {

                }

                List<Shop> shopsList = new List<Shop>();
                shopsList.Add(shop);

                File.WriteAllText(shopPath, JsonConvert.SerializeObject(shopsList));
            }

            return shop;
        }

        /// <summary>
        /// Return codes: -200 when no invoice with this Broj passes GetRacun's Promena filter, and
        /// -100 when the invoice already has a Jikr. In the -100 case the stored codes are returned
        /// with Fiskalized set to true and the service is not called. Exceptions from GetRacun are
        /// not caught here.
        /// </summary>
        public async Task<FiscalBillOutput> FiskalizujAsync(int broj, SubseqDelivTypeSType? subseqDelivTypeSType, string period = null)
        {
            BillDto bill = null;
            bill = await GetRacun(broj, period);
            if (bill == null)
            {
                return new FiscalBillOutput()
                {
                    Fiskalized = false,
                    ErrorCode = -200,
                    ErrorMessage = "Račun ne postoji"
                };
            }

            if (subseqDelivTypeSType != null)
            {
                // The optional subsequent-delivery type is stored on the bill as its integer enum
                // value.
                bill.DelivType = (int)subseqDelivTypeSType;
            }

            if (!String.IsNullOrEmpty(bill.Jikr))
            {
                return new FiscalBillOutput()
                {
                    Fiskalized = true,
                    Jikr = bill.Jikr,
                    Ikof = bill.Ikof,
                    Date = bill.OrderDate,
                    InvNum = bill.OrderNo,
                    InvOrdNum = bill.InvOrdNum,
                    ErrorCode = -100,
                    ErrorMessage = "Račun je već ranije fiskalizovan"
                };
            }

            try
            {
                FiscalBillOutput odgovor;
                odgovor = await _service.FiskalizujRacun(bill);
                if (odgovor != null)
                {
                    // An offline result is written back just like a fiscalized one, so the
                    // returned Ikof and sequence number are kept for the invoice.
                    if (odgovor.Fiskalized || odgovor.OffLine)
                    {
                        using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
                        {
                            // The QR code is read from the bill after the service call, not from
                            // the response object.
                            string qrCode = bill.QrCode;
                            // BrojNoCash receives the sequence number that was sent. GetRacun
                            // later reads max(BrojNoCash) per business unit and year to pick the
                            // next number, so this write keeps that sequence moving.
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
                                    broj = broj
                                });

                            // Firebird gets the dates as '#'-delimited literals in invariant
                            // culture. Other servers get parameters cut to whole seconds.
                            // DatumOtpremnice uses OrderDate and falls back to the fiscal Date
                            // when OrderDate is null.
                            if (NorvovikKonekcija.ConTip == TipKonekcije.Firebird)
                            {
                                var dt = odgovor.Date.ToString("# yyyy/MM/dd HH:mm:ss #", CultureInfo.InvariantCulture);
                                var dtOrder = (odgovor.OrderDate ?? odgovor.Date).ToString("# yyyy/MM/dd HH:mm:ss #",
                                    CultureInfo.InvariantCulture);
                                con.Execute(
                                    "Update Racun0 set DatumFiskal = " + dt + " , DatumOtpremnice = " + dtOrder +
                                    " where Broj = @broj", new { broj = broj });
                            }
                            else
                            {
                                con.Execute("Update Racun0 set DatumFiskal = @datumFiskal, DatumOtpremnice = @datumOtpr where broj = @broj", new { broj = bill.Broj, datumFiskal = odgovor.Date.Floor(TimeSpan.FromSeconds(1)), datumOtpr = (odgovor.OrderDate ?? odgovor.Date).Floor(TimeSpan.FromSeconds(1)) });
                            }
                        }

                        // The telemetry event is sent only after a fiscalized or offline result
                        // has been written.
                        Telemetry.TrackEvent("FiskalizacijaVp");
                    }
                }

                return odgovor;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns -200 when the invoice is not found. Returns -100 when it has no Jikr, or when it
        /// already looks like a cancellation (negative total or an IkofRefOrigin).
        /// </summary>
        public async Task<CancelBillOutput> StornoAsync(int broj)
        {
            // Must be set before GetRacun so that GetRacun takes the storno date path, which keeps
            // the invoice dates and always sets a tax period.
            _storno = true;
            BillDto bill = null;
            bill = await GetRacun(broj);
            if (bill == null)
            {
                return new CancelBillOutput()
                {
                    Fiskalized = false,
                    ErrorCode = -200,
                    ErrorMessage = "Račun ne postoji"
                };
            }

            if (String.IsNullOrEmpty(bill.Jikr))
            {
                return new CancelBillOutput()
                {
                    Fiskalized = false,
                    Jikr = bill.Jikr,
                    Ikof = bill.Ikof,
                    Date = bill.OrderDate,
                    ErrorCode = -100,
                    ErrorMessage = "Račun NIJE FISKALIZOVAN PA NE MOŽE BITI STORNIRAN"
                };
            }

            // TotalPrice here comes from GetTotals over the lines, because GetRacun replaces the
            // zero placeholder amounts.
            if (bill.TotalPrice < 0 || !String.IsNullOrEmpty(bill.IkofRefOrigin))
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
                // On success with ErrorCode 0, the service's returned bill is saved as a new
                // document, and the new document id replaces Bill.Broj in the response.
                CancelBillOutput odgovor = await _service.StornoRacuna(bill);
                if (odgovor != null)
                {
                    if (odgovor.Fiskalized && odgovor.ErrorCode == 0)
                    {
                        int noviBroj = await KreirajFakturuIzBill(odgovor.Bill);
                        odgovor.Bill.Broj = noviBroj;
                    }
                }

                return odgovor;
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Greška kod fiskalizacije Računa");
                throw;
            }
        }

        /// <summary>
        /// Creates the RacuniSviVp21 and RacuniRekPDV21 views when they are missing. The existence
        /// check uses the given connection's connection string, and each view is created only once.
        /// </summary>
        public static void ProveriPoglede(IDbConnection con)
        {
            if (!NorvovikKonekcija.PogledPostoji("RacuniSviVp21", con.ConnectionString))
            {
                string provera = "";
                if (NorvovikKonekcija.ConTip == TipKonekcije.Firebird)
                {
                    // Firebird view sample for a line with Kolicina 2, Cena 10, Rabat 10 and Stopa
                    // 21: base 2*10*0.9 = 18, IznosPoreza 18*0.21 = 3.78, IznosSaPdv 18*1.21 =
                    // 21.78.
                    provera =
                        "create view RacuniSviVp21 as SELECT Racun.Broj, Racun.RedBroj, Artikli.Artikal, Artikli.Sifra, Artikli.Barkod, Artikli.NazivArtikla, Racun.Opis AS OpisArtikla, Artikli.JM, Racun.Kolicina, Racun.Cena, Racun.CenaSaPdv, Racun.Iznos, Racun.Rabat, Round(Racun.Iznos*(Racun.Rabat/100),4) AS RabatIz, Round(Racun.Kolicina*Racun.Cena * (1 + Racun.Stopa / 100) *(Racun.Rabat/100),4) AS RabatIzSaPdv, Round(Racun.Kolicina*Racun.Cena*(1-Racun.Rabat/100) * (1 + (Racun.Stopa / 100)) ,4) AS IznosSaPdv, Racun.Tarifa, Racun.Stopa, Round(((Racun.Kolicina * Racun.Cena) * (1 - (Racun.Rabat / 100))) * (Racun.Stopa / 100),4) AS IznosPoreza, Racun0.Dokument, Racun0.Datum, Racun0.Partner, Partneri.NazivFirme, Partneri.Mesto, Partneri.BrojPoste, Partneri.Ulica, Partneri.PIB, Partneri.RegBroj, Racun0.Objekat, Racun0.Valuta, Racun0.DatumIzjave, Racun0.Otpremnica, Racun0.DatumOtpremnice, Racun0.Profaktura, Racun0.DatumProfakture, Racun0.Putnik, putnici.Ime, Racun0.NacinOtpreme, Racun0.TekstPre, Racun0.TekstPosle, Racun0.Opis, Racun0.Promena, Objekat.Naziv AS NazivObj, Racun0.Placanje, Racun0.Ikof, Racun0.Jikr, Racun0.DatumFiskal, Racun0.QrCode, Racun0.OperaterCode, Racun0.BuCode, Racun0.TcrCode, Racun0.InvNum FROM (((Racun0 LEFT JOIN Partneri ON Racun0.Partner = Partneri.Partner) LEFT JOIN putnici ON Racun0.Putnik = putnici.Putnik) LEFT JOIN Objekat ON Racun0.Objekat = Objekat.Objekat) LEFT JOIN (Racun LEFT JOIN Artikli ON Racun.Sifra = Artikli.Sifra) ON Racun0.Broj = Racun.Broj;";
                }
                else
                {
                    // MsSql view. Paketa compares Kolicina and Pakovanje scaled by 10000 as
                    // integers. Kolicina 25 with Pakovanje 10 leaves a remainder, so FLOOR(2.5)
                    // gives "2+", while Kolicina 20 gives "2". A null or zero Pakovanje yields 0
                    // and avoids division by zero.
                    provera =
                        "CREATE  View [dbo].[RacuniSviVp21] AS SELECT dbo.Racun.Broj, dbo.Racun.RedBroj, dbo.Artikli.Artikal, dbo.Artikli.NazivArtikla, dbo.Artikli.Barkod, dbo.Artikli.ISBN AS KatBroj, dbo.Racun.Opis AS OpisArtikla, dbo.Artikli.JM,  dbo.Racun.Kolicina, dbo.Racun.Cena, dbo.Racun.Iznos, dbo.Racun.Rabat as Rabat, Round(dbo.Racun.Iznos * ((dbo.Racun.Rabat) / 100),4) AS RabatIz, dbo.Racun.Stopa, ROUND(((dbo.Racun.Kolicina * dbo.Racun.Cena) * (1 - ((dbo.Racun.Rabat) / 100))) * (dbo.Racun.Stopa / 100), 4) AS IznosPoreza, dbo.Racun0.Dokument, dbo.Racun0.Datum, dbo.Racun0.Partner, dbo.Partneri.NazivFirme, dbo.Partneri.Mesto, dbo.Partneri.BrojPoste, dbo.Partneri.Ulica, dbo.Partneri.PIB, dbo.Partneri.RegBroj, dbo.Racun0.Objekat, dbo.Racun0.Valuta, dbo.Racun0.Izjava, dbo.Racun0.DatumIzjave, dbo.Racun0.Otpremnica, dbo.Racun0.DatumOtpremnice, dbo.Racun0.Profaktura, dbo.Racun0.DatumProfakture, dbo.Racun0.Putnik, dbo.Putnici.ime, dbo.Racun0.NacinOtpreme, dbo.Racun0.TekstPre, dbo.Racun0.TekstPosle, dbo.Racun0.Opis, dbo.Racun.Porez, dbo.Racun0.Promena, dbo.Objekat.Naziv as NazivObj, Round(dbo.Racun.Kolicina * IsNull(dbo.Artikli.Tezina,0), 4) as TezinaF, Round(dbo.Racun.Kolicina * IsNull(dbo.Artikli.NetoTezina,0), 4) as NetoTezinaF, Case \tWhen dbo.Artikli.Pakovanje Is Null Then 0 \tWhen dbo.Artikli.Pakovanje = 0 Then 0 \tElse cast(cast(Round(dbo.Racun.Kolicina / dbo.Artikli.Pakovanje,0) as real) * dbo.Artikli.Zapremina as Int) \tEnd as ZapreminaF, dbo.Artikli.Pakovanje, Case    \tWhen dbo.Artikli.Pakovanje Is Null \t\tThen cast('0' as Nvarchar(5)) \tWhen dbo.Artikli.Pakovanje = 0 \t\tThen cast('0' as Nvarchar(5)) \tWhen cast(dbo.Racun.Kolicina * 10000 as int) % cast(dbo.Artikli.Pakovanje * 10000 as int) = 0 \t\tThen cast(cast(dbo.Racun.Kolicina / dbo.Artikli.Pakovanje as int) as nvarchar(5)) \tElse cast(cast(FLOOR(dbo.Racun.Kolicina / dbo.Artikli.Pakovanje) as int) as nvarchar(4)) + N'+' \tEnd As Paketa, \tRacun0.Ikof, Racun0.Jikr, Racun0.DatumFiskal, Racun0.QrCode, Racun0.OperaterCode, Racun0.BuCode, Racun0.TcrCode, Racun0.InvNum, 0 as CeneSaPdv FROM dbo.Racun0 LEFT OUTER JOIN dbo.Partneri ON dbo.Racun0.Partner = dbo.Partneri.Partner  LEFT OUTER JOIN dbo.Objekat ON dbo.Racun0.Objekat = dbo.Objekat.Objekat  LEFT OUTER JOIN dbo.Putnici ON dbo.Racun0.Putnik = dbo.Putnici.putnik  INNER JOIN dbo.Racun  LEFT OUTER JOIN dbo.Artikli  ON dbo.Racun.Sifra = dbo.Artikli.Sifra  ON dbo.Racun0.Broj = dbo.Racun.Broj";
                }

                con.Execute(provera);
            }

            if (!NorvovikKonekcija.PogledPostoji("RacuniRekPDV21", con.ConnectionString))
            {
                string provera = "";
                if (NorvovikKonekcija.ConTip == TipKonekcije.Firebird)
                {
                    // The same constant SQL is used for both servers; for Firebird the "dbo."
                    // schema prefix is removed.
                    provera = KonstanteSql.RacuniRekPDV21Sql.Replace("dbo.", "");
                }
                else
                {
                    provera = KonstanteSql.RacuniRekPDV21Sql;
                }

                con.Execute(provera);
            }
        }

        /// <summary>
        /// Invoices from the repository filtered by PromenaId 229.
        /// </summary>
        private async Task<List<Faktura>> FaktureLista()
        {
            return (await _fakturaRepository.GetAsync(new FakturaFilter()
                { PromenaId = 229 })).ToList();
        }

        /// <summary>
        /// Looks up a bill by its IKOF through the fiscalization service.
        /// </summary>
        public Task<BillDto> GetBillByIkof(string ikof)
        {
            return _service.GetBill(ikof);
        }

        /// <summary>
        /// Expects bill.Broj to still hold the original document id, because it is used for
        /// GetByIdAsync. When the original is not found, the defaults below apply and the partner
        /// comes from the buyer PIB lookup, which can be null. Returns the id of the inserted
        /// document.
        /// </summary>
        public async Task<int> KreirajFakturuIzBill(BillDto bill)
        {
            KupacLiteDto upc = await _partnerRepository.GetKupacLiteByPibAsync(bill.Buyer.Pib);
            VelriTec.Models.Faktura fakturaOrig =
                await _fakturaRepository.GetByIdAsync(bill.Broj, true);

            int promena = 225;
            string partner = upc?.Partner;
            short? tipKPdv = 1;
            short? tipUPdv = 1;
            int? placanje = 1;
            string naslov = "Račun";
            string konto = "2020";
            // Values from the original document replace the defaults, so the cancellation keeps
            // its type, partner, VAT types, payment, title and account.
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

            // All articles are loaded so ToFaktura can match the bill lines to article records.
            IEnumerable<Artikli> artikli = (await _lookupsRepository.GetArtikliAsync(true));
            Faktura faktura = bill.ToFaktura(partner, promena, konto, naslov, placanje, tipKPdv, tipUPdv, artikli.ToList());
            // Both fields use the original Dokument, or the bill's Dokument if no original was
            // found; for example "R-15" gives the description "Storno računa: R-15" and the
            // document number "R-15Stor".
            faktura.Opis = "Storno računa: " + (fakturaOrig?.Dokument ?? bill.Dokument);
            faktura.Dokument = (fakturaOrig?.Dokument ?? bill.Dokument) + "Stor";
            // These lines copy details of the original invoice when it was found.
            if (fakturaOrig != null)
            {
                faktura.TekstPre = "Ikof Orig: " + fakturaOrig.Ikof;
                faktura.Putnik = fakturaOrig.Putnik;
                faktura.SaPorezom = fakturaOrig.SaPorezom;
            }
           

            FormResult result = await _fakturaRepository.InsertDokument(faktura);

            return result.Id;
        }

        public async Task<List<Faktura>> ListaFaktura()
        {
            // Whatever FaktureLista returns is passed back, including an empty list. When it has
            // items, the last item is also loaded by Dokument and by id.
            List<Faktura> lista = await FaktureLista();
            if (lista != null && lista.Any())
            {
                Faktura prva = lista.LastOrDefault();
                await _fakturaRepository.GetByDokumentAsync(prva.Dokument);
                await _fakturaRepository.GetByIdAsync(prva.Id, true);
            }

            return lista;
        }

        /// <summary>
        /// Returns null only when Racun0 has no row with this Broj and Promena 225. Configuration,
        /// buyer, seller and correction problems are thrown as exceptions. Side effects: it may
        /// write TekstPre for old invoices, and it sets _tcrCode and _storno.
        /// </summary>
        private async Task<BillDto> GetRacun(int broj, string period = null)
        {
            using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
            {
                
                bool countryCodeExists = false;
                // PromeniStrukturu must run before the queries below, which read the fiscal
                // columns. A NorvovikSqlException there comes only from adding
                // Partneri.CountryCode, so the buyer query later substitutes 'MNE'. Any other
                // failure is rethrown.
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

                FirmaPodaci firma = NorvovikSys.FirmaP;
                // Amounts are selected as 0 and replaced later by GetTotals over the lines.
                IEnumerable<RacunDto> ress = con.Query<RacunDto>(
                    @"Select r.Broj, r.Dokument, r.Datum, r.Partner, r.Objekat, r.Placanje, r.Promena, r.DatumFiskal, r.Ikof, r.Jikr, r.CeneSaPdv, r.Valuta as Dospece, r.Opis, 0 as Iznos, 0 as IznosRabat, 0 as IznosPdv, 0 as IznosSaPdv, r.Opis, r.IkofRef, r.BrojNoCash from Racun0 as r Where r.Broj = @broj and Promena = 225",
                    new { broj = broj });
                RacunDto racun = ress.FirstOrDefault();
                if (racun == null)
                {
                    return null;
                }

                // If no Objekat row is found, _tcrCode keeps whatever value an earlier call on
                // this instance left.
                ObjekatDto objekat = con.Query<ObjekatDto>("select Objekat as Sifra, TcrCode, BuCode from Objekat where Objekat = @objekat",
                    new { objekat = racun.Objekat }).FirstOrDefault();
                if (objekat != null)
                {
                    _tcrCode = objekat.TcrCode;
                    _objekat = objekat.Objekat;
                }
                FiscalSettings settings = await GetSettings();
                if (settings == null)
                {
                    throw new Exception("Objekat nije povezan sa poslovnom jedinicom ili ne postoji konfiguracija za fakturisanje");
                }

                DateTime sada = DateTime.Now;
                // An IkofRef marks a corrective invoice, which then follows the storno path.
                if (!string.IsNullOrWhiteSpace(racun.IkofRef))
                {
                    _storno = true;
                }
                string opisOffline = null;
                if (!_storno)
                {
                    // An invoice counts as old when it is from an earlier year, from an earlier
                    // month once today is past the 15th, or more than one month back. For example,
                    // an invoice from month 3 seen on day 10 of month 4 is not old, on day 20 it
                    // is old, and an invoice from month 2 seen in month 4 is always old.
                    if (racun.Datum.Year < sada.Date.Year || (racun.Datum.Month < sada.Month && sada.Day > 15) || (sada.Month - racun.Datum.Month > 1))
                    {
                        // stari racun
                        if (string.IsNullOrEmpty(racun.Ikof) && string.IsNullOrEmpty(racun.IkofRef))
                        {
                            // With this setting on, old invoices from the current year are
                            // refused, while those from an earlier year still take the offline
                            // path below.
                            if (Norvovik.Properties.Settings.Default.ZabranaFiskalProslaGodina)
                            {
                                if (racun.Datum.Year == sada.Date.Year)
                                {
                                    throw new Exception("Račun nije moguće fiskalizovati, datum mora biti u aktivnom fiskalnom periodu - do 15-og za prethodni mjesec");
                                }
                            }
                            // The note keeps the original date, and the tax period becomes that
                            // month in MM/yyyy form, e.g. "03/" followed by the year.
                            opisOffline = $"Izdat u Offline modu datum: {racun.Datum:dd.MM.yyyy}";
                            if (string.IsNullOrEmpty(period))
                            {
                                period = $"{racun.Datum.Month:00}/{racun.Datum.Year:0000}";
                            }
                        }
                        else
                        {
                            opisOffline = $"Izdat u Offline modu ikof: {racun.Ikof} datum: {racun.Datum:dd.MM.yyyy}";
                            if (string.IsNullOrEmpty(period))
                            {
                                period = $"{racun.Datum.Month:00}/{racun.Datum.Year:0000}";
                            }
                        }

                        // The note is saved to TekstPre before the service is called. The Ikof is
                        // then cleared and both dates move to now, so the bill is sent as new with
                        // the original month as its tax period.
                        con.Execute("update racun0 set TekstPre = @opisOffline where Broj = @broj", new { opisOffline = opisOffline, broj = broj });
                        racun.Ikof = null;
                        racun.DatumFiskal = DatumExtensions.FixDate(DateTime.Now);
                        racun.Datum = racun.DatumFiskal;
                    }

                    // This is evaluated on the possibly moved date, so an old invoice moved to now
                    // takes the else branch. An invoice from the previous month inside the grace
                    // window keeps that month as its period, reuses DatumFiskal if it already has
                    // an Ikof, and otherwise gets the current time on a midnight date.
                    if (racun.Datum.Year < sada.Year || (racun.Datum.Month < sada.Month && sada.Month - racun.Datum.Month <= 1))
                    {
                        if (string.IsNullOrEmpty(period))
                        {
                            period = $"{racun.Datum.Month:00}/{racun.Datum.Year:0000}";
                        }

                        if (!String.IsNullOrEmpty(racun.Ikof))
                        {
                            racun.Datum = racun.DatumFiskal;
                        }
                        else if (racun.Datum.Hour == 0 && racun.Datum.Minute == 0 && racun.Datum.Second == 0)
                        {
                            racun.Datum = new DateTime(racun.Datum.Year, racun.Datum.Month, racun.Datum.Day, sada.Hour, sada.Minute, sada.Second);
                        }
                    }
                    else
                    {
                        // Current-month invoice: DatumFiskal is reused when it falls in the same
                        // month, for example from an earlier attempt. Otherwise a midnight date
                        // gets the current time of day.
                        if (racun.DatumFiskal.Year == racun.Datum.Year && racun.DatumFiskal.Month == racun.Datum.Month)
                        {
                            racun.Datum = racun.DatumFiskal;
                        }
                        else if (racun.Datum.Hour == 0 && racun.Datum.Minute == 0 && racun.Datum.Second == 0)
                        {
                            var d = racun.Datum;
                            racun.Datum = new DateTime(d.Year, d.Month, d.Day, sada.Hour, sada.Minute, sada.Second);
                        }

                        // A date more than 2 days away from now sets the tax period to its month.
                        // At 1 day, period stays null and no TaxPeriod is sent.
                        double days = (sada - racun.Datum).TotalDays;
                        if (Math.Abs(days) > 2 && string.IsNullOrEmpty(period))
                        {
                            period = $"{racun.Datum.Month:00}/{racun.Datum.Year:0000}";
                        }
                    }
                }
                else
                {
                    // Storno path: the invoice month is always the period unless a period was
                    // passed in, and a midnight time gets the current time.
                    if (string.IsNullOrEmpty(period))
                    {
                        period = $"{racun.Datum.Month:00}/{racun.Datum.Year:0000}";
                    }

                    if (racun.Datum.Hour == 0 && racun.Datum.Minute == 0 && racun.Datum.Second == 0)
                    {
                        var d = racun.Datum;
                        racun.Datum = new DateTime(d.Year, d.Month, d.Day, sada.Hour, sada.Minute, sada.Second);
                    }
                }

                // These three checks make sure DatumFiskal is the current time whenever there is
                // no Ikof, the year differs from Datum, or the time part is midnight.
                if (string.IsNullOrEmpty(racun.Ikof))
                {
                    racun.DatumFiskal = DatumExtensions.FixDate(DateTime.Now);
                }

                if (racun.DatumFiskal.Year != racun.Datum.Year)
                {
                    racun.DatumFiskal = DatumExtensions.FixDate(DateTime.Now);
                }

                if (racun.DatumFiskal.Hour == 0 && racun.DatumFiskal.Minute == 0 && racun.DatumFiskal.Second == 0)
                {
                    racun.DatumFiskal = DatumExtensions.FixDate(DateTime.Now);
                }

                // When the CountryCode column could not be added, the buyer query returns 'MNE' as
                // a constant instead.
                string sql = "Select Pib, NazivFirme as Name, Mesto as Town, Ulica as Address, CountryCode, Izjava as TIC From Partneri Where Partner = @partner";
                if (!countryCodeExists)
                {
                    sql = "Select Pib, NazivFirme as Name, Mesto as Town, Ulica as Address, 'MNE' as CountryCode, Izjava as TIC From Partneri Where Partner = @partner";
                }
                BuyerNorvovikDto buyer = con.Query<BuyerNorvovikDto>(sql,
                        new { partner = racun.Partner }).FirstOrDefault();
                if (buyer == null)
                {
                    throw new Exception("Kupac neispravan");
                }

                // A buyer PIB is required, and its length must be 8 to 14 characters before the
                // country-specific checks.
                if (string.IsNullOrEmpty(buyer.Pib))
                {
                    throw new Exception("Niste uneli PIB za Kupca, da bi faktura bila fiskalizovana PIB mora biti unet i ispravan");
                }

                if (buyer.Pib.Length < 8 || buyer.Pib.Length > 14)
                {
                    throw new Exception("PIB za Kupca nije ispravan, da bi faktura bila fiskalizovana PIB mora biti ispravan");
                }

                // For MNE or an empty code, the PIB must be exactly 8 or 13 digits. "12345678"
                // passes, but a 10-digit PIB passes the length check and fails here. Other codes
                // must parse as a CountryCodeSType name, case-sensitive, and spaces are removed
                // from the PIB only after the length check.
                if (string.IsNullOrEmpty(buyer.CountryCode) || buyer.CountryCode == "MNE")
                {
                    // mora biti pib crnogorski
                    var regexPIB = new System.Text.RegularExpressions.Regex("^([0-9]{13}|[0-9]{8})$");
                    if (!regexPIB.IsMatch(buyer.Pib))
                    {
                        throw new Exception("Neispravan Pib, fakturu nije moguće fiskalizovati sa neispravnim Pib-om");
                    }

                    buyer.Country = CountryCodeSType.MNE;
                }
                else
                {
                    try
                    {
                        CountryCodeSType cccc = (CountryCodeSType)Enum.Parse(typeof(CountryCodeSType), buyer.CountryCode);
                        buyer.Country = cccc;
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Neispravan Kod Zemlje kupca");
                    }

                    buyer.Pib = buyer.Pib.Replace(" ", "");
                }

                // The next sequence number is max(BrojNoCash) for the business unit in the invoice
                // year plus 1. A null max gives 1, and a max of 41 gives 42. An invoice that
                // already has a positive BrojNoCash keeps it, so a resubmission reuses its number.
                int invOrdNum = 0;
                IEnumerable<int?> kod =
                    con.Query<int?>(
                        "select max(BrojNoCash) as br from Racun0 where BuCode = @bu and year(Datum) = @godina",
                        new { bu = settings.BusinessUnitCode, godina = racun.Datum.Year });
                if (kod.Any())
                {
                    invOrdNum = kod.FirstOrDefault() ?? 0;
                }

                invOrdNum++;
                if (racun.BrojNoCash > 0)
                {
                    invOrdNum = racun.BrojNoCash;
                }

                // The expected software code depends on settings.Demo and must equal the stored
                // SoftwareCode, otherwise the bill is refused.
                string softwareCode = settings.Demo == true ? "<demo-software-code>" : "<software-code>";
                if (softwareCode != settings.SoftwareCode)
                {
                    throw new Exception("Konfiguracija za fakturisanje nije ispravna, kod softwera se ne poklapa sa podešavanjima");
                }

                // A due date before the bill date is replaced with today.
                if (racun.Dospece < racun.Datum)
                {
                    racun.Dospece = DateTime.Today;
                }

                // The amount fields are still the zero placeholders here. OrderNo is business
                // unit/sequence/year/TCR, e.g. "bu1/42/<year>/tc1".
                BillDto bill = new BillDto()
                {
                    Id = Guid.NewGuid().ToString(),
                    Broj = racun.Broj,
                    InvOrdNum = invOrdNum,
                    Dokument = racun.Dokument,
                    OrderDate = racun.Datum,
                    DatumFiskal = racun.DatumFiskal,
                    TotalPrice = racun.IznosSaPdv,
                    DiscountAmount = racun.IznosRabat,
                    TaxAmount = racun.IznosPdv,
                    BusinessUnitCode = settings.BusinessUnitCode,
                    TcrCode = settings.TcrCode,
                    OperaterCode = settings.OperaterCode,
                    SoftwareCode = softwareCode,
                    OrderNo = $"{settings.BusinessUnitCode}/{invOrdNum}/{racun.Datum.Year}/{settings.TcrCode}",
                    Pib = firma.Pib,
                    Ikof = racun.Ikof,
                    Jikr = racun.Jikr,
                    Objekat = racun.Objekat,
                    DueDate = racun.Dospece,
                    Notes = !string.IsNullOrWhiteSpace(opisOffline) ? opisOffline : racun.Opis,
                };

                // Lines keep their RedBroj order. The left join leaves the article code and name
                // null when the article row is missing.
                List<RacunStavkaDto> stavke =
                    con.Query<RacunStavkaDto>(
                            @"Select r.Broj, r.Kolicina, r.Cena, r.CenaSaPdv, a.Artikal, a.NazivArtikla, r.Rabat, r.Tarifa, r.Stopa, a.Jm from Racun as r left Join Artikli as a on r.Sifra = a.Sifra Where r.Broj = @broj Order by r.RedBroj",
                            new { broj = broj })
                        .ToList();

                // A null CeneSaPdv counts as false. Each line's price is then CenaSaPdv or Cena
                // rounded to 4 decimals, and the tax rate is rounded to a whole number.
                bill.PriceWithVAT = racun.CeneSaPdv ?? false;
                foreach (RacunStavkaDto s in stavke)
                {
                    bill.BillLines.Add(
                        new BillLineDto()
                        {
                            OrderId = bill.Id,
                            Quantity = s.Kolicina,
                            Price = racun.CeneSaPdv ?? false ? Decimal.Round(s.CenaSaPdv, 4) : Decimal.Round(s.Cena, 4),
                            ProductCode = s.Artikal,
                            ProductName = s.NazivArtikla,
                            Discount = s.Rabat,
                            TaxId = s.Tarifa,
                            TaxRate = Decimal.Round(s.Stopa, 0),
                            UnitName = s.Jm,
                        });
                }
                // Totals computed from the lines replace the zero placeholders, so later checks
                // such as StornoAsync's negative-total test see real amounts.
                var tot = bill.GetTotals();
                bill.TotalPrice = tot.Total;
                bill.TaxAmount = tot.Tax;
                bill.DiscountAmount = tot.Discount;
                // A single payment of type Other covers the whole total. Adding 0.00m keeps at
                // least two decimal places, so a total of 10 becomes 10.00.
                bill.BillPayments.Add(new BillPaymentDto()
                {
                    Amount = Decimal.Round(bill.TotalPrice, 2) + 0.00m,
                    OrderId = bill.Id,
                    PaymentType = PaymentFiskMethodType.Other
                });

                // The original invoice is found by its Ikof equal to IkofRef. If it is not found,
                // an exception is thrown.
                if (!String.IsNullOrWhiteSpace(racun.IkofRef))
                {
                    string ikofRef = racun.IkofRef;
                    RacunDto fakturaPovratnica = con.Query<RacunDto>(
                           @"select Broj, Dokument, Partner, Ikof, DatumFiskal, Iznos, Datum, Jikr, TcrCode, BuCode, OperaterCode from Racun0 where Ikof = @ikofRef",
                           new { ikofRef = ikofRef })
                       .FirstOrDefault();
                    if (fakturaPovratnica != null)
                    {
                        CorrectiveInvoiceDto corrective = new CorrectiveInvoiceDto()
                        {
                            IkofRef = fakturaPovratnica.Ikof,
                            IssueDateTime = fakturaPovratnica.DatumFiskal,
                        };
                        corrective.Type = CorrectiveInvoiceType.CorrectiveError;

                        bill.OrderStatusId = 99;

                        // When the original Iznos is 0, it is rebuilt from its lines. For example,
                        // 2 × 12.10 with Rabat 10 gives 21.78.
                        if (fakturaPovratnica.Iznos == 0m)
                        {
                            // izracunaj iznos sa pdv od racuna
                            IEnumerable<RacunStavkaDto> stavkePov = con.Query<RacunStavkaDto>(
                                @"Select r.Broj, r.Kolicina, r.Cena, r.CenaSaPdv, a.Artikal, a.NazivArtikla, r.Rabat, r.Tarifa, r.Stopa, a.Jm from Racun as r left Join Artikli as a on r.Sifra = a.Sifra Where r.Broj = @broj Order by r.RedBroj",
                                new { broj = fakturaPovratnica.Broj });
                            decimal iznosSaPdv = 0m;
                            foreach (RacunStavkaDto s in stavkePov)
                            {
                                iznosSaPdv += Decimal.Round(s.Kolicina * s.CenaSaPdv * (1 - (s.Rabat / 100m)), 4);
                            }

                            fakturaPovratnica.Iznos = Decimal.Round(iznosSaPdv, 2);
                        }
                        else
                        {
                            fakturaPovratnica.Iznos = Decimal.Round(fakturaPovratnica.Iznos, 2);
                        }

                        // The correction total is added to the original, so a full reversal nets
                        // to about zero. With an original of 100.00: -100.00 gives 0 and
                        // CorrectiveError; +100.00 equals the original and gives
                        // WithdrawalOfDefectiveGoods; -40.00 gives 60 and CorrectiveError; -120.00
                        // gives -20 and an exception.
                        decimal razlika = fakturaPovratnica.Iznos + decimal.Round(bill.TotalPrice, 2);
                        if (Math.Abs(razlika) < 0.02m)
                        {
                            corrective.Type = CorrectiveInvoiceType.CorrectiveError;
                        }
                        else if (Decimal.Round(bill.TotalPrice, 2) == fakturaPovratnica.Iznos)
                        {
                            corrective.Type = CorrectiveInvoiceType.WithdrawalOfDefectiveGoods;
                        }
                        else if (bill.TotalPrice > 0m)
                        {
                            corrective.Type = CorrectiveInvoiceType.CorrectiveError;
                        }
                        else if (razlika > 0m)
                        {
                            corrective.Type = CorrectiveInvoiceType.CorrectiveError;
                        }
                        else
                        {
                            throw new Exception($"Korektivni račun {bill.TotalPrice:n4} je veći od iznosa originalnog računa {fakturaPovratnica.Iznos:n4} Proverite iznose!");
                        }

                        // The correction must have the same partner as the original invoice.
                        if (racun.Partner != fakturaPovratnica.Partner)
                        {
                            throw new Exception("Korektivni račun i originalni račun imaju različitog kupca. Proverite kupca!");
                        }

                        bill.CorrectiveInvoice = corrective;
                    }
                    else
                    {
                        throw new Exception("Ne postoji originalni račun za koji radite korekciju. Negativan iznos računa je dozvoljen samo na korektivnim računima");
                    }

                }

                // Seller data comes from company data. Name, address and town are each required,
                // and the messages point the user to the F12 company form.
                bill.Seller = new SellerDto()
                {
                    Pib = firma.Pib,
                    Name = firma.Naziv,
                    Address = firma.Adresa,
                    Town = firma.Mesto,
                };
                if (string.IsNullOrWhiteSpace(bill.Seller.Name))
                {
                    throw new Exception("Morate uneti Naziv prodavca. F12 podaci firme");

                }

                if (string.IsNullOrWhiteSpace(bill.Seller.Address))
                {
                    throw new Exception("Morate uneti Adresu prodavca. F12 podaci firme");

                }

                if (string.IsNullOrWhiteSpace(bill.Seller.Town))
                {
                    throw new Exception("Morate uneti Mjesto prodavca. F12 podaci firme");
                }

                // TaxPeriod is set only when one of the date rules or the caller supplied a
                // period.
                if (!string.IsNullOrWhiteSpace(period))
                {
                    bill.TaxPeriod = period;
                }

                bill.Buyer = buyer;

                // Demo mode applies when either the fiscal settings or the application setting
                // asks for it.
                if (settings.Demo == true || Norvovik.Properties.Settings.Default.Demo)
                {
                    bill.SetDemo(true);
                }

                return bill;
            }
        }

        /// <summary>
        /// Adds the fiscal columns and views if they are missing. Each step checks first, so
        /// running it again changes nothing. Only a failure on Partneri.CountryCode is raised as
        /// NorvovikSqlException.
        /// </summary>
        public static void PromeniStrukturu()
        {
            // Opens its own connection, separate from the one GetRacun holds open.
            using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
            {
                // First-time setup adds every fiscal column at once. MsSql gets the counters as
                // NOT NULL DEFAULT 0; other servers get them nullable, and the update below sets
                // both counters to 0 so max(BrojNoCash) and comparisons read numbers.
                if (!NorvovikKonekcija.PoljePostoji("Ikof", "Racun0"))
                {
                    if (NorvovikKonekcija.ConTip == TipKonekcije.MsSql)
                    {
                        con.Execute(
                            "Alter Table Racun0 ADD Ikof nvarchar(34)," +
                            "\tQrCode varchar(250), Jikr nvarchar(36), OperaterCode nvarchar(10), BuCode nvarchar(10), TcrCode nvarchar(10) NULL, DatumFiskal datetime NULL, BrojNoCash int NOT NULL DEFAULT(0), BrojCash int NOT NULL DEFAULT(0), CeneSaPdv bit NULL, InvNum nvarchar(50), IkofRef nvarchar(34)");
                    }
                    else
                    {
                        con.Execute(
                            "Alter Table Racun0 ADD Ikof nvarchar(34)," +
                            "\tQrCode varchar(250), Jikr nvarchar(36), OperaterCode nvarchar(10), BuCode nvarchar(10), TcrCode nvarchar(10) NULL, DatumFiskal datetime NULL, BrojNoCash int NULL, BrojCash int NULL, CeneSaPdv bit NULL, InvNum nvarchar(50), IkofRef nvarchar(34)");
                    }

                    con.Execute("Update Racun0 set BrojCash = 0, BrojNoCash = 0");
                }

                // The following checks add single columns for databases that already have Ikof but
                // lack columns added later.
                if (!NorvovikKonekcija.PoljePostoji("IkofRef", "Racun0"))
                {
                    con.Execute("Alter Table Racun0 ADD IkofRef nvarchar(34)");
                }

                if (!NorvovikKonekcija.PoljePostoji("CeneSaPdv", "Racun0"))
                {
                    con.Execute("Alter Table Racun0 ADD BrojNoCash int NULL, BrojCash int NULL, CeneSaPdv bit NULL");
                }

                if (!NorvovikKonekcija.PoljePostoji("InvNum", "Racun0"))
                {
                    con.Execute("Alter Table Racun0 ADD InvNum varchar(50)");
                }

                // A newly added CenaSaPdv is back-filled from Cena and Stopa, e.g. Cena 10 at
                // Stopa 21 gives 12.1000. Non-MsSql servers store it as Currency.
                if (!NorvovikKonekcija.PoljePostoji("CenaSaPdv", "Racun"))
                {
                    if (NorvovikKonekcija.ConTip == TipKonekcije.MsSql)
                    {
                        con.Execute("Alter Table Racun ADD CenaSaPdv numeric(18,4)");
                    }
                    else
                    {
                        con.Execute("Alter Table Racun ADD CenaSaPdv Currency");
                    }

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

                // The views are checked only after the columns exist, because they select Ikof,
                // Jikr and the other fiscal fields.
                ProveriPoglede(con);

                // A failure here is wrapped so GetRacun can tell it apart and fall back to 'MNE'
                // for the buyer country code.
                if (!NorvovikKonekcija.PoljePostoji("CountryCode", "Partneri"))
                {
                    try
                    {
                        con.Execute("Alter Table Partneri ADD CountryCode nvarchar(3) NULL");
                    }
                    catch (Exception e)
                    {
                        throw new NorvovikSqlException(e.Message);
                    }
                }
            }
        }
    }
}
