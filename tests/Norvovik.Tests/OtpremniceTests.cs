/*
 * Seeds two articles and three delivery notes, then drives the view model through the calls the
 * form makes. OtvoriOtpremnice loads the unpaid notes in a date range, and the selected ones feed
 * NapraviKalkulaciju. Snimi writes the costing header and lines and marks the notes paid. The
 * first test checks the amounts at each step and the stored rows. The second breaks one line so
 * saving fails, then checks that no header, no lines and no paid mark remain.
 */
using System;
using System.Linq;
using Dapper;
using Norvovik.Util;
using Norvovik.ViewModel;
using Xunit;

namespace Norvovik.Tests
{
    // Delivery notes (RacuniSviVpDiskont) turned into a discount store's retail costing
    // (KalkMP0/KalkMp) through OtpremnicaDiskontViewModel, as FormOtpremnice (/OTPREMNICAD) drives it.
    [Collection("Program")]
    public class OtpremniceTests
    {
        /// <summary>
        /// Covers 3 and 4 February, where 9601–9603 fall; the failure test looks only at 5
        /// February, where 9604 is.
        /// </summary>
        static readonly DateTime Od = new DateTime(2025, 2, 3), Do = new DateTime(2025, 2, 4);

        public OtpremniceTests(Okruzenje okruzenje)
        {
            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                // xunit builds a new instance for every test while the database is shared, so this
                // check inserts the rows only the first time.
                if (con.ExecuteScalar<int>("select count(*) from Artikli where Sifra = 9611") > 0) return;
                con.Execute("insert into Artikli (Sifra, Artikal, NazivArtikla, Jm, Tarifa, Barkod) values (9611, N'OT1', N'Sok', N'kom', N'21', N'3890001'), (9612, N'OT2', N'Hljeb', N'kom', N'7', N'3890002')");
                // Two unpaid delivery notes in the range and one already transferred (Placeno = 1).
                con.Execute("insert into Racun0 (Broj, Dokument, Datum, Partner, Objekat, Placanje, Placeno, Promena) values " +
                            "(9601, N'OT-9601', '2025-02-03', N'K001', N'01', 1, 0, 225), (9602, N'OT-9602', '2025-02-04', N'K001', N'01', 1, 0, 225), " +
                            "(9603, N'OT-9603', '2025-02-04', N'K001', N'01', 1, 1, 225)");
                con.Execute("insert into Racun (Broj, RedBroj, Sifra, Kolicina, Cena, Tarifa, Stopa, Rabat, Iznos) values " +
                            "(9601, 1, 9611, 10, 2, N'21', 21, 0, 20), (9601, 2, 9612, 4, 1, N'7', 7, 10, 4), " +
                            "(9602, 1, 9611, 30, 2, N'21', 21, 0, 60), (9603, 1, 9612, 5, 1, N'7', 7, 0, 5)");
            }
        }

