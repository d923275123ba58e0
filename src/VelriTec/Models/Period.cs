/*
 * Holds a year, a date range, a year start and a PDV end date, with RokZaPorez defaulting to 15.
 * Nothing here keeps these values consistent.
 */
using System;

namespace VelriTec.Models
{
    public class Period
    {
        public int Godina { get; set; }
        public int RokZaPorez { get; set; } = 15;

        public DateTime DatumOd { get; set; }

        public DateTime DatumDo { get; set; }

        public DateTime PocetakGodine { get; set; }

        public DateTime PdvDatumDo { get; set; }
    }
}
