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

                int p1 = 0;
                foreach (XLRow red in sheet.Rows)
                {
                    if (p1 == 0)
                    {
                        p1++;
                        continue;
                    }

                    int kolCnt = sheet.Columns.Count;
                    var redExcel = new RedExcel();

                    for (int p2 = 0; p2 < kolCnt; p2++)
                    {
                        XLCell celija = sheet.GetCell(p1, p2);
                        string sadrzaj = (celija != null && celija.Value != null) ? celija.Value.ToString() : "";
                        redExcel.SetKolona(sadrzaj, p2 + 1);
                    }

                    var casinoRed = new RedCasino(redExcel);

                    listaCasino.Add(casinoRed);

                    excelSadrzaj += redExcel.ToString() + "\r\n";

                    p1++;
                }

            }

            return listaCasino;
        }
    }
}
