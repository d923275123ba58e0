/*
 * Reads payroll recap amounts in two passes over two workbooks. The first pass walks the template
 * workbook row by row from the tenth row, loads up to eleven cells into a RedExcelRek and keeps
 * rows that have both an amount and a Kolona10 value, remembering each row's index. The second
 * pass reads the amount at that same row, column index 7, from the other workbook and pairs it
 * with the template's description, Troskovi and Obaveze. The remaining classes hold data for
 * export and column settings.
 */
namespace Norvovik.Izvestaji.Model
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using C1.C1Excel;

    public class RedExcelRek : RedExcel
    {
        public string Kolona9 { get; set; }
        public string Kolona10 { get; set; }
        public string Kolona11 { get; set; }

        /// <summary>
        /// Stores the text under its 1-based column number; numbers outside 1 to 11 are ignored.
        /// </summary>
        public override void SetKolona(string sadrzaj, int broj)
        {
            switch (broj)
            {
                case (1):
                    this.Kolona1 = sadrzaj;
                    break;
                case (2):
                    this.Kolona2 = sadrzaj;
                    break;
                case (3):
                    this.Kolona3 = sadrzaj;
                    break;
                case (4):
                    this.Kolona4 = sadrzaj;
                    break;
                case (5):
                    this.Kolona5 = sadrzaj;
                    break;
                case (6):
                    this.Kolona6 = sadrzaj;
                    break;
                case (7):
                    this.Kolona7 = sadrzaj;
                    break;
                case (8):
                    this.Kolona8 = sadrzaj;
                    break;
                case (9):
                    this.Kolona9 = sadrzaj;
                    break;
                case (10):
                    this.Kolona10 = sadrzaj;
                    break;
                case (11):
                    this.Kolona11 = sadrzaj;
                    break;
            }
        }
    }

    /// <summary>
    /// One recap line; RedUObrascu holds the template row the entry came from.
    /// </summary>
    public class RedRekapitulacija
    {
        public string Opis { get; set; }

        public decimal Iznos { get; set; }

        public string Troskovi { get; set; }

        public string Obaveze { get; set; }

        public int RedUObrascu { get; set; }

        public RedRekapitulacija()
        {
            Iznos = 0M;
        }

        /// <summary>
        /// Joins Kolona1 and Kolona2 with no separator to form the description and parses Kolona8
        /// as the amount. The " €" suffix is dropped, line breaks become spaces and then all spaces
        /// are removed, so "1 234.50 €" becomes 1234.50. The invariant culture expects a point as
        /// the decimal separator, and Kolona8 must not be null.
        /// </summary>
        public RedRekapitulacija(RedExcelRek red, int redUObrascu)
        {
            Opis = red.Kolona1 + red.Kolona2;
            string kolona8 = red.Kolona8.Replace(" €", "");
            kolona8 = kolona8.Replace('\n', ' ');
            kolona8 = kolona8.Replace(" ", "");
            Iznos = Convert.ToDecimal(kolona8, CultureInfo.InvariantCulture);
            Troskovi = red.Kolona10;
            Obaveze = red.Kolona11;
            this.RedUObrascu = redUObrascu;
        }

    }

    public class ExcelImporterPlate
    {
        public IList<RedRekapitulacija> ImportFajl(string ime, string imePodloga)
        {
            List<RedRekapitulacija> redovi = new List<RedRekapitulacija>();
            C1XLBook knjiga = new C1XLBook();
            knjiga.Load(imePodloga);
            if (knjiga.Sheets.Count > 0)
            {
                XLSheet xlSheet = knjiga.Sheets[0];
                int brojac = 0;
                foreach (XLRow row in xlSheet.Rows)
                {
                    // Rows 0 to 8 are skipped; from then on brojac equals the zero-based row index
                    // used with GetCell.
                    if (brojac < 9)
                    {
                        brojac++;
                        continue;
                    }
                    int j = 11;
                    RedExcelRek red = new RedExcelRek();
                    for (int i = 0; i < j; i++)
                    {
                        // A failing cell read is written to the console and that column stays
                        // unset, so the row can still be used.
                        try
                        {
                            object value = xlSheet.GetCell(brojac, i).Value;
                            if (value != null)
                            {
                                string sadrzaj = value.ToString();
                                red.SetKolona(sadrzaj, (i + 1));
                            }

                        }
                        catch (Exception ex)
                        {

                            Console.WriteLine(ex);
                        }


                    }

                    // Only rows with text in both Kolona8 and Kolona10 are kept. A Kolona8 that
                    // doesn't parse throws from the constructor, which is outside the try, so it
                    // ends the import.
                    if (!string.IsNullOrEmpty(red.Kolona10) && !string.IsNullOrEmpty(red.Kolona8))
                    {
                        redovi.Add(new RedRekapitulacija(red, brojac));
                    }

                    brojac++;

                }

            }

            // drugi dio
            var rekRedovi = new List<RedRekapitulacija>(); 
            C1XLBook knjiga2 = new C1XLBook();
            knjiga2.Load(ime);
            if (knjiga2.Sheets.Count > 0)
            {
                XLSheet xlSheet = knjiga2.Sheets[0];
                int brojac = 0; 
                foreach (var redRek in redovi)
                {
                    // The row index recorded in the first pass picks the row in the second
                    // workbook, so both files need the same row layout.
                    brojac = redRek.RedUObrascu;
                    try
                    {
                        // Column index 7 is the same column as Kolona8 in the template. An empty
                        // cell or a parse error skips that row, so the result can hold fewer
                        // entries than the first pass kept. RedUObrascu is not copied and stays 0.
                        object value = xlSheet.GetCell(brojac, 7).Value;
                        if (value != null)
                        {
                            string sadrzaj = value.ToString();
                            decimal iznos = Convert.ToDecimal(sadrzaj.Replace(" €", "").Replace('\n', ' ').Replace(" ", ""), CultureInfo.InvariantCulture); ;
                            rekRedovi.Add(new RedRekapitulacija() { Iznos = iznos, Troskovi = redRek.Troskovi, Obaveze = redRek.Obaveze, Opis = redRek.Opis});
                        }

                    }
                    catch (Exception ex)
                    {

                        Console.WriteLine(ex);
                    }
                }
            }

            return rekRedovi;
        }
    }

    public class ExportParam
    {
        public string Fajl { get; set; }
        public string Kolone { get; set; }

    }

    /// <summary>
    /// Describes one export column. ParsirajZaglavlje fills Zaglavlje, Format and Tip, and Tip
    /// decides how cells are parsed, styled and totalled.
    /// </summary>
    public class KolonaInfo
    {

        public string Zaglavlje { get; set; }

        public string Format { get; set; }

        public int Sirina { get; set; }

        public bool Suma { get; set; }

        public int Poravnanje { get; set; }

        public DataType Tip { get; set; }
    }

    public class ColInfo
    {

        public string FormatString { get; set; }

        public DataType DataType { get; set; }

        public ColType Type { get; set; }

        public string DataTypeQualifier { get; set; }

    }

    /// <summary>
    /// One parsed cell: Text is the raw field and Value the converted decimal, DateTime or string.
    /// </summary>
    public class CellEx
    {
        public int Index { get; set; }
        public string Text { get; set; }
        public object Value{ get; set; }

    }

}
