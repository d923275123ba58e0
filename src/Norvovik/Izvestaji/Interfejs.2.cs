/*
 * Opens a wholesale, retail, service or credit-note invoice for display, or queues a request to
 * display it. Each of the four methods follows the same path. If no document number is passed,
 * FormUnosDok asks for one, and a cancelled dialog ends the call. Then, depending on novaForma,
 * either FormFakture shows the document using the database connection string, or a "number;type"
 * line is appended to komande.ccc. The methods share no state and differ only in the TipFakture
 * value they use.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Norvovik.Util.Forme;
using Norvovik.Util;
using Norvovik.Izvestaji.Forme;

namespace Norvovik.Izvestaji {
    /// <summary>
    /// Holds only static entry points, so no instance is needed to call them, and the constructor
    /// sets nothing.
    /// </summary>
    public class Interfejs {
        public Interfejs() {

        }

        #region Veleprodaja
        /// <summary>
        /// Interfejs za rad sa Veleprodajnim fakturama - prikaz fakture ili upis komande za prikaz u fajl komandi
        /// </summary>
        /// <param name="brojFakture"></param>
        /// <param name="novaForma"></param>
        public static void RacunVpNaMail(string brojFakture, bool novaForma) {
            try {
                // Null and empty both count as missing and trigger the prompt. A number passed in
                // is used as it is.
                if (string.IsNullOrEmpty(brojFakture)) {
                    FormUnosDok frm = new FormUnosDok();
                    string cDok = frm.Prikaz();
                    // The result is checked after Prikaz returns. Cancelling or closing the dialog
                    // leaves without showing or writing anything, and only an OK result replaces
                    // the missing number with the entered text.
                    if (frm.DialogResult != DialogResult.OK)
                        return;
                    brojFakture = cDok;
                }

                // Fetched in both branches even though only the FormFakture branch uses it, so an
                // error while getting it also stops the command-file branch.
                string conString = NorvovikKonekcija.GetConString();
                if (novaForma == true) {
                    FormFakture frmF = new FormFakture();
                    // The certificate-signing option is read from OpcijeIzvestaji on every call,
                    // so a change to it applies to the next invoice opened.
                    frmF.PotpisSertifikatom = OpcijeIzvestaji.PotpisSertifikatom;
                    frmF.Prikaz(conString, brojFakture, TipFakture.Vp);
                }
                else {
                    // The argument true opens the file in append mode and creates it if it is
                    // absent. The relative name resolves against the process's current directory.
                    using (StreamWriter sw = new StreamWriter("komande.ccc", true)) {
                        // Writes one line per request: the document number and the enum name,
                        // separated by a semicolon. For example, number 1057 gives "1057;Vp".
                        sw.WriteLine("{0};{1}", brojFakture, TipFakture.Vp);
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
            catch (Exception x) {
                // Any exception from the prompt, the form or the file write ends up here and is
                // not rethrown, so the caller never sees a failure.
                MsgBox.Greska("Greška kod otvaranja izveštaja", x);
            }
        }
        /// <summary>
        /// Interfejs za rad sa Malopodajnim fakturama - prikaz fakture ili upis komande za prikaz u fajl komandi
        /// </summary>
        /// <param name="brojFakture"></param>
        /// <param name="novaForma"></param>
        public static void RacunMpNaMail(string brojFakture, bool novaForma) {
            // Same flow as RacunVpNaMail, with TipFakture.Mp in both branches, so a queued line
            // reads "1057;Mp".
            try {
                if (string.IsNullOrEmpty(brojFakture)) {
                    FormUnosDok frm = new FormUnosDok();
                    string cDok = frm.Prikaz();
                    if (frm.DialogResult != DialogResult.OK)
                        return;
                    brojFakture = cDok;
                }

                string conString = NorvovikKonekcija.GetConString();
                if (novaForma == true) {
                    FormFakture frmF = new FormFakture();
                    frmF.PotpisSertifikatom = OpcijeIzvestaji.PotpisSertifikatom;
                    frmF.Prikaz(conString, brojFakture, TipFakture.Mp);
                }
                else {
                    using (StreamWriter sw = new StreamWriter("komande.ccc", true)) {
                        sw.WriteLine("{0};{1}", brojFakture, TipFakture.Mp);
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
            catch (Exception x) {
                MsgBox.Greska("Greška kod otvaranja izveštaja", x);
            }
        }
        /// <summary>
        /// Interfejs za rad sa fakturama za Usluge - prikaz fakture ili upis komande za prikaz u fajl komandi
        /// </summary>
        /// <param name="brojFakture">Broj dokumenta</param>
        /// <param name="novaForma">Da li da se pokazuje nova forma za prikaz ili stara</param>
        public static void RacunUslugeNaMail(string brojFakture, bool novaForma) {
            // Same flow for service invoices, passing TipFakture.Usluge directly to the form and
            // to the command line.
            try {
                if (string.IsNullOrEmpty(brojFakture)) {
                    FormUnosDok frm = new FormUnosDok();
                    string cDok = frm.Prikaz();
                    if (frm.DialogResult != DialogResult.OK)
                        return;
                    brojFakture = cDok;
                }

                string conString = NorvovikKonekcija.GetConString();
                if (novaForma == true) {
                    FormFakture frmF = new FormFakture();
                    frmF.PotpisSertifikatom = OpcijeIzvestaji.PotpisSertifikatom;
                    frmF.Prikaz(conString, brojFakture, TipFakture.Usluge);
                }
                else {
                    using (StreamWriter sw = new StreamWriter("komande.ccc", true)) {
                        sw.WriteLine("{0};{1}", brojFakture, TipFakture.Usluge);
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
            catch (Exception x) {
                MsgBox.Greska("Greška kod otvaranja izveštaja", x);
            }
        }
        /// <summary>
        /// Interfejs za rad sa knjiznim dokumentima za Veleprodaju
        /// </summary>
        /// <param name="brojFakture">Broj dokumenta</param>
        /// <param name="novaForma">Da li da se pokazuje nova forma za prikaz ili stara</param>
        public static void RacunKnjiznaNaMail(string brojFakture, bool novaForma) {
            // Same flow for credit notes, using TipFakture.Knjizna, so a queued line reads
            // "1057;Knjizna".
            try {
                if (string.IsNullOrEmpty(brojFakture)) {
                    FormUnosDok frm = new FormUnosDok();
                    string cDok = frm.Prikaz();
                    if (frm.DialogResult != DialogResult.OK)
                        return;
                    brojFakture = cDok;
                }

                string conString = NorvovikKonekcija.GetConString();
                if (novaForma == true) {
                    FormFakture frmF = new FormFakture();
                    frmF.PotpisSertifikatom = OpcijeIzvestaji.PotpisSertifikatom;
                    frmF.Prikaz(conString, brojFakture, TipFakture.Knjizna);
                }
                else {
                    using (StreamWriter sw = new StreamWriter("komande.ccc", true)) {
                        sw.WriteLine("{0};{1}", brojFakture, TipFakture.Knjizna);
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
            catch (Exception x) {
                MsgBox.Greska("Greška kod otvaranja izveštaja", x);
            }
        }
        #endregion
    }
}
