/*
 * Nalozi, Value and StavkaNaloga model full journal entries with their lines. NaloziSpisak and
 * NalogBroj carry only the key, date and number of each entry. NalogKontrolaRed holds per-entry
 * counts and totals for checking. Both namespace blocks declare into the same namespace.
 */
using System;
using System.Collections.Generic;

namespace VelriTec.Models.Tk.Nalozi
{
    public class Nalozi
    {
        public string odatametadata { get; set; }
        public Value[] value { get; set; }
    }

    public class Value
    { 
        public string Ref_Key { get; set; }
        public string DataVersion { get; set; }
        public bool DeletionMark { get; set; }
        public string Number { get; set; }
        /// <summary>
        /// DateTime here is not nullable, so a date absent from the input is left at
        /// default(DateTime) rather than null.
        /// </summary>
        public DateTime Date { get; set; }
        public bool Posted { get; set; }
        public string Nalog { get; set; }
        /// <summary>
        /// Stays null when no lines are supplied, so callers must check it before iterating.
        /// </summary>
        public virtual StavkaNaloga[] StavkeNaloga { get; set; }
    }

    public class StavkaNaloga
    {
        public string Ref_Key { get; set; }
        /// <summary>
        /// A string, so sorting by it orders "10" before "2"; parse it to sort lines numerically.
        /// </summary>
        public string LineNumber { get; set; }
        public string Konto_Key { get; set; } 
        public string Partner_Key { get; set; }
        public string Dokument { get; set; }
        public DateTime Datum { get; set; }
        public decimal Duguje { get; set; }
        public decimal Potrazuje { get; set; }
        public DateTime Dospece { get; set; }
    }
}

namespace VelriTec.Models.Tk.Nalozi
{
    public class NaloziSpisak
    {
        public string odatametadata { get; set; }
        public NalogBroj[] value { get; set; }
    }

    public class NalogBroj
    {
        public string Ref_Key { get; set; }
        public DateTime Date { get; set; }
        public string Nalog { get; set; }
    }

    public class NaloziSpisakDto
    {
        public List<NalogKontrolaRed> Nalozi { get; set; }
    }

    public class NalogKontrolaRed
    { 
        public string Id { get; set; }
        public int Godina { get; set; }
        public string Nalog { get; set; }
        public DateTime Datum { get; set; }
        public int RedBroj { get; set; }
        public int BrojStavki { get; set; }
        /// <summary>
        /// Nullable, unlike the amounts on StavkaNaloga, so a row can show a missing total as
        /// distinct from zero.
        /// </summary>
        public decimal? Duguje { get; set; }

        public decimal? Potrazuje { get; set; }

        public DateTime DatumZadnji { get; set; }
    }
} 
