/*
 * Translates an error (the caller's text and the exception) into a PrevodGreske for the user. A
 * few rules recognise what the program meets most often: the tax authority's VAT-status rejection,
 * a server or service that cannot be reached, a database that is not available and a file held by
 * another program. The authority's <code> and <requestUUID> are taken from the text whenever it
 * carries them. Anything else comes back unrecognised, with the original text, so MsgBox logs it
 * for the dictionary to be extended.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;

namespace Norvovik.Util.Forme
{
    /// <summary>
    /// Rječnik grešaka: prevodi tekst greške i izuzetak u poruku za korisnika.
    /// </summary>
    public static class RjecnikGresaka
    {
        private static readonly Regex KodPoreske = new Regex(@"<code>\s*(-?\d+)\s*</code>", RegexOptions.IgnoreCase);

        private static readonly Regex RequestUuid = new Regex(@"<requestUUID>\s*([^<\s]+)\s*</requestUUID>", RegexOptions.IgnoreCase);

        /// <summary>
        /// Nikad ne vraća null. Neprepoznata greška ima Prepoznata = false i tekst kakav je stigao.
        /// </summary>
        public static PrevodGreske Prevedi(string poruka, Exception ex)
        {
            string original = Original(poruka, ex);
            PrevodGreske prevod = Pravilo(ex, original) ?? new PrevodGreske
            {
                Naslov = ex == null || string.IsNullOrWhiteSpace(poruka) ? "Greška" : poruka.Trim(),
                Tekst = ex == null ? poruka : ex.GetBaseException().Message,
                Prepoznata = false
            };
            prevod.Original = original;

            Match kod = KodPoreske.Match(original);
            if (kod.Success) prevod.KodPoreske = int.Parse(kod.Groups[1].Value);
            Match uuid = RequestUuid.Match(original);
            if (uuid.Success) prevod.RequestUuid = uuid.Groups[1].Value;
            return prevod;
        }

        /// <summary>Tekst poziva i poruke svih izuzetaka u lancu, svaka u svom redu.</summary>
        private static string Original(string poruka, Exception ex)
        {
            string tekst = poruka ?? "";
            for (Exception e = ex; e != null; e = e.InnerException)
                tekst += (tekst.Length > 0 ? Environment.NewLine : "") + e.Message;
            return tekst;
        }

        private static PrevodGreske Pravilo(Exception ex, string original)
        {
            if (PdvStatus.JeGreskaPdv(original))
                return Poruka("PDV status", "PDV status se ne slaže sa Poreskom",
                    "Poreska uprava je odbila račun jer PDV status firme na računu nije isti kao u njenoj evidenciji.",
                    "Otvorite „Promijeni PDV status” i provjerite status firme. " + PdvStatus.Podsjetnik);

            for (Exception e = ex; e != null; e = e.InnerException)
            {
                string vrsta = e.GetType().Name;
                if (vrsta == "CommunicationException" || vrsta == "EndpointNotFoundException" || vrsta == "WebException" ||
                    vrsta == "HttpRequestException" || vrsta == "SocketException" || e is TimeoutException)
                    return Poruka("Veza", "Server nije dostupan",
                        "Program nije dobio odgovor od servera: " + e.Message,
                        "Provjerite internet vezu i pokušajte ponovo za nekoliko minuta.");

                if (e is SqlException sql && (sql.Number == -2 || sql.Number == -1 || sql.Number == 2 || sql.Number == 53))
                    return Poruka("Baza nedostupna", "Baza podataka nije dostupna",
                        "Program ne može da se poveže sa serverom baze podataka.",
                        "Provjerite da li je server uključen i dostupan u mreži, pa pokušajte ponovo.");

                if (e is UnauthorizedAccessException || (e is IOException && e.Message.Contains("used by another process")))
                    return Poruka("Datoteka zauzeta", "Datoteka nije dostupna",
                        e.Message,
                        "Zatvorite program koji koristi datoteku ili provjerite prava pristupa, pa pokušajte ponovo.");
            }

            return null;
        }

        private static PrevodGreske Poruka(string pravilo, string naslov, string tekst, string savjet) => new PrevodGreske
        {
            Naslov = naslov,
            Tekst = tekst,
            Savjet = savjet,
            Prepoznata = true,
            Pravilo = pravilo,
        };
    }
}
