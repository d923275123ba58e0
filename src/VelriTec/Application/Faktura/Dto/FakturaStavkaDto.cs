/*
 * Describes one invoice line and derives its VAT-inclusive unit price and line total from Cena,
 * Rabat and Stopa. Setting the VAT-inclusive price instead works backwards to Cena.
 */
using System;
using VelriTec.Models;

namespace VelriTec.Application.Faktura.Dto
{
    public class FakturaStavkaDto
    {
        public int Id { get; set; }
        public int FakturaId { get; set; } = 0;
        public int RedBroj { get; set; } = 0;
        public int? Sifra { get; set; } = 0;
        public string Artikal { get; set; }
        public decimal? Kolicina { get; set; }
        public decimal? Cena { get; set; }
        public decimal? Iznos { get; set; }
        public decimal? Rabat { get; set; } = 0.0M;
        public decimal? RabatEx { get; set; }
        public string Tarifa { get; set; }
        public decimal? Stopa { get; set; } = 0.0M;
        public string Opis { get; set; }
        public decimal IznosSaPdv
        {
            // Quantity times the 4-place gross price, rounded to 2 places with halves away from
            // zero: 3 × 12.3456 = 37.0368 → 37.04. The setter discards its value.
            get => decimal.Round(Kolicina.GetValueOrDefault() * CenaSaPdv, 2, MidpointRounding.AwayFromZero);
            set
            {
            }
        }

        public decimal CenaSaPdv
        {
            // Rabat is taken off and Stopa added, both as percents, then rounded to 4 places with
            // decimal.Round's default half-to-even rule. For example, Cena 100, Rabat 10 and Stopa
            // 20 give 100 × 0.9 × 1.2 = 108.
            get => decimal.Round(Cena.GetValueOrDefault() * (1 - Rabat.GetValueOrDefault() / 100) * (1 + Stopa.GetValueOrDefault() / 100), 4);
            set
            {
                // Skipped for zero and for a 100 percent Rabat, where the divisor would be zero.
                if (value != 0 && Rabat.GetValueOrDefault() != 100)
                {
                    var pdvCenovnik = 1;
                    var devizniKurs = 100;
                    // Inverts the getter: 108 / ((1 + 20/100) × 0.9) = 100. A null Stopa makes the
                    // lifted result, and so Cena, null.
                    Cena = value / ((pdvCenovnik + Stopa / devizniKurs) * (1 - Rabat.GetValueOrDefault() / 100));
                }
            }
        }

        public virtual Artikal Art { get; set; }
    }
}
