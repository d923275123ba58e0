/*
 * Holds one worker's personal, document, employment and pay data as settable properties. Status is
 * read-only and is worked out on each read from OsnovId, Aktivan and Zaposlen.
 */
using System;

namespace Norvovik.Model.PrimaTech
{
    public class RadnikPrimaTech
    {
        public int Id { get; set; }
        public string NazivFirme { get; set; }
        public string Pib { get; set; }
        /// <summary>
        /// Status compares this to exact strings, so a different case, added padding or a code like
        /// "1" instead of "001" matches nothing and gives the fallback.
        /// </summary>
        public string OsnovId { get; set; }
        /// <summary>
        /// Computed from OsnovId and the flags, and has no setter. OsnovId "001" also needs
        /// Zaposlen; any other code, or an inactive worker, falls back to UgovorORadu. For example,
        /// "002" with Aktivan false gives UgovorORadu.
        /// </summary>
        public short Status
        {
            get
            {
                // The checks run in order and the first match wins. An OsnovId of "001" ends at
                // UgovorORadu whether or not Zaposlen is set, because the fallback returns the
                // same value. Zaposlen is read only in this first check.
                if (OsnovId == "001" && Aktivan && Zaposlen) return (short)Enums.StatusRadnika.UgovorORadu;
                else if (OsnovId == "002" && Aktivan) return (short)Enums.StatusRadnika.Preduzetnik;
                else if (OsnovId == "004" && Aktivan) return (short)Enums.StatusRadnika.Udovica;
                else if (OsnovId == "047" && Aktivan) return (short)Enums.StatusRadnika.PenzionerT;
                else if (OsnovId == "065" && Aktivan) return (short)Enums.StatusRadnika.AutorskiHonorar;
                // A null OsnovId reaches here without throwing, because string equality with null
                // is simply false.
                return (short)Enums.StatusRadnika.UgovorORadu;
            }
        }
        public int IdFirma { get; set; }

        public int Rbr { get; set; }
        public string Prezime { get; set; }
        public string Ime { get; set; }
        public string ImeRoditelja { get; set; }
        /// <summary>
        /// The dates in this class are non-nullable, so an unset one holds DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime DatumRodjenja { get; set; }
        public string MaticniBroj { get; set; }
        public bool Pol { get; set; }
        public string BracnoStanje { get; set; }
        public int IdDrzavljanstvo { get; set; }
        public int IdNacionalnost { get; set; }
        public string Napomena { get; set; }
        public string BrojRadneKnjizice { get; set; }
        public string IdDokumentVrsta { get; set; }
        public string IdDokBroj { get; set; }
        public string IdDokIzdatOd { get; set; }
        public DateTime IdDokDatumIzdavanja { get; set; }
        public DateTime IdDokVaziDo { get; set; }
        public int IdSkolskaSprema { get; set; }
        public int IdStepenStrucneSpreme { get; set; }
        public int IdSistematizacijaRM { get; set; }
        public int IdSmjena { get; set; }
        public int IdKategorijaZaposlenog { get; set; }
        public string NazivZvanja { get; set; }
        public string NazivSkole { get; set; }
        public int IdOJ { get; set; }
        public int IdOpstinaPU { get; set; }
        public int IdRadnoMjesto { get; set; }
        public string RadnoMjestoOpis { get; set; }
        public string MjestoPrebivalista { get; set; }
        public string AdresaPrebivalista { get; set; }
        public string Telefon { get; set; }
        public string Email { get; set; }
        public string BrojTekucegRacuna { get; set; }
        public DateTime DatumPocetkaRO { get; set; }
        /// <summary>
        /// Every Status other than the fallback needs this flag to be true.
        /// </summary>
        public bool Aktivan { get; set; }
        public bool Zaposlen { get; set; }
        public DateTime DatumPrestankaRO { get; set; }
        public string RazlogPrestankaRO { get; set; }
        public int IdSifarnikPrimanja { get; set; }
        public int IdVrstaRadnogVremena { get; set; }
        public decimal KoeficijentSlozenosti { get; set; }
        public bool KoristiMinuliRad { get; set; }
        /// <summary>
        /// Years, months and days are separate counts that nothing here normalises, so 14 months
        /// stays 14 rather than becoming 1 year and 2 months.
        /// </summary>
        public int MinuliRadGodina { get; set; }
        public int MinuliRadMjeseci { get; set; }
        public int MinuliRadDana { get; set; }
        public decimal KoeficijentMinuliRad { get; set; }
        public decimal ObrVrKoeficijenta { get; set; }
        public int FondSatiDan { get; set; }
        public int UkupnoSati { get; set; }
        /// <summary>
        /// NetoIznos and BrutoIznos have independent setters, and nothing in this class derives one
        /// from the other.
        /// </summary>
        public decimal NetoIznos { get; set; }
        public decimal BrutoIznos { get; set; }
        public bool IsplataPodizanjemGot { get; set; }
        public bool ClanSindikata { get; set; }
        public int IdSindikat { get; set; }
        public bool Invalid { get; set; }
        public bool SezonskiRad { get; set; }
        public int IdVrstaObracuna { get; set; }
    }
}
