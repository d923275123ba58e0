/*
 * Holds a tour operator lookup row in AgTourOperators. It links an operator Code and Name to a
 * Partner, a Prefix and an invoice number BrojFakture, and ExcelTabela names its spreadsheet file.
 */
namespace Norvovik.Model.Braverio
{
    [System.ComponentModel.DataAnnotations.Schema.Table("AgTourOperators")]
    public class TourOperator
    {
        public static string ExcelTabela = "TOUR OPERATORS.xlsx";

        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Partner { get; set; }
        public string Prefix { get; set; }
        public int BrojFakture { get; set; }
    }
}
