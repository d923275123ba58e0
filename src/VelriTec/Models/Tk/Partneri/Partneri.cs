/*
 * Partneri wraps a list of partner records from an OData-style response. PartnerEntity has the
 * same fields in a flat form alongside the metadata string, matching a single-entity response.
 */
using System.Collections.Generic;

namespace VelriTec.Models.Tk.Partneri
{
    public class Partneri
    {
        public string odatametadata { get; set; }
        /// <summary>
        /// Starts as an empty list, so code can iterate it right after construction; input that
        /// sets it explicitly to null can still replace it.
        /// </summary>
        public List<Value> value { get; set; } = new List<Value>();
    }

    public class Value
    {
        public string Ref_Key { get; set; }
        public string DataVersion { get; set; }
        public bool DeletionMark { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Mesto { get; set; }
        public string Adresa { get; set; }
        /// <summary>
        /// Pib and PdvBroj are strings, so leading zeros and any non-digit characters are kept.
        /// </summary>
        public string Pib { get; set; }
        public string PdvBroj { get; set; }
        public bool Predefined { get; set; }
        public string PredefinedDataName { get; set; }
    }

    public class PartnerEntity
    {
        public string odatametadata { get; set; }
        public bool Predefined { get; set; }
        public string DataVersion { get; set; }
        public string Ref_Key { get; set; }
        public string PredefinedDataName { get; set; }
        public string Code { get; set; }
        public string Mesto { get; set; }
        public string PdvBroj { get; set; }
        public string Description { get; set; }
        public bool DeletionMark { get; set; }
        public string Pib { get; set; }
        public string Adresa { get; set; }
    }
}
