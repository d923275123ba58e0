using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using Microsoft.Extensions.Logging;
using Norvovik.Model;
using Norvovik.Util;
using Norvovik.View;
using Xunit;

namespace Norvovik.Tests
{
    /// <summary>
    /// The ComponentOne stand-ins as a form of the program uses them: its own handlers bind the grids, the
    /// docking tab raises the event that builds the second page.
    /// </summary>
    [Collection("Program")]
    public class KontroleTests
    {
        public KontroleTests(Okruzenje okruzenje)
        {
            if (ApplicationLogging.LoggerFactory == null)
                ApplicationLogging.LoggerFactory = new LoggerFactory();
        }

        [Fact]
        public void Epitome_import_form_shows_the_file_in_its_grid_and_the_journal_on_the_second_tab()
        {
            string fajl = Path.Combine(Path.GetTempPath(), "epitome-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".txt");
            string Iznos(decimal d) => d.ToString(CultureInfo.CurrentCulture);
            File.WriteAllText(fajl,
                $"240000\t2025-02-03\tRealizacija sobe\tR-1\t0\t{Iznos(250.75m)}\t101\n" +
                $"226000\t2025-02-03\tKartica\tK-1\t{Iznos(200m)}\t0\t101\n" +
                $"226000\t2025-02-03\tKartica\tK-2\t{Iznos(50.75m)}\t0\t102\n", new UTF8Encoding(false));
            var forma = new FormImportEpitome();
            try
            {
                forma.Show();
                T Kontrola<T>(string ime) where T : Control => (T)forma.Controls.Find(ime, true).Single();
                var uvoz = Kontrola<C1FlexGrid>("flexCasino");
                var nalog = Kontrola<C1FlexGrid>("flexNalog");

                // What choosing the file in the open dialog leaves behind: its path, and Import enabled.
                Kontrola<TextBox>("textBox1").Text = fajl;
                var import = Kontrola<Button>("btnImport");
                import.Enabled = true;
                import.PerformClick();

                // Row 0 is the header row: the three lines of the file follow it, each bound to its item.
                Assert.Equal(4, uvoz.Rows.Count);
                Assert.Equal("226000", uvoz.GetData(2, "Konto"));
                Assert.Equal(50.75m, Convert.ToDecimal(uvoz.GetData(3, "Duguje")));
                Assert.Equal("102", ((RedEpitomeImport)uvoz.Rows[3].DataSource).Rj);

                // The journal is built when its tab is opened; the two card lines become one summed debit.
                Kontrola<C1DockingTab>("dockingTabImport").SelectedIndex = 1;

                var konta = Enumerable.Range(1, nalog.Rows.Count - 1).Select(r => (string)nalog.GetData(r, "Konto")).ToArray();
                Assert.Equal(new[] { "240000", "226000" }, konta);
                Assert.Equal(250.75m, Convert.ToDecimal(nalog.GetData(1, "Potrazuje")));
                Assert.Equal(250.75m, Convert.ToDecimal(nalog.GetData(2, "Duguje")));
            }
            finally
            {
                forma.Close();
                forma.Dispose();
                File.Delete(fajl);
            }
        }
    }
}
