/*
 * Holds optional document filter values: PromenaId, Partner, Objekat, a date range from OdDatuma
 * to DoDatuma, and Mesec.
 */
using System;

namespace VelriTec.Application
{
    public class DokumentFilter : IDokumentFilter
    {
        public int? PromenaId { get; set; }
        public string Partner { get; set; }
        public string Objekat { get; set; }
        public DateTime? OdDatuma { get; set; }
        public DateTime? DoDatuma { get; set; }
        public int? Mesec { get; set; }
    }
}
