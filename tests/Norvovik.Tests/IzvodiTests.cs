/*
 * Reads three bank statement formats from sample files in the repository's tests folder and checks
 * the parsed values. Each test then writes a changed copy of its sample to the temp folder to see
 * how the reader handles bad input. The HB reader is an Importer that keeps its parsed statement
 * in a private field. The CKB and eBank readers return their object from OtvoriXml, or null when
 * the file can't be read.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Norvovik.Model.Ckb;
using Norvovik.Model.Ebank;
using Norvovik.Model.HbClick;
using Xunit;

namespace Norvovik.Tests
{
    // The bank statement files the switches /HBIZVOD, /CKBDEVIZVOD and /EBANKIZVOD read.
    public class IzvodiTests
    {
        /// <summary>
        /// Okruzenje.Koren is a static field, set by walking up from the test's base directory to
        /// Norvovik.csproj; reading it doesn't run Okruzenje's constructor.
        /// </summary>
        static string Fajl(string ime) => Path.Combine(Okruzenje.Koren, "tests", "Norvovik.Tests", "Izvodi", ime);

        static string Izmenjen(string ime, Func<string, string> izmena)
        {
            // The copy gets a random eight-character name but keeps the sample's extension; the
            // caller deletes it.
            var f = Path.Combine(Path.GetTempPath(), "norvovik-test-" + Guid.NewGuid().ToString("N").Substring(0, 8) + Path.GetExtension(ime));
            File.WriteAllText(f, izmena(File.ReadAllText(Fajl(ime))));
            return f;
        }

        /// <summary>
        /// Reflection is the only way to reach the result here; if the field were renamed, GetField
        /// would return null and GetValue would throw.
        /// </summary>
        static Izvod HbRezultat(Importer importer) =>
            (Izvod)typeof(Importer).GetField("_izvod", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(importer);

        [Fact]
        public void Hb_statement_reads_header_items_and_totals_and_rejects_a_short_item()
        {
            var importer = new Importer();
            importer.ImportFajl(Fajl("hb-izvod.txt"));
            var izvod = HbRezultat(importer);

            Assert.Equal("510000000012345678", izvod.Zaglavlje.BrojRacuna);
            Assert.Equal(12, izvod.Zaglavlje.BrojIzvoida);
            Assert.Equal(new DateTime(2025, 3, 15), izvod.Zaglavlje.DatumIzvoda);
            Assert.Equal(new[] { 1210m, 300m, 800m }, izvod.Stavke.Select(s => s.Iznos));
            Assert.Equal(new[] { 20, 40, 20 }, izvod.Stavke.Select(s => s.OznakaTrans));
            Assert.Equal("KUPAC DOO", izvod.Stavke[0].Naziv.Trim());
            Assert.Equal(5000m, izvod.Zbir.PocetnoStanje);
            // 5000 + 1210 − 300 + 800 = 6710, so the 300 item is the one that lowers the balance.
            Assert.Equal(6710m, izvod.Zbir.NovoStanje);
            Assert.Equal(3, izvod.Zbir.BrojStavkiUGrupi);
            Assert.Equal(9, izvod.Zbir.TipSloga);

            // A cut item line: the program's own message, which the switch shows.
            var linije = File.ReadAllLines(Fajl("hb-izvod.txt"));
            // Shortens the third line to 120 characters, under the 250 the message demands.
            linije[2] = linije[2].Substring(0, 120);
            // The lambda ignores the text it is given and writes the cut lines instead.
            var los = Izmenjen("hb-izvod.txt", t => string.Join("\n", linije));
            var greska = Assert.Throws<ArgumentOutOfRangeException>(() => new Importer().ImportFajl(los));
            Assert.Contains("Pogrešan slog - dužina manja od 250", greska.Message);
            File.Delete(los);
        }

        [Fact]
        public void Ckb_foreign_currency_statement_reads_its_items_and_gives_null_for_a_broken_file()
        {
            var izvod = new DevizniIzvod().OtvoriXml(Fajl("ckb-devizni-izvod.xml"));

            Assert.Equal(new[] { "1", "2", "3" }, izvod.STAVKE.STAVKA.Select(s => s.Id));
            Assert.Equal("1210.00", izvod.STAVKE.STAVKA[0].Priliv);
            Assert.Equal("Fornitore SRL", izvod.STAVKE.STAVKA[1].Partner_naziv);
            Assert.Contains(izvod.ZAGLAVLJE.Polja, p => p.Name == "valuta" && p.InnerText == "EUR");

            // Dropping the closing tag leaves malformed XML, and OtvoriXml returns null instead of
            // throwing.
            var los = Izmenjen("ckb-devizni-izvod.xml", t => t.Replace("</STAVKE>", ""));
            Assert.Null(new DevizniIzvod().OtvoriXml(los));
            File.Delete(los);
        }

        [Fact]
        public void Ebank_statement_reads_balances_and_transactions_and_gives_null_for_a_broken_file()
        {
            var lista = new stmtrslist().OtvoriXml(Fajl("ebank-izvod.xml"));

            var izvod = lista.stmtrs.Single();
            Assert.Equal(74, izvod.stmtnumber);
            Assert.Equal(6710m, izvod.ledgerbal.balamt);
            Assert.Equal(3, izvod.trnlist.count);
            Assert.Equal(new[] { 1210m, 300m, 800m }, izvod.trnlist.stmttrn.Select(t => t.trnamt));
            Assert.Equal("DOBAVLJAC AD", izvod.trnlist.stmttrn[1].payeeinfo.name);
            // The element not mapped to a property lands in extension.Any, which here holds
            // exactly one node.
            Assert.Equal("73", izvod.extension.Any.Single().InnerText);

            // The statement number is a short: text there breaks the format.
            var los = Izmenjen("ebank-izvod.xml", t => t.Replace("<stmtnumber>74<", "<stmtnumber>74a<"));
            // "74a" can't be read into the short statement number, so the whole list comes back
            // null.
            Assert.Null(new stmtrslist().OtvoriXml(los));
            File.Delete(los);
        }
    }
}
