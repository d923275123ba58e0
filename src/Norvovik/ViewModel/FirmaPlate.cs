/*
 * A company as the payroll side keeps it (table FirmaPlate in the system database), read from a
 * company database's Firma row when companies are registered from a folder of databases.
 */
namespace Norvovik.ViewModel
{
    public class FirmaPlate
    {
        public int Id { get; set; }
        public string Sifra { get; set; }
        public string Naziv { get; set; }
        public string Ime { get; set; }
        public string Mesto { get; set; }
        public string Adresa { get; set; }
        public string Telefon { get; set; }
        public string Fax { get; set; }
        public string Pib { get; set; }
        public string RegBroj { get; set; }
        public string ZiroRacun { get; set; }
        public string Banka { get; set; }
        public string ZiroRacun1 { get; set; }
        public string Banka1 { get; set; }
        public string ZiroRacun2 { get; set; }
        public string Banka2 { get; set; }
        public string SifraDelatnosti { get; set; }
        public string Direktor { get; set; }
        public string PibRadnika { get; set; }
        public string Email { get; set; }
        public string Baza { get; set; }
        public string BazaPlate { get; set; }
    }
}
