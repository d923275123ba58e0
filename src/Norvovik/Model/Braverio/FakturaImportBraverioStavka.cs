/*
 * Puts the invoice header's tour operator, currency and total together with one service line's
 * fields in a single row. It then adds the results of processing that line: validity, a message,
 * account and VAT code pairs, an article code and a transfer calculation. The result setters are
 * internal, so only code in the same assembly can fill them, while the source fields stay open to
 * any caller.
 */
using System;

namespace Norvovik.Model.Braverio
{
    public class FakturaImportBraverioStavka
    {
        public string Tourop { get; set; }
        public string CURR1 { get; set; }
        public decimal Totalamount { get; set; }
        public int Autonumli { get; set; }
        public int InvoiceNumLi { get; set; }
        public int RecordType { get; set; }
        public string Manual { get; set; }
        public string InvType { get; set; }
        public int InvNumb { get; set; }
        public DateTime InvDate { get; set; }
        public decimal InvAmount { get; set; }
        public string InvCurr { get; set; }
        public int AutoBook { get; set; }
        public string BookDate { get; set; }
        public string SupplierCode { get; set; }
        public string SupplierName { get; set; }
        public string ServType { get; set; }
        public string ServTypeName { get; set; }
        public string ServFrom { get; set; }
        public string ServTo { get; set; }
        public string Boarding { get; set; }
        /// <summary>
        /// Cost figures stay as strings, unlike the numeric selling figures below, so they need
        /// parsing before use in sums.
        /// </summary>
        public string ServCostMt { get; set; }
        public string ServCostQty { get; set; }
        public string ServCostTot { get; set; }
        public string ServCostCurr { get; set; }
        public string TouropCode { get; set; }
        public string TouropName { get; set; }
        public decimal ServSellMt { get; set; }
        public int ServSellQty { get; set; }
        public decimal ServSellTot { get; set; }
        public string ServSellCurr { get; set; }
        public string Usernr { get; set; }
        public string UserName { get; set; }
        public string ClientName { get; set; }
        public string TotalPax { get; set; }

        /// <summary>
        /// Valid alone among the result fields has a public setter, so code outside the assembly
        /// can change it.
        /// </summary>
        public bool Valid { get; set; }
        public TransferKalkulacija TransferKalkulacija { get; internal set; }
        public string Message { get; internal set; }
        public string Konto { get; internal set; }
        public string Pdv { get; internal set; }
        public string Konto2 { get; internal set; }
        public string Pdv2 { get; internal set; }
        public string Sifra { get; internal set; }
    }
}
