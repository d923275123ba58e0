/*
 * KontniPlanKd and Value describe an OData-style chart-of-accounts response: a metadata string
 * plus an array of account records. A Value class also exists in the Nalozi and Partneri
 * namespaces, so code that imports more than one of them must qualify the name.
 */
using System;

namespace VelriTec.Models.Tk.ChartOfAccounts
{
    public class KontniPlanKd
    {
        public string odatametadata { get; set; }
        /// <summary>
        /// The array stays null until something assigns it, unlike Partneri.value, which starts as
        /// an empty list.
        /// </summary>
        public Value[] value { get; set; }
    }

    public class Value
    {
        public string Ref_Key { get; set; }
        public string DataVersion { get; set; }
        public bool DeletionMark { get; set; }
        public string Parent_Key { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public bool OffBalance { get; set; }
        public bool Predefined { get; set; }
        public string PredefinedDataName { get; set; }
        public string ParentnavigationLinkUrl { get; set; }
    }
}
