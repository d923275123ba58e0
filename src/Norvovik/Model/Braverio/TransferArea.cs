/*
 * Holds a transfer area lookup row in AgTransferAreas, giving a Code and Name with decimal Domaci
 * and Inostrani values. ExcelTabela names its spreadsheet file.
 */
namespace Norvovik.Model.Braverio
{
    [System.ComponentModel.DataAnnotations.Schema.Table("AgTransferAreas")]
    public class TransferArea
    {
        public static string ExcelTabela = "trfarea.xlsx";

        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public decimal Domaci { get; set; }
        public decimal Inostrani { get; set; }
    }
}
