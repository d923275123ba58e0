using System;
using System.Linq;
using Dapper;
using Norvovik.Os;
using Norvovik.Util;
using Xunit;

namespace Norvovik.Tests
{
    // Depreciation of the fixed assets in Osn (db/seed-demo-knjiga.sql: OS001 bought in March and
    // OS002 in July 2025 with their rates, OS003 from 2022 with only its useful life) as FormAmort runs and
    // saves it, and the rules of the monthly calculation.
    [Collection("Program")]
    public class OsnovnaSredstvaTests
    {
        public OsnovnaSredstvaTests(Okruzenje okruzenje) { }

        [Fact]
        public void The_year_is_calculated_from_the_month_after_purchase_at_the_rate_and_saved()
        {
            AmortPeriod.Godina = 2025;
            AmortPeriod.Mesec = 12;
            var lista = new OsnAmortLista();
            lista.ObracunAm();

            var os1 = lista.Single(o => o.InvBroj == "OS001");
            var os2 = lista.Single(o => o.InvBroj == "OS002");
            var os3 = lista.Single(o => o.InvBroj == "OS003");
            // 1200 at 20 % a year is 20 a month, April to December.
            Assert.Equal(Enumerable.Range(4, 9), os1.LAmort.Select(m => m.Mesec));
            Assert.All(os1.LAmort, m => Assert.Equal(20m, m.Amortizacija));
            Assert.Equal((180m, 20m, 1020m), (os1.Amortizacija, os1.AmortizacijaMesec, os1.SadasnjaVr));
            // 24000 at 15.5 % is 310 a month, August to December.
            Assert.Equal(Enumerable.Range(8, 5), os2.LAmort.Select(m => m.Mesec));
            Assert.Equal((1550m, 22450m), (os2.Amortizacija, os2.SadasnjaVr));
            // No rate, a useful life of 4 years: 25 %, 100 a month on top of the 3000 written off before 2025.
            Assert.Equal((12, 1200m, 600m), (os3.LAmort.Count, os3.Amortizacija, os3.SadasnjaVr));
            Assert.Equal((3000m, 3100m), (os3.LAmort[0].AmortPg, os3.LAmort[0].AmortUkupno));

            lista.SnimiObracun();
            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                var snimljeno = con.Query<(string InvBroj, int Meseci, decimal Ukupno)>(
                    "select InvBroj, count(*), sum(Amortizacija) from OsAmort where Godina = 2025 group by InvBroj order by InvBroj").ToList();
                Assert.Equal(new[] { ("OS001", 9, 180m), ("OS002", 5, 1550m), ("OS003", 12, 1200m) }, snimljeno);
                Assert.Equal(22450m, con.ExecuteScalar<decimal>("select Sadasnja from OsAmort where Godina = 2025 and InvBroj = 'OS002' and Mesec = 12"));
            }

            // A new calculation up to June replaces the saved year: OS002 (bought in July) has no months yet.
            AmortPeriod.Mesec = 6;
            lista.ObracunAm();
            lista.SnimiObracun();
            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                Assert.Equal(new[] { ("OS001", 3), ("OS003", 6) }, con.Query<(string, int)>(
                    "select InvBroj, count(*) from OsAmort where Godina = 2025 group by InvBroj order by InvBroj"));
            }
        }

        [Fact]
        public void Write_off_stops_at_the_purchase_value_and_at_disposal()
        {
            AmortPeriod.Godina = 2025;
            AmortPeriod.Mesec = 12;

            // 30 left to write off at 50 a month: 30 in January, nothing after.
            var skoroOtpisano = Sredstvo(1200m, 50m, new DateTime(2023, 1, 10), otpisano: 1170m);
            skoroOtpisano.Obracunaj();
            Assert.Equal(new[] { 30m, 0m }, skoroOtpisano.LAmort.Take(2).Select(m => m.Amortizacija));
            Assert.Equal((30m, 1, 0m), (skoroOtpisano.Amortizacija, skoroOtpisano.Meseci, skoroOtpisano.SadasnjaVr));

            // Disposed of in May: January to May, the last month marked.
            var otudjeno = Sredstvo(1200m, 10m, new DateTime(2020, 1, 1), otpisano: 0m, otudjeno: new DateTime(2025, 5, 20));
            otudjeno.Obracunaj();
            Assert.Equal(Enumerable.Range(1, 5), otudjeno.LAmort.Select(m => m.Mesec));
            Assert.True(otudjeno.LAmort.Last().Otudjenje);
            Assert.Equal(50m, otudjeno.Amortizacija);

            // Nothing to calculate: disposed of in an earlier year, bought after the period, neither rate nor life.
            var ranije = Sredstvo(1200m, 10m, new DateTime(2020, 1, 1), otpisano: 0m, otudjeno: new DateTime(2024, 8, 1));
            var kasnije = Sredstvo(1200m, 10m, new DateTime(2026, 1, 5), otpisano: 0m);
            var bezStope = Sredstvo(1200m, 0m, new DateTime(2024, 1, 5), otpisano: 0m);
            foreach (var os in new[] { ranije, kasnije, bezStope })
            {
                os.Obracunaj();
                Assert.Null(os.LAmort);
                Assert.Equal(0m, os.Amortizacija);
            }
        }

        private static OsnAmort Sredstvo(decimal nabavna, decimal stopa, DateTime nabavka, decimal otpisano, DateTime? otudjeno = null) =>
            new OsnAmort { InvBroj = "T", NabavnaVr = nabavna, Stopa = stopa, DatumNabavke = nabavka, OtpisanaVrPG = otpisano, DatumOtudjenja = otudjeno };
    }
}
