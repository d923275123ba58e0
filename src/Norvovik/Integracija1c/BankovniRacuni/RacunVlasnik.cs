/*
 * A bank account with its owner, as sent to the account-owner service (RacunVlasnik) and as the
 * service answers a check by account number or PIB (VlasnikRacunaDto).
 */
namespace Norvovik.Integracija1c.BankovniRacuni
{
    public class RacunVlasnik
    {
        public string BrojRacuna { get; set; }
        public string Naziv { get; set; }
        public string Pib { get; set; }
        public string Mesto { get; set; }
        public string Adresa { get; set; }
    }

    public class VlasnikRacunaDto
    {
        public string BrojRacuna { get; set; }
        public string Naziv { get; set; }
        public string Pib { get; set; }
        public string Mesto { get; set; }
        public string Adresa { get; set; }
    }
}
