/*
 * Three stateless helper classes used around fiscalization. OfflineRacun decides whether an
 * offline receipt can still be resent with its original IKOF, using the 48-hour window minus a
 * 10-minute margin, and formats the receipt period. PdvStatus recognises the authority's
 * VAT-status rejection, reduces per-register flags to one program status, chooses a case with
 * Odredi, and builds the matching message and log text through its own Poruka helper. The usual
 * order is JeGreskaPdv, then UProgramu, then Odredi, then the builder that Odredi names.
 * PibProvjera normalises and diagnoses tax numbers: domestic numbers must be exactly 8 or 13
 * digits, while foreign and passport entries only lose outer whitespace.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Norvovik.Util.Forme
{
    /// <summary>Matematika offline računa.</summary>
    public static class OfflineRacun
    {
        /// <summary>Rok u kojem se račun šalje sa istim IKOF-om.</summary>
        public static readonly TimeSpan RokPoreske = TimeSpan.FromHours(48);

        /// <summary>Rezerva koja se oduzima od roka.</summary>
        public static readonly TimeSpan Rezerva = TimeSpan.FromMinutes(10);

        /// <summary>
        /// Prvobitno vrijeme računa radi IKOF-a. Bez sačuvanog vremena izdavanja
        /// koristi se datum fiskalizacije.
        /// </summary>
        public static DateTime PrvobitnoVrijeme(DateTime? vrijemeIzdavanja, DateTime datumFiskal)
        {
            // A saved value whose time of day is exactly 00:00:00 is treated as a date without a
            // time, so datumFiskal is used instead. A saved value with any other time is kept as
            // it is.
            return vrijemeIzdavanja.HasValue && vrijemeIzdavanja.Value.TimeOfDay != TimeSpan.Zero
                ? vrijemeIzdavanja.Value : datumFiskal;
        }

        /// <summary>
        /// True ako je od prvobitnog vremena prošlo najviše rok Poreske umanjen za rezervu.
        /// Negativna razlika (sat zaostaje) nije unutar roka.
        /// </summary>
        public static bool IstiIkof(DateTime prvobitnoVrijeme, DateTime sada)
        {
            // The usable window is 47 h 50 min. An elapsed time of exactly 47:50 still keeps the
            // IKOF, 47:51 does not, and any negative elapsed time does not.
            TimeSpan t = sada - prvobitnoVrijeme;
            return t >= TimeSpan.Zero && t <= (RokPoreske - Rezerva);
        }

        /// <summary>Period računa u obliku MM/YYYY.</summary>
        public static string Period(DateTime datumRacuna) => $"{datumRacuna.Month:00}/{datumRacuna.Year:0000}";
    }

    /// <summary>Tekstovi i odluke kod promjene PDV statusa.</summary>
    public static class PdvStatus
    {
        /// <summary>Ako adrese nisu zadate, koriste se ove.</summary>
        public const string PodrazumijevaneAdresePoreske = "efi.podrska@tax.gov.me, arhiva@tax.gov.me";

        /// <summary>Podsjetnik koji se dodaje savjetu.</summary>
        public const string Podsjetnik = "Provjerite tarife artikala i podešavanje PDV-a u VelriTec-u.";

        /// <summary>
        /// Matches "VAT status" followed anywhere later by "different", ignoring case. Singleline
        /// lets the gap between them span line breaks.
        /// </summary>
        private static readonly Regex GreskaPdv = new Regex("VAT status.*different", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>Prepoznaje grešku Poreske o različitom PDV statusu.</summary>
        public static bool JeGreskaPdv(string tekstGreske) =>
            !string.IsNullOrWhiteSpace(tekstGreske) && GreskaPdv.IsMatch(tekstGreske);

        /// <summary>PDV status u programu prema kasama firme; kasa bez podatka računa se kao obveznik.</summary>
        public static PdvUProgramu UProgramu(System.Collections.Generic.IEnumerable<bool?> nijeObveznikPoKasi)
        {
            // A null sequence becomes empty, and a null entry becomes false, so a register with no
            // data counts as a VAT payer.
            var stanja = (nijeObveznikPoKasi ?? Enumerable.Empty<bool?>()).Select(x => x ?? false).ToList();
            // No registers at all is its own status, distinct from both payer and non-payer.
            if (stanja.Count == 0) return PdvUProgramu.NemaKasa;
            // For example, [true, null] becomes [true, false] and gives Razlicito, while [null]
            // gives Obveznik.
            if (stanja.All(x => x)) return PdvUProgramu.NijeObveznik;
            if (stanja.All(x => !x)) return PdvUProgramu.Obveznik;
            return PdvUProgramu.Razlicito;
        }

        /// <summary>Određuje slučaj PDV greške prema statusu koji je program poslao.</summary>
        public static SlucajPdv Odredi(PdvUProgramu poslato, bool vecPromijenjeno)
        {
            // Once the status has already been changed, every program status leads to IpakOdbijen.
            if (vecPromijenjeno) return SlucajPdv.IpakOdbijen;
            switch (poslato)
            {
                // The program sent "not a payer" and was rejected, so the authority holds the firm
                // as a payer and the program is the side that is behind.
                case PdvUProgramu.NijeObveznik: return SlucajPdv.ProgramKasni;
                // The program sent "payer" and was rejected, so the authority has not registered
                // the firm as a payer.
                case PdvUProgramu.Obveznik: return SlucajPdv.PoreskaKasni;
                case PdvUProgramu.Razlicito: return SlucajPdv.RazlicitoPoKasama;
            }
            // NemaKasa, and any other value not listed, also fall through to IpakOdbijen.
            return SlucajPdv.IpakOdbijen;
        }

        /// <summary>
        /// Obveznik, NijeObveznik and Razlicito get their own labels. NemaKasa and any other value
        /// fall through to "nema podešenih kasa".
        /// </summary>
        public static string Naziv(PdvUProgramu status)
        {
            switch (status)
            {
                case PdvUProgramu.Obveznik: return "PDV obveznik";
                case PdvUProgramu.NijeObveznik: return "nije PDV obveznik";
                case PdvUProgramu.Razlicito: return "različito po kasama";
            }
            return "nema podešenih kasa";
        }

        public static string Naziv(bool obveznik) => obveznik ? "PDV obveznik" : "nije PDV obveznik";

        /// <summary>Opis zadnje potvrde: status, račun i datum.</summary>
        public static string OpisPotvrde(bool obveznik, string racun, DateTime datum)
        {
            // The date is always dd.MM.yyyy in invariant culture. A non-blank receipt number is
            // trimmed and placed before it, giving e.g. "PDV obveznik (račun 12, dd.MM.yyyy)".
            string kada = string.IsNullOrWhiteSpace(racun)
                ? datum.ToString("dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture)
                : "račun " + racun.Trim() + ", " + datum.ToString("dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture);
            return Naziv(obveznik) + " (" + kada + ")";
        }

        /// <summary>
        /// Splits on commas and semicolons and returns the first non-empty trimmed entry. A null,
        /// blank or separator-only input falls back to the first built-in default address.
        /// </summary>
        public static string PrvaAdresa(string adrese)
        {
            string prva = (adrese ?? "").Split(new[] { ',', ';' },
                System.StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim()).FirstOrDefault(x => x.Length > 0);
            return prva ?? PodrazumijevaneAdresePoreske.Split(',')[0].Trim();
        }

        /// <summary>
        /// Blank input uses the built-in defaults. The list is joined for a sentence: one entry
        /// stays as it is, and three entries a, b, c become "a, b ili c".
        /// </summary>
        private static string Adrese(string adrese)
        {
            var lista = (string.IsNullOrWhiteSpace(adrese) ? PodrazumijevaneAdresePoreske : adrese)
                .Split(new[] { ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
            // The list can be empty only when the input holds nothing but separators and spaces,
            // and then an empty string is returned.
            return lista.Count <= 1 ? (lista.FirstOrDefault() ?? "")
                : string.Join(", ", lista.Take(lista.Count - 1)) + " ili " + lista.Last();
        }

        /// <summary>"Z3 A": program je poslao da firma nije PDV obveznik.</summary>
        public static PrevodGreske ProgramKasni(string brojRacuna) => Poruka(
            "Z3 A program kasni",
            "PDV status se ne slaže sa Poreskom",
            $"Poreska uprava vodi ovu firmu kao PDV obveznika, a program je poslao račun br. {brojRacuna} kao da firma nije PDV obveznik. Zato je račun odbijen.",
            $"Kliknite „Uskladi sa Poreskom”. Program će postaviti „PDV obveznik” za sve vaše kase i ponovo poslati račun. {Podsjetnik}");

        /// <summary>"Z3 B": Poreska ne vodi firmu kao PDV obveznika.</summary>
        public static PrevodGreske PoreskaKasni(string brojRacuna, string adrese) => Poruka(
            "Z3 B Poreska kasni",
            "Poreska ne vodi firmu kao PDV obveznika",
            $"Program je poslao račun br. {brojRacuna} kao da je firma PDV obveznik, a Poreska uprava je ne vodi tako. Ako je rješenje o PDV-u novo, Poreska ga možda još nije upisala; to ponekad traje nekoliko dana.",
            $"Račun ostaje sačuvan, nefiskalizovan. Ako firma nije u sistemu PDV-a, kliknite „Vrati na neobveznika” i račun će biti ponovo poslat. Ako firma ima rješenje, fiskalizujte račun kad Poreska upiše status; ako to traje više dana, javite se Poreskoj na {Adrese(adrese)}.");

        /// <summary>Kase firme nemaju isti PDV status.</summary>
        public static PrevodGreske RazlicitoPoKasama(string brojRacuna) => Poruka(
            "Z3 različito po kasama",
            "Kase nemaju isti PDV status",
            $"Poreska je odbila račun br. {brojRacuna} zbog PDV statusa, a kase ove firme u programu nemaju isti PDV status.",
            "Izaberite status koji važi za firmu. Program će ga postaviti za sve kase i ponovo poslati račun.");

        /// <summary>"Z3 C": odbijen i poslije promjene.</summary>
        public static PrevodGreske IpakOdbijen(string brojRacuna, PdvUProgramu sada, string adrese) => Poruka(
            "Z3 C ipak odbijen",
            "Poreska i dalje odbija račun",
            $"PDV status je promijenjen u „{Naziv(sada)}”, a Poreska i dalje odbija račun br. {brojRacuna} zbog PDV statusa. Poreska vjerovatno još nije ažurirala status u sistemu za fiskalizaciju.",
            $"Pokušajte sutra. Ako znate da je status pogrešan, promijenite ga u „Promijeni PDV status”. Ako se ponovi, kliknite „Kopiraj za podršku” i pošaljite tekst podršci, ili se javite Poreskoj na {PrvaAdresa(adrese)}.");

        /// <summary>Upozorenje prije promjene statusa suprotne zadnjoj potvrdi Poreske.</summary>
        public static PrevodGreske PromjenaProtivPotvrde(string opisPotvrde) => Poruka(
            "Z3 promjena protiv potvrde",
            "Poreska je prihvatala drugi PDV status",
            $"Poreska je zadnji put prihvatila račun ove firme kao „{opisPotvrde}”. Ako promijenite status, a Poreska ga nije promijenila, računi će biti odbijeni.",
            "Promijenite samo ako je firma ušla u sistem PDV-a ili izašla iz njega.");

        /// <summary>
        /// Confirms the change. Kase supplies the correctly inflected number of registers.
        /// </summary>
        public static PrevodGreske Promijenjeno(bool obveznik, int brojKasa) => Poruka(
            "Z3 promijenjeno",
            "PDV status je promijenjen",
            $"PDV status je sada „{Naziv(obveznik)}” za {Kase(brojKasa)} ove firme. Stara podešavanja su sačuvana u kopiji.",
            Podsjetnik);

        /// <summary>Broj kasa sa ispravnim padežom.</summary>
        public static string Kase(int broj)
        {
            // Picks the case from the last one and two digits of the absolute value. For example,
            // 21 gives "21 kasu", 11 gives "11 kasa", 3 and 24 give "kase", and 12–14 give "kasa".
            int n = Math.Abs(broj) % 100, d = Math.Abs(broj) % 10;
            // Exactly 1 is spelled out as "jednu kasu". This is checked before the general rule,
            // which would otherwise produce "1 kasu".
            if (broj == 1) return "jednu kasu";
            if (d == 1 && n != 11) return $"{broj} kasu";
            if (d >= 2 && d <= 4 && (n < 12 || n > 14)) return $"{broj} kase";
            return $"{broj} kasa";
        }

        /// <summary>Sadržaj datoteke dnevnika za PDV grešku.</summary>
        public static string Detalji(string pib, string brojRacuna, PdvUProgramu program,
                                     System.Collections.Generic.IEnumerable<string> kase,
                                     string zadnjaPotvrda, string porukaPoreske)
        {
            var tekst = new System.Text.StringBuilder();
            // Unlike PorukeFiskalizacije.Detalji, the time here is formatted with invariant
            // culture.
            tekst.AppendLine("Vrijeme: " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            tekst.AppendLine("Računar: " + Environment.MachineName);
            tekst.AppendLine("PIB: " + pib);
            if (!string.IsNullOrWhiteSpace(brojRacuna)) tekst.AppendLine("Račun: " + brojRacuna);
            tekst.AppendLine("U programu: " + Naziv(program));
            // Each register description goes on its own line, indented two spaces. A null sequence
            // writes no lines.
            foreach (string k in kase ?? Enumerable.Empty<string>()) tekst.AppendLine("  " + k);
            tekst.AppendLine("Zadnja potvrda Poreske: " + (string.IsNullOrWhiteSpace(zadnjaPotvrda) ? "(nema podatka)" : zadnjaPotvrda));
            // The authority's text is trimmed. A blank message is logged as "(prazno)".
            tekst.AppendLine("Poruka Poreske: " + (string.IsNullOrWhiteSpace(porukaPoreske) ? "(prazno)" : porukaPoreske.Trim()));
            return tekst.ToString();
        }

        /// <summary>
        /// Same shape as the helper in PorukeFiskalizacije: the builder is marked recognised,
        /// tagged with its rule name, and its body text is copied into Original.
        /// </summary>
        private static PrevodGreske Poruka(string pravilo, string naslov, string tekst, string savjet) => new PrevodGreske
        {
            Naslov = naslov,
            Tekst = tekst,
            Savjet = savjet,
            Prepoznata = true,
            Pravilo = pravilo,
            Original = tekst,
        };
    }

    /// <summary>"Z4": provjera i čišćenje PIB-a.</summary>
    public static class PibProvjera
    {
        /// <summary>
        /// The characters counted as outer whitespace, including the non-breaking space that pasted
        /// text can carry.
        /// </summary>
        private static readonly char[] Prazno = { ' ', '\t', '\r', '\n', '\u00A0' };
        /// <summary>
        /// The pattern is anchored, so the whole string must be exactly 8 or 13 digits with nothing
        /// else.
        /// </summary>
        private static readonly Regex Domaci = new Regex(@"^(\d{8}|\d{13})$");

        /// <summary>Prazan kod zemlje ili MNE znači domaćeg partnera.</summary>
        public static bool JeDomaci(this string kodZemlje) =>
            string.IsNullOrWhiteSpace(kodZemlje) || kodZemlje.Trim().Equals("MNE", StringComparison.OrdinalIgnoreCase);

        /// <summary>Uklanja razmake na početku i kraju.</summary>
        public static string BezRazmakaSpolja(string s) => (s ?? "").Trim(Prazno);

        /// <summary>Strani partner upisan brojem pasoša (PAS...).</summary>
        public static bool JePasos(this string pib) =>
            pib != null && pib.Length > 3 && pib.StartsWith("PAS", StringComparison.Ordinal);

        /// <summary>
        /// Null is never valid. No trimming happens here, so the caller must clean the number
        /// first.
        /// </summary>
        public static bool JeIspravanDomaci(this string pib) => pib != null && Domaci.IsMatch(pib);

        /// <summary>
        /// Za domaći PIB uklanja razmake, tačke i crtice ako se tako dobija ispravan broj.
        /// Strani PIB se šalje onakav kakav je unesen, bez razmaka spolja.
        /// </summary>
        public static string Ocisti(this string pib, bool domaci)
        {
            // Outer whitespace is always removed, for both domestic and foreign numbers.
            string s = BezRazmakaSpolja(pib);
            if (!domaci) return s;
            // Removes spaces, non-breaking spaces, tabs, dots and hyphens anywhere in the number.
            // For example, "02.345-678" becomes "02345678", which is valid and is returned. If the
            // result is still invalid, only the trimmed input is returned, so the user's text is
            // not altered further.
            string ocisceno = new string(s.Where(c => c != ' ' && c != '\u00A0' && c != '\t' && c != '.' && c != '-').ToArray());
            return JeIspravanDomaci(ocisceno) ? ocisceno : s;
        }

        /// <summary>Opis problema sa PIB-om, ili null ako ga nema.</summary>
        public static string Problem(string pib, string kodZemlje)
        {
            // Null or empty input reports no problem.
            if (string.IsNullOrEmpty(pib)) return null;
            string obrezan = BezRazmakaSpolja(pib);
            if (obrezan.Length == 0) return "upisani su samo razmaci";
            // Any outer whitespace is detected by comparing lengths before and after trimming.
            bool razmakSpolja = obrezan.Length != pib.Length;
            // For foreign partners only outer whitespace is a problem, and the content is not
            // checked.
            if (!JeDomaci(kodZemlje))
                return razmakSpolja ? "razmak na početku ili kraju" : null;
            // Passport entries for domestic partners are likewise checked only for outer
            // whitespace.
            if (JePasos(obrezan)) return razmakSpolja ? "razmak na početku ili kraju" : null;
            // A valid domestic number with outer whitespace is still reported, because the
            // authority rejects it.
            if (JeIspravanDomaci(obrezan)) return razmakSpolja ? "razmak na početku ili kraju (Poreska odbija račun)" : null;
            // The number is valid once inner separators are removed, so the separators are the
            // problem.
            if (JeIspravanDomaci(Ocisti(pib, true)))
                return "razmak, tačka ili crtica unutar broja";
            // This digits-only test accepts ASCII 0–9. For example, "1234567" gets the
            // missing-digit hint, and "123456789" gives "9 cifara (treba 8 ili 13)".
            if (obrezan.All(c => c >= '0' && c <= '9'))
                return obrezan.Length == 7
                    ? "7 cifara: nedostaje jedna cifra (možda vodeća nula)"
                    : $"{obrezan.Length} cifara (treba 8 ili 13)";
            // Any other character, such as letters or symbols left after the checks above, ends
            // here.
            return "slova ili znakovi (npr. PDV broj, ili strani partner bez upisane zemlje)";
        }

        /// <summary>Prikaz PIB-a u kojem su razmaci spolja označeni tačkama.</summary>
        public static string ZaPrikaz(string pib)
        {
            if (string.IsNullOrEmpty(pib)) return "";
            string o = BezRazmakaSpolja(pib);
            // Counts leading and trailing whitespace characters separately. For example, "  123 "
            // is displayed as "··123·".
            int vodeci = pib.Length - pib.TrimStart(Prazno).Length;
            int zadnji = pib.Length - pib.TrimEnd(Prazno).Length;
            // An input made only of whitespace becomes one dot per character, so its full length
            // stays visible.
            if (o.Length == 0) return new string('·', pib.Length);
            return new string('·', vodeci) + o + new string('·', zadnji);
        }
    }
}
