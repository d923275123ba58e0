/*
 * Checks the balance formula engine in two ways. BilansFormulaTests builds a one-group definition
 * from inline XML, feeds it hand-made account balances and reads each row's v1/v2 by AOP.
 * BilansObrazacTests books a fixed set of 2019 ledger orders into the shared database. It then
 * computes the balance sheet and the income statement through Obrazac, archives one and loads it
 * back, and drives FormBilansi by its controls. SaNalozima inserts the orders before each test and
 * deletes them afterwards.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Dapper;
using Norvovik.Bilans;
using Norvovik.Util;
using Norvovik.View;
using Xunit;
using BilansDal = Norvovik.Bilans.Data.DAL;

namespace Norvovik.Tests
{
    // The balance formula engine (Norvovik.Bilans.Bilans) and a balance computed from the ledger.
    public class BilansFormulaTests
    {
        /// <summary>
        /// Wraps the given row elements in a single balance with one group and builds the engine
        /// from that balance node.
        /// </summary>
        static Bilans.Bilans Definicija(string redovi)
        {
            var doc = new XmlDocument();
            doc.LoadXml("<balances><balance name=\"PROBA\" title=\"PROBA\" type=\"2\" visible=\"1\"><entries><group name=\"G\"><rows>"
                        + redovi + "</rows></group></entries></balance></balances>");
            return new Bilans.Bilans("proba.xml", "PROBA", doc.SelectSingleNode("balances/balance"));
        }

        /// <summary>
        /// Takes account/balance pairs and adds one row per pair with the debit and credit columns
        /// left null. For example, Salda("1200", 100m) gives one row for account 1200 with balance
        /// 100.
        /// </summary>
        static BilansData Salda(params object[] kontoSaldo)
        {
            var b = new BilansData();
            for (int i = 0; i < kontoSaldo.Length; i += 2)
                b.bilans.Rows.Add(kontoSaldo[i], null, null, kontoSaldo[i + 1]);
            return b;
        }

        /// <summary>
        /// Reads column v1 (or vk) of the first row whose aop matches. Indexing with [0] throws if
        /// no such row was computed.
        /// </summary>
        static decimal V(DataSetBilans ds, string aop, int k = 1) =>
            Convert.ToDecimal(ds.bilans.Select("aop = '" + aop + "'")[0]["v" + k]);

        [Fact]
        public void Rows_sum_accounts_prefixes_ranges_and_other_rows_as_their_formulas_say()
        {
            var bilans = Definicija(
                "<row aop=\"0001\" di=\"01.1_1+01.2_201REA-8908_150-151\" ob=\"0001.1\"><text>a</text></row>" +
                "<row aop=\"0002\" di=\"0003.1+0001.1\"><text>zbir, unapred</text></row>" +
                "<row aop=\"0003\" di=\"-(42_43)\"><text>pasiva</text></row>" +
                "<row aop=\"0004\" di=\"03-09\"><text>opseg</text></row>" +
                "<row aop=\"0005\"><text>naslov</text></row>");
            // The pairs below test the formula syntax. 0200 lies outside the 03-09 range, 2020
            // does not start with 201, and 1520 lies outside 150-151.
            var salda = Salda("1200", 100m, "1505", 3m, "1519", 2m, "1520", 1000m, "2010", 40m, "2020", 999m, "8908", 5m,
                              "4200", -300m, "0300", 7m, "0950", 8m, "0200", 99m);
            // A row without saldo takes duguje - potrazuje.
            salda.bilans.Rows.Add("4310", 0m, 20m, DBNull.Value);
            var ds = new DataSetBilans();
            int start = 1;

            // start is passed by reference and comes back advanced by one per row, from 1 to 6 for
            // these five rows.
            bilans.Compute(salda, ds, ref start, false);

            // 1 = 1200+1505+1519+1520, plus 201, minus (8908 and the range 150..151)
            Assert.Equal(1105m + 40m - (5m + 3m + 2m), V(ds, "0001"));
            // The ob formula 0001.1 makes v2 of row 0001 the same as its v1.
            Assert.Equal(V(ds, "0001"), V(ds, "0001", 2));
            // 42_43 sums 4200 (−300) and 4310, whose missing balance becomes 0 − 20 = −20. That
            // gives −320, and the leading minus turns it into 320.
            Assert.Equal(320m, V(ds, "0003"));
            // Row 0002 refers to row 0003, which is defined after it, and still gets 320 + 1135 =
            // 1455.
            Assert.Equal(320m + 1135m, V(ds, "0002"));
            Assert.Equal(15m, V(ds, "0004"));
            // A row with no formula is a heading and holds decimal.MinValue instead of an amount.
            Assert.Equal(decimal.MinValue, V(ds, "0005"));
            Assert.Equal(6, start);

            // Assert.Throws requires exactly Exception. An unbalanced parenthesis is rejected with
            // "neispravna formula".
            var greska = Assert.Throws<Exception>(() => Definicija("<row aop=\"0001\" di=\"20+(21\"/>").Compute(salda, ds, ref start, false));
            Assert.Contains("neispravna formula", greska.Message);
            // A reference to an AOP that no row defines names that AOP in the message.
            greska = Assert.Throws<Exception>(() => Definicija("<row aop=\"0001\" di=\"0009.1\"/>").Compute(salda, ds, ref start, false));
            Assert.Contains("AOP 0009", greska.Message);
        }
    }

    [Collection("Program")]
    public class BilansObrazacTests
    {
        /// <summary>
        /// The fixture is taken only so the class joins the "Program" collection and shares its
        /// database.
        /// </summary>
        public BilansObrazacTests(Okruzenje okruzenje) { }

        // A year of ledger rows: the opening balance on 1 January, two orders and a closing order of type 90.
        const string Nalozi =
            "INSERT INTO PrometBr (Nalog, Vrsta, DatumNaloga) VALUES ('BT-PS', 0, '2019-01-01'), ('BT-1', 1, '2019-03-10'), ('BT-2', 1, '2019-06-20'), ('BT-Z', 90, '2019-12-31');" +
            "INSERT INTO Promet (Nalog, RedBroj, Konto, Datum, Duguje, Potrazuje) VALUES " +
            "('BT-PS', 1, '0220', '2019-01-01', 10000, 0), ('BT-PS', 2, '2410', '2019-01-01', 5000, 0), ('BT-PS', 3, '3000', '2019-01-01', 0, 15000)," +
            "('BT-1', 1, '2040', '2019-03-10', 1210, 0), ('BT-1', 2, '6120', '2019-03-10', 0, 1000), ('BT-1', 3, '4700', '2019-03-10', 0, 210)," +
            "('BT-2', 1, '5120', '2019-06-20', 300, 0), ('BT-2', 2, '2410', '2019-06-20', 0, 300), ('BT-2', 3, '2410', '2019-06-20', 800, 0), ('BT-2', 4, '2040', '2019-06-20', 0, 800)," +
            "('BT-Z', 1, '6120', '2019-12-31', 1000, 0), ('BT-Z', 2, '5120', '2019-12-31', 0, 300), ('BT-Z', 3, '7100', '2019-12-31', 0, 700)";

        // The orders are in 2019, a year no other test books into, so the sums are theirs alone.
        static void SaNalozima(Action test)
        {
            // Each call opens its own connection, because the test body opens its own connections
            // as well.
            using (var con = NorvovikKonekcija.GetOpenConnection())
                con.Execute(Nalozi);
            // The delete runs in finally, so a failed assertion still leaves no BT- orders for the
            // next test.
            try { test(); }
            finally
            {
                using (var con = NorvovikKonekcija.GetOpenConnection())
                    con.Execute("DELETE FROM Promet WHERE Nalog LIKE 'BT-%'; DELETE FROM PrometBr WHERE Nalog LIKE 'BT-%'");
            }
        }

        static decimal V(DataTable t, string aop, int k = 1) =>
            Convert.ToDecimal(t.Select("aop = '" + aop + "'")[0]["v" + k]);

        [Fact]
        public void Kreiraj_computes_the_balance_sheet_from_fk_bilansSel_with_the_opening_balance_beside_it()
        {
            SaNalozima(() =>
            {
                var obrazac = new Obrazac();
                // Index 0 selects the balance sheet.
                obrazac.Kreiraj(0, new DateTime(2019, 1, 1), new DateTime(2019, 12, 31));
                var t = obrazac.BilansDS.bilans;

                Assert.Equal("BILANS STANJA", obrazac.BilansObrazac.bname);
                // These sums follow from the orders. 2410 ends at 5000 − 300 + 800 = 5500, 2040 at
                // 1210 − 800 = 410, and 0220 at 10000.
                Assert.Equal(10000m, V(t, "0004"));
                Assert.Equal(410m, V(t, "0009"));
                Assert.Equal(5500m, V(t, "0011"));
                Assert.Equal(5910m, V(t, "0007"));
                Assert.Equal(15910m, V(t, "0013"));
                Assert.Equal(15000m, V(t, "0102"));
                Assert.Equal(700m, V(t, "0104"));
                Assert.Equal(210m, V(t, "0112"));
                // The two sides must balance: 15000 + 700 + 210 = 15910.
                Assert.Equal(V(t, "0013"), V(t, "0114"));
                Assert.Equal(0m, V(t, "0001"));
                // v2: the same definition over 1 January alone, the opening balance.
                Assert.Equal(10000m, V(t, "0004", 2));
                Assert.Equal(5000m, V(t, "0011", 2));
                Assert.Equal(15000m, V(t, "0114", 2));
            });
        }

        [Fact]
        public void An_archived_balance_reads_back_with_its_amounts()
        {
            SaNalozima(() =>
            {
                // Called before any archive table is read or written.
                BilansDal.ProveriBazu();
                var obrazac = new Obrazac();
                // Index 1 selects the income statement over the same period.
                obrazac.Kreiraj(1, new DateTime(2019, 1, 1), new DateTime(2019, 12, 31));
                var ds = obrazac.BilansDS;
                // Closing orders (type 90) are left out, so the income statement keeps its revenue and costs.
                Assert.Equal(1000m, V(ds.bilans, "1002"));
                Assert.Equal(700m, V(ds.bilans, "1020"));

                // A fixed archive id is used so the listing and the reload can find this entry.
                const int id = 901;
                ds.bilans_arh.Rows.Add(id, 0, 0, obrazac.DatumOd, obrazac.DatumDo, obrazac.BilansObrazac.name, obrazac.BilansObrazac.bname);
                // Copies each computed row into the archive's item table under the same id,
                // keeping AOP, text and both values.
                foreach (DataRow r in ds.bilans.Rows)
                {
                    var s = ds.bilans_arh_stavka.NewRow();
                    s["bilans_arh_id"] = id;
                    s["AOP"] = r["aop"];
                    s["opis"] = r["opis"];
                    s["v1"] = r["v1"];
                    s["v2"] = r["v2"];
                    ds.bilans_arh_stavka.Rows.Add(s);
                }
                BilansDal.UpdateBilans(ds);

                var lista = new DataSetBilans();
                // Lists all archived balances, so the new one must appear among any others.
                BilansDal.GetBilansi(lista);
                Assert.Contains(lista.bilans_arh.Rows.Cast<DataRow>(), r => Convert.ToInt32(r["bilans_arh_id"]) == id);

                // BilansId = 1 marks the reloaded archive as an income statement before UcitajIzDs
                // rebuilds its rows.
                var ucitan = new Obrazac { BilansId = 1 };
                BilansDal.GetBilans(id, ucitan.BilansDS);
                ucitan.UcitajIzDs();
                Assert.Equal(1000m, V(ucitan.BilansDS.bilans, "1002"));
                Assert.Equal(700m, V(ucitan.BilansDS.bilans, "1020"));
                // d2 carries the period end back from the archive header.
                Assert.Equal(new DateTime(2019, 12, 31), ucitan.BilansDS.bilans.Rows[0]["d2"]);
            });
        }

        [Fact]
        public void Another_statement_computed_or_loaded_after_the_current_row_moved_is_shown_and_archived_under_its_own_number()
        {
            // The shorter income statement replaces the balance sheet's rows while the grid's current row is
            // the last one, once computed and once loaded from the archive: no error box, each keeps its archive.
            SaNalozima(() =>
            {
                // Collects the titles of any other window that opens, so Assert.Empty at the end
                // shows that no error or message window appeared.
                var poruke = new System.Collections.Generic.List<string>();
                using (var tajmer = new Timer { Interval = 100 })
                {
                    // Every 100 ms, each open form other than FormBilansi is recorded and closed,
                    // so a modal window cannot block the clicks below.
                    tajmer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => !(f is FormBilansi)).ToList()
                        .ForEach(f => { poruke.Add(f.Text); f.Close(); });
                    tajmer.Start();
                    var forma = new FormBilansi();
                    forma.Show();
                    // Searches the whole control tree by name. Single throws if a name is missing
                    // or repeated.
                    T Kontrola<T>(string ime) where T : Control => (T)forma.Controls.Find(ime, true).Single();
                    var grid = Kontrola<DataGridView>("grdBilans");
                    var bilans = Kontrola<ComboBox>("cboBilans");
                    var arhiva = Kontrola<ComboBox>("cboArhiva");
                    var status = Kontrola<StatusStrip>("statusStrip1").Items["lblStatus"];
                    // Reaches the DataTable behind the grid's binding, so values are read from the
                    // data rather than from the cells.
                    DataTable Redovi() => ((DataView)((BindingSource)grid.DataSource).List).Table;
                    // Makes the last grid row current; the test checks that this does no harm when
                    // fewer rows replace the old ones.
                    void NaKraj() => grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells[0];
                    void Ucitaj(int broj)
                    {
                        NaKraj();
                        // Picks the archive entry whose text begins with "number - ". If none
                        // matches, FindIndex gives −1 and the selection is cleared.
                        arhiva.SelectedIndex = arhiva.Items.Cast<string>().ToList().FindIndex(a => a.StartsWith(broj + " - "));
                        Kontrola<Button>("btnUcitaj").PerformClick();
                    }
                    Kontrola<DateTimePicker>("dtpOd").Value = new DateTime(2019, 1, 1);
                    Kontrola<DateTimePicker>("dtpDo").Value = new DateTime(2019, 12, 31);
                    Kontrola<Button>("btnObracunaj").PerformClick();
                    Kontrola<Button>("btnSnimi").PerformClick();
                    // The status ends with the archive number of the balance sheet just saved.
                    int stanje = int.Parse(status.Text.Split(' ').Last());
                    // Drops anything recorded during the first computation and save, so only what
                    // follows is checked.
                    poruke.Clear();

                    NaKraj();
                    bilans.SelectedIndex = 1;
                    Kontrola<Button>("btnObracunaj").PerformClick();
                    Assert.StartsWith("BILANS USPJEHA:", status.Text);
                    Kontrola<Button>("btnSnimi").PerformClick();
                    // The next save must take the next number rather than overwrite the first
                    // entry.
                    Assert.Equal("BILANS USPJEHA arhiviran pod brojem " + (stanje + 1), status.Text);

                    Ucitaj(stanje);
                    // Loading an archive switches the statement selector to that archive's
                    // statement: 0 for the balance sheet and 1 for the income statement.
                    Assert.Equal(0, bilans.SelectedIndex);
                    Assert.Equal(15910m, V(Redovi(), "0013"));
                    Ucitaj(stanje + 1);
                    Assert.Equal(1, bilans.SelectedIndex);
                    Assert.Equal(1000m, V(Redovi(), "1002"));
                    Assert.Empty(poruke);
                    forma.Close();
                }
            });
        }
    }
}
