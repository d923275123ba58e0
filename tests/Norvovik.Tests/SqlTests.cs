using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using Norvovik.Util;
using VelriTec.Data;
using VelriTec.Models;
using VelriTec.Models.Fakture;
using VelriTec.Repositories;
using Xunit;

namespace Norvovik.Tests
{
    /// <summary>
    /// The program's own data code on the SQL Server stand-in (run.sh starts it with NorvovikSys, the book DB of
    /// firm 001 / 2025 and the payroll DB made from db/).
    /// </summary>
    [Collection("Program")]
    public class SqlTests
    {
        public SqlTests(Okruzenje okruzenje) { }

        [Fact]
        public void NorvovikSys_lists_the_firms_and_years_and_registers_the_subscriber_once()
        {
            Assert.Equal("001", NorvovikSys.KnjStr);
            Assert.Equal("Demo d.o.o.", NorvovikSys.GetFirmaPodaci("001").Naziv);
            Assert.Contains(NorvovikSys.GetGodineLista("001"), g => g.Godina == "2025");

            // The start (My.Ucitaj) asks for the subscriber: the first call creates NorvovikKorisnik and the firm's
            // columns for it, later calls read the same row back with the firms and their years.
            var prvi = NorvovikSys.GetPretplatnik(new NorvovikKorisnikDto { Naziv = "Demo", Sifra = "D1" });
            var drugi = NorvovikSys.GetPretplatnik(new NorvovikKorisnikDto { Naziv = "Demo", Sifra = "D1" });
            Assert.False(string.IsNullOrEmpty(prvi.Id));
            Assert.Equal(prvi.Id, drugi.Id);
            Assert.Contains(drugi.Firme, f => f.Sifra == "001" && f.Godine.Any(g => g.Godina == 2025));
        }

        [Fact]
        public async Task Contract_tables_are_created_on_first_use_and_payments_become_contracts_to_the_cent()
        {
            // A new book database from db/Knjiga.sql, without the tables the code creates itself.
            var b = new SqlConnectionStringBuilder(NorvovikKonekcija.ConString) { InitialCatalog = "master" };
            string baza = "Knjiga208" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (var c = NorvovikKonekcija.GetOpenConnection(b.ConnectionString)) c.Execute("CREATE DATABASE " + baza);
            b.InitialCatalog = baza;
            using (var c = NorvovikKonekcija.GetOpenConnection(b.ConnectionString))
            {
                c.Execute(File.ReadAllText(Path.Combine(Okruzenje.Koren, "db", "Knjiga.sql")));
                // Payments on account 2400: U1 paid 25.00 in five parts (not over 25, so no contract), U2 paid 121.00
                // by 30 June and 5.00 more after the date asked for.
                var uplate = new[] { ("U1", 1.36m, "2025-06-10"), ("U1", 0.43m, "2025-06-11"), ("U1", 8.21m, "2025-06-12"),
                    ("U1", 9.31m, "2025-06-13"), ("U1", 5.69m, "2025-06-14"), ("U2", 100.00m, "2025-06-01"),
                    ("U2", 21.00m, "2025-06-30"), ("U2", 5.00m, "2025-07-01") };
                int rb = 0;
                foreach (var (partner, iznos, datum) in uplate)
                    c.Execute("INSERT INTO Promet (Nalog, RedBroj, Konto, Partner, Datum, Duguje, Potrazuje) VALUES ('IZ1', @rb, '2400', @partner, @datum, 0, @iznos)",
                        new { rb = ++rb, partner, datum = DateTime.Parse(datum), iznos });
            }
            var fabrika = new ConnectionFactoryNorvovik();
            fabrika.SetConnectionString(b.ConnectionString);
            var podloge = ActivatorUtilities.CreateInstance<FakturaPodlogaRepository>(Servisi.ServiceProvider, fabrika);
            var ugovori = ActivatorUtilities.CreateInstance<UgovorRepository>(Servisi.ServiceProvider, fabrika);

            // Error 208 on the first read: the tables are created (with the first template) and the read retried.
            Assert.Equal("Podloga 1", Assert.Single(podloge.GetPodlogeList()).Naziv);
            Assert.Empty(ugovori.GetList());

            var uplata = await podloge.CreateAsync(new FakturaPodloga { Id = 3, Naziv = "Uplata", Tip = TipPodlogeEnum.PremaUplati, Promena = 229, Objekat = "01", Iznos = 121.00m });
            Assert.Equal(121.00m, uplata.Iznos);

            var novi = ugovori.PrepisIzUplata("2400", new DateTime(2025, 6, 30));

            var u = Assert.Single(novi);
            Assert.Equal("U2", u.Partner);
            Assert.Equal(121.00m, u.CenaSaPdv);
            Assert.Equal(100.00m, u.Cena);
            Assert.Equal(2, u.Kolicina);
            Assert.Equal(new DateTime(2025, 6, 30), u.DatumUgovora);
            Assert.True(u.PraviFakture);
            Assert.Equal(3, u.FakturaPodlogaId);
            Assert.Equal(u.Id, Assert.Single(ugovori.GetList()).Id);
        }

