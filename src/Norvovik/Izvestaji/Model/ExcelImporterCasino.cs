/*
 * Reads the first worksheet of an Excel workbook and turns every row after the header into a
 * RedCasino. Each row is collected cell by cell into a RedExcel, with columns numbered from 1, and
 * RedCasino's constructor then parses the date and amount out of it. A workbook with no sheets
 * gives an empty list.
 */
using System.Collections.Generic;
using C1.C1Excel;


namespace Norvovik.Izvestaji.Model
{
    public class ExcelImporterCasino
    {
        public IList<RedCasino> ImportFajl(string ime)
        {
            var listaCasino = new List<RedCasino>();

            var excel = new C1XLBook();
            excel.Load(ime);
            string excelSadrzaj = "";

            if (excel.Sheets.Count > 0)
            {
                XLSheet sheet = excel.Sheets[0];

                int brojReda = 0;
                // brojReda counts rows including the header, so it doubles as the row index passed
                // to GetCell; row 0 is skipped.
                foreach (XLRow red in sheet.Rows)
                {
                    if (brojReda == 0)
                    {
                        brojReda++;
                        continue;
                    }

                    int kolCnt = sheet.Columns.Count;
                    var redExcel = new RedExcel();

                    for (int kolona = 0; kolona < kolCnt; kolona++)
                    {
                        XLCell celija = sheet.GetCell(brojReda, kolona);
                        // Missing cells and null values become empty strings, which RedCasino's
                        // date and amount conversion cannot parse.
                        string sadrzaj = (celija != null && celija.Value != null) ? celija.Value.ToString() : "";
                        redExcel.SetKolona(sadrzaj, kolona + 1);
                    }

                    // A cell that fails to convert throws here and aborts the whole import.
                    listaCasino.Add(new RedCasino(redExcel));

                    excelSadrzaj += redExcel.ToString() + "\r\n";

                    brojReda++;
                }

            }

            return listaCasino;
        }
    }
}
