/*
 * Tests contract-based recurring invoicing against the firm's book database. The constructor
 * points fiscalisation at the local service, reads both repositories so the contract tables are
 * created, and adds two customers and one item the first time. NoviUgovorAsync saves a template
 * and its contracts through the repositories. Each test then narrows the contracts with
 * ZaFakturisanje, builds a proposal with PripremiAsync, and the first test also makes invoices
 * with NapraviAsync and fiscalises them with FiskalizujAsync. Each test keeps to its own template
 * ids so contracts from other templates don't change its counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Fiskalizacija.Efi;
using Microsoft.Extensions.DependencyInjection;
using Norvovik.Services.Ugovori;
using Norvovik.Util;
using VelriTec.Models.Fakture;
using VelriTec.Repositories;
using Xunit;

namespace Norvovik.Tests
{
    // Contracts and recurring invoicing (FakturisanjePoUgovorima over UgovorRepository,
    // FakturaPodlogaRepository and FakturaUslugeRepository), with fiscalisation through the fiscal code.
    [Collection("Program")]
    public class UgovoriTests
    {
        readonly IFakturaPodlogaRepository _podloge;
        readonly IUgovoriRepository _ugovori;

        public UgovoriTests(Okruzenje okruzenje)
        {
            // Program.Main's logging, which FiskalizacijaRacunUsluge's constructor needs.
            ApplicationLogging.LoggerFactory = ApplicationLogging.LoggerFactory ?? new Microsoft.Extensions.Logging.LoggerFactory();
            // Sets the fiscal service's production address to the local service URL under /fs-v1,
            // so FiskalizujAsync in the first test sends its requests there.
            Properties.Settings.Default.EfiTaxProduction = okruzenje.ServisUrl + "/fs-v1";
            _podloge = Servisi.ServiceProvider.GetRequiredService<IFakturaPodlogaRepository>();
            _ugovori = Servisi.ServiceProvider.GetRequiredService<IUgovoriRepository>();
            // As the contract list does when it opens: the first read creates the tables.
            _podloge.GetPodlogeList();
            _ugovori.GetList();

            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                // The constructor runs for every test, so this check keeps the inserts to one run
                // per database; only UG01 is checked, and the inserts add UG02 and item 9401 at
                // the same time.
                if (con.ExecuteScalar<int>("select count(*) from Partneri where Partner = N'UG01'") == 0)
                {
                    con.Execute("insert into Partneri (Partner, NazivFirme, Mesto, Ulica, Pib, eMail, Kupac) values (N'UG01', N'Alfa d.o.o.', N'Podgorica', N'Njegoševa 1', N'02111111', N'alfa@example.me', 1)");
                    con.Execute("insert into Partneri (Partner, NazivFirme, Mesto, Ulica, Pib, eMail, Kupac) values (N'UG02', N'Beta d.o.o.', N'Nikšić', N'Trg 2', N'02222222', N'beta@example.me', 1)");
                    con.Execute("insert into Artikli (Sifra, Artikal, NazivArtikla, Jm, Tarifa, Cena, Konto) values (9401, N'UG1', N'Održavanje', N'kom', N'21', 100, N'6120')");
                }
            }
        }

        /// <summary>A template with one line and its contracts, saved through the repositories as FormUgovor saves them.</summary>
        async Task<(FakturaPodloga, List<Ugovor>)> NoviUgovorAsync(string naziv, bool saStavkom, params (string Partner, decimal Cena, bool Aktivan)[] kupci)
        {
            var podloga = new FakturaPodloga { Naziv = naziv, Tip = TipPodlogeEnum.Mjesecno, Promena = 229, Objekat = "01", RokPlacanja = 15, Iznos = 121m };
            var sve = _podloge.GetPodlogeList();
            // The next id is one above the largest template id (templates 1 to 4 give 5), or 1
            // when there are none. The id is chosen here and set before CreateAsync.
            podloga.Id = sve.Any() ? sve.Max(x => x.Id) + 1 : 1;
            await _podloge.CreateAsync(podloga);
            // Without a line, the template's contracts are later proposed as NemaStavki. The
            // line's name holds #M#, which the invoices show replaced by the period text
            // ("Održavanje za 03/2025").
            if (saStavkom)
                await _podloge.CreateStavkaAsync(new FakturaPodlogaStavka
                {
                    FakturaPodlogaId = podloga.Id, RedBroj = 1, Sifra = 9401, Artikal = "UG1", Naziv = "Održavanje za #M#",
                    Tarifa = "21", Stopa = 21, Kolicina = 1, Cena = 100, CenaSaPdv = 121, Objekat = "01"
                });
            var ugovori = new List<Ugovor>();
            foreach (var k in kupci)
                ugovori.Add(await _ugovori.Create(new Ugovor
                {
                    Partner = k.Partner, FakturaPodlogaId = podloga.Id, TipUgovora = TipPodlogeEnum.Mjesecno, PraviFakture = k.Aktivan,
                    Cena = k.Cena, CenaSaPdv = Math.Round(k.Cena * 1.21m, 4), DatumUgovora = new DateTime(2025, 1, 1)
                }));
            // Reads the template back from the list, so the caller gets it as the repository
            // stores it.
            return (_podloge.GetPodlogeList().Single(p => p.Id == podloga.Id), ugovori);
        }

        [Fact]
        public async Task Month_of_two_contracts_is_invoiced_once_with_the_contract_lines_and_fiscalised()
        {
            // UG01's contract price of 50 replaces the line's price. UG02's 0 keeps the template's
            // 100 net and 121 with VAT.
            var (podloga, ugovori) = await NoviUgovorAsync("Održavanje mjesečno", true, ("UG01", 50m, true), ("UG02", 0m, true));
            var podloge = _podloge.GetPodlogeList();
            var datum = new DateTime(2025, 3, 15);
            // The two counts of left-out contracts are discarded here, because both contracts are
            // active and on an active template.
            var zaFakturisanje = FakturisanjePoUgovorima.ZaFakturisanje(_ugovori.GetList().Where(u => u.FakturaPodlogaId == podloga.Id), podloge,
                TipPodlogeEnum.Mjesecno, out _, out _);

            var servis = new FakturisanjePoUgovorima();
            var prijedlog = await servis.PripremiAsync(zaFakturisanje, podloge, datum);
            Assert.All(prijedlog, p => Assert.Equal(StanjeFakture.Nova, p.Stanje));
            // A contract price replaces the price of the template's only line.
            Assert.Equal(new decimal?[] { 60.5m, 121m }, prijedlog.OrderBy(p => p.Ugovor.Partner).Select(p => p.IznosSaPdv));

            // "03/2025" is stored as TekstPre and replaces #M# in the line text, and "2020" goes
            // into Konto. Valuta is the date plus the template's 15-day payment term: 15 March
            // gives 30 March.
            var rez = await servis.NapraviAsync(prijedlog, datum, "03/2025", "2020");
            Assert.Equal(2, rez.Napravljeno);
            Assert.Null(rez.Zaustavljeno);

            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                var fakture = con.Query<(int Broj, string Partner, DateTime Datum, DateTime Valuta, string Konto, string TekstPre)>(
                    "select Broj, Partner, Datum, Valuta, Konto, TekstPre from RacunU0 where Partner in (N'UG01', N'UG02') and Promena = 229").OrderBy(f => f.Partner).ToList();
                Assert.Equal(new[] { "UG01", "UG02" }, fakture.Select(f => f.Partner));
                Assert.All(fakture, f => Assert.Equal((datum, datum.AddDays(15), "2020", "03/2025"), (f.Datum, f.Valuta, f.Konto, f.TekstPre)));
                var stavke = fakture.Select(f => con.Query<(int Sifra, decimal Kolicina, decimal Cena, decimal CenaSaPdv, string Opis)>(
                    "select Sifra, Kolicina, Cena, CenaSaPdv, Opis from RacunU where Broj = @broj", new { broj = f.Broj }).Single()).ToList();
                // Rows are in partner order: UG01 with its contract price of 50, then UG02 with
                // the template's 100, each with a quantity of 1.
                Assert.Equal((9401, 1m, 50m, 60.5m, "Održavanje za 03/2025"), stavke[0]);
                Assert.Equal((9401, 1m, 100m, 121m, "Održavanje za 03/2025"), stavke[1]);
                // The contracts are marked as invoiced for the month (with no item codes only the recorded link counts).
                foreach (var (u, f) in ugovori.OrderBy(u => u.Partner).Zip(fakture, (u, f) => (u, f)))
                    Assert.Equal(f.Broj, await _ugovori.FakturaZaMjesecAsync(u, 2025, 3, new int[0]));
            }

            // Another run for the same month (a new session) finds the invoices and makes none.
            var ponovo = new FakturisanjePoUgovorima();
            // The new instance can only learn about the March invoices from what NapraviAsync
            // stored, so VecFakturisano here depends on the saved invoices.
            var drugi = await ponovo.PripremiAsync(zaFakturisanje, podloge, datum);
            Assert.All(drugi, p => Assert.Equal(StanjeFakture.VecFakturisano, p.Stanje));
            Assert.Equal(0, (await ponovo.NapraviAsync(drugi, datum, "03/2025", "2020")).Napravljeno);
            using (var con = NorvovikKonekcija.GetOpenConnection())
                Assert.Equal(2, con.ExecuteScalar<int>("select count(*) from RacunU0 where Partner in (N'UG01', N'UG02')"));

            // The new invoices are fiscalised with the reason asked for invoices older than a day.
            var napravljene = prijedlog.SelectMany(p => p.Fakture).ToList();
            var (fiskalizovano, neuspjelo) = await servis.FiskalizujAsync(napravljene, SubseqDelivTypeSType.NOINTERNET);
            // If the check fails, the message lists each invoice's error detail and exception.
            Assert.True((2, 0) == (fiskalizovano, neuspjelo), string.Join("; ", napravljene.Select(f => f.GreskaDetalji + " " + f.GreskaIzuzetak)));
            using (var con = NorvovikKonekcija.GetOpenConnection())
                foreach (var f in napravljene)
                    Assert.Equal(f.Jikr, con.ExecuteScalar<string>("select Jikr from RacunU0 where Broj = @broj", new { broj = f.Broj }));
        }

        [Fact]
        public async Task Proposal_leaves_out_inactive_customers_and_templates_and_says_why_others_cannot_be_made()
        {
            // UG02's contract does not make invoices, so it is counted as an inactive customer.
            // UG99 is not among the partners, so its proposal becomes NemaKupca.
            var (aktivna, _) = await NoviUgovorAsync("Aktivan ugovor", true, ("UG01", 0m, true), ("UG02", 0m, false), ("UG99", 0m, true));
            var (neaktivna, _) = await NoviUgovorAsync("Neaktivan ugovor", true, ("UG01", 0m, true));
            neaktivna.NeAktivna = true;
            // The NeAktivna flag is saved so ZaFakturisanje counts this template's one contract in
            // naNeaktivnim and drops it.
            await _podloge.UpdateAsync(neaktivna.Id, neaktivna);
            var (prazna, _) = await NoviUgovorAsync("Bez stavki", false, ("UG02", 0m, true));

            var podloge = _podloge.GetPodlogeList();
            var moji = new[] { aktivna.Id, neaktivna.Id, prazna.Id };
            // FakturaPodlogaId is nullable. Null is mapped to 0, which matches no template,
            // because template ids start at 1.
            var izbor = FakturisanjePoUgovorima.ZaFakturisanje(_ugovori.GetList().Where(u => moji.Contains(u.FakturaPodlogaId ?? 0)), podloge,
                TipPodlogeEnum.Mjesecno, out var neaktivnihKupaca, out var naNeaktivnim);
            Assert.Equal((1, 1), (neaktivnihKupaca, naNeaktivnim));
            // Filtering the same selection for the yearly type leaves nothing, because every
            // contract here is monthly.
            Assert.Empty(FakturisanjePoUgovorima.ZaFakturisanje(izbor, podloge, TipPodlogeEnum.Godisnje, out _, out _));

            var prijedlog = await new FakturisanjePoUgovorima().PripremiAsync(izbor, podloge, new DateTime(2025, 4, 10));
            var stanja = prijedlog.ToDictionary(p => (p.Podloga.Id, p.Ugovor.Partner), p => p.Stanje);
            // Three proposals remain: UG01 and UG99 on the active template, and UG02 on the
            // template without lines. The inactive contract and the inactive template's contract
            // are not proposed.
            Assert.Equal(3, stanja.Count);
            Assert.Equal(StanjeFakture.Nova, stanja[(aktivna.Id, "UG01")]);
            Assert.Equal(StanjeFakture.NemaKupca, stanja[(aktivna.Id, "UG99")]);
            Assert.Equal(StanjeFakture.NemaStavki, stanja[(prazna.Id, "UG02")]);
            // A proposal for a partner that is not among the partners is marked as one that cannot
            // be made.
            Assert.False(prijedlog.Single(p => p.Ugovor.Partner == "UG99").Moze);
        }
    }
}
