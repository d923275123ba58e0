using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Norvovik.Commands;
using Norvovik.Integracija1c;
using Norvovik.Integracija1c.BankovniRacuni;
using Norvovik.Log.Api;
using Norvovik.Log.Client;
using Norvovik.Services;
using Norvovik.Services.Ugovori;
using Norvovik.Util;
using VelriTec.Arhiva;
using VelriTec.Client;
using VelriTec.Models.Tk.Nalozi;
using VelriTec.Models.Tk.Zaduzenja;
using Xunit;
using ZaltaRio.Client;
using ZaltaRio.Client.Services;

namespace Norvovik.Tests
{
    // Sending the books' data to the vendor's and the tax portal's services (the 1C store server, the
    // account-owner service, the subscriber log, the archive, the taxpayer register, the POS cloud) through the
    // program's clients, against the services stand-in.
    [Collection("Program")]
    public class SlanjePodatakaTests
    {
        readonly Okruzenje _okruzenje;

        public SlanjePodatakaTests(Okruzenje okruzenje)
        {
            _okruzenje = okruzenje;
            // run.sh puts these addresses in the program's user settings, which Program.Main applies; the test host
            // has its own settings.
            Opcije.NorvovikLogerApiServer = okruzenje.ServisUrl;
            GlobalSettings.SetServer(okruzenje.ServisUrl + "/pos", okruzenje.ServisUrl + "/pos-id");
            IrmsApiClient.BaseApiUrl = okruzenje.ServisUrl + "/irms/public/";
        }

        // A retail costing with a protocol number (sent) and one without (not sent), two journals on the buyers'
        // and suppliers' accounts, and a sales-book row of December.
        const string Podaci =
            "INSERT INTO KalkMP0 (Broj, Dokument, Datum, Partner, BrFakture, DatumFakture, Objekat, Iznos, Protokol, Promena) VALUES " +
            "(9101, N'KM9101', '2025-12-05', N'0100', N'F-901', '2025-12-04', N'01', 605.00, 17, 105), (9102, N'KM9102', '2025-12-06', N'0100', N'F-902', '2025-12-06', N'01', 100.00, 0, 105);" +
            "INSERT INTO KalkMp (Broj, RedBroj, Sifra, Artikal, Naziv, Jm, Tarifa, Kolicina, FakCena, Cena) VALUES " +
            "(9101, 1, 1, N'A001', N'Papir A4', N'kom', N'P1', 100, 4.00, 5.45), (9101, 2, 2, N'A002', N'Toner', N'kom', N'P1', 5, 50.00, 72.60);" +
            "INSERT INTO PrometBr (Nalog, Vrsta, DatumNaloga) VALUES (N'SR-901', 1, '2025-12-05'), (N'SR-902', 2, '2025-12-10');" +
            "INSERT INTO Promet (Nalog, RedBroj, Konto, Partner, Dokument, Datum, Duguje, Potrazuje, Valuta, DatumDnevnika) VALUES " +
            "(N'SR-901', 1, N'5010', NULL, N'F-901', '2025-12-05', 500, 0, NULL, '2025-12-05'), (N'SR-901', 2, N'2700', NULL, N'F-901', '2025-12-05', 105, 0, NULL, '2025-12-05')," +
            "(N'SR-901', 3, N'4330', N'0100', N'F-901', '2025-12-05', 0, 605, '2025-12-19', '2025-12-05')," +
            "(N'SR-902', 1, N'2020', N'K001', N'12', '2025-12-10', 181.50, 0, '2025-12-25', '2025-12-10'), (N'SR-902', 2, N'6020', NULL, N'12', '2025-12-10', 0, 150, NULL, '2025-12-10')," +
            "(N'SR-902', 3, N'4700', NULL, N'12', '2025-12-10', 0, 31.50, NULL, '2025-12-10');" +
            "INSERT INTO Ira (Tip, RedBroj, Dokument, Datum, Partner, Naziv, PIB, IznosRn, OsnObvez, PorObvez) VALUES (1, 901, N'SRI-901', '2025-12-10', N'K001', N'Kupac d.o.o.', N'03000002', 181.50, 150, 31.50)";

        static async Task SaPodacima(Func<Task> test)
        {
            using (var con = NorvovikKonekcija.GetOpenConnection())
                con.Execute(Podaci);
            try { await test(); }
            finally
            {
                using (var con = NorvovikKonekcija.GetOpenConnection())
                    con.Execute("DELETE FROM KalkMp WHERE Broj IN (9101, 9102); DELETE FROM KalkMP0 WHERE Broj IN (9101, 9102); DELETE FROM Promet WHERE Nalog LIKE 'SR-9%';" +
                                "DELETE FROM PrometBr WHERE Nalog LIKE 'SR-9%'; DELETE FROM Ira WHERE Dokument = 'SRI-901'");
            }
        }

