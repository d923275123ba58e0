/*
 * Transfer shapes for a company and its yearly databases. FirmaDtoExtensions turns FirmaDto and
 * GodinaDto objects into them and stamps each year with its company id. DajId builds a numeric id
 * from a code and NorvovikId.
 */
namespace Norvovik.Util
{
    public class NorvovikFirmaDto
    {


        public long NorvovikFirmaId { get; set; }
        public int NorvovikId { get; set; }
        public string NorvovikKorisnikId { get; set; }
        public string Sifra { get; set; }
        public string Naziv { get; set; }
        public string Ime { get; set; }
        public string Mesto { get; set; }
        public string Adresa { get; set; }
        public string Telefon { get; set; }
        public string Fax { get; set; }
        public string Pib { get; set; }
        public string Pdv { get; set; }
        public string ZiroRacun { get; set; }
        public string Banka { get; set; }
        public string SifraDelatnosti { get; set; }
        public string Direktor { get; set; }
        public string PibRadnika { get; set; }
        public string Email { get; set; }


        /// <summary>
        /// Each number is offset by 10000 and the two are joined as decimal text, e.g. sifra "5"
        /// and NorvovikId 37 give "10005"+"10037" = 1000510037. A non-numeric sifra leaves sf at 0,
        /// giving 10037. If the joined text is not a valid long, e.g. NorvovikId -20000 gives
        /// "10005-10000", sf alone is returned.
        /// </summary>
        public long DajId(string sifra)
        {
            int sf = 0;

            if (int.TryParse(sifra, out sf))
            {
                sf = 10000 + sf;
            }

            int norvovikInt = 10000 + NorvovikId;

            string strId = sf.ToString() + norvovikInt.ToString();

            long zaRacunovodstvo = 0;
            if (long.TryParse(strId, out zaRacunovodstvo))
            {

                return zaRacunovodstvo;
            }
            return sf;


        }

        public virtual System.Collections.Generic.ICollection<NorvovikFirmaGodinaDto> Godine { get; set; } = new System.Collections.Generic.List<NorvovikFirmaGodinaDto>();

        /// <summary>
        /// SifraDelatnosti, Direktor, PibRadnika, Email and Konfiguracija are left null; the other
        /// strings start empty.
        /// </summary>
        public NorvovikFirmaDto()
        {
            ZiroRacun = "";
            Sifra = "";
            Ime = "";
            Mesto = "";
            Adresa = "";
            Telefon = "";
            Fax = "";
            Pib = "";
            Pdv = "";
            Banka = "";
            Naziv = "";

        }


        public string Konfiguracija { get; set; }
    }


    public class NorvovikFirmaGodinaDto
    {
        public int Id { get; set; }
        public long NorvovikFirmaId { get; set; }
        public short Godina { get; set; }
        public string Baza { get; set; }
    }


    public static class FirmaDtoExtensions
    {
        /// <summary>
        /// NorvovikFirmaId is left at 0 here; ToNorvovikFirmaDto fills it in.
        /// </summary>
        public static NorvovikFirmaGodinaDto ToNorvovikFirmaGodinaDto(this GodinaDto godina)
        {
            return new NorvovikFirmaGodinaDto()
            {
                Godina = godina.Godina,
                Baza = godina.Baza,
                Id = godina.Id
            };
        }

        public static NorvovikFirmaDto ToNorvovikFirmaDto(this FirmaDto firma)
        {
            // The years are copied into a list before the loop, because Select is lazy. The loop
            // must change the same objects that end up in the result, not ones made again on a
            // later pass. firma.Godine must not be null, or Select throws.
            var godine = new System.Collections.Generic.List<NorvovikFirmaGodinaDto>(System.Linq.Enumerable.Select(firma.Godine, g => g.ToNorvovikFirmaGodinaDto()));

            foreach (var item in godine)
            {
                item.NorvovikFirmaId = firma.NorvovikFirmaId;
            }

            return new NorvovikFirmaDto()
            {
                NorvovikId = (firma.NorvovikId ?? 0),
                NorvovikKorisnikId = firma.NorvovikKorisnikId,
                Adresa = firma.Adresa,
                Banka = firma.Banka,
                Direktor = firma.Direktor,
                NorvovikFirmaId = firma.NorvovikFirmaId,
                Email = firma.Email,
                Fax = firma.Fax,
                Godine = godine,
                Ime = firma.Ime,
                Konfiguracija = firma.Konfiguracija,
                Mesto = firma.Mesto,
                Naziv = firma.Naziv,
                Pdv = firma.Pdv,
                Pib = firma.Pib,
                PibRadnika = firma.PibRadnika,
                Sifra = firma.Sifra,
                SifraDelatnosti = firma.SifraDelatnosti,
                Telefon = firma.Telefon,
                ZiroRacun = firma.ZiroRacun
            };
        }
    }
}
