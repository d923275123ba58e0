/*
 * Parses the closing totals line of the fixed-width statement by position. It reads the same
 * account, name, number and date fields as the header, then the opening balance, debit and credit
 * totals, new balance, group number, item count and bank mark.
 */
using System;
using System.Globalization;

namespace Norvovik.Model.HbClick
{
    public class IzvodZbir
    {
        public string? BrojRacuna { get; set; }
        public string? Naziv { get; set; }
        public int BrojIzvoida { get; set; }
        public DateTime DatumIzvoda { get; set; }
        public decimal PocetnoStanje { get; set; }
        public decimal Duguje { get; set; }
        public decimal Potrazuje { get; set; }
        public decimal NovoStanje { get; set; }
        public int RedniBrojGrupe { get; set; }
        public int BrojStavkiUGrupi { get; set; }
        public string? OznakaBanke { get; set; }
        public int TipSloga { get; set; }

        public IzvodZbir()
        {
        }

        /// <summary>
        /// An empty line leaves all defaults. Otherwise the slices run without gaps up to offset
        /// 250, so a shorter line throws, as do non-digit number, group, count or type fields.
        /// </summary>
        public IzvodZbir(string slog)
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
            // Uses the same DDMMYY to 20YY-MM-DD rebuild as the header, and a failed parse leaves
            // the default date.
            if (DateTime.TryParse("20" + dat.Substring(4, 2) + "-" + dat.Substring(2, 2) + "-" + dat.Substring(0, 2), CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
            {
                this.DatumIzvoda = d;
            }
            decimal pocetno;
            // Each of the four amounts is 15 digits in hundredths, so 000000000150000 becomes
            // 150000 and then 1500.00. An unparsable amount stays 0 without stopping the parse.
            if (decimal.TryParse(slog.Substring(62, 15), out pocetno))
            {
                this.PocetnoStanje = pocetno / 100;
            }
            decimal duguje;
            if (decimal.TryParse(slog.Substring(77, 15), out duguje))
            {
                this.Duguje = duguje / 100;
            }
            decimal potrazuje;
            if (decimal.TryParse(slog.Substring(92, 15), out potrazuje))
            {
                this.Potrazuje = potrazuje / 100;
            }
            decimal novo;
            if (decimal.TryParse(slog.Substring(107, 15), out novo))
            {
                this.NovoStanje = novo / 100;
            }
            this.RedniBrojGrupe = Convert.ToInt32(slog.Substring(122, 4));
            this.BrojStavkiUGrupi = Convert.ToInt32(slog.Substring(126, 6));
            this.OznakaBanke = slog.Substring(132, 117);
            this.TipSloga = Convert.ToInt32(slog.Substring(249, 1));
        }

  
    }
}