        [Fact]
        public void Two_delivery_notes_become_one_costing_and_are_marked_transferred()
        {
            var vm = new OtpremnicaDiskontViewModel();
            vm.OtvoriOtpremnice(Od, Do);
            // The number filter shuts out other notes the shared database has in the range; 9603
            // is missing because it is already paid.
            var otpremnice = vm.OtpremnicaLista.Where(o => o.Broj >= 9601 && o.Broj <= 9603).OrderBy(o => o.Broj).ToList();
            Assert.Equal(new[] { 9601, 9602 }, otpremnice.Select(o => o.Broj));
            // 20 + 4 less 10 % of 4, plus 21 % of 20 and 7 % of 3.60.
            Assert.Equal(28.052m, otpremnice[0].IznosSaPdv);
            foreach (var o in vm.OtpremnicaLista) o.Selektovano = o.Broj >= 9601 && o.Broj <= 9602;

            vm.NapraviKalkulaciju();
            vm.Kalkulacija.Dokument = "1-M0001";   // the number the user confirms on the form
            var stavke = vm.Kalkulacija.Stavke.OrderBy(s => s.Sifra).ToList();
            // 10 + 30 of item 9611 merge into 40, and its retail price is 2 × 1.21 = 2.42; item
            // 9612 gets 1 × 1.07 = 1.07, with the 10 % discount kept apart.
            Assert.Equal((9611, 40m, 2m, 0m, 2.42m), (stavke[0].Sifra, stavke[0].Kolicina, stavke[0].FakCena, stavke[0].Rabat, stavke[0].Cena));
            Assert.Equal((9612, 4m, 1m, 10m, 1.07m), (stavke[1].Sifra, stavke[1].Kolicina, stavke[1].FakCena, stavke[1].Rabat, stavke[1].Cena));
            // Retail 40 × 2.42 + 4 × 1.07 = 96.80 + 4.28; invoice 80 + 4; purchase 80 + 3.60 after
            // the discount.
            Assert.Equal((101.08m, 84m, 83.60m), (vm.KalkulacijaZbir.Prodajna, vm.KalkulacijaZbir.Fakturna, vm.KalkulacijaZbir.Nabavna));

            // A selection changed after the costing was made: the notes it was made from are marked.
            foreach (var o in vm.OtpremnicaLista) o.Selektovano = false;
            // Snimi must still mark 9601 and 9602, so it goes by the notes the costing was made
            // from, not by the current ticks.
            Assert.True(vm.Snimi());

            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                var broj = vm.Kalkulacija.Broj;
                Assert.Equal(("1-M0001", 107, "6600", "01"), con.QuerySingle<(string, int, string, string)>(
                    "select Dokument, Promena, Partner, U_Objekat from KalkMP0 where Broj = @broj", new { broj }));
                var redovi = con.Query<(int Sifra, decimal Kolicina, decimal FakCena, decimal Rabat, decimal Cena)>(
                    "select Sifra, Kolicina, FakCena, Rabat, Cena from KalkMp where Broj = @broj order by Sifra", new { broj }).ToList();
                Assert.Equal(stavke.Select(s => (s.Sifra, s.Kolicina, s.FakCena, s.Rabat, s.Cena)), redovi);
                // The stored lines give the totals shown on the form.
                Assert.Equal(vm.KalkulacijaZbir.Prodajna, redovi.Sum(r => Math.Round(r.Kolicina * r.Cena, 2)));
                // 9603 was paid from the start; 9601 and 9602 are now paid too.
                Assert.Equal(new[] { true, true, true }, con.Query<bool>("select Placeno from Racun0 where Broj in (9601, 9602, 9603) order by Broj"));
            }

            // Transferred notes are no longer offered.
            vm.OtvoriOtpremnice(Od, Do);
            Assert.DoesNotContain(vm.OtpremnicaLista, o => o.Broj >= 9601 && o.Broj <= 9603);
        }

        [Fact]
        public void A_failure_while_saving_leaves_no_costing_and_the_notes_unpaid()
        {
            using (var con = NorvovikKonekcija.GetOpenConnection())
                con.Execute("insert into Racun0 (Broj, Dokument, Datum, Partner, Objekat, Placanje, Placeno, Promena) values (9604, N'OT-9604', '2025-02-05', N'K001', N'01', 1, 0, 225); " +
                            "insert into Racun (Broj, RedBroj, Sifra, Kolicina, Cena, Tarifa, Stopa, Rabat, Iznos) values (9604, 1, 9611, 1, 2, N'21', 21, 0, 2), (9604, 2, 9612, 1, 1, N'7', 7, 0, 1)");
            var vm = new OtpremnicaDiskontViewModel();
            vm.OtvoriOtpremnice(Od.AddDays(2), Od.AddDays(2));
            // Only 9604 is chosen, so the costing holds just its two lines.
            foreach (var o in vm.OtpremnicaLista) o.Selektovano = o.Broj == 9604;
            vm.NapraviKalkulaciju();
            // The second line repeats the first one's number, so its insert fails after the header and the first line.
            vm.Kalkulacija.Stavke.Last().RedBroj = 1;

            // Throws<Exception> passes only when the thrown type is exactly Exception, not a
            // subclass of it.
            Assert.Throws<Exception>(() => vm.Snimi());

            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                var broj = vm.Kalkulacija.Broj;
                Assert.Equal(0, con.ExecuteScalar<int>("select count(*) from KalkMP0 where Broj = @broj", new { broj }));
                Assert.Equal(0, con.ExecuteScalar<int>("select count(*) from KalkMp where Broj = @broj", new { broj }));
                // The note must stay unpaid so that it is offered again next time.
                Assert.False(con.ExecuteScalar<bool>("select Placeno from Racun0 where Broj = 9604"));
            }
        }
    }
}
