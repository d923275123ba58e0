/*
 * Reads fiscal invoices back from their QR text and books them. The tests cover parsing the QR
 * parameters, refusing malformed or unregistered codes, booking an incoming invoice into Ura with
 * a wholesale calculation, and booking an outgoing invoice into Ira. The constructor points the
 * fiscalisation and verification endpoints at the test service before each test. FiskalizovanRacun
 * clones an invoice, changes its second line, fiscalises it and returns the stored QR text. The
 * tests pass that text to UlazniRacunViewModel or IzlazniRacunViewModel.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Dapper;
using Fiskalizacija;
using Fiskalizacija.VerifyInvoice;
using Microsoft.Extensions.DependencyInjection;
using Norvovik.Util;
using Norvovik.ViewModel;
using VelriTec.Application;
using Xunit;

namespace Norvovik.Tests
{
    // Incoming and outgoing invoices read from the QR code of a fiscal invoice registered with the
    // EFI stand-in, booked into Ura (and a wholesale calculation) and into Ira.
    [Collection("Program")]
    public class RacunQrTests
    {
        public RacunQrTests(Okruzenje okruzenje)
        {
            // An existing logger factory is kept; one is created only when none is set.
            ApplicationLogging.LoggerFactory = ApplicationLogging.LoggerFactory ?? new Microsoft.Extensions.Logging.LoggerFactory();
            // These settings and static URLs are process-wide, so every test in the collection
            // uses the same endpoints.
            Properties.Settings.Default.EfiTaxProduction = okruzenje.ServisUrl + "/fs-v1";
            Fiscalization.SERVICE_URL_PRODUCTION = Properties.Settings.Default.EfiTaxProduction;
            InvoiceVerification.VerifyUrl = okruzenje.ServisUrl + "/ic/api/verifyInvoice";
        }

        /// <summary>
        /// A copy of demo invoice 12 under number broj with a number of toners of its own (so no two test
        /// invoices share an IKOF) at a VAT rate of their own, fiscalised; its QR text as Racun0 keeps it.
        /// </summary>
        static async Task<string> FiskalizovanRacun(int broj, int toneri, string tarifa = "P1", int stopa = 21)
        {
            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                // Copies invoice 12's header under the new number, with Dokument set to the number
                // as text.
                con.Execute("insert into Racun0 (Broj, Dokument, Datum, Valuta, Partner, Objekat, Iznos, Placanje, Promena, CeneSaPdv) select @broj, @dokument, Datum, Valuta, Partner, Objekat, Iznos, Placanje, Promena, CeneSaPdv from Racun0 where Broj = 12", new { broj, dokument = broj.ToString() });
                con.Execute("insert into Racun (Broj, RedBroj, Sifra, Kolicina, Cena, CenaSaPdv, Tarifa, Stopa, Rabat, Iznos) select @broj, RedBroj, Sifra, Kolicina, Cena, CenaSaPdv, Tarifa, Stopa, Rabat, Iznos from Racun where Broj = 12", new { broj });
                // With @stopa 21, CenaSaPdv becomes Cena × 121 / 100. The toner quantity also
                // changes Iznos, so each call builds a different invoice.
                con.Execute("update Racun set Kolicina = @toneri, Iznos = @toneri * Cena, Tarifa = @tarifa, Stopa = @stopa, CenaSaPdv = Cena * (100 + @stopa) / 100 where Broj = @broj and RedBroj = 2", new { broj, toneri, tarifa, stopa });
                // Fiscalisation must succeed with ErrorCode 0 before the QR text is read, since
                // the query below reads the QrCode stored on Racun0.
                var odgovor = await new FiskalizacijaRacunVp().FiskalizujAsync(broj, null);
                Assert.Equal(0, odgovor.ErrorCode);
                return con.ExecuteScalar<string>("select QrCode from Racun0 where Broj = @broj", new { broj });
            }
        }

        [Fact]
        public async Task Qr_text_is_read_into_its_fields_and_a_wrong_or_unknown_one_is_refused()
        {
            // Each query parameter of the verification URL lands in its own field, and prc is
            // parsed as a decimal.
            var qr = InvoiceVerification.ParseQrCodeString("https://mapr.tax.gov.me/ic/#/verify?iic=81CDE6413FA108839C703A0D0C143A3C&tin=02000001&crtd=2026-12-18T12:37:43+01:00&ord=7&bu=bu001ob001&cr=tc001ks001&sw=rb172cj201&prc=1181.50");
            Assert.Equal("81CDE6413FA108839C703A0D0C143A3C", qr.Iic);
            Assert.Equal("02000001", qr.Tin);
            Assert.Equal("7", qr.Ord);
            Assert.Equal(1181.50m, qr.Prc);
            // In a URL the '+' of the time zone reads as a space; the readers put it back.
            Assert.Equal("2026-12-18T12:37:43 01:00", qr.DateTimeCreated);

            // An empty string and a URL without the verification parameters both give null rather
            // than an exception.
            Assert.Null(InvoiceVerification.ParseQrCodeString(""));
            Assert.Null(InvoiceVerification.ParseQrCodeString("https://example.com/racun?broj=5"));

            var racun = new UlazniRacunViewModel(Servisi.ServiceProvider.GetRequiredService<IUlazniRacuniService>());
            // A non-QR text is refused without a notification.
            Assert.False(await racun.UcitajAsync("https://example.com/racun?broj=5"));
            Assert.Empty(racun.Notifications);
            // A well-formed QR code of an invoice the tax service does not know.
            Assert.False(await racun.UcitajAsync("https://mapr.tax.gov.me/ic/#/verify?iic=00000000000000000000000000000000&tin=02000001&crtd=2026-12-18T12:37:43+01:00&ord=7&prc=10.00"));
            // A well-formed code for an invoice the service does not know is refused with exactly
            // one notification.
            Assert.Contains("ne postoji registrovan", Assert.Single(racun.Notifications));

            var izlazni = new IzlazniRacunViewModel { QrCode = "https://example.com/racun?iic=1&tin=2" };
            // Parameters that do not match the expected QR form make ParsirajParametre return
            // false.
            Assert.False(await izlazni.ParsirajParametre(izlazni.QrCode, TipImportaIzlazniRacunQr.IzlazniRacun));
        }

        [Fact]
        public async Task Incoming_invoice_from_its_qr_code_is_booked_into_Ura_and_a_wholesale_calculation_once()
        {
            var qrText = await FiskalizovanRacun(14, 2);
            var servis = Servisi.ServiceProvider.GetRequiredService<IUlazniRacuniService>();
            // The book's import options are loaded before TipImporta is set and before the view
            // model is built around the service.
            servis.GetOpcijeUlazniRacun(NorvovikSys.KnjStr);
            servis.TipImporta = TipImportaQr.KalkulacijaVp;
            var racun = new UlazniRacunViewModel(servis);

            Assert.True(await racun.UcitajAsync(qrText));
            Assert.Equal("Demo d.o.o.", racun.Racun.Seller.Name);
            Assert.Equal(new[] { "Papir A4", "Toner" }, racun.Stavke.Select(s => s.Name));
            // Two toners give a base of 210. VAT at 21% is 210 × 0.21 = 44.10, so the invoice
            // totals 254.10.
            Assert.Equal(254.10m, racun.IznosRacuna);
            Assert.Equal(210m, racun.OsnovicaOs);
            Assert.Equal(44.10m, racun.PdvOs);
            // The supplier is created only when no partner was matched, so the test passes whether
            // or not the seller already exists.
            if (string.IsNullOrEmpty(racun.Partner))
                await racun.KreirajDobavljacaAsync();

            var poruka = await racun.KnjiziAsync();
            Assert.Contains("Završen Import dokumenta", poruka);
            Assert.Contains("Kreirana kalkulacija", poruka);
            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                // Rows are found by Ikof, which ties the Ura entry and the calculation to this
                // invoice.
                var ura = con.QueryFirst("select Partner, Pib, IznosRn, OsnovicaOs, PdvOs, PorUku, Konto, BrojFiskalRacuna from Ura where Ikof = @ikof", new { ikof = racun.Ikof });
                Assert.Equal(racun.Partner, (string)ura.Partner);
                Assert.Equal("02000001", (string)ura.Pib);
                Assert.Equal(254.10m, (decimal)ura.IznosRn);
                Assert.Equal(210m, (decimal)ura.OsnovicaOs);
                Assert.Equal(44.10m, (decimal)ura.PorUku);
                Assert.Equal(racun.BrojFiskalRacuna, (string)ura.BrojFiskalRacuna);
                var kalk = con.QueryFirst("select Broj, Promena, Partner, Iznos from Kalk0 where Ikof = @ikof", new { ikof = racun.Ikof });
                // The calculation is written with Promena 125.
                Assert.Equal(125, (int)kalk.Promena);
                // Quantities follow line order: 20 of paper and the 2 toners set by
                // FiskalizovanRacun.
                Assert.Equal(new[] { 20m, 2m }, con.Query<decimal>("select Kolicina from Kalk where Broj = @broj order by RedBroj", new { broj = (int)kalk.Broj }));
            }

            // The same invoice again: both books refuse it.
            poruka = await racun.KnjiziAsync();
            // The message's first line concerns Ura; the calculation's refusal comes later in the
            // text.
            Assert.Contains("dupliranje nije dozvoljeno", poruka.Split('\n')[0]);
            Assert.Contains("Postoji kalkulacija", poruka);
        }

        [Fact]
        public async Task Outgoing_invoice_from_its_qr_code_is_booked_into_Ira()
        {
            // Paper at 21 %, toners at 7 %: each rate goes to its own columns.
            var qrText = await FiskalizovanRacun(15, 3, "P2", 7);
            var racun = new IzlazniRacunViewModel { QrCode = qrText };

            Assert.True(await racun.ParsirajParametre(qrText, TipImportaIzlazniRacunQr.IzlazniRacun));
            Assert.Equal("K001", racun.Partner);
            Assert.Equal("01", racun.Objekat);
            Assert.Equal(2, racun.Stavke.Count);
            Assert.Equal("Završen Import dokumenta", await racun.KreirajIra());
            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                var ira = con.QueryFirst("select Partner, IznosRn, OsnObvez, PorObvez, OsnObvezNs, PorObvezNs, Konto from Ira where Ikof = @ikof", new { ikof = racun.Ikof });
                Assert.Equal("K001", (string)ira.Partner);
                // 301.50 = 90 + 18.90 + 180 + 12.60. Paper is 90 at 21% (18.90), and toners are
                // 180 at 7% (12.60), which land in the Ns columns.
                Assert.Equal(301.50m, (decimal)ira.IznosRn);
                Assert.Equal(90m, (decimal)ira.OsnObvez);
                Assert.Equal(18.90m, (decimal)ira.PorObvez);
                Assert.Equal(180m, (decimal)ira.OsnObvezNS);
                Assert.Equal(12.60m, (decimal)ira.PorObvezNS);
                Assert.Equal("6120", (string)ira.Konto);
            }
            // An amount made valid and then 0 again shows its error again.
            racun.IznosRacuna = 0;
            racun.IznosRacuna = 301.50m;
            racun.IznosRacuna = 0;
            Assert.Contains(racun.Errors, e => e.Message == "Račun ne sme biti 0");

            // A receipt the portal has no content for: its QR code names only the seller, this firm,
            // whose own partner entry does not become the buyer.
            using (var con = NorvovikKonekcija.GetOpenConnection())
                if (con.ExecuteScalar<int>("select count(*) from Partneri where Pib = N'02000001'") == 0)
                    con.Execute("insert into Partneri (Partner, NazivFirme, Pib) values (N'QR01', N'Demo d.o.o.', N'02000001')");
            // The insert above adds a partner with the firm's own PIB if none exists, so the check
            // below shows that such a partner is not taken as the buyer.
            var bezSadrzaja = "https://mapr.tax.gov.me/ic/#/verify?iic=00000000000000000000000000000000&tin=02000001&crtd=2025-12-18T12:37:43+01:00&ord=7&prc=10.00";
            var gotovinski = new IzlazniRacunViewModel { QrCode = bezSadrzaja };
            Assert.True(await gotovinski.ParsirajParametre(bezSadrzaja, TipImportaIzlazniRacunQr.IzlazniRacun));
            // With no buyer on the receipt, the buyer falls back to partner 0000 with an all-zero
            // PIB.
            Assert.Equal(("0000", "0000000000000"), (gotovinski.Partner, gotovinski.Kupac.Pib));

            // A line at 15 % while the book's tariffs lack P5: the line is read without a tariff.
            var qr15 = await FiskalizovanRacun(16, 2, "P5", 15);
            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                // Renaming P5 leaves the book with no tariff for that line. The finally block
                // restores it even when an assertion throws.
                con.Execute("update Tarife set Tarifa = N'P5x' where Tarifa = N'P5'");
                try
                {
                    var racun15 = new IzlazniRacunViewModel { QrCode = qr15 };
                    Assert.True(await racun15.ParsirajParametre(qr15, TipImportaIzlazniRacunQr.IzlazniRacun));
                    // Exactly one tax entry has rate 15, and its Tarifa stays null because no
                    // tariff matched.
                    Assert.Null(Assert.Single(racun15.Porezi, p => p.Stopa == 15).Tarifa);
                }
                finally { con.Execute("update Tarife set Tarifa = N'P5' where Tarifa = N'P5x'"); }
            }
        }
    }
}
