/*
 * Parses one 250-character item record of the fixed-width statement into named fields by position.
 */
using System;

namespace Norvovik.Model.HbClick
{
    public class IzvodStavka
    {
        public int OznakaTrans { get; set; }
        public string? Racun { get; set; }
        public string? Naziv { get; set; }
        public string? Sediste { get; set; }
        public decimal Iznos { get; set; }
        public string? ModelZaduzenja { get; set; }
        public string? PozivNaBrojZaduzenja { get; set; }
        public string? ModelOdobrenja { get; set; }
        public string? PozivNaBrojOdobrenja { get; set; }
        public string? Sifra { get; set; }
        public string? Svrha { get; set; }
        public string? Reklamacija { get; set; }
        public string? OznakaBanke { get; set; }
        public string? Znak { get; set; }
        public string? TipSloga { get; set; }
        public IzvodStavka()
        {
        }

        /// <summary>
        /// Rejects null, empty and records shorter than 250 characters, and anything past the first
        /// 250 characters is ignored. If the first two characters are not an integer, the record is
        /// accepted but every field stays at its default. The slices tile the record without gaps
        /// (2, 18, 35, 10, 13, 2, 22, 2, 22, 2, 36, 26, 58, 1 and 1 characters, ending exactly at
        /// 250), and each is kept with its padding.
        /// </summary>
        public IzvodStavka(string slog)
        {
            if (string.IsNullOrEmpty(slog))
            {
                throw new ArgumentOutOfRangeException("Pogrešan slog - prazan string");
            }
            if (slog.Length < 250)
            {
                throw new ArgumentOutOfRangeException("Pogrešan slog - dužina manja od 250");

            }
            int oznaka;
            if (Int32.TryParse(slog.Substring(0, 2), out oznaka))
            {
                this.OznakaTrans = oznaka;
                this.Racun = slog.Substring(2, 18);
                this.Naziv = slog.Substring(20, 35);
                this.Sediste = slog.Substring(55, 10);
                decimal iznos;
                // The amount is stored in hundredths with no separator, so 0000000012345 becomes
                // 12345 and then 123.45. If it does not parse, Iznos stays 0 and the other fields
                // are still set.
                if (decimal.TryParse(slog.Substring(65, 13), out iznos))
                {
                    this.Iznos = iznos / 100;
                }
                this.ModelZaduzenja = slog.Substring(78, 2);
                this.PozivNaBrojZaduzenja = slog.Substring(80, 22);
                this.ModelOdobrenja = slog.Substring(102, 2);
                this.PozivNaBrojOdobrenja = slog.Substring(104, 22);
                this.Sifra = slog.Substring(126, 2);
                this.Svrha = slog.Substring(128, 36);
                this.Reklamacija = slog.Substring(164, 26);
                this.OznakaBanke = slog.Substring(190, 58);
                this.Znak = slog.Substring(248, 1);
                this.TipSloga = slog.Substring(249, 1);
            }
        }
    }
}
