/*
 * Holds one worksheet row as up to eight text columns and parses it into a typed casino row. The
 * importer fills a RedExcel through SetKolona with 1-based column numbers, then passes it to
 * RedCasino's constructor. Columns 1 and 6 are converted to a date and an amount, and the rest are
 * copied as text.
 */
using System;

namespace Norvovik.Izvestaji.Model
{

    public class RedExcel
    {
        public string Kolona1 { get; set; }
        public string Kolona2 { get; set; }
        public string Kolona3 { get; set; }
        public string Kolona4 { get; set; }
        public string Kolona5 { get; set; }
        public string Kolona6 { get; set; }
        public string Kolona7 { get; set; }
        public string Kolona8 { get; set; }

        #region Serializacija

        /// <summary>
        /// Joins all eight columns with semicolons, and a null column prints as empty text, e.g.
        /// "a;;c;;;;;".
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0};{1};{2};{3};{4};{5};{6};{7}", Kolona1, Kolona2, Kolona3
                , Kolona4, Kolona5, Kolona6, Kolona7, Kolona8);
        }
        #endregion
        /// <summary>
        /// Numbers outside 1 to 8 fall through the switch and are ignored, so a sheet with more
        /// than eight columns loses the rest.
        /// </summary>
        public virtual void SetKolona(string sadrzaj, int broj)
        {
            switch (broj)
            {
                case 1:
                    Kolona1 = sadrzaj;
                    break;
                case 2:
                    Kolona2 = sadrzaj;
                    break;
                case 3:
                    Kolona3 = sadrzaj;
                    break;
                case 4:
                    Kolona4 = sadrzaj;
                    break;
                case 5:
                    Kolona5 = sadrzaj;
                    break;
                case 6:
                    Kolona6 = sadrzaj;
                    break;
                case 7:
                    Kolona7 = sadrzaj;
                    break;
                case 8:
                    Kolona8 = sadrzaj;
                    break;
            }
        }
    }

    public class RedCasino
    {
        public DateTime GameDate { get; set; }
        public string Movement { get; set; }
        public string Station { get; set; }
        public string Konto { get; set; }
        public string CreditDebit { get; set; }
        public decimal Amount { get; set; }
        public string ChipCash { get; set; }

        public RedCasino()
        {
            Amount = 0;
        }

        /// <summary>
        /// Column 8 is not used. Both conversions follow the current culture. A null column yields
        /// DateTime.MinValue or 0, while an empty or malformed string throws FormatException.
        /// </summary>
        public RedCasino(RedExcel red)
        {
            Movement = red.Kolona2;
            Station = red.Kolona3;
            Konto = red.Kolona4;
            CreditDebit = red.Kolona5;
            ChipCash = red.Kolona7;
            GameDate = Convert.ToDateTime(red.Kolona1);
            Amount = Convert.ToDecimal(red.Kolona6);
        }
    }
}
