/*
 * Queues invoice emails: each public method settles on an invoice number, asking the user for it
 * when none is passed, and appends one command line pairing that number with an invoice type to
 * the file komande.ccc. The four methods follow the same steps and differ only in the TipFakture
 * value they write (Vp, Mp, Usluge or Knjizna). Whatever later reads komande.ccc sees one line per
 * successful call, in call order. A failure in the prompt or in the file write is caught and shown
 * to the user as an error message rather than thrown to the caller.
 */
using Norvovik.Izvestaji.Forme;
using Norvovik.Util;
using Norvovik.Util.Forme;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace Norvovik.Izvestaji
{
    public class Interfejs
    {
        public Interfejs() { }
        /// <summary>
        /// Queues a wholesale (Vp) invoice. Only null or empty counts as missing, so a
        /// whitespace-only number is written exactly as given.
        /// </summary>
        public static void RacunVpNaMail(string brojFakture, bool novaForma)
        {
            try
            {
                if (string.IsNullOrEmpty(brojFakture))
                {
                    FormUnosDok frm = new FormUnosDok();
                    // Prikaz shows the entry dialog and returns the typed text, which is used only
                    // if the dialog closed with OK; on any other result the method returns and
                    // nothing is queued.
                    string a = frm.Prikaz();
                    if (frm.DialogResult != DialogResult.OK) return;
                    brojFakture = a;
                }

                string konekcija = NorvovikKonekcija.GetConString();
                // The file path is relative, so it resolves against the current working directory.
                // Append mode creates the file if it is absent and keeps commands queued earlier.
                using (StreamWriter sw = new StreamWriter("komande.ccc", true))
                {
                    // One line per invoice: the number, a semicolon, then the text of the type.
                    // For example, number 4711 gives 4711; followed by the text of TipFakture.Vp.
                    sw.WriteLine($"{brojFakture};{TipFakture.Vp}");
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                // Shown for a cancelled write as well, for example when komande.ccc cannot be
                // opened; in that case no line is added.
                MsgBox.Greska("Greška kod otvaranja izveštaja", ex);
            }
        }
        /// <summary>
        /// Same steps as RacunVpNaMail, but the queued line carries TipFakture.Mp.
        /// </summary>
        public static void RacunMpNaMail(string brojFakture, bool novaForma)
        {
            {
                try
                {
                    if (string.IsNullOrEmpty(brojFakture))
                    {
                        FormUnosDok frm = new FormUnosDok();
                        string a = frm.Prikaz();
                        if (frm.DialogResult != DialogResult.OK) return;
                        brojFakture = a;
                    }

                    string konekcija = NorvovikKonekcija.GetConString();
                    using (StreamWriter sw = new StreamWriter("komande.ccc", true))
                    {
                        sw.WriteLine($"{brojFakture};{TipFakture.Mp}");
                        sw.Flush();
                        sw.Close();
                    }
                }
                catch (Exception ex)
                {
                    MsgBox.Greska("Greška kod otvaranja izveštaja", ex);
                }
            }
        }
        /// <summary>
        /// Same steps as RacunVpNaMail, but the queued line carries TipFakture.Usluge.
        /// </summary>
        public static void RacunUslugeNaMail(string brojFakture, bool novaForma)
        {
            {
                try
                {
                    if (string.IsNullOrEmpty(brojFakture))
                    {
                        FormUnosDok frm = new FormUnosDok();
                        string a = frm.Prikaz();
                        if (frm.DialogResult != DialogResult.OK) return;
                        brojFakture = a;
                    }
                    string konekcija = NorvovikKonekcija.GetConString();
                    using (StreamWriter sw = new StreamWriter("komande.ccc", true))
                    {
                        sw.WriteLine($"{brojFakture};{TipFakture.Usluge}");
                        sw.Flush();
                        sw.Close();
                    }
                }
                catch (Exception ex)
                {
                    MsgBox.Greska("Greška kod otvaranja izveštaja", ex);
                }
            }
        }
        /// <summary>
        /// Same steps as RacunVpNaMail, but the queued line carries TipFakture.Knjizna.
        /// </summary>
        public static void RacunKnjiznaNaMail(string brojFakture, bool novaForma)
        {
            {
                try
                {
                    if (string.IsNullOrEmpty(brojFakture))
                    {
                        FormUnosDok frm = new FormUnosDok();
                        string a = frm.Prikaz();
                        if (frm.DialogResult != DialogResult.OK) return;
                        brojFakture = a;
                    }
                    string konekcija = NorvovikKonekcija.GetConString();
                    using (StreamWriter sw = new StreamWriter("komande.ccc", true))
                    {
                        sw.WriteLine($"{brojFakture};{TipFakture.Knjizna}");
                        sw.Flush();
                        sw.Close();
                    }
                }
                catch (Exception ex)
                {
                    MsgBox.Greska("Greška kod otvaranja izveštaja", ex);
                }
            }
        }
    }
}
