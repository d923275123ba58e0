/*
 * A company row of the system database's Firma table with its years, as GetFirmaDtoLista reads it
 * (Firma AS Naziv, RegBroj AS Pdv, Id AS NorvovikId) and as the subscriber sync and the imports
 * pass it on. GodinaDto is one year of that company with its database.
 */
using System.Collections.Generic;

namespace Norvovik.Util
{
    public class FirmaDto
    {
        public long NorvovikFirmaId { get; set; }
        public int? NorvovikId { get; set; }
        public string NorvovikKorisnikId { get; set; }
        public string RedGuid { get; set; }
        public string Sifra { get; set; }
        public string Naziv { get; set; }
        public string Ime { get; set; }
        public string Mesto { get; set; }
        public string Adresa { get; set; }
        public string Telefon { get; set; }
        public string Fax { get; set; }
        public string Pib { get; set; }
        public string Pdv { get; set; }
        public string PibRadnika { get; set; }
        public string Direktor { get; set; }
        public string Email { get; set; }
        public string ZiroRacun { get; set; }
        public string Banka { get; set; }
        public string ZiroRacun1 { get; set; }
        public string Banka1 { get; set; }
        public string ZiroRacun2 { get; set; }
        public string Banka2 { get; set; }
        public string SifraDelatnosti { get; set; }
        public string Registracija { get; set; }
        public string Konfiguracija { get; set; }

        /// <summary>Baza knjigovodstva firme.</summary>
        public string Baza { get; set; }

        /// <summary>Baza plata firme.</summary>
        public string BazaPlate { get; set; }

        public virtual ICollection<GodinaDto> Godine { get; set; } = new List<GodinaDto>();
    }

    public class GodinaDto
    {
        public int Id { get; set; }
        public short Godina { get; set; }
        public string Baza { get; set; }
    }
}
