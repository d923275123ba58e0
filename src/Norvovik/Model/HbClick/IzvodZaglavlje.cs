/*
 * Parses the header line of the fixed-width statement by position: account, name, statement
 * number, date and record type.
 */
using System;
using System.Globalization;

namespace Norvovik.Model.HbClick
{
    public class IzvodZaglavlje
    {
        public string? BrojRacuna { get; set; }
        public string? Naziv { get; set; }
        public int BrojIzvoida { get; set; }
        public DateTime DatumIzvoda { get; set; }
        public string? InfoOBanci { get; set; }
        public int TipSloga { get; set; }

        public IzvodZaglavlje()
        {
        }

        /// <summary>
        /// A null or empty line leaves every property at its default. Otherwise the line must reach
        /// 250 characters and the number and type fields must be digits, or Substring or Convert
        /// throws.
        /// </summary>
        public IzvodZaglavlje(string slog)
        {
            if (string.IsNullOrEmpty(slog))
            {
                return;
            }
            this.BrojRacuna = slog.Substring(0, 18);
            this.Naziv = slog.Substring(18, 35);
            this.BrojIzvoida = Convert.ToInt32(slog.Substring(53, 3));
            var dat = slog.Substring(56, 6);
            // 1645 101222
            DateTime d;
            // The DDMMYY field is rebuilt as 20YY-MM-DD before parsing with the invariant culture,
            // and an unparsable date leaves DatumIzvoda at its default.
            if (DateTime.TryParse("20" + dat.Substring(4, 2)+"-"+ dat.Substring(2, 2) + "-" + dat.Substring(0, 2), CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
            {
                this.DatumIzvoda = d;
            }
            this.TipSloga = Convert.ToInt32(slog.Substring(249, 1));
        }
  
    }
}
