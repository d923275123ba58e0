/*
 * Plain property bag of identification, contact and classification strings plus an employee count
 * and free text; it has no logic beyond its constructor.
 */
namespace Norvovik.Izvestaji
{
    public class NapomeneModel
    {
        /// <summary>
        /// Only these eight string properties start empty; Delatnosti, SifraDelatnosti, Direktor,
        /// PibRadnika, Email, Oblik, Velicina, Godina and TekstNapomene stay null until set, so
        /// readers of those must allow for null.
        /// </summary>
        public NapomeneModel()
        {
            ZiroRacun = "";
            Sifra = "";
            Mesto = "";
            Adresa = "";
            Telefon = "";
            Pib = "";
            Pdv = "";
            Naziv = "";
        }
        public int Id { get; set; }
        public string Sifra { get; set; }
        public int BrojZaposlenih { get; set; }
        public string Naziv { get; set; }
        public string Mesto { get; set; }
        public string Adresa { get; set; }
        public string Telefon { get; set; }
        public string Pib { get; set; }
        public string Pdv { get; set; }
        public string ZiroRacun { get; set; }
        public string Delatnosti { get; set; }
        public string SifraDelatnosti { get; set; }
        public string Direktor { get; set; }
        public string PibRadnika { get; set; }
        public string Email { get; set; }
        public string Oblik { get; set; }
        public string Velicina { get; set; }
        public string Godina { get; set; }
        public string TekstNapomene { get; set; }

    }
}
