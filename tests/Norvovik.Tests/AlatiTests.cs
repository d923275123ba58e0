using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CaldaRel.Models;
using CaldaRel.Services;
using Dapper;
using Microsoft.Extensions.Logging;
using Norvovik.Util;
using Norvovik.View;
using Xunit;

namespace Norvovik.Tests
{
    // Tools: the partners' PIB check (FormProvjeraPib) and the update check against the update server stand-in.
    [Collection("Program")]
    public class AlatiTests
    {
        private readonly Okruzenje _okruzenje;

        public AlatiTests(Okruzenje okruzenje)
        {
            _okruzenje = okruzenje;
            // As Program.Main sets it before anything runs; the update service logs through it.
            ApplicationLogging.LoggerFactory ??= new LoggerFactory();
        }

        [Fact]
        public void The_pib_check_lists_only_the_partners_whose_pib_fails()
        {
            // Each tuple is partner code, PIB and country. Together they cover a missing digit, a
            // trailing space, separators inside the number, letters and a 9-digit number. The
            // passing cases are a foreign partner, a 13-digit number, a passport-like code with no
            // country and a valid 8-digit PIB. T908 has a null country and is still judged.
            var partneri = new (string sifra, string pib, string zemlja)[]
            {
                ("T901", "1234567", "MNE"),
                ("T902", "02000001 ", ""),
                ("T903", "02.000-001", "MNE"),
                ("T904", "ATU123", "AUT"),
                ("T905", "PDV123", "MNE"),
                ("T906", "0101990210012", "MNE"),
                ("T907", "PAS12345", ""),
                ("T908", "123456789", null),
                ("T909", "02000001", "MNE"),
            };
            // The rows must be committed before the form is shown, because the form reads the
            // partners when it loads.
            using (var cnn = NorvovikKonekcija.GetOpenConnection())
            {
                foreach (var p in partneri)
                    cnn.Execute("INSERT INTO Partneri (Partner, NazivFirme, Mesto, Pib, CountryCode) VALUES (@sifra, @naziv, 'Bar', @pib, @zemlja)",
                        new { p.sifra, naziv = "Partner " + p.sifra, p.pib, p.zemlja });
            }

            Dictionary<string, string> spisak;
            using (var forma = new FormProvjeraPib())
            {
                forma.Show();
                var mreza = forma.Controls.OfType<DataGridView>().Single();
                // Waits at most 200 × 20 ms = 4 s for the first row, and processes window messages
                // each time so that rows bound after Show can reach the grid.
                for (int i = 0; i < 200 && mreza.Rows.Count == 0; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                // Column 0 holds the partner code and column 5 the reason. ToDictionary throws on
                // a repeated code, so each partner may be listed at most once.
                spisak = mreza.Rows.Cast<DataGridViewRow>()
                    .ToDictionary(r => (string)r.Cells[0].Value, r => (string)r.Cells[5].Value);
                forma.Close();
            }

            Assert.Equal("7 cifara: nedostaje jedna cifra (možda vodeća nula)", spisak["T901"]);
            Assert.Equal("razmak na početku ili kraju (Poreska odbija račun)", spisak["T902"]);
            Assert.Equal("razmak, tačka ili crtica unutar broja", spisak["T903"]);
            // Only the start of this reason is fixed.
            Assert.StartsWith("slova ili znakovi", spisak["T905"]);
            Assert.Equal("9 cifara (treba 8 ili 13)", spisak["T908"]);
            // A foreign partner, a 13-digit personal number, a passport and a valid PIB pass.
            Assert.DoesNotContain("T904", spisak.Keys);
            Assert.DoesNotContain("T906", spisak.Keys);
            Assert.DoesNotContain("T907", spisak.Keys);
            Assert.DoesNotContain("T909", spisak.Keys);
        }

        [Fact]
        public async Task The_update_check_reports_the_newer_version_the_server_offers()
        {
            // Single throws unless the default program list has exactly one entry named Norvovik.
            var konfiguracija = AplikacijeKonfiguracija.PodrazumijevaniProgrami().Single(p => p.Naziv == "Norvovik");
            konfiguracija.DownloadUrl = _okruzenje.ServisUrl + "/api/update/";
            // The program that runs (Norvovik.exe 1.0.0.0) is the installed version.
            konfiguracija.PutanjaLokal = typeof(Program).Assembly.Location;
            var servis = new UpdateService();
            servis.SetAplikacijaKonfiguracija(konfiguracija);
            string novaVerzija = null;
            var poruke = new List<string>();
            // Both handlers are attached before the call, so any event raised during it is
            // recorded.
            servis.NewVersionAvailable += (s, verzija) => novaVerzija = verzija;
            servis.Poruka += (s, poruka) => poruke.Add(poruka);

            await servis.GetLatestVersionFromServer();

            Assert.Equal("1.0.0.0", servis.CurrentVersionStr);
            Assert.Equal("1.1.0.0", novaVerzija);
            // This text would mean the service reported no update.
            Assert.DoesNotContain("<!!!NEMA UPDATE!!!>", poruke);
            Assert.Contains(poruke, p => p.StartsWith("Nova verzija 1.1.0.0 je dostupna."));
        }

        [Fact]
        public void Only_a_strictly_newer_readable_server_version_counts_as_newer()
        {
            Assert.True(Verzije.JeNovija("1.1.0.0", "1.0.9.9"));
            // Parts are compared as numbers, not as text: 10 > 9, although "10" sorts before "9".
            Assert.True(Verzije.JeNovija("1.0.10", "1.0.9"));
            Assert.False(Verzije.JeNovija("1.0.0.0", "1.0.0.0"));
            // A shorter server version that is lower in its second part does not count as newer.
            Assert.False(Verzije.JeNovija("1.0", "1.1.0.0"));
            // A three-part server version is build.revision of a four-part installed one whose build is 0.
            Assert.False(Verzije.JeNovija("2.5.7", "2.5.0.7"));
            Assert.True(Verzije.JeNovija("2.5.8", "2.5.0.7"));
            // The installed program is missing ("ne postoji"): any readable version is newer; an unreadable one never is.
            Assert.True(Verzije.JeNovija("1.0.0.0", "ne postoji"));
            Assert.False(Verzije.JeNovija("1.x", "1.0.0.0"));
            Assert.False(Verzije.JeNovija("", "ne postoji"));
        }
    }
}