        static T Knjiga<T>(string sql)
        {
            using (var con = NorvovikKonekcija.GetOpenConnection())
                return con.QueryFirstOrDefault<T>(sql);
        }

        static void Sys(string sql, object parametri = null)
        {
            using (var con = NorvovikKonekcija.GetOpenConnection(NorvovikSys.conStringSys))
                con.Execute(sql, parametri);
        }

        [Fact]
        public Task Trade_book_sends_costings_and_journals_to_the_store_server_once_and_keeps_its_keys() => SaPodacima(async () =>
        {
            var menadzer = Servisi.ServiceProvider.GetRequiredService<IZaduzenjaManager>();
            var poruke = new List<string>();
            menadzer.PorukaEvent += p => poruke.Add(p.Trim());

            await menadzer.PosaljiZaduzenjaAsync(new DateTime(2025, 1, 1));

            // The costing with a protocol number goes with its value at retail prices (100 × 5.45 + 5 × 72.60), and the
            // server's key comes back into it; the one without a protocol number stays at home.
            var kljuc = Knjiga<string>("select sif_val from KalkMP0 where Broj = 9101");
            Assert.False(string.IsNullOrEmpty(kljuc));
            Assert.True(string.IsNullOrEmpty(Knjiga<string>("select sif_val from KalkMP0 where Broj = 9102")));
            var naServeru = Assert.Single(JsonConvert.DeserializeObject<Zaduzenja>(await menadzer.GetZaduzenjaAsync("Dokument eq 'KM9101'")).value);
            Assert.Equal((kljuc, 908m, "F-901", 605m), (naServeru.Ref_Key, naServeru.Zaduzenje, naServeru.BrojRacuna, naServeru.IznosRacuna));
            // Its supplier was created on the server first and the costing points at it.
            var dobavljac = Assert.Single((await menadzer.GetPartneriAsync()).value, p => p.Code == "0100");
            Assert.Equal((naServeru.Partner_Key, "04000003"), (dobavljac.Ref_Key, dobavljac.Pib));

            await menadzer.PosaljiNalogeAsync(new DateTime(2025, 1, 1));
            Assert.Contains("Nalog SR-901 poslat na server", poruke);
            Assert.Contains("Zaduženja i nalozi knjiženi na serveru", poruke);
            // Only the lines on the buyers' and suppliers' accounts go, with the server's account and partner keys.
            var nalozi = await Kontrola();
            var sr901 = Assert.Single(nalozi.Nalozi, n => n.Nalog == "SR-901");
            Assert.Equal((1, 0m, 605m), (sr901.BrojStavki, sr901.Duguje, sr901.Potrazuje));

            // Sent again: a journal the server holds with the same lines and totals is left alone, one whose totals
            // differ is sent again in place of the one there.
            poruke.Clear();
            using (var con = NorvovikKonekcija.GetOpenConnection())
                con.Execute("UPDATE Promet SET Duguje = 200 WHERE Nalog = 'SR-902' AND RedBroj = 1");
            await menadzer.PosaljiNalogeAsync(new DateTime(2025, 1, 1));
            Assert.Contains("Nalog SR-901 je već poslat na server", poruke);
            Assert.Contains("Nalog SR-902 se ponovo šalje postoji razlika u totalima", poruke);
            var sr902 = Assert.Single((await Kontrola()).Nalozi, n => n.Nalog == "SR-902");
            Assert.Equal(Assert.Single(nalozi.Nalozi, n => n.Nalog == "SR-902").Id, sr902.Id);
            Assert.Equal(200m, sr902.Duguje);

            // A costing already sent is not sent again.
            poruke.Clear();
            await menadzer.PosaljiZaduzenjaAsync(new DateTime(2025, 1, 1));
            Assert.DoesNotContain(poruke, p => p.Contains("KM9101"));
            Assert.Single(JsonConvert.DeserializeObject<Zaduzenja>(await menadzer.GetZaduzenjaAsync("Dokument eq 'KM9101'")).value);
        });

