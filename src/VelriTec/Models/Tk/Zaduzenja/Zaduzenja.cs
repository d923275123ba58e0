using System;
using System.Collections.Generic;

namespace VelriTec.Models.Tk.Zaduzenja
{
    /// <summary>
    /// OData list response for charge documents (Document_Zaduzenja); value starts empty.
    /// </summary>
    public class Zaduzenja
    {
        public string odatametadata { get; set; }
        public List<Value> value { get; set; } = new List<Value>();
    }

    /// <summary>
    /// One charge document: a goods calculation sent to the store, with the supplier's invoice.
    /// </summary>
    public class Value
    {
        public string Ref_Key { get; set; }
        public string DataVersion { get; set; }
        public bool DeletionMark { get; set; }
        public string Number { get; set; }
        public DateTime Date { get; set; }
        public bool Posted { get; set; }
        public string Partner_Key { get; set; }
        public string Opis { get; set; }
        public string BrojRacuna { get; set; }
        public DateTime DatumRacuna { get; set; }
        public decimal IznosRacuna { get; set; }
        public string Prodavnica_Key { get; set; }
        public string Dokument { get; set; }
        public decimal Zaduzenje { get; set; }
    }

    /// <summary>
    /// The charge document as the server returns it after it is created.
    /// </summary>
    public class ZaduzenjeEntity
    {
        public string odatametadata { get; set; }
        public string Ref_Key { get; set; }
        public string DataVersion { get; set; }
        public bool DeletionMark { get; set; }
        public string Number { get; set; }
        public DateTime Date { get; set; }
        public bool Posted { get; set; }
        public string Partner_Key { get; set; }
        public string Opis { get; set; }
        public string BrojRacuna { get; set; }
        public DateTime DatumRacuna { get; set; }
        public decimal IznosRacuna { get; set; }
        public string Prodavnica_Key { get; set; }
        public string Dokument { get; set; }
        public decimal Zaduzenje { get; set; }
    }
}
