/*
 * Two row shapes for travel-agency data. MiniExcel fills ExcelRacunImport by matching each
 * ExcelColumn name against a header cell of the sheet, so a header renamed in the file leaves that
 * property unset. BillType is a table-mapped record that also carries a spreadsheet file name in a
 * static field.
 */
using MiniExcelLibs.Attributes;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Norvovik.Model.Braverio
{
    // File ID	Detail/Sales ID	Invoiced Amount	Service Amount	Net Price	Profit	Total Invoiced Amount	Inv. Series	Sale - Total Invoiced	Inv. Number	Issue Date	Service	Accommodation	Station	Date From	Date To	Supplier	Excursion	Customer	Master Client	Invoice	Company	Customer Code	Description

    public class ExcelRacunImport
    {
        /// <summary>
        /// Numeric and date columns use nullable types so a blank cell can be held as null instead
        /// of zero or a minimum date.
        /// </summary>
        [ExcelColumn(Name = "File ID")]
        public int? FileId { get; set; }

        [ExcelColumn(Name = "Detail/Sales ID")]
        public int? DetailSalesId { get; set; }

        [ExcelColumn(Name = "Invoiced Amount")]
        public decimal? InvoicedAmount { get; set; }

        [ExcelColumn(Name = "Service Amount")]
        public decimal? ServiceAmount { get; set; }

        [ExcelColumn(Name = "Net Price")]
        public decimal? NetPrice { get; set; }

        [ExcelColumn(Name = "Profit")]
        public decimal? Profit { get; set; }

        [ExcelColumn(Name = "Total Invoiced Amount")]
        public decimal? TotalInvoicedAmount { get; set; }

        /// <summary>
        /// Inv. Series is kept as text, while Inv. Number below is read as a nullable int.
        /// </summary>
        [ExcelColumn(Name = "Inv. Series")]
        public string InvSeries { get; set; }

        [ExcelColumn(Name = "Sale - Total Invoiced")]
        public decimal? SaleTotalInvoiced { get; set; }

        [ExcelColumn(Name = "Inv. Number")]
        public int? InvNumber { get; set; }

        [ExcelColumn(Name = "Issue Date")]
        public DateTime? IssueDate { get; set; }

        [ExcelColumn(Name = "Service")]
        public string Service { get; set; }

        [ExcelColumn(Name = "Accommodation")]
        public string Accommodation { get; set; }

        [ExcelColumn(Name = "Station")]
        public string Station { get; set; }

        [ExcelColumn(Name = "Date From")]
        public DateTime? DateFrom { get; set; }

        [ExcelColumn(Name = "Date To")]
        public DateTime? DateTo { get; set; }

        [ExcelColumn(Name = "Supplier")]
        public string Supplier { get; set; }

        [ExcelColumn(Name = "Excursion")]
        public string Excursion { get; set; }

        [ExcelColumn(Name = "Customer")]
        public string Customer { get; set; }

        [ExcelColumn(Name = "Master Client")]
        public string MasterClient { get; set; }

        [ExcelColumn(Name = "Invoice")]
        public string Invoice { get; set; }

        [ExcelColumn(Name = "Company")]
        public string Company { get; set; }

        [ExcelColumn(Name = "Customer Code")]
        public string CustomerCode { get; set; }

        [ExcelColumn(Name = "Description")]
        public string Description { get; set; }
    }

    /// <summary>
    /// TableAttribute names the AgBillTypes table for mapping tools that honor it, and properties
    /// map to columns by their names.
    /// </summary>
    [Table("AgBillTypes")]
    public class BillType
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Records start active unless the caller clears this.
        /// </summary>
        public bool Active { get; set; } = true;

        /// <summary>
        /// As a static field it is shared by all BillType instances rather than stored per row, and
        /// mapping tools that map only properties do not treat it as a column.
        /// </summary>
        public static string ExcelTabela = "typbill.xlsx";
    }
}
