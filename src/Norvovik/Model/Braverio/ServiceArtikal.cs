/*
 * Maps a service code to an article, stored in AgServiceArtikal. It holds a separate article code,
 * description, account and VAT code for domestic use and for foreign use (the Ino fields).
 * ExcelTabela names its spreadsheet file.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace Norvovik.Model.Braverio
{
    [Table("AgServiceArtikal")]
    public class ServiceArtikal
    {
        public static string ExcelTabela = "Veza Service-Artikal NORVOVIK.xlsx";

        [Browsable(false)]
        public int Id { get; set; }
        public string Service { get; set; }
        public string Sifra { get; set; }
        public string Description { get; set; }
        public string SifraIno { get; set; }
        public string DescriptionIno { get; set; }
        public string Konto { get; set; }
        public string Pdv { get; set; }
        public string KontoIno { get; set; }
        public string PdvIno { get; set; }
    }
}
