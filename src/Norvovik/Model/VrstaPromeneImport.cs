/*
 * One transaction type (table VrstePromena) as read from the JSON file of types to import; the
 * property names are the JSON names and the column names.
 */
namespace Norvovik.Model
{
    public class VrstaPromeneImport
    {
        public short Promena { get; set; }
        public string OpisPromene { get; set; }
        public short? VrstaNaloga { get; set; }
        public string Prefiks { get; set; }
        public int? Broj { get; set; }
        public short? Duzina { get; set; }
        public bool? KnjigaTK { get; set; }
        public bool? KFinansijsko { get; set; }
        public bool? KnjigaPDV { get; set; }
        public bool? Interni { get; set; }
        public short? OsnovnaPromena { get; set; }
        public string OpisDokumenta { get; set; }
        public short? Zalihe { get; set; }
    }
}
