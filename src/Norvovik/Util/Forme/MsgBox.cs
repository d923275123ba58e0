/*
 * A static entry point for every dialog in the program. The Greska overloads translate an error
 * through RjecnikGresaka, log the technical details and show FormGreska. Poruka shows an already
 * built PrevodGreske with custom buttons and logs it only when details are given. Both fall back
 * to Show, and every Show overload ends in the last one, which creates a fresh MsgBoxNorvovik for
 * each call. Log lines go to ZapisGreske when it is set, otherwise to Trace. ImePrograma is static
 * and shared by every caller.
 */
using System;
using System.Windows.Forms;
using Norvovik.Util.Forme;

namespace Norvovik.Util.Forme
{
    public class MsgBox
    {
        //da pokaze u titlebaru dodaje ovo ispred natpisa imeForme
        private static MsgBoxNorvovik _forma;
        /// <summary>
        /// The default caption. Setting ImePrograma changes it for all later dialogs, because the
        /// value is static.
        /// </summary>
        private static string _imePrograma = "VelriTec";


        public static string ImePrograma
        {
            get
            {
                return _imePrograma;
            }
            set
            {
                _imePrograma = value;
            }
        }

        /// <summary>
        /// Kamo se zapisuje original greške; ako nije postavljeno, zapis ide u Trace.
        /// </summary>
        public static System.Action<string> ZapisGreske { get; set; }

        public static DialogResult Greska(string poruka)
        {
            return PrikaziGresku(poruka, null);
        }

        public static DialogResult Greska(string poruka, Exception ex)
        {
            return PrikaziGresku(poruka, ex);
        }

