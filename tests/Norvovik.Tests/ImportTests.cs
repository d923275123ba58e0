/*
 * Runs each import end to end against the book database and checks what it writes. Each test
 * builds its input under _dir, runs the import's view model or service, and reads the rows back
 * with Dapper through Upit. The input is a text file, an Excel sheet written by MiniExcel, a
 * windows-1250 XML file or a hand-written dBASE III table. The constructor creates _dir and
 * Dispose deletes it, so every helper that writes files (Fajl, Excel, Rekapitulacija,
 * BraverioKatalozi, Dbf) must run between them. Several tests post or read the same input twice,
 * to show that a repeat leaves one set of rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using Dapper;
using Microsoft.Extensions.Logging;
using MiniExcelLibs;
using Norvovik.Model;
using Norvovik.Model.Braverio;
using Norvovik.Services.Piramida;
using Norvovik.Util;
using Norvovik.ViewModel;
using Plate.Obrasci.Models;
using Xunit;

namespace Norvovik.Tests
{
    // The imports (Epitome, casino, payroll recap, accounts, transaction types, Piramida EDI, Braverio,
    // PrimaTech, ArtSoft dBASE) through their view models and services, on the book DB of the SQL stand-in.
    [Collection("Program")]
    public class ImportTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, named with
        /// the first eight hex digits of a new Guid.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "norvovik-import-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        /// <summary>
        /// Fixture shared by the Program collection; only the PrimaTech test uses it, for the SQL
        /// port of its own source database.
        /// </summary>
        private readonly Okruzenje _okruzenje;

        public ImportTests(Okruzenje okruzenje)
        {
            _okruzenje = okruzenje;
            // Helpers can also put files in subfolders, but they create those themselves.
            Directory.CreateDirectory(_dir);
            // Program.Main sets the logger factory before any form or view model makes its logger.
            if (ApplicationLogging.LoggerFactory == null)
                ApplicationLogging.LoggerFactory = new LoggerFactory();
        }

        /// <summary>
        /// Deletes the folder and everything in it; any failure is ignored, so a file still held
        /// open leaves the folder behind without failing the test.
        /// </summary>
        public void Dispose()
        {
            try { Directory.Delete(_dir, true); } catch (Exception) { }
        }

        /// <summary>
        /// Writes text to a file under _dir, creating any subfolders named in ime, and returns the
        /// full path.
        /// </summary>
        private string Fajl(string ime, string tekst, Encoding kodiranje = null)
        {
            var put = Path.Combine(_dir, ime);
            Directory.CreateDirectory(Path.GetDirectoryName(put));
            // By default UTF-8 without a byte order mark, so the file starts with its data; the
            // EDI test passes windows-1250 instead.
            File.WriteAllText(put, tekst, kodiranje ?? new UTF8Encoding(false));
            return put;
        }

        /// <summary>
        /// Writes the rows to an .xlsx file under _dir. With zaglavlje true the dictionary keys
        /// become a header row; with false only the values are written.
        /// </summary>
        private string Excel(string ime, IEnumerable<Dictionary<string, object>> redovi, bool zaglavlje = true)
        {
            var put = Path.Combine(_dir, ime);
            Directory.CreateDirectory(Path.GetDirectoryName(put));
            MiniExcel.SaveAs(put, redovi.ToList(), zaglavlje);
            return put;
        }

        /// <summary>
        /// Builds a row from alternating key and value arguments: Red("Code", "X", "Name", "Y")
        /// gives Code=X and Name=Y. A repeated key keeps its last value, and an odd number of
        /// arguments throws on the missing value.
        /// </summary>
        private static Dictionary<string, object> Red(params object[] kljucVrednost)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i < kljucVrednost.Length; i += 2) d[(string)kljucVrednost[i]] = kljucVrednost[i + 1];
            return d;
        }

        // ImportKontaViewModel reports a failed write in a message box, which would wait for a click.
        private static void DoKraja(Action posao)
        {
            // Runs the work on the thread pool and waits at most 60 seconds. A hang fails the
            // assertion without blocking the run, although the task itself keeps going. An
            // exception thrown by the work comes out of Wait wrapped in an AggregateException.
            Assert.True(System.Threading.Tasks.Task.Run(posao).Wait(TimeSpan.FromSeconds(60)), "the import waits on a message box");
        }

        /// <summary>
        /// Writes amounts with the current culture's decimal separator, so the Epitome file matches
        /// the culture the tests run under.
        /// </summary>
        private static string Iznos(decimal d) => d.ToString(CultureInfo.CurrentCulture);

        /// <summary>
        /// Queries the book database when konekcija is null; the PrimaTech test passes the payroll
        /// connection string. The list is built before the connection is disposed.
        /// </summary>
        private static List<T> Upit<T>(string sql, object par = null, string konekcija = null)
        {
            using (var con = NorvovikKonekcija.GetOpenConnection(konekcija))
                return con.Query<T>(sql, par).ToList();
        }

        [Fact]
        public void Epitome_export_becomes_a_journal_in_TPromet_with_the_226000_debits_summed_and_a_repost_replaces_it()
        {
            // Four data lines plus an empty line. The third uses semicolons instead of tabs, and
            // the last has zero debit and credit. The test expects the empty line to be skipped
            // and the semicolon line to be read like the others.
            var fajl = Fajl("epitome.txt",
                $"240000\t2025-01-15\tRealizacija sobe\tR-1\t0\t{Iznos(100.5m)}\t101\n" +
                $"226000\t2025-01-15\tKartica\tK-1\t{Iznos(60m)}\t0\t101\n\n" +
                $"226000;2025-01-15;Kartica;K-2;{Iznos(40m)};0;102\n" +
                "612000\t2025-01-16\tNula\tR-2\t0\t0\t103\n");
            var vm = new ImportEpitome();

            var redovi = vm.ImportFajla(fajl);
            // Order E7001, dated 2025-01-15, of type 7.
            var nalog = vm.NapraviNalog("E7001", new DateTime(2025, 1, 15), 7, redovi);
            vm.Knjizi(nalog);
            // A second posting of the same order must replace the first, so the query below still
            // finds only two lines.
            vm.Knjizi(nalog);

            Assert.Equal(4, redovi.Count);
            Assert.Equal("102", redovi[2].Rj);
            var stavke = Upit<TPromet>("select * from TPromet where Nalog = 'E7001' order by RedBroj");
            // The 612000 row with zero amounts is not posted, and the two 226000 rows merge into
            // one line.
            Assert.Equal(new[] { "240000", "226000" }, stavke.Select(s => s.Konto));
            Assert.Equal(100.5m, stavke[0].Potrazuje);
            // The merged line carries the debits 60 + 40 = 100 with fixed description, document
            // and unit values, not those of either source row.
            Assert.Equal(("zbirno", "226", "106", 100m), (stavke[1].Opis, stavke[1].Dokument, stavke[1].Rj, stavke[1].Duguje));
            // The type passed to NapraviNalog is stored on the order header in TPrometBr.
            Assert.Equal(7, Upit<int>("select Vrsta from TPrometBr where Nalog = 'E7001'").Single());

            // Once the prefixed numbers pass four digits, the next one follows the highest.
            using (var con = NorvovikKonekcija.GetOpenConnection())
                con.Execute("insert into PrometBr (Nalog, Vrsta) values ('H9999', 97), ('H10000', 97)");
            // H9999 sorts after H10000 as text, so the expected H10001 shows that the next number
            // follows the numeric maximum, 10000 + 1.
            Assert.Equal("H10001", vm.DajBrojNaloga(97));
        }

        [Fact]
        public void Epitome_line_with_a_date_that_is_no_date_stops_the_import()
        {
            // The second line has the date 32.13.2025.
            var fajl = Fajl("epitome-los.txt", "240000\t2025-01-15\tA\tR-1\t0\t1\t101\n240000\t32.13.2025\tB\tR-2\t0\t1\t101\n");

            // The whole import throws; the line is not skipped.
            Assert.Throws<FormatException>(() => new ImportEpitome().ImportFajla(fajl));
        }

        /// <summary>
        /// One casino sheet row. Movement is "M" plus the account, C/D flags credit or debit, and
        /// the amount is an object so a test can pass text.
        /// </summary>
        private static Dictionary<string, object> Casino(string konto, string cd, object iznos) =>
            Red("GameDate", "2025-03-01", "Movement", "M" + konto, "Station", "ST1", "Konto", konto, "C/D", cd, "Amount", iznos, "ChipCash", "Cash");

        [Fact]
        public void Casino_report_becomes_a_journal_with_incaso_obisk_and_243100_summary_lines()
        {
            // A row with an empty cell is read like the others.
            var bezStanice = Casino("5999", "D", 0);
            // Account 5999, amount 0, empty Station. It counts among the seven rows read, but no
            // line for it appears among the posted accounts.
            bezStanice["Station"] = null;
            var fajl = Excel("casino.xlsx", new[]
            {
                Casino("618101", "C", 1500.5), Casino("894000", "D", 300), Casino("204001", "D", -200),
                Casino("243100", "D", 100), Casino("243100", "D", 250), Casino("892000", "C", 40), bezStanice
            });
            var vm = new ImportCasino();

            var redovi = vm.ImportFajla(fajl);
            var nalog = vm.NapraviNalog("C7001", new DateTime(2025, 3, 1), 4, redovi);
            vm.Knjizi(nalog);

            // Rows are counted before any posting rules, so the empty-station row is included.
            Assert.Equal(7, redovi.Count);
            var stavke = Upit<TPromet>("select * from TPromet where Nalog = 'C7001' order by RedBroj");
            // The four plain accounts come first, in file order. Then come the lines for 896000
            // and 897000, and a single 243100 line that sums its two source rows.
            Assert.Equal(new[] { "618101", "894000", "204001", "892000", "896000", "897000", "243100" }, stavke.Select(s => s.Konto));
            // The credit row keeps its amount 1500.5 and gets unit 202.
            Assert.Equal(("202", 1500.5m), (stavke[0].Rj, stavke[0].Potrazuje));
            // The debit row with -200 is posted as a debit of 200.
            Assert.Equal(200m, stavke[2].Duguje);
            // The 894000 debit of 300 shows up as a 300 credit on 896000.
            Assert.Equal(300m, stavke[4].Potrazuje);
            // The 892000 credit of 40 shows up as a 40 debit on 897000.
            Assert.Equal(40m, stavke[5].Duguje);
            // The 243100 debits 100 + 250 = 350 end up as one credit of -350.
            Assert.Equal(-350m, stavke[6].Potrazuje);
        }

        [Fact]
        public void Casino_row_with_an_amount_that_is_no_number_stops_the_import()
        {
            // A text where the amount should be.
            var fajl = Excel("casino-los.xlsx", new[] { Casino("618101", "C", "nije broj") });

            // A bad amount stops the whole read with FormatException.
            Assert.Throws<FormatException>(() => new ImportCasino().ImportFajla(fajl));
        }

        /// <summary>
        /// Builds a sheet with no header row: nine filler rows, then one row per entry, so entries
        /// start on the tenth row.
        /// </summary>
        private string Rekapitulacija(string ime, params (string opis, string iznos, string troskovi, string obaveze)[] redovi)
        {
            // Columns A to K by position: A+B description, H amount, J expense and K liability account.
            Dictionary<string, object> Kolone(params object[] aDoK) => Enumerable.Range(0, 11).ToDictionary(i => ((char)('A' + i)).ToString(), i => aDoK[i]);
            // Nine filler rows fill the rows above the data, each with only column A set.
            var sheet = Enumerable.Range(0, 9).Select(i => Kolone("zaglavlje " + i, null, null, null, null, null, null, null, null, null, null)).ToList();
            // Column B is always " rekap", so the description reads as A plus B. H holds the
            // amount as text, and J and K hold the two accounts.
            sheet.AddRange(redovi.Select(r => Kolone(r.opis, " rekap", null, null, null, null, null, r.iznos, null, r.troskovi, r.obaveze)));
            return Excel(ime, sheet, false);
        }

        [Fact]
        public void Payroll_recap_takes_the_month_amounts_at_the_template_rows_and_posts_debit_and_credit_pairs()
        {
            // The template gives each row its accounts. The Napomena row has none.
            var podloga = Rekapitulacija("podloga.xlsx", ("Bruto", "1 000.00 €", "520000", "450000"), ("Napomena", "1.00 €", null, null),
                ("Porez", "100.00 €", "521000", "451000"), ("Doprinos", "10.00 €", "521100", "452000"));
            // The month file has the same rows in the same places. Amounts use a space as
            // thousands separator and a euro sign, and Doprinos holds no number.
            var mjesec = Rekapitulacija("mjesec.xlsx", ("Bruto", "2 345.60 €", null, null), ("Napomena", "9.00 €", null, null),
                ("Porez", "234.56 €", null, null), ("Doprinos", "nema", null, null));
            var vm = new ImportRekapitulacijeExcel();

            // The month file comes first and the template second; rows are matched by position.
            var redovi = vm.ImportFajla(mjesec, podloga);
            var nalog = vm.NapraviNalog("R7001", new DateTime(2025, 3, 31), 5, redovi);
            vm.Knjizi(nalog);

            // Only two rows remain. Napomena is dropped because its template row has no accounts,
            // and Doprinos because its amount is not a number.
            Assert.Equal(new[] { 2345.60m, 234.56m }, redovi.Select(r => r.Iznos));
            var stavke = Upit<TPromet>("select * from TPromet where Nalog = 'R7001' order by RedBroj");
            // Each amount becomes a debit on the template's J account followed by a credit on its
            // K account.
            Assert.Equal(new[] { "520000", "450000", "521000", "451000" }, stavke.Select(s => s.Konto));
            Assert.Equal(new[] { 2345.60m, 0m, 234.56m, 0m }, stavke.Select(s => s.Duguje));
            Assert.Equal(new[] { 0m, 2345.60m, 0m, 234.56m }, stavke.Select(s => s.Potrazuje));
            // The document text comes from the order date: 2025-03-31 gives "obračun 03/2025".
            Assert.All(stavke, s => Assert.Equal("obračun 03/2025", s.Dokument));
        }

        [Fact]
        public void Accounts_file_adds_new_accounts_short_ones_inactive_and_refreshes_only_52_descriptions()
        {
            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                // An existing 52 account whose description the file must refresh.
                con.Execute("insert into KontniPlan (Konto, Opis, Aktivan) values ('5271', 'stari opis', 1)");
                // An existing account outside 52, which must keep its description.
                con.Execute("insert into KontniPlan (Konto, Opis, Aktivan) values ('7171', 'ostaje', 1)");
            }
            // The first line is a header. 717 has only three digits. 7172 has an extra comma in
            // its description. 5271 and 7171 already exist.
            var fajl = Fajl("konta.txt", "konto,opis\n717,Sintetika\n7172,Novi konto,sa zarezom\n5271,Troškovi zarada\n7171,ne mijenja se\n");
            var vm = new ImportKontaViewModel();

            // The header line is not counted, which leaves four accounts.
            var konta = vm.ReadFajlToList(fajl);
            // Runs through DoKraja because a failed write opens a message box.
            DoKraja(() => vm.ImportKonta(konta, null));

            Assert.Equal(4, konta.Count);
            var baza = Upit<(string Konto, string Opis, bool Aktivan)>(
                "select Konto, Opis, Aktivan from KontniPlan where Konto in ('717', '7172', '5271', '7171') order by Konto");
            // 717 is added as inactive, and the extra comma of 7172 becomes a space. 5271 takes
            // the new description while 7171 keeps its old one.
            Assert.Equal(new[]
            {
                ("5271", "Troškovi zarada", true), ("717", "Sintetika", false), ("7171", "ostaje", true), ("7172", "Novi konto sa zarezom", true)
            }, baza);
        }

        [Fact]
        public void Transaction_types_json_inserts_new_types_and_updates_existing_ones_that_carry_a_number()
        {
            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                // Existing type 191, which the import must overwrite.
                con.Execute("insert into VrstePromena (Promena, OpisPromene, Prefiks, Duzina) values (191, 'stari', 'S', 4)");
                // Existing type 192; the import entry for it has Broj 0.
                con.Execute("insert into VrstePromena (Promena, OpisPromene, Prefiks, Duzina) values (192, 'ostaje', 'O', 4)");
            }
            // 191 carries Broj 5 and is updated. 192 has Broj 0 and is left alone. 193 is new and
            // is inserted even with Broj 0.
            var json = "[{\"Promena\":191,\"OpisPromene\":\"Izvod\",\"Prefiks\":\"IZ\",\"Broj\":5,\"Duzina\":6}," +
                       "{\"Promena\":192,\"OpisPromene\":\"bez broja\",\"Prefiks\":\"X\",\"Broj\":0,\"Duzina\":6}," +
                       "{\"Promena\":193,\"OpisPromene\":\"Nova\",\"VrstaNaloga\":2,\"Prefiks\":\"N\",\"Broj\":0,\"Duzina\":5,\"KFinansijsko\":true,\"Zalihe\":1}]";
            var vp = JsonSerializer.Deserialize<List<VrstaPromeneImport>>(json);

            // The form's Import runs ImportVrstePromena, which ends in a message box; the writing is ImportVrstaPromena.
            DoKraja(() => new ImportKontaViewModel().ImportVrstaPromena(vp, NorvovikKonekcija.GetConString(), false));

            // Reads the stored types back into the same class that was imported.
            var baza = Upit<VrstaPromeneImport>("select * from VrstePromena where Promena between 191 and 193 order by Promena");
            Assert.Equal(new[] { "Izvod", "ostaje", "Nova" }, baza.Select(v => v.OpisPromene));
            // The update also replaces the prefix and length, 4 becoming 6.
            Assert.Equal(("IZ", (short?)6), (baza[0].Prefiks, baza[0].Duzina));
            // The fields only the new type sets reach the inserted row.
            Assert.Equal(((short?)2, true, (short?)1), (baza[2].VrstaNaloga, baza[2].KFinansijsko, baza[2].Zalihe));
        }

        /// <summary>
        /// Builds one EDI document with a header and one item per tuple. Header totals are the sums
        /// of the items: for E-901, 100 + 50 = 150 net and 21 + 10.5 = 31.5 VAT give 181.50.
        /// </summary>
        private static string EdiDokument(string br, string kupac, string pib, string naziv, params (string stopa, decimal osnovica, decimal pdv)[] stavke)
        {
            var sb = new StringBuilder();
            int rb = 0;
            // Items are numbered from 1, and the article code is "A" plus that number. Amounts use
            // invariant formatting with two decimals.
            foreach (var s in stavke)
                sb.Append(FormattableString.Invariant($"<stavka><RBr>{++rb}</RBr><SifArtDob>A{rb}</SifArtDob><NazArt>Artikal</NazArt><Kol>1</Kol><VpIznos>{s.osnovica:0.00}</VpIznos>") +
                          FormattableString.Invariant($"<rabatIznos>0.00</rabatIznos><PDVProcenat>{s.stopa}</PDVProcenat><PDVIznos>{s.pdv:0.00}</PDVIznos><IznosSaPDV>{s.osnovica + s.pdv:0.00}</IznosSaPDV></stavka>"));
            var osn = stavke.Sum(s => s.osnovica);
            var pdv = stavke.Sum(s => s.pdv);
            // The PIBKupca element is left out entirely when pib is null.
            return string.Format(CultureInfo.InvariantCulture,
                "<dokument><zaglavlje><pibDobavljaca>02000001</pibDobavljaca><brDok>{0}</brDok><datDok>2025-02-10</datDok><datDos>2025-02-25</datDos>" +
                "<sifraKupca>{1}</sifraKupca>{2}<nazivKupca>{3}</nazivKupca><mestoKupca>Žabljak</mestoKupca>" +
                "<ukVPIznos>{4:0.00}</ukVPIznos><ukRabat>0.00</ukRabat><ukPDV>{5:0.00}</ukPDV><ukIznosSaPDV>{6:0.00}</ukIznosSaPDV></zaglavlje><stavke>{7}</stavke></dokument>",
                br, kupac, pib == null ? "" : "<PIBKupca>" + pib + "</PIBKupca>", naziv, osn, pdv, osn + pdv, sb);
        }

        [Fact]
        public void Edi_invoices_go_to_the_sales_ledger_with_new_customers_and_a_refused_document_stays_out()
        {
            // E-903 has one item at 7%, E-904 a three-character customer code and E-905 no PIB.
            // The file is written in windows-1250 and declares that encoding, so Č and ž must
            // survive the read.
            var fajl = Fajl("Racun_Piramida.xml", "<?xml version=\"1.0\" encoding=\"windows-1250\"?><edi>" +
                EdiDokument("E-901", "0901", "03900001", "Čajdžinica", ("21", 100m, 21m), ("21", 50m, 10.5m)) +
                EdiDokument("E-902", "K001", "03000002", "Kupac d.o.o.", ("21", 200m, 42m)) +
                EdiDokument("E-903", "0903", "03900003", "Sa 7%", ("21", 80m, 16.8m), ("7", 20m, 1.4m)) +
                EdiDokument("E-904", "904", "03900004", "Kratka šifra", ("21", 10m, 2.1m)) +
                EdiDokument("E-905", "0905", null, "Bez PIB-a", ("21", 10m, 2.1m)) + "</edi>",
                Encoding.GetEncoding(1250));
            var servis = new EdiService();

            var dokumenti = servis.ReadXml(fajl);
            var zaglavlja = dokumenti.Select(d => d.zaglavlje).ToList();
            // Posted twice to the 6020 and 2020 accounts. The ledger query below still finds one
            // row per document.
            servis.UpisKnjigaIra(zaglavlja, "6020", "2020").GetAwaiter().GetResult();
            servis.UpisKnjigaIra(zaglavlja, "6020", "2020").GetAwaiter().GetResult();

            Assert.Equal("Čajdžinica", zaglavlja[0].nazivKupca);
            // Only E-903 is refused, because of its 7% item.
            Assert.Equal(new[] { true, true, false, true, true }, zaglavlja.Select(z => z.Import));
            // The refusal reason is written to the header's Greska text.
            Assert.StartsWith("PDV nije 21%", zaglavlja[2].Greska);
            // Each ledger row's amount, base and VAT equal the header totals of its document.
            var ira = Upit<(string Dokument, string Partner, decimal IznosRn, decimal OsnObvez, decimal PorObvez, string Konto, string KontoKD)>(
                "select Dokument, Partner, IznosRn, OsnObvez, PorObvez, Konto, KontoKD from Ira where Dokument like 'E-90%' order by Dokument");
            // A customer code under four characters is padded the same for the customer and its ledger row.
            Assert.Equal(new[] { ("E-901", "0901", 181.5m, 150m, 31.5m, "6020", "2020"), ("E-902", "K001", 242m, 200m, 42m, "6020", "2020"),
                ("E-904", "0904", 12.1m, 10m, 2.1m, "6020", "2020"), ("E-905", "0905", 12.1m, 10m, 2.1m, "6020", "2020") }, ira);
            // A customer without a PIB is created too.
            Assert.Equal(new[] { "0901", "0903", "0904", "0905" }, Upit<string>("select Partner from Partneri where Partner in ('0901', '0903', '0904', '0905') order by Partner"));
        }

        [Fact]
        public void Edi_file_with_a_value_of_the_wrong_type_is_refused_whole()
        {
            // RBr holds "abc" where a number is expected.
            var fajl = Fajl("los.xml", "<edi><dokument><zaglavlje><brDok>1</brDok></zaglavlje><stavke><stavka><RBr>abc</RBr></stavka></stavke></dokument></edi>");

            // One bad value refuses the whole file, not just that item.
            Assert.Throws<InvalidOperationException>(() => new EdiService().ReadXml(fajl));
        }

        /// <summary>
        /// Writes the four catalog workbooks into the braverio subfolder and returns that folder.
        /// Callers pass it to the catalog loaders.
        /// </summary>
        private string BraverioKatalozi()
        {
            var dir = Path.Combine(_dir, "braverio");
            // A lower-case code, a row made only of dashes, and a supplier without a name.
            Excel("braverio/suppliers.xlsx", new[]
            {
                Red("Code", "htl1", "Name", "Hotel Budva", "Country", "MNE"), Red("Code", "-", "Name", "-", "Country", "-"),
                Red("Code", "HTL3", "Name", null, "Country", "HRV")
            });
            // The partner code 12 has two digits.
            Excel("braverio/TOUR OPERATORS.xlsx", new[] { Red("Code", "TO1", "Name", "Tour One", "X", null, "Partner", "12", "Prefix", "T") });
            // Each service maps to a domestic and a foreign article, each with its own VAT code
            // and account.
            Excel("braverio/Veza Service-Artikal NORVOVIK.xlsx", new[]
            {
                Red("Service", "Accommodation", "Sifra", "1001", "Desc", "Usluge smještaja", "SifraIno", "1002", "DescIno", "Smještaj ino", "Pdv", "0C44", "Konto", "61220", "PdvIno", "0", "KontoIno", "61226"),
                Red("Service", "TRANSFER/TRANSPORT", "Sifra", "2001", "Desc", "Transfer", "SifraIno", "2002", "DescIno", "Transfer ino", "Pdv", "0C44", "Konto", "61224", "PdvIno", "09", "KontoIno", "61228")
            });
            // The description starts with an apostrophe. The two shares split the 80 total: 30 /
            // 80 = 0.375 domestic and 50 / 80 = 0.625 foreign.
            Excel("braverio/TRF kalkulacija.xlsx", new[]
            {
                Red("Service", "TRANSFER/TRANSPORT", "Description", "'tiv-dbv", "Border", "Debeli Brijeg", "Total", 80, "Home", 30, "Abroad", 50, "Domaci", 0.375, "Inostrani", 0.625)
            });
            return dir;
        }

        [Fact]
        public void Braverio_catalogs_fill_the_Ag_tables_skipping_dash_rows_and_padding_partner_codes()
        {
            var dir = BraverioKatalozi();
            var servis = new BraverioImpoterService();

            servis.GetSupplierListFromExcel(dir);
            servis.GetTourOperatersFromExcel(dir);
            servis.GetServiceArtikalFromExcel(dir);
            servis.GetTransferKalkulatorFromExcel(dir);

            // Codes are upper-cased, the dash row is skipped, and a missing name takes the code.
            Assert.Equal(new[] { ("HTL1", "Hotel Budva"), ("HTL3", "HTL3") }, Upit<(string, string)>("select Code, Name from AgSuppliers order by Code"));
            // The partner code is padded to four characters: 12 becomes 0012.
            Assert.Equal(("0012", "T"), Upit<(string, string)>("select Partner, Prefix from AgTourOperators where Code = 'TO1'").Single());
            // Service names are stored in upper case. The accommodation row is expected with
            // foreign VAT code 09, although its sheet cell holds 0.
            Assert.Equal(("09", "61226"), Upit<(string, string)>("select PdvIno, KontoIno from AgServiceArtikal where Service = 'ACCOMMODATION'").Single());
            // The leading apostrophe is dropped and the description upper-cased before storing.
            Assert.Equal(0.375, Upit<double>("select Domaci from AgTransferKalkulacija where Description = 'TIV-DBV'").Single(), 6);
        }

        /// <summary>
        /// One invoice line of the Braverio export. Every line uses series T and customer 0012.
        /// </summary>
        private static Dictionary<string, object> Faktura(int detalj, double iznos, int broj, string usluga, string stanica, string vrsta, string opis) =>
            Red("File ID", 1, "Detail/Sales ID", detalj, "Invoiced Amount", iznos, "Inv. Series", "T", "Inv. Number", broj, "Service", usluga,
                "Station", stanica, "Invoice", vrsta, "Customer Code", "0012", "Description", opis);

        [Fact]
        public void Braverio_invoices_become_service_invoices_with_the_transfer_split_by_its_calculation()
        {
            // The invoice import needs the service mapping and the transfer split, so both
            // catalogs are loaded first.
            var servis = new BraverioImpoterService();
            servis.GetServiceArtikalFromExcel(BraverioKatalozi());
            servis.GetTransferKalkulatorFromExcel(Path.Combine(_dir, "braverio"));
            // Invoice 901 has two lines, 902 is for Croatia, and 903 is a PROFORMA.
            var fajl = Excel("fakture.xlsx", new[]
            {
                Faktura(1, 300, 901, "ACCOMMODATION", "MONTENEGRO", "INVOICE", "Hotel Budva"),
                Faktura(2, 80, 901, "TRANSFER/TRANSPORT", "MONTENEGRO", "INVOICE", "TIV-DBV"),
                Faktura(3, 150, 902, "ACCOMMODATION", "CROATIA", "INVOICE", "Hotel Dubrovnik"),
                Faktura(4, 99, 903, "ACCOMMODATION", "MONTENEGRO", "PROFORMA", "Hotel Budva")
            });

            // The PROFORMA line gives no invoice. Document numbers are the series plus the number
            // padded to four digits: T and 901 give T0901.
            var fakture = servis.GetExcelZaImport(fajl);
            servis.KreirajFakture2026(fakture).GetAwaiter().GetResult();
            // Read again after the invoices were created.
            var ponovo = servis.GetExcelZaImport(fajl);

            Assert.Equal(new[] { "T0901", "T0902" }, fakture.Select(f => f.Dokument));
            var zaglavlja = Upit<(int Broj, string Dokument, decimal Iznos, int Promena, string Objekat, string Konto)>(
                "select Broj, Dokument, Iznos, Promena, Objekat, Konto from RacunU0 where Dokument in ('T0901', 'T0902') order by Dokument");
            // T0901 totals 300 + 80 = 380.
            Assert.Equal(new[] { ("T0901", 380m, 229, "40", "2020"), ("T0902", 150m, 229, "40", "2020") },
                zaglavlja.Select(z => (z.Dokument, z.Iznos, z.Promena, z.Objekat, z.Konto)));
            var stavke = Upit<(string Artikal, decimal Iznos, string Tarifa)>("select Artikal, Iznos, Tarifa from RacunU where Broj = @Broj order by RedBroj",
                new { zaglavlja[0].Broj });
            // The 80 transfer is split by its calculation: 80 × 0.375 = 30 on the domestic article
            // and 80 × 0.625 = 50 on the foreign one, each with its tariff. Both lines come before
            // the accommodation line.
            Assert.Equal(new[] { ("2001", 30m, "0C44"), ("2002", 50m, "09"), ("1001", 300m, "0C44") }, stavke);
            // The Croatian invoice uses the foreign accommodation article and VAT code.
            Assert.Equal(("1002", 150m, "09"), Upit<(string, decimal, string)>("select Artikal, Iznos, Tarifa from RacunU where Broj = @Broj",
                new { zaglavlja[1].Broj }).Single());
            // Every line of the file now counts as already imported.
            Assert.All(ponovo, f => Assert.False(f.Import));
        }

        [Fact]
        public void PrimaTech_copies_partners_accounts_journals_and_workers_of_the_open_firms_app()
        {
            // Source database of its own, on the same SQL instance.
            var cs = $"Data Source=127.0.0.1,{_okruzenje.SqlPort};Initial Catalog=PrimaTechTest;User ID=sa;Password=sa";
            using (var master = new SqlConnection($"Data Source=127.0.0.1,{_okruzenje.SqlPort};Initial Catalog=master;User ID=sa;Password=sa"))
            {
                master.Open();
                // Created on master, since the source database does not exist yet.
                master.Execute("CREATE DATABASE PrimaTechTest");
            }
            using (var con = new SqlConnection(cs))
            {
                con.Open();
                // App rows; the importer picks among them by firm, year and flags.
                con.Execute("CREATE TABLE Apps (Id int IDENTITY(1,1) NOT NULL PRIMARY KEY, StartDate datetime NOT NULL, IsActive bit NOT NULL, Aktivan bit NOT NULL, Migracija bit NOT NULL, CompanyName nvarchar(100), VATNumber nvarchar(13), Godina int NOT NULL, IdFirma int NOT NULL)");
                con.Execute("CREATE TABLE Komitent (IdApp int NOT NULL, Id uniqueidentifier NOT NULL, KomitentId bigint NOT NULL, Naziv nvarchar(100), Grad nvarchar(50), Adresa nvarchar(100), Pib nvarchar(13), RegPdv nvarchar(15), Email nvarchar(100), ZR nvarchar(25), RabatProcenat decimal(5,2) NOT NULL, BrojDanaValute int NOT NULL, IdTipKomitenta int NOT NULL)");
                con.Execute("CREATE TABLE Konto (IdApp int NOT NULL, Id int NOT NULL, Naziv nvarchar(100), Oznaka nvarchar(10), KontoImaAnalitiku bit NOT NULL, Sintetika bit NOT NULL)");
                con.Execute("CREATE TABLE Nalog (IdApp int NOT NULL, IdNalog uniqueidentifier NOT NULL, Nalog nvarchar(10), IdObjekat int NULL, Rbr int NOT NULL, Datum datetime NOT NULL, DatumFakture datetime NULL, DatumValute datetime NULL, Referenca nvarchar(50), Opis nvarchar(250), IdVrstaNaloga int NOT NULL, Promena int NOT NULL)");
                con.Execute("CREATE TABLE NalogaStavka (Id uniqueidentifier NOT NULL, IdNalog uniqueidentifier NOT NULL, IdVrstaNaloga int NOT NULL, Promena int NOT NULL, Nalog nvarchar(10), Datum datetime NOT NULL, DatumDnevnika datetime NOT NULL, Duguje decimal(18,2) NOT NULL, Potrazuje decimal(18,2) NOT NULL, Konto nvarchar(10), Partner nvarchar(8), Opis nvarchar(250), Referenca nvarchar(50), IdKonto int NOT NULL, Rbr int NOT NULL, Rj nvarchar(6))");
                con.Execute("CREATE TABLE Radnik (Id int NOT NULL, NazivFirme nvarchar(100), Pib nvarchar(13), OsnovId nvarchar(3), IdFirma int NOT NULL, Rbr int NOT NULL, Prezime nvarchar(50), Ime nvarchar(50), DatumRodjenja datetime NOT NULL, MaticniBroj nvarchar(13), DatumPocetkaRO datetime NOT NULL, DatumPrestankaRO datetime NULL, Aktivan bit NOT NULL, Zaposlen bit NOT NULL, KoeficijentSlozenosti decimal(18,4) NOT NULL, NetoIznos decimal(18,2) NOT NULL, BrutoIznos decimal(18,2) NOT NULL, MinuliRadGodina int NOT NULL, MinuliRadMjeseci int NOT NULL, MinuliRadDana int NOT NULL)");
                // App 1 carries the PIB of firm 001 and app 2 another PIB. The rows of app 2
                // (partner 9503, account 7902) are expected to stay out.
                con.Execute("INSERT INTO Apps (StartDate, IsActive, Aktivan, Migracija, CompanyName, VATNumber, Godina, IdFirma) VALUES ('2025-01-01', 1, 1, 1, 'Demo d.o.o.', @Pib, 2025, 1)", new { Pib = NorvovikSys.GetFirmaPodaci("001").Pib });
                con.Execute("INSERT INTO Apps (StartDate, IsActive, Aktivan, Migracija, CompanyName, VATNumber, Godina, IdFirma) VALUES ('2025-01-01', 1, 1, 1, 'Druga', '09999999', 2025, 2)");
                con.Execute("INSERT INTO Komitent VALUES (1, NEWID(), 9501, 'Hotel Rivijera', 'Petrovac', 'Obala 1', '03200001', '30/31-1', 'h@example.me', '510-1-11', 0, 15, 1), (2, NEWID(), 9503, 'Tudji', 'Kotor', NULL, NULL, NULL, NULL, NULL, 0, 0, 1)");
                con.Execute("INSERT INTO Konto VALUES (1, 1, 'Kupci test', '7901', 1, 0), (2, 2, 'Tudje', '7902', 0, 0)");
                // PT9001 is dated in 2025 and PT9002 on the last day of 2024, so only PT9001
                // belongs to year 2025.
                con.Execute("INSERT INTO Nalog VALUES (1, 'b0000000-0000-0000-0000-000000000001', 'PT9001', NULL, 1, '2025-03-10', NULL, '2025-03-25', 'F-17', 'Faktura 17', 1, 20), " +
                            "(1, 'b0000000-0000-0000-0000-000000000002', 'PT9002', NULL, 2, '2024-12-31', NULL, NULL, 'X', 'Prosla godina', 1, 20)");
                // A balanced two-line order of 121. Only the second line has its own reference and
                // unit.
                con.Execute("INSERT INTO NalogaStavka VALUES (NEWID(), 'b0000000-0000-0000-0000-000000000001', 1, 20, 'PT9001', '2025-03-10', '2025-03-10', 121, 0, '2020', '9501', NULL, NULL, 1, 5, NULL), " +
                            "(NEWID(), 'b0000000-0000-0000-0000-000000000001', 1, 20, 'PT9001', '2025-03-10', '2025-03-10', 0, 121, '4700', '9501', 'PDV i usluga', 'R-1', 2, 6, '01')");
                // Worker 9008 starts on 2025-04-01, after March. Worker 9009 left on 2025-01-31.
                con.Execute("INSERT INTO Radnik VALUES (1, 'Demo d.o.o.', @Pib, '065', 1, 9007, 'Petrović', 'Ana', '1990-05-01', '0105990215001', '2020-02-01', NULL, 1, 1, 1.5, 800, 1200, 5, 1, 0), " +
                            "(2, 'Demo d.o.o.', @Pib, '001', 1, 9008, 'Kasni', 'Novi', '1999-01-01', '0101999210003', '2025-04-01', NULL, 1, 1, 1, 300, 450, 0, 0, 0), " +
                            "(3, 'Demo d.o.o.', @Pib, '001', 1, 9009, 'Otisao', 'Stari', '1970-01-01', '0101970210004', '2010-01-01', '2025-01-31', 1, 1, 1, 300, 450, 0, 0, 0)",
                            new { Pib = NorvovikSys.GetFirmaPodaci("001").Pib });
            }
            var vm = new ImportPrimaTechViewModel();
            // Points the view model at the source database before any copy.
            vm.SetKonekcijaPrimaTech(cs);

            var partneri = vm.KopirajPartnere("2025", cs);
            var konta = vm.KopirajKontniPlan("2025", cs, "");
            var nalozi = vm.KopirajGlavnuKnjigu("2025", cs).GetAwaiter().GetResult();
            var radnici = vm.KopirajRadnike(2025, 3, cs);
            // Copying the journal a second time returns nothing new.
            var ponovo = vm.KopirajGlavnuKnjigu("2025", cs).GetAwaiter().GetResult();

            Assert.Equal(new[] { "9501" }, partneri.Select(p => p.Partner));
            // RegPdv is stored as the registration number.
            Assert.Equal(("Hotel Rivijera", "30/31-1", 1), Upit<(string, string, int)>("select NazivFirme, RegBroj, Tip from Partneri where Partner = '9501'").Single());
            Assert.Equal(new[] { "7901" }, konta.Select(k => k.Konto));
            // KontoImaAnalitiku set on the source account gives Analitika in the chart.
            Assert.True(Upit<bool>("select Analitika from KontniPlan where Konto = '7901'").Single());
            Assert.Equal(new[] { "PT9001" }, nalozi.Select(n => n.Nalog));
            Assert.Empty(ponovo);
            // The header takes the order's reference, its Promena as type, the debit total 121 and
            // the item count 2.
            Assert.Equal(("F-17", 20, 121m, 2), Upit<(string, int, decimal, int)>("select Referenca, Vrsta, UkupnoDuguje, Stavki from PrometBr where Nalog = 'PT9001'").Single());
            // The 2020 line keeps its partner and gets the order's reference as document. The 4700
            // line has no partner and keeps its own reference R-1.
            Assert.Equal(new[] { ("2020", "9501", "F-17"), ("4700", null, "R-1") },
                Upit<(string, string, string)>("select Konto, Partner, Dokument from Promet where Nalog = 'PT9001' order by RedBroj"));
            // 9009 is copied even though he left in January, while 9008, who starts in April, is
            // not.
            Assert.Equal(new[] { "9007", "9009" }, radnici.Select(r => r.Sifra));
            // The instance is discarded; only its construction happens before
            // Plate.Obrasci.Opcije.Konekcija is read below.
            new Plate.Obrasci.SnimiXml.Obrazac();
            var plate = Upit<(string Radnik, short Status, bool Aktivan, decimal Plata)>("select Radnik, Status, Aktivan, Plata from Radnik where Radnik in ('9007', '9009') order by Radnik",
                null, Plate.Obrasci.Opcije.Konekcija);
            // OsnovId becomes the status number (065 gives 65), the gross amount becomes the pay,
            // and the worker who left is inactive.
            Assert.Equal(new[] { ("9007", (short)65, true, 1200m), ("9009", (short)1, false, 450m) }, plate);
        }

        // dBASE III table as the ArtSoft program writes it: fields (name, type, length, decimals) and rows of texts.
        private string Dbf(string ime, (string ime, char tip, int duzina, int decimale)[] polja, params string[][] redovi)
        {
            var put = Path.Combine(_dir, ime);
            Directory.CreateDirectory(Path.GetDirectoryName(put));
            // Each record starts with one deletion-flag byte before the field data.
            int duzinaSloga = 1 + polja.Sum(p => p.duzina);
            using (var w = new BinaryWriter(File.Create(put)))
            {
                // Version byte 0x03 (dBASE III without memo), then the last-update date as years
                // since 1900, month and day.
                w.Write((byte)0x03); w.Write((byte)125); w.Write((byte)1); w.Write((byte)1);
                // Record count, then the header length: 32 bytes, plus 32 per field, plus the
                // terminator byte. Three fields give 32 + 96 + 1 = 129.
                w.Write(redovi.Length); w.Write((short)(32 + 32 * polja.Length + 1)); w.Write((short)duzinaSloga);
                // Pads the 32-byte header: 12 bytes written so far, 17 zero bytes, one byte at
                // offset 29, then two zero bytes.
                w.Write(new byte[17]); w.Write((byte)0xC8); w.Write(new byte[2]);
                foreach (var p in polja)
                {
                    // The field name takes 11 bytes, padded with zeros. A name longer than 11
                    // characters throws in CopyTo.
                    var naziv = new byte[11];
                    Encoding.ASCII.GetBytes(p.ime).CopyTo(naziv, 0);
                    // Each field descriptor totals 32 bytes: 11 for the name, 1 for the type, 4
                    // reserved, 1 for the length, 1 for the decimals and 14 reserved.
                    w.Write(naziv); w.Write((byte)p.tip); w.Write(new byte[4]); w.Write((byte)p.duzina); w.Write((byte)p.decimale); w.Write(new byte[14]);
                }
                // Marks the end of the header.
                w.Write((byte)0x0D);
                var win1250 = Encoding.GetEncoding(1250);
                foreach (var red in redovi)
                {
                    // A space flags the record as not deleted.
                    w.Write((byte)' ');
                    for (int i = 0; i < polja.Length; i++)
                    {
                        // Numbers are right-aligned and all other types left-aligned. A value must
                        // fit its field, because nothing is cut off. An empty date becomes eight
                        // spaces.
                        var t = polja[i].tip == 'N' ? red[i].PadLeft(polja[i].duzina) : red[i].PadRight(polja[i].duzina);
                        // windows-1250 is one byte per character, so padding by characters gives
                        // exactly the field length in bytes.
                        w.Write(win1250.GetBytes(t));
                    }
                }
                // End-of-file marker after the last record.
                w.Write((byte)0x1A);
            }
            return put;
        }

        [Fact]
        public void ArtSoft_dbase_ledger_is_read_into_orders_with_types_partners_and_dates()
        {
            // ANALIT "A" marks an account with analytics; a blank does not.
            Dbf("ART/FIRMA/ZAV/KONTA.DBF", new[] { ("BRKONT", 'C', 6, 0), ("NAZKONT", 'C', 30, 0), ("ANALIT", 'C', 1, 0) },
                new[] { "2020", "Kupci", "A" }, new[] { "6120", "Prihodi", " " });
            // Order N1 has two balanced lines of 121 with sub-number 003. Order N2 has a single
            // 5.00 debit with sub-number 010.
            Dbf("ART/FIRMA/ZAV/GKNJIG.DBF", new[]
                {
                    ("NALOG", 'C', 6, 0), ("DATUMN", 'D', 8, 0), ("OPIS", 'C', 30, 0), ("DUGUJE", 'N', 12, 2), ("POTRAZ", 'N', 12, 2), ("BRKONT", 'C', 6, 0),
                    ("STAVKA", 'C', 3, 0), ("STORNO", 'C', 1, 0), ("SIFDOB", 'C', 6, 0), ("PODBR", 'C', 3, 0), ("VALUTA", 'D', 8, 0), ("OPNAL", 'C', 20, 0)
                },
                new[] { "N1", "20250310", "Račun 17 za usluge smještaja", "121.00", "0.00", "2020", "001", " ", "001234", "003", "20250325", "Fakture" },
                new[] { "N1", "20250310", "Prihod", "0.00", "121.00", "6120", "002", " ", "", "003", "", "Fakture" },
                new[] { "N2", "20250311", "Sam", "5.00", "0.00", "2020", "001", " ", "12", "010", "", "" });
            var vm = new ImportArtSoftDbfViewModel();

            // Gets the ART folder and the firm folder name; the tables sit in ART/FIRMA/ZAV.
            var nalozi = vm.ImportGlKnjiga(Path.Combine(_dir, "ART"), "FIRMA");
            var konta = vm.ImportKonta(Path.Combine(_dir, "ART"), "FIRMA");

            // Only N1 comes back as an order.
            var nalog = Assert.Single(nalozi);
            // The type comes from PODBR 003, the date from DATUMN, and the totals from the two
            // lines.
            Assert.Equal(("N1", 3, new DateTime(2025, 3, 10), 2, 121m, 121m), (nalog.Nalog, nalog.Vrsta, nalog.DatumNaloga, nalog.Stavki, nalog.UkupnoDuguje, nalog.UkupnoPotrazuje));
            // Leading zeros are removed from SIFDOB (001234 gives 1234), and the description is
            // cut to 20 characters.
            Assert.Equal(("1234", "Račun 17 za usluge s", new DateTime(2025, 3, 25)), (nalog.Stavke[0].SifDob, nalog.Stavke[0].Opis, nalog.Stavke[0].Valuta));
            // An empty SIFDOB is read as null.
            Assert.Null(nalog.Stavke[1].SifDob);
            // An empty VALUTA date is read as null.
            Assert.Null(nalog.Stavke[1].Valuta);
            // Accounts keep file order, and only the row with ANALIT "A" has Analitika set.
            Assert.Equal(new[] { ("2020", true), ("6120", false) }, konta.Select(k => (k.Konto, k.Analitika)));
        }
    }
}
