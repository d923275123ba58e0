/*
 * Carries invoice search criteria and implements IDokumentFilter; unlike PdvFilterInput, Mesec
 * here sets no dates.
 */
using System;

namespace VelriTec.Application.Faktura.Dto
{
    public class FakturaFilter : IDokumentFilter
    {
        public int? PromenaId { get; set; }
        public string Partner { get; set; }
        public string Objekat { get; set; }
        public DateTime? OdDatuma { get; set; }
        public DateTime? DoDatuma { get; set; }
        public int? Mesec { get; set; }
    }
}
