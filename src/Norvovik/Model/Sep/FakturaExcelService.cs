/*
 * Reads invoices from the first sheet of an OpenXml workbook and returns one FakturaExcel per data
 * row. The header row is read first and passed to the static FakturaExcel.SetZaglavlje. After
 * that, each column is found by name through GetKolonaIndex, so the header must be set before any
 * lookup. Rows are read from the second row until the first row whose first cell is empty. Some
 * columns are required and the rest are optional. Nothing is caught, so a missing column or a bad
 * cell in any row throws and ends the whole import.
 */
using Norvovik.Global;
using Norvovik.Model.PrimaTech;
using Norvovik.Util;
using VelriTec.Db;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Norvovik.Model.Sep
{
    public class FakturaExcelService
    {
        public List<FakturaExcel> ImportFakturaExcel(string fajl)
        {
            // The company PIB is read once and given to every FakturaExcel created below.
            string pib = NorvovikSys.FirmaP.Pib;

            List<FakturaExcel> fakture = new List<FakturaExcel>();

            C1.C1Excel.C1XLBook xlb = new C1.C1Excel.C1XLBook();

            xlb.Load(fajl, C1.C1Excel.FileFormat.OpenXml);
            // Only the first sheet is read. Any other sheets are ignored.
            var xlsh = xlb.Sheets[0];

            List<string> zaglavija = new List<string>();
            // Every header cell is read; a blank header cell is kept as an empty name so later
            // names stay lined up with their column index.
            for (int i = 0; i < xlsh.Rows[0].CellCount; i++)
            {
                if (xlsh.Rows[0].GetCell(i).Value != null)
                {
                    zaglavija.Add(xlsh.Rows[0].GetCell(i).Value.ToString());
                }
                else
                {
                    zaglavija.Add(string.Empty);
                }
            }
            // SetZaglavlje is static, so this header applies to every later GetKolonaIndex call,
            // including calls made outside this method.
            FakturaExcel.SetZaglavlje(zaglavija.ToArray());

            for (int i = 1; i < xlsh.Rows.Count; i++)
            {
                // Rows after the first blank cell in column 0 are never read. For example, if rows
                // 1 to 5 are filled and row 6 is blank, five invoices come back, even when rows 7
                // and later hold data.
                if (xlsh[i, 0].Value == null)
                {
                    break;
                }

                FakturaExcel fakturaExcel = new FakturaExcel(pib);
                // The lookup runs again for each row, so a missing required column throws on the
                // first data row. A sheet with no data rows returns an empty list without checking
                // the columns.
                int KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.JikrName);
                if (KolonaIndex == -1)
                {
                    throw new Exception("Nije pronađena kolona JIKR u excel fajlu");
                }

                // A required column whose cell is empty throws NullReferenceException here,
                // because Value.ToString() is called without a null check.
                fakturaExcel.JIKR = xlsh[i, KolonaIndex].Value.ToString();

                KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.DatumFiskalizovanjaName);
                if (KolonaIndex == -1)
                {
                    throw new Exception("Nije pronađena kolona Datum fiskalizovanja u excel fajlu");
                }

                // DateTime.Parse uses the current culture, so the same cell text can give
                // different dates or fail on machines with other regional settings.
                fakturaExcel.DatumFiskalizovanja = DateTime.Parse(xlsh[i, KolonaIndex].Value.ToString());

                KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.DatumIzdavanjaName);
                if (KolonaIndex == -1)
                {
                    throw new Exception("Nije pronađena kolona Datum izdavanja u excel fajlu");
                }

                fakturaExcel.DatumIzdavanja = DateTime.Parse(xlsh[i, KolonaIndex].Value.ToString());

                KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.TaxPeriodName);
                if (KolonaIndex > -1)
                {
                    fakturaExcel.TaxPeriod = xlsh[i, KolonaIndex].Value.ToString();
                }

                KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.IkoFRacunaName);
                if (KolonaIndex == -1)
                {
                    throw new Exception("Nije pronađena kolona IKOF računa u excel fajlu");
                }

                fakturaExcel.IKOFRacuna = xlsh[i, KolonaIndex].Value.ToString();

                KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.TipRacunaName);
                if (KolonaIndex > -1)
                {
                    fakturaExcel.TipRacuna = xlsh[i, KolonaIndex].Value.ToString();
                }

                KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.UkupnaCijenaName);
                if (KolonaIndex > -1)
                {
                    // decimal.Parse also uses the current culture, so the decimal separator in the
                    // cell must match the machine's setting.
                    fakturaExcel.UkupnaCijena = decimal.Parse(xlsh[i, KolonaIndex].Value.ToString());
                }

                KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.RedniBrojName);
                if (KolonaIndex == -1)
                {
                    throw new Exception("Nije pronađena kolona Redni broj u excel fajlu");
                }
                // The row number must be integer text. For example, "12.0" throws FormatException.
                fakturaExcel.RedniBroj = int.Parse(xlsh[i, KolonaIndex].Value.ToString());

                KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.KodPoslovneJediniceName);
                if (KolonaIndex > -1)
                {
                    fakturaExcel.KodPoslovneJedinice = xlsh[i, KolonaIndex].Value.ToString();
                }

                KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.ENUKodName);
                if (KolonaIndex > -1)
                {
                    fakturaExcel.ENUKod = xlsh[i, KolonaIndex].Value.ToString();
                }

                KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.ReferentniIKOFName);
                if (KolonaIndex > -1)
                {
                    // An empty cell gives null instead of throwing, unlike TipRacuna or Status
                    // just above and below.
                    fakturaExcel.ReferentniIKOF = xlsh[i, KolonaIndex].Value == null ? null : xlsh[i, KolonaIndex].Value?.ToString();
                }

                KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.DatumIzdavanjaOriginalnogRacunaName);
                if (KolonaIndex > -1)
                {
                    // An empty cell leaves the original issue date null. Otherwise it is parsed
                    // like the other dates.
                    fakturaExcel.DatumIzdavanjaOriginalnogRacuna = xlsh[i, KolonaIndex].Value == null ? (DateTime?)null :
                     DateTime.Parse(xlsh[i, KolonaIndex].Value.ToString());
                }

                KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.ImeKupcaName);
                if (KolonaIndex > -1)
                {
                    // The customer name and PIB become null when their cells are empty.
                    fakturaExcel.ImeKupca = xlsh[i, KolonaIndex].Value?.ToString();
                }

                KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.PIBKupcaName);
                if (KolonaIndex > -1)
                {
                    fakturaExcel.PIBKupca = xlsh[i, KolonaIndex].Value?.ToString();
                }

                KolonaIndex = FakturaExcel.GetKolonaIndex(FakturaExcel.StatusName);
                if (KolonaIndex > -1)
                {
                    // The column is optional, but if it is present an empty cell throws, because
                    // no null check is made.
                    fakturaExcel.Status = xlsh[i, KolonaIndex].Value.ToString();
                }

                fakture.Add(fakturaExcel);
            }

            return fakture;
        }
    }
}
