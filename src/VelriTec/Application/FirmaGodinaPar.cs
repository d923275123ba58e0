/*
 * Pairs a company code with a year and converts it to and from text of the form code-year, split
 * at the first dash. The constructors set the values directly, Parse builds a new pair from text,
 * and ToString writes it back.
 */
using System;

namespace VelriTec.Application
{
    public class FirmaGodinaPar
    {
        public FirmaGodinaPar(string firmaSifra, int godina)
        {
            FirmaSifra = firmaSifra;
            Godina = godina;
        }
        /// <summary>
        /// Without a dash, Godina stays null; with one, a non-numeric year becomes 0, because
        /// TryParse sets its output to 0 on failure.
        /// </summary>
        public FirmaGodinaPar(string fg)
        {
            var s = fg.Split(new char[] { '-' });
            if (s != null && s.Length != 0)
            {
                FirmaSifra = s[0];
                if (s != null && s.Length > 1) { int.TryParse(s[1], out int gd); Godina = gd; }
            }
        }

        public string FirmaSifra { get; set; }
        public int? Godina { get; set; }

        /// <summary>
        /// Starts from the current year, but TryParse overwrites it with 0 when a year part exists
        /// and is not numeric; only text without a dash keeps the current year.
        /// </summary>
        public static FirmaGodinaPar Parse(string fg)
        {
            string fs = ""; int god = DateTime.Today.Year;
            var s = fg.Split(new char[] { '-' });
            if (s != null && s.Length != 0)
            {
                fs = s[0];
                if (s != null && s.Length > 1) int.TryParse(s[1], out god);
            }

            return new FirmaGodinaPar(fs, god);
        }

        /// <summary>
        /// Pads the year to four digits, so 7 prints as 0007; a null Godina prints as nothing after
        /// the dash.
        /// </summary>
        public override string ToString()
        {
            return $"{FirmaSifra}-{Godina:0000}";
        }
    }
}
