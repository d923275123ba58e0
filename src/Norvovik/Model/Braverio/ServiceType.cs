/*
 * Holds a service type lookup row stored in AgServiceTypes, with two pairs of account and VAT
 * codes. ExcelTabela names its spreadsheet file, and Room starts as true.
 */
namespace Norvovik.Model.Braverio
{
    [System.ComponentModel.DataAnnotations.Schema.Table("AgServiceTypes")]
    public class ServiceType
    {
        public static string ExcelTabela = "SERVICE TYPES.xlsx";

        public int Id { get; set; }
        public string Shortcut { get; set; }
        public string Description { get; set; }
        public string Konto { get; set; }
        public string Pdv { get; set; }
        public string Konto2 { get; set; }
        public string Pdv2 { get; set; }
        public bool Room { get; set; } = true;
    }
}
