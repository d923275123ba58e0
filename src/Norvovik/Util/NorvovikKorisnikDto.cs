/*
 * User record that can report the current session's user, company and year as labelled text pairs.
 */
using System.Collections.Generic;

namespace Norvovik.Util
{
    public class NorvovikKorisnikDto
    {

        public string Id { get; set; }
        public string Sifra { get; set; }
        public string Naziv { get; set; }
        public string MasinaKod { get; set; }
        public bool Aktiviran { get; set; }

        public virtual ICollection<FirmaDto> Firme { get; set; } = new List<FirmaDto>();

        /// <summary>
        /// Uses the cached NorvovikSys.FirmaP and loads it only when null. With no company it
        /// reports "00-2000" and "2000" and an empty firm name; otherwise Knjigovodstvo is code and
        /// PIB, e.g. Sifra "01" and Pib "123" give "01-123". The five keys are fixed and distinct,
        /// so Add cannot collide.
        /// </summary>
        public Dictionary<string,string> GetInfo()
        {
            var fir = NorvovikSys.FirmaP;
            if (fir == null)
            {
                fir = NorvovikSys.GetFirmaPodaci();
            }

            string bazaInfo = "00-2000";
            string godinaInfo = "2000";

            if (fir != null)
            {
                bazaInfo = fir.Sifra + "-" + fir.Pib;
                godinaInfo = fir.Godina;
            }

            var keyValuePairs = new Dictionary<string, string>();
            keyValuePairs.Add("Korisnik", Naziv);
            keyValuePairs.Add("Knjigovodstvo", bazaInfo);
            keyValuePairs.Add("Godina", godinaInfo);
            keyValuePairs.Add("Firma", fir != null ? fir.Naziv : string.Empty);
            keyValuePairs.Add("Aplikacija", "Norvovik");

            return keyValuePairs;
        }
    }
}
