/*
 * Tests the tax documents the program produces. A monthly VAT return is read from a PdvObr row and
 * written as XML, and the older VAT field map is checked as well. A corporate income-tax return is
 * saved and reloaded through its view model. Financial statements are both serialised directly and
 * edited through their form. Each test first writes rows through UpisiPdvObr or TaxisContext, then
 * runs the code that reads them. Where that code opens windows, a WinForms Timer on the test
 * thread answers or closes them, through UzPotvrduSnimanja and OtvoriIskaz.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Dapper;
using Norvovik.Commands;
using Norvovik.Taxis.DataAccess;
using Norvovik.Taxis.Model;
using Norvovik.Util;
using Norvovik.Util.Model;
using Norvovik.View;
using Norvovik.ViewModel;
using Xunit;

namespace Norvovik.Tests
{
    // VAT return (PdvPrijavaTaxis), corporate income-tax return (PdPrijavaVmIrms over TaxisContext) and
    // financial statements (FinansijskiIskazForm.Iskazi). The licence check stays in force (the licence server's
    // stand-in always refuses), so the tests begin behind it: they call what the program runs after the check.
    [Collection("Program")]
    public class PoreskePrijaveTests
    {
        public PoreskePrijaveTests(Okruzenje okruzenje) { }

        /// <summary>
        /// First throws when no element has that local name, which fails the test.
        /// </summary>
        static string Vrijednost(XDocument xml, string ime) =>
            xml.Descendants().First(e => e.Name.LocalName == ime).Value;

        /// <summary>
        /// Each call inserts a new row with fixed firm fields; it does not check for an existing
        /// row of the same month.
        /// </summary>
        static void UpisiPdvObr(string godina, string mesec, decimal polje10, decimal polje10_7, decimal polje10_15, decimal polje12)
        {
            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                con.Execute("insert into PdvObr (Godina, Mesec, PIB, Firma, RegBroj, Polje10, Polje10_7, Polje10_15, Polje12) values (@godina, @mesec, '02000001', 'Demo d.o.o.', '30/31-00001-1', @polje10, @polje10_7, @polje10_15, @polje12)",
                    new { godina, mesec, polje10, polje10_7, polje10_15, polje12 });
            }
        }

        /// <summary>
        /// Runs radnja and confirms the program's save dialog (FormSnimiIrmsPrijavu) when it opens; any other
        /// window (an error message) is closed and fails the test.
        /// </summary>
        static void UzPotvrduSnimanja(Action radnja)
        {
            // Holds the type and title of every unexpected window. They are asserted only after
            // the timer is disposed.
            var ostali = new List<string>();
            // A Windows Forms timer ticks on this thread, and only while messages are pumped, as
            // they are when radnja shows a modal dialog. Leaving the using block stops it.
            using (var tajmer = new Timer { Interval = 100 })
            {
                tajmer.Tick += (s, e) =>
                {
                    // OpenForms is copied first, because closing a form while enumerating it would
                    // change the collection.
                    foreach (var forma in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // The cast assumes the dialog's AcceptButton is a Button; clicking it
                        // confirms the save.
                        if (forma is FormSnimiIrmsPrijavu)
                            ((Button)forma.AcceptButton).PerformClick();
                        else
                        {
                            ostali.Add(forma.GetType().Name + ": " + forma.Text);
                            forma.Close();
                        }
                    }
                };
                tajmer.Start();
                radnja();
            }
            // Because the checks are collected, an error window becomes a failed assertion listing
            // what appeared, rather than a test left waiting on the window.
            Assert.Empty(ostali);
        }

        [Fact]
        public void Vat_return_of_a_month_is_written_as_irms_xml_from_its_PdvObr_row()
        {
            // Polje10 of 10000.126 is expected as 10000.13 in the XML.
            UpisiPdvObr("2025", "11", 10000.126m, 0m, 300m, 2100.02m);
            // A unique temporary file name keeps runs apart. The file is deleted once it has been
            // read back.
            string fajl = Path.Combine(Path.GetTempPath(), "pdv-" + Guid.NewGuid().ToString("N") + ".xml");
            // Interfejs.PdvPrijava builds it with the book, year, month and firm name; the constructor then checks
            // the licence and runs Import and SnimiXml, which are called here.
            var pdv = new PdvPrijavaTaxis { Godina = "2025", Mesec = "11", ImeFajla = fajl };
            // GetField returns null when the field name does not match, and SetValue then throws,
            // so these names must follow the class's private fields exactly.
            typeof(PdvPrijavaTaxis).GetField("_nazivFirme", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pdv, "Demo d.o.o.");
            typeof(PdvPrijavaTaxis).GetField("_knj", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pdv, "001");

            // Import must run before SnimiXml, which writes the data that Import loaded.
            Assert.True(pdv.Import());
            // SnimiXml opens the save dialog, so it runs inside the helper that confirms it.
            UzPotvrduSnimanja(() => Assert.True(pdv.SnimiXml()));

            var xml = XDocument.Load(fajl);
            File.Delete(fajl);
            Assert.Equal("PR_PDV_2025", xml.Root.Name.LocalName);
            Assert.Equal("02000001", Vrijednost(xml, "PIB"));
            Assert.Equal("2025", Vrijednost(xml, "Godina"));
            Assert.Equal("11", Vrijednost(xml, "Mjesec"));
            // Amounts are rounded to cents; the 2025 form takes the 15% base (Polje10_15) as field 11.
            Assert.Equal(10000.13m, decimal.Parse(Vrijednost(xml, "Iznos10"), CultureInfo.InvariantCulture));
            Assert.Equal(300m, decimal.Parse(Vrijednost(xml, "Iznos11"), CultureInfo.InvariantCulture));
            Assert.Equal(2100.02m, decimal.Parse(Vrijednost(xml, "Iznos14"), CultureInfo.InvariantCulture));
        }

        [Fact]
        public void Vat_returns_before_2025_take_the_old_field_map_and_default_rates_and_a_missing_month_is_refused()
        {
            // In the old field map, Polje10_7 of 700 is expected as Iznos11 and Polje12 of 1050 as
            // Iznos13.
            UpisiPdvObr("2024", "11", 5000m, 700m, 300m, 1050m);
            var pdv = new PdvPrijavaTaxis { Godina = "2024", Mesec = "11" };

            Assert.True(pdv.ImportPre2025());
            var obrazac = pdv.ObrazacPortalVatReturn;
            Assert.Equal(5000m, obrazac.Iznos10);
            Assert.Equal(700m, obrazac.Iznos11);
            Assert.Equal(1050m, obrazac.Iznos13);
            // The row has no rates, so the 21 and 7 come from ImportPre2025 itself.
            Assert.Equal(21m, obrazac.ProcenatOpsteStope);
            Assert.Equal(7m, obrazac.ProcenatPosebneStope);

            // No row for month 10 is written here, so both import paths return false.
            Assert.False(new PdvPrijavaTaxis { Godina = "2024", Mesec = "10" }.ImportPre2025());
            Assert.False(new PdvPrijavaTaxis { Godina = "2025", Mesec = "10" }.Import());
        }

        [Fact]
        public void Corporate_tax_return_lines_are_saved_and_read_back_and_a_second_save_updates_them()
        {
            // PrijavaPdFormIrms: the view model reads the line definitions (Formulari\PdDefinicija2025.xml) and
            // the stored amounts; "Snimi" saves the lines through TaxisContext.InsertPdObrazac.
            var vm = new PdPrijavaVmIrms();
            // ProcitajDefiniciju loads the line definitions together with any amounts already
            // stored, which is why the second view model sees the saved values.
            vm.ProcitajDefiniciju();
            vm.PdObrazac.First(s => s.RedniBroj == "001").Iznos1 = 1234.56m;
            vm.PdObrazac.First(s => s.RedniBroj == "015a").Iznos1 = 10m;
            // Lines are picked by RedniBroj; First throws if the definition lacks 001 or 015a.
            vm.Snimi();

            // A fresh view model reads the data back from the store rather than reusing the first
            // one's lines.
            var ucitan = new PdPrijavaVmIrms();
            ucitan.ProcitajDefiniciju();
            Assert.Equal(1234.56m, ucitan.PdObrazac.First(s => s.RedniBroj == "001").Iznos1);
            Assert.Equal(10m, ucitan.PdObrazac.First(s => s.RedniBroj == "015a").Iznos1);

            ucitan.PdObrazac.First(s => s.RedniBroj == "001").Iznos1 = 99m;
            // The second save goes through the same header as the first.
            ucitan.Snimi();

            var stavke = TaxisContext.PdList(ucitan.Zaglavlje, BilansTipEnum.Pd);
            Assert.Equal(99m, Assert.Single(stavke, s => s.RedniBroj == "001").Iznos1);
            Assert.Equal(ucitan.PdObrazac.Count, stavke.Count);
        }

        [Fact]
        public void Financial_statement_is_serialised_with_its_header_and_stored_lines()
        {
            // FinansijskiIskazForm's Load: the header store and the balance archive its lines also update.
            TaxisContext.Inic(NorvovikKonekcija.ConString);
            Norvovik.Bilans.Data.DAL.ProveriBazu();
            // The first existing header is reused, and a header for the working year is created
            // only when there is none.
            var zaglavlje = TaxisContext.BilansZaglavljes.FirstOrDefault() ?? TaxisContext.GetBilansZaglavlje(new BilansZaglavlje(NorvovikSys.GodinaInt));
            TaxisContext.InsertBilanStavke(new List<BilansStavka>
            {
                new BilansStavka { BilansZaglavljeId = zaglavlje.Id, Tip = (int)BilansTipEnum.BilansStanje, RedniBroj = "002", Pozicija = "Stalna imovina", GrupaRacuna = "0", Iznos1 = 1500m, Iznos2 = 1200m },
                new BilansStavka { BilansZaglavljeId = zaglavlje.Id, Tip = (int)BilansTipEnum.BilansStanje, RedniBroj = "001", Pozicija = "Upisani a neuplaćeni kapital", GrupaRacuna = "00", Iznos1 = 0m, Iznos2 = 0m },
                new BilansStavka { BilansZaglavljeId = zaglavlje.Id, Tip = (int)BilansTipEnum.BilansUspeha, RedniBroj = "201", Pozicija = "Prihodi od prodaje", GrupaRacuna = "60", Iznos1 = 9000m, Iznos2 = 8000m }
            });

            // The serializer output has no XML declaration; XDocument.Parse reads it directly.
            var xml = XDocument.Parse(XmlSerializerExtension.SerializeWithoutDeclaration(FinansijskiIskazForm.Iskazi(zaglavlje)));

            Assert.Equal("FinansijskiIskazi", xml.Root.Name.LocalName);
            var zaglavljeXml = xml.Root.Element("Zaglavlje");
            Assert.Equal(NorvovikSys.GodinaInt.ToString(), zaglavljeXml.Element("Godina").Value);
            Assert.Equal("Demo d.o.o.", zaglavljeXml.Element("NazivObveznika").Value);
            var bilansStanja = xml.Root.Element("BilanStanja").Elements("Stavka").ToList();
            Assert.Equal(new[] { "001", "002" }, bilansStanja.Select(s => s.Element("RedniBroj").Value));
            Assert.Equal(1500m, decimal.Parse(bilansStanja[1].Element("Iznos1").Value, CultureInfo.InvariantCulture));
            var bilansUspjeha = Assert.Single(xml.Root.Element("BilanUspjeha").Elements("Stavka"));
            Assert.Equal("Prihodi od prodaje", bilansUspjeha.Element("Pozicija").Value);
        }

        /// <summary>
        /// Opens the financial statements form as the menu does (its licence warning is closed when it shows) on
        /// the statement at the given place in its list.
        /// </summary>
        static FinansijskiIskazForm OtvoriIskaz(int iskaz)
        {
            FinansijskiIskazForm forma;
            // While the constructor runs, every window that is not the statements form is closed.
            // Disposing the timer right after construction stops that, so later windows are left
            // alone.
            using (var tajmer = new Timer { Interval = 100 })
            {
                tajmer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => !(f is FinansijskiIskazForm)).ToList().ForEach(f => f.Close());
                tajmer.Start();
                forma = new FinansijskiIskazForm();
            }
            // Show is non-modal, so the test keeps running. Find searches child controls
            // recursively, and Single throws if the name is missing or repeated.
            forma.Show();
            ((ComboBox)forma.Controls.Find("cmbIskaz", true).Single()).SelectedIndex = iskaz;
            return forma;
        }

        [Fact]
        public void Financial_statement_lines_added_in_the_form_are_saved_edited_and_shown_when_it_is_reopened()
        {
            // "Dodaj stavku" adds a line to the cash-flow statement, its cells are typed in and "Snimi" saves the
            // lines through TaxisContext; the grid's own new row is off (Mono's DataGridView fails on it).
            var forma = OtvoriIskaz(3);
            var grid = (DataGridView)forma.Controls.Find("gridStavke", true).Single();
            foreach (var (redniBroj, iznos1, iznos2) in new[] { ("301", 1500m, 1200m), ("302", 2500m, 2000m) })
            {
                ((Button)forma.Controls.Find("btnDodaj", true).Single()).PerformClick();
                // After Dodaj, the current cell is the new row's RedniBroj cell, and the other
                // cells of that row are set through CurrentRow.
                Assert.Equal("RedniBroj", grid.CurrentCell.OwningColumn.Name);
                grid.CurrentCell.Value = redniBroj;
                grid.CurrentRow.Cells["Iznos1"].Value = iznos1;
                grid.CurrentRow.Cells["Iznos2"].Value = iznos2;
            }
            ((Button)forma.Controls.Find("btnSnimi", true).Single()).PerformClick();
            // The form is closed before it is reopened, so the new one loads the lines from the
            // database instead of keeping the grid's own values.
            forma.Close();

            forma = OtvoriIskaz(3);
            grid = (DataGridView)forma.Controls.Find("gridStavke", true).Single();
            // The 0 format drops decimals, so 1500m shows as 1500. The rows must come back in 301,
            // 302 order.
            Assert.Equal(new[] { "301:1500:1200", "302:2500:2000" }, grid.Rows.Cast<DataGridViewRow>().Select(r => $"{r.Cells["RedniBroj"].Value}:{r.Cells["Iznos1"].Value:0}:{r.Cells["Iznos2"].Value:0}"));
            grid.Rows[1].Cells["Iznos1"].Value = 2600m;
            ((Button)forma.Controls.Find("btnSnimi", true).Single()).PerformClick();
            forma.Close();

            var zaglavlje = TaxisContext.BilansZaglavljes.First(z => z.Godina == NorvovikSys.GodinaInt);
            // Reading through TaxisContext rather than the grid shows that the edit reached the
            // store.
            Assert.Equal(2600m, TaxisContext.PdList(zaglavlje, BilansTipEnum.TokoviGotovineDir).Single(s => s.RedniBroj == "302").Iznos1);
        }
    }
}
