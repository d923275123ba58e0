/*
 * A message as the user sees it: title, text and advice, with the rule that recognised it and the
 * original text. MsgBox logs unrecognised ones separately so the error dictionary can be extended.
 */
namespace Norvovik.Util.Forme
{
    /// <summary>
    /// Prevedena poruka: naslov, tekst i savjet za korisnika, uz original za dnevnik.
    /// </summary>
    public class PrevodGreske
    {
        public string Naslov { get; set; }

        public string Tekst { get; set; }

        public string Savjet { get; set; }

        /// <summary>Naziv pravila koje je prepoznalo poruku; null ako nije prepoznata.</summary>
        public string Pravilo { get; set; }

        /// <summary>Tekst greške kakav je stigao.</summary>
        public string Original { get; set; }

        public bool Prepoznata { get; set; }

        /// <summary>Šifra greške Poreske (&lt;code&gt;), ako je poruka ima.</summary>
        public int? KodPoreske { get; set; }

        /// <summary>RequestUUID zahtjeva Poreskoj, ako ga poruka ima.</summary>
        public string RequestUuid { get; set; }
    }
}
