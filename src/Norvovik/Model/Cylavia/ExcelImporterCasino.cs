/*
 * Loads the first worksheet of an Excel workbook and turns each row after the first into a
 * RedCasino, whose constructor parses the cell texts. Names ending in .xlsx, in any letter case,
 * load as OpenXml, and all others as the older binary format. A workbook without sheets yields an
 * empty list.
 */
using C1.C1Excel;
using System.Collections.Generic;
using Norvovik.Izvestaji.Model;

namespace Norvovik.Model.Cylavia
{
    public class ExcelImporterCasino
    {
        public IList<RedCasino> ImportFajl(string ime)
        {
            List<RedCasino> redovi = new List<RedCasino>();
            C1XLBook c1XLBook = new C1XLBook();
            if (ime.ToLower().EndsWith(".xlsx"))
            {
                c1XLBook.Load(ime, FileFormat.OpenXml, true);
            } else
            {
                c1XLBook.Load(ime, FileFormat.Biff8);
            }

            string sadrzaj = "";
            if (c1XLBook.Sheets.Count > 0)
            {
                var sheet0 = c1XLBook.Sheets[0];
                // The counter is the sheet row index passed to GetCell, and row 0 is skipped as
                // the header.
                int red = 0;
                foreach (XLRow row in sheet0.Rows)
                {
                    if (red==0)
                    {
                        ++red;
                        continue;
                    }


                    int kolCount = sheet0.Columns.Count;
                    RedExcel r = new RedExcel();
                    for (int kol = 0; kol < kolCount; kol++)
                    {
                        XLCell celija = sheet0.GetCell(red, kol);
                        // A blank cell becomes an empty string, which RedCasino cannot convert for
                        // the date or amount column, so such a row throws and ends the whole
                        // import.
                        string sr = (celija != null && celija.Value != null) ? celija.Value.ToString() : "";
                        r.SetKolona(sr, kol + 1);
                    }
                    redovi.Add(new RedCasino(r));

                    sadrzaj = sadrzaj + r.ToString() + "\r\n";
                    ++red;
                } // foreach (XLRow row in sheet0.Rows)
            }  // if (c1XLBook.Sheets.Count > 0)

            return redovi;
        }
    }
}
