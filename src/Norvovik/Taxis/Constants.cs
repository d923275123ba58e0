/*
 * Holds the user-facing messages and form titles as format strings. Those containing {0} or {1}
 * must be filled through string.Format with that many arguments.
 */
namespace Norvovik.Taxis
{
    public static class Constants
    {
        /// <summary>
        /// Needs two format arguments, {0} and {1}.
        /// </summary>
        public const string GreskaPriCitanjuFajla = "Formulari iz fajla : {0}, ne mogu da se pročitaju. Proverite da li se {1} nalazi u fascikli \"Formulari\" u instalacionom folderu aplikacije.";
        public const string GreskaPriCitanjuFormulara = "Došlo je do greške prilikom čitanja formulara : {0}";
        public const string GreskaPriSnimanju = "Došlo je do greške prilikom snimanja. Opis greške : {0}";
        public const string GreskaPriOtvaranju = "Došlo je do greške prilikom otvaranja. Opis greške : {0}";
        public const string NeispravanFajl = "Fajl koji ste pokušali da otvorite nije ispravan.";
        public const string GreskaPrilikomPreracunaIznosa = "Došlo je do greške prilikom preračuna iznosa. Opis : {0}";
        public const string UspesnoSnimljeno = "Uspešno ste snimili finansijske iskaze.";
        public const string ObaveznoPolje = "Nepopunjeno polje: {0}";
        public const string Ispravno = "Formulari su ispravno popunjeni";
        public const string Greske = "NEISPRAVNO POPUNJENI FORMULARI";
        /// <summary>
        /// Takes one argument, and the embedded \n starts a second line.
        /// </summary>
        public const string NePostojiGodina = "Formulari za {0}. godinu ne postoje.\nMolimo Vas skinite najnovije formulare.";
        public const string Provjera = "Provjera nije zadovoljena.";
        /// <summary>
        /// Each form has a title constant and a matching DodatniTekst subtitle. The "na dan"
        /// subtitles end in an underscore blank to fill in by hand and take no arguments, while the
        /// "u periodu" subtitles take the period bounds as {0} and {1}.
        /// </summary>
        public const string BilansStanjaNaziv = "ISKAZ O FINANSIJSKOJ POZICIJI /BILANS STANJA/";
        public const string BilansStanjaDodatniTekst = "na dan______ godine";
        public const string BilansStanjaKonsolidovaniNaziv = "KONSOLIDOVANI ISKAZ O FINANSIJSKOJ POZICIJI /KONSOLIDOVANI BILANS STANJA/";
        public const string BilansStanjaKonsolidovaniDodatniTekst = "na dan______ godine";
        public const string BilansUspjehaNaziv = "ISKAZ O UKUPNOM REZULTATU /BILANS USPJEHA/";
        public const string BilansUspjehaDodatniTekst = "u periodu od {0} do {1} godine";
        public const string BilansUspjehaKonsolidovaniNaziv = "KONSOLIDOVANI ISKAZ O UKUPNOM REZULTATU /KONSOLIDOVANI BILANS USPJEHA/";
        public const string BilansUspjehaKonsolidovaniDodatniTekst = "u periodu od {0} do {1} godine";
        public const string IskazOTokovimaGotovineNaziv = "ISKAZ O TOKOVIMA GOTOVINE";
        public const string IskazOTokovimaGotovineDodatniTekst = "u periodu od {0} do {1} godine";
        public const string IskazOPromjenamaNaKapitaluNaziv = "ISKAZ O PROMJENAMA NA KAPITALU";
        public const string IskazOPromjenamaNaKapitaluDodatniTekst = "u periodu od {0} do {1} godine";
        public const string StatistickiAneksNaziv = "STATISTIČKI ANEKS";
        public const string StatistickiAneksDodatniTekst = "na dan______ godine";

        /// <summary>
        /// This and NemaAdreseWebServisa both contain a \n and take no arguments.
        /// </summary>
        public const string WebServisGreskaPriSlanju = "Dogodila se nepredviđena greška prilikom slanja.\nProverite adrese web servisa.";

        /// <summary>
        /// Takes one argument, as does FinansijskiIskaziSuPoslati.
        /// </summary>
        public const string WebServisUspesnoPoslato = "Uspešno poslato. Dodijeljen broj: {0}";
        public const string FinansijskiIskaziSuPoslati = "Finansijski iskazi su već poslati pod brojem : {0}.";
        public const string NemaAdreseWebServisa = "Adresa web servisa za slanje nije popunjena.\nPopunite adresu i probajte ponovo.";
        public const string ObarcunAmortizacijeNaziv = "OBRAČUN AMORTIZACIJE OSNOVNIH SREDSTAVA";
        /// <summary>
        /// Unlike the other subtitles, this one is fixed text with no placeholder or blank.
        /// </summary>
        public const string ObracunAmortizacijeDodatniTekst = "Obrazac OA";
    }
}