        [Fact]
        public async Task A_failed_invoice_update_rolls_back_the_header_it_already_wrote()
        {
            using (var c = NorvovikKonekcija.GetOpenConnection())
            {
                c.Execute("DELETE FROM Racun WHERE Broj = 9001; DELETE FROM Racun0 WHERE Broj = 9001");
                c.Execute("INSERT INTO Racun0 (Broj, Dokument, Datum, Dana, Valuta, Partner, Objekat, Iznos, Placanje, Promena, Opis) " +
                          "VALUES (9001, '9001', @datum, 0, @datum, 'K001', '01', 10.00, 1, 225, 'Prije')", new { datum = new DateTime(2025, 5, 5) });
                c.Execute("INSERT INTO Racun (Broj, RedBroj, Sifra, Kolicina, Cena, CenaSaPdv, Tarifa, Stopa, Rabat, Iznos) VALUES (9001, 1, 1, 1, 10.00, 12.1, 'P1', 21, 0, 10.00)");
            }
            var repo = Servisi.ServiceProvider.GetRequiredService<IFakturaRepository>();
            var faktura = await repo.GetByIdAsync(9001);
            Assert.Equal("Prije", faktura.Opis);

            // The header is written first; the new line's amount overflows, so the whole update is rolled back.
            faktura.Opis = "Poslije";
            faktura.Stavke.Add(new FakturaStavka { Id = 0, Sifra = 2, Kolicina = 1e27m, Cena = 1000m, Tarifa = "P1", Stopa = 21 });
            await Assert.ThrowsAsync<OverflowException>(() => repo.UpdateDokument(faktura));

            var poslije = await repo.GetByIdAsync(9001);
            Assert.Equal("Prije", poslije.Opis);
            Assert.Single(poslije.Stavke);

            // Loaded by its document label and saved again, it keeps its one line.
            await repo.UpdateDokument(await repo.GetByDokumentAsync("9001"));
            Assert.Single((await repo.GetByIdAsync(9001)).Stavke);
        }
        [Fact]
        public async Task A_new_invoice_is_stored_with_its_dates_and_amount_on_sql_server()
        {
            // FiskalizacijaRacunVp stores the storno of a fiscalised bill through InsertDokument, as a plain Faktura.
            var repo = Servisi.ServiceProvider.GetRequiredService<IFakturaRepository>();
            var faktura = new Faktura
            {
                Dokument = "SQL-1", Datum = new DateTime(2025, 4, 7), Valuta = new DateTime(2025, 4, 22), Dana = 15,
                Partner = "K001", Objekat = "01", Promena = 225, Iznos = 1234.5m, DatumFiskal = new DateTime(2025, 4, 7, 9, 30, 15),
                Stavke = { new FakturaStavka { Sifra = 1, Kolicina = 2, Cena = 500m, CenaSaPdv = 605m, Tarifa = "P1", Stopa = 21 } }
            };
            var sacuvana = await repo.InsertDokument(faktura);

            Assert.Equal(new DateTime(2025, 4, 22), sacuvana.Valuta);
            Assert.Equal(new DateTime(2025, 4, 7), sacuvana.Datum);
            Assert.Equal(1234.5m, sacuvana.Iznos);
            using (var c = NorvovikKonekcija.GetOpenConnection())
                Assert.Equal(1000m, c.QuerySingle<decimal>("SELECT Iznos FROM Racun WHERE Broj = @Id", new { sacuvana.Id }));
        }
    }
}