        /// <summary>The server's control list of the year's journals, as the manager reads it.</summary>
        async Task<NaloziSpisakDto> Kontrola()
        {
            using (var http = new HttpClient())
            {
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("tk:tk-lozinka")));
                return JsonConvert.DeserializeObject<NaloziSpisakDto>(await http.GetStringAsync(_okruzenje.ServisUrl + "/tk/hs/api/nalozi?godina=2025&pib=02000001"));
            }
        }

        [Fact]
        public async Task Bank_accounts_and_their_owners_are_sent_and_checked_by_number_or_tax_number_and_a_wrong_login_sends_none()
        {
            var poruke = new List<string>();
            var menadzer = Servisi.ServiceProvider.GetRequiredService<IBankovniRacuniManager>();
            menadzer.PorukaEvent += p => poruke.Add(p);

            await menadzer.PosaljiSveRacunVlasnikeAsync();
            var poslato = Assert.Single(poruke, p => p.StartsWith("Poslato"));
            var broj = (await menadzer.GetRacunVlasniciZaSlanjeAsync()).Count;
            Assert.Equal($"Poslato {broj} od {broj} računa", poslato);

            // The supplier's second account (ZiroR) is known by its digits, and the buyer's account by its tax number.
            var vlasnik = await menadzer.ProveriRacunAsync("520000000005555511");
            Assert.Equal(("Dobavljač d.o.o.", "04000003", "Bar"), (vlasnik.Naziv, vlasnik.Pib, vlasnik.Mesto));
            Assert.Equal("510-0000000012345-67", (await menadzer.ProveriRacunZaPibAsync("03000002")).BrojRacuna);
            Assert.Null(await menadzer.ProveriRacunAsync("999000000000000099"));
            Assert.Contains("Račun nije pronađen", poruke);

            // The service refuses a wrong password: each account is reported as not sent.
            Sys("UPDATE NorvovikSettings SET [Value] = 'pogresna' WHERE [Name] = 'Norvovik.BankovniRacuni.Lozinka'");
            try
            {
                poruke.Clear();
                var odbijen = Servisi.ServiceProvider.GetRequiredService<IBankovniRacuniManager>();
                odbijen.PorukaEvent += p => poruke.Add(p);
                await odbijen.PosaljiSveRacunVlasnikeAsync();
                Assert.Contains($"Poslato 0 od {broj} računa", poruke);
                Assert.Contains("Račun 510-0000000012345-67 (Kupac d.o.o.) nije poslat", poruke);
            }
            finally
            {
                Sys("UPDATE NorvovikSettings SET [Value] = 'racuni-lozinka' WHERE [Name] = 'Norvovik.BankovniRacuni.Lozinka'");
            }
        }

        [Fact]
        public void Subscriber_is_registered_with_its_firms_and_years_unless_the_service_refuses_the_key()
        {
            var kljuc = Opcije.NorvovikLogerApiKey;
            try
            {
                // Without an API key the service answers 401: the error is logged and nothing changes at home.
                Opcije.NorvovikLogerApiKey = "";
                Command.PosaljiNorvovikKorisnik(My.Pretplata);
                var odbijen = NorvovikSys.GetPretplatnik(My.Pretplata);
                Assert.False(odbijen.Aktiviran);
                Assert.Null(odbijen.Firme.Single(f => f.Sifra == "001").RedGuid);
            }
            finally
            {
                Opcije.NorvovikLogerApiKey = kljuc;
            }

            Command.PosaljiNorvovikKorisnik(My.Pretplata);

            // The service gave the firm its id and row key; the subscriber is now active.
            var pretplatnik = NorvovikSys.GetPretplatnik(My.Pretplata);
            Assert.True(pretplatnik.Aktiviran);
            var firma = pretplatnik.Firme.Single(f => f.Sifra == "001");
            Assert.True(firma.NorvovikFirmaId > 0);
            Assert.False(string.IsNullOrEmpty(firma.RedGuid));

            // The service holds the subscriber and its firm with the firm's data and its year's database.
            var api = new NorvovikKorisnikApi(new ApiClient(Opcije.NorvovikLogerApiServer) { DefaultHeader = { ["x-apikey"] = ApiClient.Base64Encode(kljuc) } });
            Assert.Equal(pretplatnik.Naziv, api.ApiNorvovikKorisnikByIdGet(pretplatnik.Id).Naziv);
            var naServisu = Assert.Single(api.ApiGetFirmeKontrolByKorisnikIdGet(pretplatnik.Id), f => f.Sifra == "001");
            Assert.Equal((firma.NorvovikFirmaId, firma.RedGuid, "02000001", "Demo d.o.o."), (naServisu.NorvovikFirmaId, naServisu.RedGuid, naServisu.Pib, naServisu.Naziv));
            Assert.Contains(naServisu.Godine, g => g.Godina == 2025 && g.Baza.Contains("Knjiga0012025"));
        }

        [Fact]
        public Task Ledger_and_VAT_books_are_archived_and_a_journal_edited_after_its_archiving_goes_again() => SaPodacima(async () =>
        {
            var firma = NorvovikSys.GetPretplatnik(My.Pretplata).Firme.Single(f => f.Sifra == NorvovikSys.KnjStr);
            var arhiva = Servisi.ServiceProvider.GetRequiredService<IArhivaServiceClient>();

            await Command.ArhivirajGlavnuKnjigu(My.Pretplata);

            var sr901 = Assert.Single(await arhiva.GetAsync(null, 2025, firma.NorvovikFirmaId, null), n => n.Nalog == "SR-901");
            Assert.EndsWith("-001", sr901.FirmaSifra);
            Assert.Equal(new[] { ("5010", 500.0, 0.0), ("2700", 105.0, 0.0), ("4330", 0.0, 605.0) }, sr901.Stavke.OrderBy(s => s.RedBroj).Select(s => (s.Konto, s.Duguje, s.Potrazuje)));
            Assert.NotNull(Knjiga<DateTime?>("select Arhiviran from PrometBr where Nalog = 'SR-901'"));
            var decembar = await arhiva.GetPdvAsync(12, 2025, firma.NorvovikFirmaId, null);
            Assert.Contains(decembar.Kif, i => i.Dokument == "SRI-901" && i.IznosRn == 181.50);

            // A line booked after the archiving (its DatumDnevnika is later) sends the journal again.
            using (var con = NorvovikKonekcija.GetOpenConnection())
                con.Execute("UPDATE Promet SET Duguje = 510, DatumDnevnika = @kasnije WHERE Nalog = 'SR-901' AND RedBroj = 1", new { kasnije = DateTime.Now.AddHours(1) });
            await Command.ArhivirajGlavnuKnjigu(My.Pretplata);
            sr901 = Assert.Single(await arhiva.GetAsync(null, 2025, firma.NorvovikFirmaId, null), n => n.Nalog == "SR-901");
            Assert.Equal(510.0, sr901.Stavke.Single(s => s.RedBroj == 1).Duguje);
        });

        [Fact]
        public async Task Taxpayer_lookup_answers_from_the_register_and_nothing_for_an_unknown_tax_number()
        {
            var servis = Servisi.ServiceProvider.GetRequiredService<IIrmsPortalService>();

            var obveznik = await servis.GetBusinessEntityAsync("04000003");
            Assert.Equal(("Dobavljač d.o.o.", "Bar", "Obala 3"), (obveznik.FullName, obveznik.City, obveznik.Address));
            Assert.Null(await servis.GetBusinessEntityAsync("09999999"));
        }

        [Fact]
        public async Task Certificate_is_downloaded_after_signing_in_and_a_second_download_finds_it_unchanged()
        {
            Assert.True(await Servisi.ServiceProvider.GetRequiredService<IAuthenticationService>().LoginAsync("demo@norvovik.example", "demo"));
            var menadzer = Servisi.ServiceProvider.GetRequiredService<ISertifikatManager>();
            try
            {
                // A new certificate is stored and reported with an empty message.
                Assert.Equal("", await menadzer.PreuzmiSertifikat("03000002", "bu001ob001", "tc001ks001"));
                var sertifikat = await menadzer.GetSertifikat("03000002", false);
                var x509 = new X509Certificate2(Convert.FromBase64String(sertifikat.Base64), sertifikat.Password);
                Assert.Contains("Kupac d.o.o.", x509.Subject);
                Assert.Equal(x509.NotAfter, sertifikat.ValidTo);

                Assert.Equal("Vaš sertifikat je ispravan, nema potrebe za ažuriranje", await menadzer.PreuzmiSertifikat("03000002", "bu001ob001", "tc001ks001"));
                // The server keeps none for a firm it does not serve.
                Assert.Equal("Ne postoji sertifikat na Norvovik Cloud serveru!", await menadzer.PreuzmiSertifikat("09999999", "bu001ob001", "tc001ks001"));
            }
            finally
            {
                Sys("DELETE FROM Sertifikati WHERE Pib = '03000002'");
            }
        }

        [Fact]
        public async Task Fiscalisation_from_contracts_stops_while_the_subscription_is_not_active()
        {
            Assert.Equal("pretplata za fiskalizaciju nije aktivna", await FakturisanjePoUgovorima.RazlogZastoNeMozeFiskalizacijaAsync());
        }
    }
}
