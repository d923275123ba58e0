/*
 * Turns the tax authority's reply to a receipt submission into one outcome, and builds the
 * cashier-facing messages for each outcome. Ocijeni classifies a reply using only the JIKR, the
 * offline flag, the error code and the error text, and the caller then picks the matching message
 * builder. Every builder goes through the private Poruka helper, which returns a PrevodGreske
 * marked as recognised, tagged with its rule name and with the body text copied into Original. The
 * uListi flag swaps single-receipt advice for batch advice. SazetakListe and Detalji produce the
 * end-of-batch summary and the log text, and the class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Norvovik.Util.Forme
{
    /// <summary>
    /// "Z1": odluka i tekstovi za fiskalizaciju računa.
    /// Odluka o ishodu donosi se samo na osnovu odgovora koji je Poreska vratila.
    /// </summary>
    public static class PorukeFiskalizacije
    {
        /// <summary>Šifra Poreske za račun na 0,00 €.</summary>
        public const int KodNulaEura = -300;

        /// <summary>Redak koji se piše na račun izdat u offline režimu.</summary>
        public const string NapomenaOfflineNaRacunu =
            "PAŽNJA! Račun je fiskalizovan u offline režimu. Račun će biti naknadno fiskalizovan i ponovo poslat kupcu!";

        /// <summary>
        /// Savjet kad poruka dolazi iz slanja liste: ostali računi se šalju bez novih
        /// pitanja, a nepotvrđeni se vide u sažetku na kraju.
        /// </summary>
        private const string SavjetUListi =
            "Provjerite internet i kliknite „Pokušaj ponovo”. „Nastavi sa ostalima” šalje ostale račune bez novih pitanja, a nepotvrđeni se vide u sažetku na kraju. „Prekini” zaustavlja slanje.";

        /// <summary>Određuje ishod slanja samo iz onoga što je Poreska vratila.</summary>
        public static IshodFiskalizacije Ocijeni(string jikr, bool offLine, int kodGreske, string porukaGreske)
        {
            // The zero-euro code is checked first, so it decides the outcome even when a JIKR or
            // the offline flag is also present.
            if (kodGreske == KodNulaEura)
                return IshodFiskalizacije.NulaEura;
            // A JIKR counts as confirmation only together with code 0. A JIKR with any other code
            // is reported as an error, not as confirmed.
            if (!string.IsNullOrWhiteSpace(jikr))
                return kodGreske == 0 ? IshodFiskalizacije.Potvrdjen : IshodFiskalizacije.Greska;
            // Without a JIKR, offline receipts are split by code. For example, codes 2 or 900 give
            // ServisNeRadi, while codes 0, 500 or 899 give NijePotvrdjen. Negative codes other
            // than the zero-euro code also end in NijePotvrdjen.
            if (offLine)
            {
                // Kod 2 i kodovi iznad 899 znače da servis ne radi.
                if (kodGreske != 2 && kodGreske <= 899)
                    return IshodFiskalizacije.NijePotvrdjen;
                return IshodFiskalizacije.ServisNeRadi;
            }
            // This is an online submission with no JIKR. Empty or whitespace error text means the
            // receipt is only unconfirmed, and any text means it was rejected.
            return string.IsNullOrWhiteSpace(porukaGreske)
                ? IshodFiskalizacije.NijePotvrdjen
                : IshodFiskalizacije.Greska;
        }

        /// <summary>Račun je izdat u offline režimu, ali ga Poreska nije potvrdila.</summary>
        public static PrevodGreske NijePotvrdjen(string brojRacuna, bool uListi = false) => Poruka(
            "Z1 nije potvrđen",
            "Račun nije potvrđen od Poreske",
            $"Račun br. {brojRacuna} nije potvrđen od Poreske uprave (nema JIKR). Izdat je u offline režimu: ima IKOF i QR kod, a na računu piše da će biti naknadno fiskalizovan.",
            uListi
                ? SavjetUListi
                : "Račun je otvoren za štampu. Provjerite internet i kliknite „Pokušaj ponovo”. Ako i dalje ne prolazi, kliknite „Zatvori” i fiskalizujte ga kasnije: program će vas podsjetiti pri sljedećem otvaranju fiskalizacije. U roku od 48 sati šalje se sa istim IKOF-om.");

        /// <summary>Servis Poreske ne radi, a račun nema JIKR.</summary>
        public static PrevodGreske ServisNeRadi(string brojRacuna, bool uListi = false) => Poruka(
            "Z1 servis ne radi",
            "Servis Poreske ne radi",
            $"Servis Poreske uprave trenutno ne radi. Račun br. {brojRacuna} je izdat u offline režimu: ima IKOF i QR kod, ali još nema JIKR.",
            uListi
                ? SavjetUListi
                : "Račun je otvoren za štampu. Pokušajte ponovo za nekoliko minuta ili kliknite „Zatvori” i fiskalizujte ga kasnije.");

        /// <summary>
        /// Builds the zero-value message. TekstNulaEura reuses only its body text.
        /// </summary>
        public static PrevodGreske NulaEura(string brojRacuna) => Poruka(
            "Z1 račun na 0 €",
            "Račun na 0 €",
            $"Račun br. {brojRacuna} ima iznos 0 € i ne šalje se Poreskoj.",
            "Provjerite cijene i količine na računu.");

        /// <summary>Tekst poruke za račun na 0 €.</summary>
        public static string TekstNulaEura(string brojRacuna) => NulaEura(brojRacuna).Tekst;

        /// <summary>Podsjetnik da računi izdati u offline režimu čekaju potvrdu Poreske.</summary>
        public static PrevodGreske RacuniCekajuPotvrdu(int broj) => Poruka(
            "Z1 računi čekaju potvrdu",
            "Računi čekaju potvrdu Poreske",
            "Imate " + BrojRacunaKojiCekaju(broj) + " potvrdu Poreske uprave. To su računi izdati u offline režimu (imaju IKOF, nemaju JIKR).",
            "Kliknite „Fiskalizuj sve” da ih odmah pošaljete ili „Prikaži listu” da ih prvo vidite. U roku od 48 sati šalju se sa istim IKOF-om, a kasnije dobijaju nov IKOF i treba ih ponovo poslati kupcu.");

        /// <summary>Račun izdat u offline režimu je naknadno potvrđen.</summary>
        public static PrevodGreske Fiskalizovan(string brojRacuna) => Poruka(
            "Z1 fiskalizovan",
            "Račun je fiskalizovan",
            $"Račun br. {brojRacuna} je sada potvrđen od Poreske uprave (dobio je JIKR). Otvorite ga (štampa ili PDF) ili ga pošaljite kupcu umjesto primjerka izdatog u offline režimu.",
            null);

        /// <summary>
        /// Sažetak obrade liste: broj fiskalizovanih i brojevi računa po kategoriji.
        /// Kategorija bez ijednog broja se ispušta.
        /// </summary>
        public static PrevodGreske SazetakListe(
            int fiskalizovano, IList<string> nepotvrdjeni, IList<string> neposlati, IList<string> saGreskom)
        {
            // Null lists are treated as empty, so the Count checks and the final all-fiscalized
            // test never see null.
            nepotvrdjeni = nepotvrdjeni ?? new List<string>();
            neposlati = neposlati ?? new List<string>();
            saGreskom = saGreskom ?? new List<string>();

            StringBuilder tekst = new StringBuilder();
            // The count line is always written, even when it is 0.
            tekst.Append($"Fiskalizovano: {fiskalizovano}.");
            // Each category line is added only when that category has entries, and each starts on
            // a new line.
            if (nepotvrdjeni.Count > 0)
                tekst.Append(Environment.NewLine + "Nisu potvrđeni od Poreske: br. " + Spisak(nepotvrdjeni) + ".");
            if (neposlati.Count > 0)
                tekst.Append(Environment.NewLine + "Nisu poslati: br. " + Spisak(neposlati) + ".");
            if (saGreskom.Count > 0)
                tekst.Append(Environment.NewLine + "Nisu fiskalizovani zbog greške: br. " + Spisak(saGreskom) + ".");

            // Advice sentences are joined with a space. If none apply (for example only errors and
            // zero fiscalized), Savjet stays null.
            List<string> savjet = new List<string>();
            if (nepotvrdjeni.Count > 0 || neposlati.Count > 0)
                savjet.Add("Nepotvrđeni računi su izdati u offline režimu i mogu se odštampati. Provjerite internet i pošaljite ih ponovo kroz „Lista”; program će vas podsjetiti i pri sljedećem otvaranju fiskalizacije.");
            if (fiskalizovano > 0)
                savjet.Add("Fiskalizovane račune možete odmah pregledati (štampa ili PDF) ili poslati emailom.");

            // The title depends only on the three lists. A call with 0 fiscalized and three empty
            // lists still reports the batch as completed.
            bool sviFiskalizovani = nepotvrdjeni.Count == 0 && neposlati.Count == 0 && saGreskom.Count == 0;
            return Poruka("Z1 sažetak liste",
                          sviFiskalizovani ? "Fiskalizacija liste je završena" : "Fiskalizacija liste: nisu svi računi fiskalizovani",
                          tekst.ToString(), savjet.Count > 0 ? string.Join(" ", savjet) : null);
        }

        /// <summary>Sadržaj datoteke dnevnika: vrijeme, ishod i IKOF računa.</summary>
        public static string Detalji(string brojRacuna, int broj, string ikof, bool offLine,
                                     int kodGreske, string porukaGreske)
        {
            StringBuilder tekst = new StringBuilder();
            // The time is local and formatted with the current culture, because no culture is
            // passed here.
            tekst.AppendLine("Vrijeme: " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"));
            tekst.AppendLine("Računar: " + Environment.MachineName);
            tekst.AppendLine($"Račun: {brojRacuna} (Broj {broj})");
            tekst.AppendLine("IKOF: " + (string.IsNullOrWhiteSpace(ikof) ? "(nema)" : ikof));
            // The JIKR line is always written as absent, because the method takes no JIKR value.
            tekst.AppendLine("JIKR: (nema)");
            tekst.AppendLine("OffLine: " + (offLine ? "da" : "ne"));
            tekst.AppendLine("Kod: " + kodGreske);
            tekst.AppendLine("Poruka: " + (string.IsNullOrWhiteSpace(porukaGreske) ? "(prazno)" : porukaGreske));
            return tekst.ToString();
        }

        /// <summary>Broj računa koji čekaju, sa ispravnim padežom.</summary>
        public static string BrojRacunaKojiCekaju(int broj)
        {
            // Picks the grammatical case from the last one and two digits of the absolute value.
            // For example, 1 and 21 give "račun koji čeka", 11 gives "računa koji čekaju", 3 and
            // 22 give "računa koja čekaju", and 12–14 and 5 or more give "računa koji čekaju".
            int n = Math.Abs(broj) % 100, d = Math.Abs(broj) % 10;
            if (d == 1 && n != 11) return $"{broj} račun koji čeka";
            if (d >= 2 && d <= 4 && (n < 12 || n > 14)) return $"{broj} računa koja čekaju";
            return $"{broj} računa koji čekaju";
        }

        /// <summary>Brojevi računa odvojeni zarezom; poslije 15 samo broj preostalih.</summary>
        private static string Spisak(IEnumerable<string> brojevi)
        {
            // Blank entries are dropped and the rest are trimmed before counting. For example, 18
            // numbers print the first 15 followed by "i još 3".
            List<string> lista = brojevi.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()).ToList();
            if (lista.Count > 15)
                return string.Join(", ", lista.Take(15)) + $" i još {lista.Count - 15}";
            return string.Join(", ", lista);
        }

        /// <summary>
        /// Original is set to the same body text, so the log records exactly what was shown.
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
}