        /// <summary>
        /// The log is written only when detalji is non-empty. The dialog is shown in either case.
        /// </summary>
        public static DialogResult Poruka(PrevodGreske poruka, string detalji, VrstaPoruke vrsta,
                                          params DugmePoruke[] dugmad)
        {
            try
            {
                if (!string.IsNullOrEmpty(detalji)) Zapisi(poruka, detalji);
                using (FormGreska prozor = new FormGreska(poruka, detalji, ImePrograma, vrsta, dugmad))
                    return prozor.ShowDialog();
            }
            // Ako prozor ne uspije, poruka se prikazuje običnim prozorom.
            catch (Exception)
            {
                // The fallback is plain text: title, blank line, body, then the advice if present.
                // The Information icon is used for informational messages and Warning for
                // everything else. The custom buttons are not shown, and a null message yields
                // empty text.
                Show(poruka == null ? "" : poruka.Naslov + Environment.NewLine + Environment.NewLine + poruka.Tekst + (string.IsNullOrWhiteSpace(poruka.Savjet) ? "" : Environment.NewLine + Environment.NewLine + poruka.Savjet), ImePrograma, MessageBoxButtons.OK, vrsta == VrstaPoruke.Informacija ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
                // In the fallback the caller receives the last listed button's result, or OK when
                // no buttons were given.
                return dugmad != null && dugmad.Length != 0 ? dugmad[dugmad.Length - 1].Rezultat : DialogResult.OK;
            }
        }

        private static DialogResult PrikaziGresku(string poruka, Exception ex)
        {
            // Zapisuje original u dnevnik, pa tek onda prikazuje prevedeno.
            try
            {
                // The details are logged before the window opens, so the original error is kept
                // even if the window then fails.
                PrevodGreske prevod = RjecnikGresaka.Prevedi(poruka, ex);
                string detalji = TehnickiDetalji(poruka, ex, prevod);
                Zapisi(prevod, detalji);
                using (FormGreska prozor = new FormGreska(prevod, detalji, ImePrograma))
                    return prozor.ShowDialog();
            }
            // Ako prozor ne uspije, prikazuje se stari tekst greške.
            catch (Exception)
            {
                // The fallback shows the raw text together with inner exception messages, using
                // the Error icon.
                return Show(StariTekst(poruka, ex), ImePrograma,
                            MessageBoxButtons.OK, MessageBoxIcon.Error,
                            MessageBoxDefaultButton.Button2);
            }
        }

        /// <summary>Original, naša poruka i stog: ovo ide u dnevnik i kad je greška prevedena.</summary>
        private static string TehnickiDetalji(string poruka, Exception ex, PrevodGreske prevod)
        {
            System.Text.StringBuilder tekst = new System.Text.StringBuilder();
            tekst.AppendLine("Vrijeme: " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"));
            tekst.AppendLine("Program: " + ImePrograma + ", " + Application.ProductName + " " + Application.ProductVersion);
            tekst.AppendLine("Računar: " + Environment.MachineName);
            // The action line is written only when both an exception and a message exist, because
            // then the message describes what was being done.
            if (ex != null && !string.IsNullOrWhiteSpace(poruka)) tekst.AppendLine("Radnja: " + poruka.Trim());
            tekst.AppendLine("Prikazano: " + prevod.Naslov + " / " + prevod.Tekst);
            tekst.AppendLine("Pravilo: " + (prevod.Pravilo ?? "nije prepoznato"));
            // The authority code and the request UUID lines appear only when the translation
            // carries them.
            if (prevod.KodPoreske != null) tekst.AppendLine("Kod Poreske: " + prevod.KodPoreske);
            if (prevod.RequestUuid != null) tekst.AppendLine("RequestUUID: " + prevod.RequestUuid);
            tekst.AppendLine();
            tekst.AppendLine("Original:");
            tekst.AppendLine(string.IsNullOrEmpty(prevod.Original) ? "(prazno)" : prevod.Original);
            if (ex != null) { tekst.AppendLine(); tekst.AppendLine("Izuzetak:"); tekst.AppendLine(ex.ToString()); }
            return tekst.ToString();
        }

        private static void Zapisi(PrevodGreske prevod, string detalji)
        {
            try
            {
                // Unrecognised messages get a distinct prefix, so they can be found in the log and
                // added to the error dictionary.
                string zapis = (prevod.Prepoznata ? "Prikazana greška: " : "NEPOZNATA PORUKA (dopuniti rječnik grešaka): ") + detalji;
                if (ZapisGreske != null) ZapisGreske(zapis);
                else System.Diagnostics.Trace.TraceWarning(zapis);
            }
            // Greška pri zapisu ne smije oboriti samu poruku.
            catch (Exception) { }
        }

        private static string StariTekst(string poruka, Exception ex)
        {
            // Without an exception the message is returned unchanged. With one, up to two levels
            // of inner messages are appended, labelled 2: and 3:, and deeper levels are dropped.
            if (ex == null) return poruka;
            string teskst = ex.Message;
            if (ex.InnerException != null)
            {
                Exception pok = ex.InnerException;
                teskst = teskst + "\r\n 2:" + pok.Message;
                if (pok.InnerException != null)
                    teskst = teskst + "\r\n 3:" + pok.InnerException.Message;
            }
            return poruka + " " + teskst;
        }

        public static DialogResult Show(string poruka)
        {
            // This overload and the two-string overload preselect Button2, while overloads that
            // take buttons preselect Button1.
            return Show(poruka, ImePrograma, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button2);
        }

        public static DialogResult Show(string poruka, string naslov)
        {
            return Show(poruka, naslov, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button2);
        }

        public static DialogResult Show(string poruka, string naslov, MessageBoxButtons dugmad)
        {
            return Show(poruka, naslov, dugmad, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        public static DialogResult Show(string poruka, MessageBoxButtons dugmad)
        {
            return Show(poruka, ImePrograma, dugmad, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        public static DialogResult Show(string poruka, string naslov, MessageBoxButtons dugmad, MessageBoxIcon ikona)
        {
            return Show(poruka, naslov, dugmad, ikona, MessageBoxDefaultButton.Button1, null);
        }


        public static DialogResult Show(string poruka, string naslov, MessageBoxButtons dugmad, MessageBoxIcon ikona,
                                        string[] tekstdugmadi)
        {
            return Show(poruka, naslov, dugmad, ikona, MessageBoxDefaultButton.Button1, tekstdugmadi);
        }


        public static DialogResult Show(string poruka, string naslov, MessageBoxButtons dugmad, MessageBoxIcon ikona,
                                        MessageBoxDefaultButton defaulDugme)
        {
            return Show(poruka, naslov, dugmad, ikona, defaulDugme, null);
        }


        //ovo je za custom boje, fontove i jezik dugmadi
        public static DialogResult Show(string poruka, string naslov, MessageBoxButtons dugmad, MessageBoxIcon ikona,
                                        MessageBoxDefaultButton defaulDugme, string[] tekstDugmadi)
        {
            try
            {
                // A new form is created for each call and kept in a local variable only until it
                // is closed and disposed.
                MsgBoxNorvovik forma = new MsgBoxNorvovik();
                forma.Naslov(naslov);
                DialogResult povratni = forma.Prikaz(poruka, naslov,
                    dugmad, ikona, defaulDugme, tekstDugmadi);
                forma.Dispose();
                return povratni;
            }
            catch (Exception)
            {
                // Any exception while creating or showing the form returns No instead of passing
                // the exception on.
                return DialogResult.No;
            }
        }
    }
}
