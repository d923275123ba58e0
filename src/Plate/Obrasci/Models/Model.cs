/*
 * Holds the data types of a payroll module: a work-tenure value counted in 30-day months and
 * 12-month years, two parsers that build records from comma-separated text lines, and an employee
 * record that turns codes into display names. Radnik's RadnoMesto, Opstina and Kvalifikacija
 * setters look their code up in lists stored by SetLookups. SetLookups runs those setters again,
 * so codes assigned before the lists arrive are resolved afterwards. The remaining classes only
 * carry properties, and PlataMilenex groups lists of employees, job positions, qualifications and
 * payroll rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Plate.Obrasci.Models
{
    /// <summary>
    /// Tenure as years, months and days, where a month is treated as 30 days and a year as 12
    /// months.
    /// </summary>
    public class RadniStazModel
    {
        public int Days { get; set; }
        public int Month { get; set; }
        public int Years { get; set; }

        /// <summary>
        /// Sums each part, then carries at most once per unit. If both inputs are normalised (days
        /// under 30, months under 12), the result is normalised too. For example, 5 days plus 25
        /// days gives 30 days, which becomes 0 days and one extra month. Larger or negative parts
        /// are not brought into range.
        /// </summary>
        public void Add(RadniStazModel model)
        {
            Years += model.Years;
            Month += model.Month;
            Days += model.Days;
            if (Days >= 30)
            {
                Days -= 30;
                Month++;
            }

            if (Month >= 12)
            {
                Month -= 12;
                Years++;
            }
        }
        /// <summary>
        /// Rounds leftover days to a month only when there are more than 15, so exactly 15 days
        /// adds nothing. Example: 2 years, 3 months, 16 days gives 24 + 3 + 1 = 28.
        /// </summary>
        public int TotalMonths
        {
            get
            {
                return (Years * 12) + Month + (Days > 15 ? 1 : 0);
            }
        }

        public decimal TotalYears
        {
            get
            {
                // Works from the rounded month count. Example: 28 months gives 28 / 12 = 2.333...,
                // which rounds to 2.33.
                return Decimal.Round(TotalMonths / 12m, 2);
            }
        }
        public int YearsStaz
        {
            get
            {
                // Integer division truncates, so 28 months gives 2 full years.
                return TotalMonths / 12;
            }
        }

        /// <summary>
        /// Checks only that no part is negative. Values above 29 days or 11 months still pass.
        /// </summary>
        public bool IsValid { get { return this.Years >= 0 && this.Month >= 0 && this.Days >= 0; } }
        public RadniStazModel() { }

        /// <summary>
        /// Stores the values exactly as given, with no normalisation.
        /// </summary>
        public RadniStazModel(int years, int month, int days)
        {
            this.Years = years;
            this.Month = month;
            this.Days = days;

        }
    }

    public class KontaZaImport
    {
        public string Konto { get; set; }
        public string Opis { get; set; }

        public KontaZaImport() { }

        /// <summary>
        /// Splits the line on every comma and fills the fields according to how many pieces there
        /// are. With two pieces, they become Konto and Opis. With three, pieces two and three are
        /// joined by a space and double quotes are removed, which handles a quoted description
        /// holding one comma. With four or more, only pieces two to four are joined, quotes are
        /// kept, and the rest are dropped. A line with no comma leaves both properties null.
        /// TrimEnd keeps leading spaces, so `"A, B"` becomes `A  B` with two spaces.
        /// </summary>
        public KontaZaImport(string red)
        {
            string separator = ",";
            char[] charSeparator = separator.ToCharArray();
            var pod = red.Split(charSeparator);
            if (pod != null && pod.Length == 2)
            {
                Konto = pod[0].TrimEnd();
                Opis = pod[1].TrimEnd();
            }
            else if (pod != null && pod.Length == 3)
            {
                Konto = pod[0].TrimEnd();
                Opis = pod[1].TrimEnd() + " " + pod[2].TrimEnd();
                Opis = Opis.Replace("\"", "");
            }
            else if (pod != null && pod.Length > 3)
            {
                Konto = pod[0].TrimEnd();
                Opis = pod[1].TrimEnd() + " " + pod[2].TrimEnd() + " " + pod[3].TrimEnd();
            }
        }
    }

    public class DoprinosiKontaZaImport
    {
        public string Opstina { get; set; }
        public string Doprinos { get; set; }
        public string Konto5 { get; set; }
        public string Konto4 { get; set; }
        public decimal Stopa { get; set; }

        public DoprinosiKontaZaImport() { }

        /// <summary>
        /// Accepts only lines with exactly five comma-separated pieces; any other count leaves
        /// every property at its default. The third piece goes to Konto4 and the fourth to Konto5.
        /// A row whose first piece is "opstina" is taken as a header and keeps Stopa at 0.
        /// Otherwise the rate is parsed with the invariant culture, so it needs a dot as decimal
        /// separator, and text that is not a number throws.
        /// </summary>
        public DoprinosiKontaZaImport(string red)
        {
            string separator = ",";
            char[] charSeparator = separator.ToCharArray();
            var pod = red.Split(charSeparator);
            if (pod != null && pod.Length == 5)
            {
                Opstina = pod[0].TrimEnd();
                Doprinos = pod[1].TrimEnd();
                Konto4 = pod[2].TrimEnd();
                Konto5 = pod[3].TrimEnd();

                if (Opstina != "opstina")
                {
                    Stopa = Convert.ToDecimal(pod[4].TrimEnd(), System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }
    }

    public class PlatniSpisak
    {
        public int Broj { get; set; }

        public string Banka { get; set; }
        public string Radnik { get; set; }
        public string Ime { get; set; }
        public string Partija { get; set; }
        public decimal Neto { get; set; }
        public decimal Obustave { get; set; }
        public PlatniSpisak() { }
    }

    public class PoreskiObveznik
    {
        public string Naziv { get; set; }
        public string Mesto { get; set; }
        public string Adresa { get; set; }
        public string Pib { get; set; }

        public PoreskiObveznik() { }
    }

    public class ObracuniSpisak
    {
        public int Broj { get; set; }
        public string Godina { get; set; }
        public string Mesec { get; set; }

        /// <summary>
        /// Month first, then " - ", then year.
        /// </summary>
        public string GodinaMesec { get { return Mesec + " - " + Godina; } }
        public ObracuniSpisak() { }
    }

    /// <summary>
    /// Employee record. Setting a code property also fills its matching description through the
    /// lookup lists.
    /// </summary>
    public class Radnik
    {
        private string _radnoMesto;
        private string _opstina;
        private string _kvalifikacija;
        /// <summary>
        /// These start as empty lists, so before SetLookups the setters copy the raw code as the
        /// description.
        /// </summary>
        private List<LookupPlate> _radnaMestaLista = new List<LookupPlate>();
        private List<LookupPlate> _opstineLista = new List<LookupPlate>();
        private List<LookupPlate> _strucnaSpremaLista = new List<LookupPlate>();

        public Radnik() { }

        public string Sifra { get; set; }
        public string Prezime { get; set; }

        public string Ime { get; set; }
        public string Sr_Slovo { get; set; }

        public string Jmbg { get; set; }
        public DateTime? DatumRodjenja { get; set; }
        public string DatumRodjenjaStr 
        { 
            get 
            {
                // Gives an empty string when no date is set, and otherwise day, month and
                // four-digit year separated by dots.
                return !DatumRodjenja.HasValue ? "" : DatumRodjenja.Value.ToString("dd.MM.yyyy");
            } 
        }
        public decimal? Koeficijent { get; set; }
        public decimal? Plata { get; set; }
        public string Adresa { get; set; }
        public string Mesto { get; set; }
        public string Prebivaliste { get; set; }
        public string Telefon { get; set; }
        public Int16? staz_god { get; set; }
        public Int16? staz_mes { get; set; }
        public Int16? staz_dan { get; set; }
        public string Rj { get; set; }
        public string Pol { get; set; }
        public string LicniBroj { get; set; }

        public string RadnoMesto
        {
            get { return _radnoMesto; }
            set
            {
                // Uses the Naziv of the first entry whose Sifra equals the code exactly, which is
                // case-sensitive. If nothing matches, or the code is blank, or no list is present,
                // the code itself becomes the description.
                _radnoMesto = value;
                if (!string.IsNullOrWhiteSpace(_radnoMesto) && _radnaMestaLista != null && _radnaMestaLista.Any())
                {
                    var r = _radnaMestaLista.FirstOrDefault(x => x.Sifra == _radnoMesto);
                    if (r != null)
                        RadnoMestoOpis = r.Naziv;
                    else
                        RadnoMestoOpis = _radnoMesto;
                }
                else
                    RadnoMestoOpis = _radnoMesto;

            }
        }

        public string RadnoMestoOpis { get; set; }

        public string Kvalifikacija
        {
            get { return _kvalifikacija; }
            set
            {
                // Unlike the other two lookups, this one writes StrucnaSprema only on a match and
                // has no fallback. When nothing matches, the earlier StrucnaSprema value stays.
                _kvalifikacija = value;
                if (!string.IsNullOrWhiteSpace(_kvalifikacija) && _strucnaSpremaLista != null && _strucnaSpremaLista.Any())
                {
                    var r = _strucnaSpremaLista.FirstOrDefault(x => x.Sifra == _kvalifikacija);
                    if (r != null)
                        StrucnaSprema = r.Naziv;
                    
                }
            }
        }
        public string Kvalifikacija2 { get; set; }

        public string Opstina
        {
            get { return _opstina; }
            // Follows the same rules as RadnoMesto, filling OpstinaOpis with the matched Naziv or
            // else with the code itself.
            set { _opstina = value; 
                if (!string.IsNullOrWhiteSpace(_opstina) && _opstineLista != null && _opstineLista.Any())
                {
                    var r = _opstineLista.FirstOrDefault(x => x.Sifra == _opstina);
                    if (r != null)
                        OpstinaOpis = r.Naziv;
                    else
                        OpstinaOpis = _opstina;
                }
                else
                    OpstinaOpis = _opstina;
            }
        }

        public string OpstinaOpis { get; set; }
        
        public string OpstinaStr { get; set; }
        public bool Aktivan { get; set; }
        public DateTime? DatumZaposlenja { get; set; }
        public string DatumZaposlenjaStr
        {
            get
            {
                return !DatumZaposlenja.HasValue ? "" : DatumZaposlenja.Value.ToString("dd.MM.yyyy");
            }
        }
        public string NacinIsplate { get; set; }
        public string Banka { get; set; }
        public string Partija { get; set; }
        public string Slika { get; set; }
        public DateTime? DatumDo { get; set; }
        public string DatumDoStr
        {
            get
            {
                return !DatumDo.HasValue ? "" : DatumDo.Value.ToString("dd.MM.yyyy");
            }
        }

        public Int16? Status { get; set; }

        public bool Sindikat { get; set; }
        public int? ExternalId { get; set; }

        public decimal? NetoPlata { get; set; }
        public string TekuciRacun { get; set; }

        public Int16? Beneficirani { get; set; }
        public Int16? NedeljnoRadnoVreme { get; set; }
        public bool? StazObracunaj { get; set; }
        public string ImeRoditelja { get; set; }
        public string DevojackoPrezime { get; set; }
        public string MestoRodjenja { get; set; }
        public string OpstinaRodjenja { get; set; }
        public string DrzavaRodjenja { get; set; }
        public string Drzavljanstvo { get; set; }
        public string VrstaIdDokumenta { get; set; }
        public string BrojIdDokumenta { get; set; }
        public string IzdatOd { get; set; }
        public string Zanimanje { get; set; }
        public string PrebivDrzava { get; set; }
        public string PrebivOpstina { get; set; }
        public string RbOj { get; set; }
        public string OsnovOsiguranja { get; set; }
        public int? RadnoVreme { get; set; }
        public DateTime? JprDatum { get; set; }
        public DateTime? DatumUgovora { get; set; }

        public string JprDatumStr
        {
            get
            {
                return !JprDatum.HasValue ? "" : JprDatum.Value.ToString("dd.MM.yyyy");
            }
        }
        public string Kod42 { get; set; }
        public string Kod51 { get; set; }
        public int? Sati { get; set; }
        public string BrojKnjizice { get; set; }


        public string StrucnaSprema { get; set; }
        public string MestoRada { get; set; }
        public string StatusText { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Replaces the lists, which may be null because every setter checks for null. It then
        /// assigns each code back to itself so the descriptions match the new lists. A null
        /// Kvalifikacija becomes "", which skips the lookup but makes the property read "" from
        /// then on.
        /// </summary>
        public void SetLookups(List<LookupPlate> radnaMestaLista, List<LookupPlate> opstineLista, List<LookupPlate> strucnaSpremaLista)
        {
            _radnaMestaLista = radnaMestaLista;
            _opstineLista = opstineLista;
            _strucnaSpremaLista = strucnaSpremaLista;
            RadnoMesto = _radnoMesto;
            Opstina = _opstina;
            Kvalifikacija = Kvalifikacija ?? "";
        }
    }

    /// <summary>
    /// A code/name pair, matched on Sifra by Radnik's setters.
    /// </summary>
    public class LookupPlate
    {
        public string Sifra { get; set; }
        public string Naziv { get; set; }

        public LookupPlate() { }
    }

    public class RadnaMesta
    {
        public string RadnoMesto { get; set; }
        public string Naziv { get; set; }
        public string Sprema { get; set; }
        public decimal Koef { get; set; }
        public decimal KofeZak { get; set; }

        public RadnaMesta() { }
    }

    public class Kvalifikacije
    {
        public string Kvalifikacija { get; set; }
        public string Naziv { get; set; }
        public Kvalifikacije() { }
    }

    public class ObracunMilenex
    {
        public int Mb { get; set; }
        /// <summary>
        /// Pads to at least four digits: 7 gives "0007", and 12345 stays "12345".
        /// </summary>
        public string Radnik { get { return Mb.ToString("0000"); } }

        public int GodMje { get; set; }
        
        public decimal BrutLd { get; set; }
        
        public decimal Bneakti { get; set; }
        
        public decimal Dop12 { get; set; }
        
        public decimal Dop05 { get; set; }
        
        public decimal UkPoM4 { get; set; }
        
        /// <summary>
        /// Subtracts both contributions and UkPoM4 from Bneakti; BrutLd plays no part. Example:
        /// 1000 - (120 + 50) - 80 = 750.
        /// </summary>
        public decimal Neto { get { return Bneakti - (Dop12 + Dop05) - UkPoM4; } }
        public ObracunMilenex() { }
    }

    /// <summary>
    /// The lists are not created by the constructor and stay null until assigned.
    /// </summary>
    public class PlataMilenex
    {
        public List<Radnik> Radnici { get; set; }

        public List<RadnaMesta> RadnaMesta { get; set; }
        public List<Kvalifikacije> Kvalifikacije { get; set; }

        public List<ObracunMilenex> Obracuni { get; set; }
        public  PlataMilenex() { }
    }

    /// <summary>
    /// The two DateTime properties are not nullable, so they read DateTime.MinValue until set. The
    /// Pr values may be null, while the other counts default to 0.
    /// </summary>
    public class SpisakStaz
    {
        public string Radnik { get; set; }
        public string PrezimeIme { get; set; }
        public Int16? PrGodina { get; set; }
        public Int16? PrMeseci { get; set; }
        public Int16? PrDana { get; set; }
        public DateTime DatumZaposlenja { get; set; }
        public DateTime DatumDo { get; set; }
        public int  Godina { get; set; }
        public int  Meseci { get; set; }
        public int  Dana { get; set; }
        public decimal  GodinaZaObracun { get; set; }
        public decimal ProcenatStaz { get; set; }

        public SpisakStaz() { }
    }
}
