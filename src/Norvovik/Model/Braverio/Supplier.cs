/*
 * Holds a supplier lookup row in AgSuppliers with code, name and country, and ExcelTabela names
 * its spreadsheet file.
 */
namespace Norvovik.Model.Braverio
{
    [System.ComponentModel.DataAnnotations.Schema.Table("AgSuppliers")]
    public class Supplier
    {
        public static string ExcelTabela = "suppliers.xlsx";

        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Country { get; set; }
    }
}
