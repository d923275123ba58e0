/*
 * Builds monthly periods for a year, each with its number, a month/year label and its first and
 * last day.
 */
using System;
using System.Collections.Generic;

namespace VelriTec.Models.Fakture
{
    public class PeriodFakture
    {
        public int Mesec { get; set; }
        public int Godina { get; set; }
        public string Naziv { get; set; }
        public DateTime OdDatuma { get; set; }
        public DateTime DoDatuma { get; set; }

        /// <summary>
        /// A past year yields all 12 months; any other year yields months 1 through the current
        /// month, so in May the loop stops before 6. DoDatuma is the first of the next month minus
        /// one day, so a leap-year February ends on the 29th. Naziv reuses the godina text as
        /// passed. int.Parse throws on non-numeric input.
        /// </summary>
        public static List<PeriodFakture> GetPeriodi (string godina)
        {
            var lista = new List<PeriodFakture>();
            int god = int.Parse(godina);

            int mmax = DateTime.Today.Month+1;

            if (god < DateTime.Today.Year) mmax = 13;

            for (int i = 1; i<mmax;i++)
            {
                var prvi = new DateTime(god, i, 1);

                var p = new PeriodFakture {  Godina=god, Mesec=i, Naziv=($"{i:00}/{godina}"), OdDatuma=prvi, DoDatuma=prvi.AddMonths(1).AddDays(-1)  };

                lista.Add(p);
            }
            return lista;
        }
    }
}
