/*
 * Runs one action chosen by command-line switches when the program starts with arguments.
 * DetektujStartupParametre first appends the joined arguments to komande.log. It then tests the
 * switches in a fixed order and runs only the first one it finds. Most branches hide the menu form
 * stored in _fMeni, call a wrapper that opens a form or command, and then close the menu. Most
 * wrappers show their exceptions with MsgBox.Greska instead of rethrowing them. The static fields
 * hWnd and poruke hold shared state for PosaljiPoruku: parts are joined with ";" and sent to a
 * window only when "<0>" arrives.
 */
using Norvovik.Commands;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.View;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Norvovik
{
	public class Interfejs
	{
        /// <summary>
        /// Handle of the window that PosaljiPoruku(string) sends to. BilansPrikaz sets it to a
        /// balance window it finds, or back to zero. The internal DetektujStartupParametre overload
        /// also resets it to zero before it dispatches.
        /// </summary>
        public static nint hWnd = IntPtr.Zero;
        /// <summary>
        /// Set only by the internal DetektujStartupParametre overload, and only when the handle
        /// passed in differs from the current process handle. Otherwise it keeps its earlier value.
        /// </summary>
        public static nint hProccessHandleCall = IntPtr.Zero;
		public delegate void PrikazHandler(object sender, EventArgs e);
        /// <summary>
        /// Menu form used by SklonifMeni and ZatvorifMeni. It may be null, and then both of them do
        /// nothing.
        /// </summary>
        private static Meni _fMeni;
        /// <summary>
        /// Buffer of queued message parts joined with ";". PosaljiPoruku appends to it and empties
        /// it only after a successful "&lt;0&gt;" send.
        /// </summary>
        private static string poruke = string.Empty;
		
        /// <summary>
        /// Plain access to the same _fMeni that the dispatch hides and closes. Set it before
        /// calling DetektujStartupParametre directly if the menu should be handled.
        /// </summary>
        public static Meni FMeni
        {
            get
            {
                return _fMeni;
            }
            set
            {
                _fMeni = value;
            }
        }

        /// <summary>
        /// Stores the menu first, so the dispatch below can hide and close it, and then returns the
        /// dispatch result.
        /// </summary>
        public static bool DetektujParametre(Meni fMeni, bool novaForma)
        {
            _fMeni = fMeni;
            return DetektujStartupParametre(novaForma);
        }

        public static bool DetektujStartupParametre(bool novaForma)
        {
            // GetCommandLineArgs puts the program path at index 0. This test is therefore true
            // only when at least one real argument was passed; with none the method returns false
            // at once.
            if (Environment.GetCommandLineArgs().Length > 1)
            {
               string[] arguments= Environment.GetCommandLineArgs();
               String cmd = "";
                // Arguments from index 1 on are joined with no separator, so "/EMAILVP" and "123"
                // are logged as "/EMAILVP123". cmd is used only for the log line.
                for (int i = 0; i < arguments.Length; i++)
                {
                    if (i > 0)
                         cmd+=arguments[i];
                }

                try
                {
                    // The relative path resolves against the current working directory, and true
                    // makes the writer append. Any failure to write the log is swallowed, so
                    // logging never stops the dispatch below.
                    using (StreamWriter writer = new StreamWriter("komande.log", true))
                    {
                        writer.WriteLine(DateTime.Now.ToString() +" "+ Environment.MachineName + " "  +cmd);
                        writer.Flush();
                        writer.Close();
                    }
                }
                catch (System.Exception)
                {
                  
                }

                // The /EMAILVP check accepts index 0, while most later switches require an index
                // above 0. The invoice number is read from the slot after the switch.
                if (Array.IndexOf(arguments, "/EMAILVP") >= 0)
                {
                    // Switches are tested in this order and only the first match runs. For
                    // example, arguments holding both /EMAILVP and /BILANS only send the invoice.
                    SklonifMeni();
                    // The slot after the switch must exist. "/EMAILVP" on its own throws
                    // IndexOutOfRangeException, and nothing in this method catches it.
                    int indVp = Array.IndexOf(arguments, "/EMAILVP");
                    // Whitespace is trimmed, then one leading "/" is dropped, then one leading
                    // "-". So "/-123" becomes "-123" and then "123", while "--123" keeps "-123".
                    String brojFakture = arguments[indVp + 1].TrimEnd(null).TrimStart(null);
                    if (brojFakture.StartsWith("/"))
                        brojFakture = brojFakture.Substring(1);
                    if (brojFakture.StartsWith("-"))
                        brojFakture= brojFakture.Substring(1);
                    string brojReporta = null;
                    // The report name, when given, is passed on to RacunVpNaMail.
                    if (arguments.Length > indVp + 2)
                        brojReporta = arguments[indVp + 2].Replace('/', ' ').TrimEnd(null).TrimStart(null);
                    // RacunVpNaMail uses the year and the settings to decide whether the
                    // fiscalization form or the older report path handles the invoice.
                    RacunVpNaMail(brojFakture, novaForma,brojReporta);
                    ZatvorifMeni();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/EMAILMP") >= 0)
                {
                    SklonifMeni();
                    int ind = Array.IndexOf(arguments, "/EMAILMP");
                    // Unlike /EMAILVP, every "/" in the value becomes a space before trimming. So
                    // "/123" becomes "123" and "12/3" becomes "12 3". No guard checks that a value
                    // follows the switch.
                    RacunMpNaMail(arguments[ind + 1].Replace('/', ' ').TrimEnd(null).TrimStart(null), novaForma);
                    ZatvorifMeni();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/EMAILUSL") >= 0)
                {
                    // This branch opens the form without hiding the menu first, but it closes the
                    // menu afterwards like the others.
                    int indSw = Array.IndexOf(arguments, "/EMAILUSL");
                    String brojFakture = arguments[indSw + 1].TrimEnd(null).TrimStart(null);
                    if (brojFakture.StartsWith("/"))
                        brojFakture = brojFakture.Substring(1);
                    if (brojFakture.StartsWith("-"))
                        brojFakture = brojFakture.Substring(1);
                    string brojReporta = null;
                    if (arguments.Length > indSw + 2)
                        brojReporta = arguments[indSw + 2].Replace('/', ' ').TrimEnd(null).TrimStart(null);
                    RacunUslugeNaMail(brojFakture, novaForma, brojReporta);
                    ZatvorifMeni();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/FISKALUSL") >= 0)
                {
                    // Parsed the same way as /EMAILUSL and ends in the same RacunUslugeNaMail
                    // call, with the menu hidden first.
                    SklonifMeni();
                    int indSw = Array.IndexOf(arguments, "/FISKALUSL");
                    String brojFakture = arguments[indSw + 1].TrimEnd(null).TrimStart(null);
                    if (brojFakture.StartsWith("/"))
                        brojFakture = brojFakture.Substring(1);
                    if (brojFakture.StartsWith("-"))
                        brojFakture = brojFakture.Substring(1);
                    string brojReporta = null;
                    if (arguments.Length > indSw + 2)
                        brojReporta = arguments[indSw + 2].Replace('/', ' ').TrimEnd(null).TrimStart(null);
                    RacunUslugeNaMail(brojFakture, novaForma, brojReporta);
                    ZatvorifMeni();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/EMAILKNJ") > 0)
                {
                    // From this switch on, the test is "> 0", so a match at index 0, where the
                    // program path sits, is ignored.
                    SklonifMeni();
                    int indSw = Array.IndexOf(arguments, "/EMAILKNJ");
                    String brojFakture = arguments[indSw + 1].TrimEnd(null).TrimStart(null);
                    if (brojFakture.StartsWith("/"))
                        brojFakture = brojFakture.Substring(1);
                    if (brojFakture.StartsWith("-"))
                        brojFakture = brojFakture.Substring(1);
                    string brojReporta = null;
                    if (arguments.Length > indSw + 2)
                        brojReporta = arguments[indSw + 2].Replace('/', ' ').TrimEnd(null).TrimStart(null);
                    // Only the invoice number is passed on. RacunKnjiznaNaMail always gives the
                    // fiscalization form a null report name.
                    RacunKnjiznaNaMail(brojFakture, novaForma);
                    ZatvorifMeni();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/TKCLIENT") > 0)
                {
                    SklonifMeni();
                    int ind = Array.IndexOf(arguments, "/TKCLIENT");
                    // Because the check is ">= ind + 2", a missing value is not caught. When the
                    // switch is the last argument, the length equals ind + 1 and the value read
                    // next is out of range. A value with no "-" leaves knjiga with one element, so
                    // the year is taken as empty.
                    if (arguments.Length >= ind + 2)
                    {
                        // For example, "01-2023" gives strKnj "01" and strGodina "2023"; anything
                        // after a second "-" is ignored.
                        string[] knjiga = arguments[ind + 1].TrimEnd(null).TrimStart(null).Split('-');
                        string strKnj = knjiga[0];
                        string strGodina = knjiga.Length > 1 ? knjiga[1] : "";
                        // Both parts must match the values currently held in NorvovikSys. On a
                        // mismatch the warning is shown, the menu closes and TkClient is skipped,
                        // but the method still returns true.
                        if (NorvovikSys.GodinaStr != strGodina || NorvovikSys.KnjStr != strKnj)
                        {
                            System.Windows.Forms.MessageBox.Show("Morate da otvorite knjigovodstvo: " + strKnj + " za godinu: " + strGodina + "", "VelriTec - Knjigovodstvo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            ZatvorifMeni();
                            return true;
                        }
                    }
                    // When /TKCLIENT is the last argument, the length test above fails, so no
                    // comparison is made and TkClient runs directly.
                    TkClient();
                    ZatvorifMeni();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/HBIZVOD") > 0)
                {
                    SklonifMeni();
                    int ind = Array.IndexOf(arguments, "/HBIZVOD");
                    // Uses the same "/"-to-space cleaning as /EMAILMP. A missing value throws out
                    // of range here, because nothing in this method catches it.
                    ImportHbIzvod(arguments[ind + 1].Replace('/', ' ').TrimEnd(null).TrimStart(null));
                    ZatvorifMeni();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/CKBDEVIZVOD") > 0)
                {
                    SklonifMeni();
                    int ind = Array.IndexOf(arguments, "/CKBDEVIZVOD");
                    string strFajl = "";
                    // The guard checks that a value follows the switch; otherwise the file name
                    // stays empty.
                    if (arguments.Length > ind + 1)
                        strFajl = arguments[ind + 1].Replace('/', ' ').TrimEnd(null).TrimStart(null);
                    // With no value after the switch, CkbDevIzvod is called with an empty string.
                    // Any exception it raises is shown by its own catch.
                    CkbDevIzvod(strFajl);
                    ZatvorifMeni();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/EBANKIZVOD") > 0)
                {
                    SklonifMeni();
                    int ind = Array.IndexOf(arguments, "/EBANKIZVOD");
                    string strFajl = "";
                    if (arguments.Length > ind + 1)
                        strFajl = arguments[ind + 1].Replace('/', ' ').TrimEnd(null).TrimStart(null);
                    // Same empty-string fallback as /CKBDEVIZVOD. EbankIzvod shows its own errors.
                    EbankIzvod(strFajl);
                    ZatvorifMeni();
                    return true;
                }
                else if (Array.IndexOf(arguments,"/FAJLNAMAIL") > 0)
                {
                    SklonifMeni();
                    int ind = Array.IndexOf(arguments, "/FAJLNAMAIL");
                    // FajlNaMail returns with no message if the cleaned path does not name an
                    // existing file.
                    FajlNaMail(arguments[ind + 1].Replace('/', ' ').TrimEnd(null).TrimStart(null));
                    ZatvorifMeni();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/BILANS") > 0)
                {
                    // These switches read no value and do not hide or close the menu here.
                    // BilansPrikaz closes it itself only when it has to open a new balance view.
                    BilansPrikaz();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/PRIJAVAPD") > 0)
                {
                    PrijavaPdPrikaz();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/QRCODEURA") > 0)
                {
                    SklonifMeni();
                    int ind = Array.IndexOf(arguments, "/QRCODEURA");
                    // The cleaned value is passed to the form's Prikaz as strTipKnjige. A missing
                    // value throws out of range.
                    QrScan(arguments[ind + 1].Replace('/',' ').TrimEnd(null).TrimStart(null));
                    ZatvorifMeni();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/QRCODEIRA") > 0)
                {
                    SklonifMeni();
                    int ind = Array.IndexOf(arguments, "/QRCODEIRA");
                    QrScanIra(arguments[ind + 1].Replace('/', ' ').TrimEnd(null).TrimStart(null));
                    ZatvorifMeni();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/OTPREMNICAD") > 0)
                {
                     // Like /BILANS, this and the following import switches leave the menu to the
                     // called command.
                     OtpremnicaZaDiskont();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/IMPORTCASINO") > 0)
                {
                    ImportujCasino();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/IMPORTKOMPAS") > 0)
                {
                    ImportujBraverio();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/IMPORTEDI") > 0)
                {
                    ImportujEdiPiramida();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/PLATNISPISAK") > 0)
                {
                    PlatniSpisakPrikaz();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/JPR") > 0)
                {
                    String radnik = null;
                    try
                    {
                        // If /RADNIK is absent, ind is -1 and no worker is read. Note that
                        // "+1 + ind" is simply ind + 1.
                        int ind = Array.IndexOf(arguments, "/RADNIK");
                        String r = ind >= 0 ? arguments[+1 + ind].Replace('/', ' ').TrimEnd(null).TrimStart(null) : null;
                        // r is null when /RADNIK is absent. A missing /RADNIK value throws inside
                        // the try block, and that also skips the connection-string parsing below.
                        if (r != null)
                            radnik = r;
                        // Everything from index 2 on is rejoined with single spaces and cut at the
                        // first "PROVIDER", matched case-insensitively. For example, "/JPR" "x"
                        // "Provider=A;Data" "Source=B" gives "Provider=A;Data Source=B". Without
                        // "PROVIDER", Substring gets -1 and throws; the catch swallows this and
                        // KonekcijaParametar keeps its earlier value.
                        if (arguments.Length > 2)
                        {
                            string strKSP = String.Join(" ", arguments, 2, arguments.Length - 2);
                            int indPr = strKSP.ToUpper().IndexOf("PROVIDER");
                            Plate.Obrasci.Opcije.KonekcijaParametar= strKSP.Substring(indPr, strKSP.Length - indPr);
                        }
                    }
                    catch (System.Exception)
                    {

                    }
                    // Runs even when parsing failed. radnik stays null when /RADNIK is absent or
                    // its value could not be read.
                    JprPrikaz(radnik);
                    return true;
                }
                else if (Array.IndexOf(arguments, "/IMPORTEPITOME") > 0)
                {
                    ImportujEpitome();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/VIRMANI") > 0)
                {
                    Virmani();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/ANEL") > 0)
                {
                    ImportRekapitulacijaExcel();
                    return true;
                }

                else if (Array.IndexOf(arguments, "/PRPDV") > 0)
                {
                    // Values are read by position, not relative to the switch. The array needs at
                    // least five elements, for example the path, "/PRPDV", book, year and month.
                    // Fewer elements throw IndexOutOfRangeException, which nothing here catches.
                    string knj = arguments[2];
                    string godina = arguments[3];
                    string mesec = arguments[4];

                    // The menu is not hidden before PdvPrijava but is closed after it.
                    PdvPrijava(knj, godina, mesec);
                    ZatvorifMeni();
                    return true;
                }
                else if (Array.IndexOf(arguments, "/IOPPD") > 0)
                {
                    try
                    {
                        if (arguments.Length > 2)
                        {
                            // The text before "PROVIDER" is read as a number. "/IOPPD" "12"
                            // "Provider=A" gives strKSP "12 Provider=A", so "12" is parsed and
                            // "Provider=A" becomes the connection parameter. A prefix that is not
                            // a number leaves BrojObracunaparametar unchanged.
                            string strKSP = String.Join(" ", arguments, 2, arguments.Length - 2);
                            int indPr = strKSP.ToUpper().IndexOf("PROVIDER");
                            Plate.Obrasci.Opcije.KonekcijaParametar = strKSP.Substring(indPr, strKSP.Length - indPr);

                            String brojObr1 = strKSP.Substring(0, indPr).Trim();
                            int brojObr = 0;
                            if (Int32.TryParse(brojObr1, out brojObr))
                            {
                                Plate.Obrasci.Opcije.BrojObracunaparametar = brojObr;
                            }
                            // Copied from user settings only when more than two arguments exist
                            // and no exception occurred above.
                            Plate.Obrasci.Opcije.KopirajPrijaveClipboard = Norvovik.Properties.Settings.Default.KopirajPrijaveClipboard;
                        }
                    }
                    catch (System.Exception)
                    {

                    }
                    // Runs even if the parsing threw. This branch returns false, so the caller
                    // gets the same result as when no switch matched.
                    IoppdPrikaz();
                    return false;
                }
            }
            // Also returned when arguments exist but none of the switches above is present.
            return false;
        }

        private static void ImportRekapitulacijaExcel()
        {
            try
            {
                // Exceptions from the command are shown in an error box and not rethrown, so the
                // dispatch still returns true after a failure.
                Norvovik.Commands.Command.ImportRekapitulacijaExcel();
            }
            catch (System.Exception ex)
            {
                Util.Forme.MsgBox.Greska("Greška kod prikaza platnog spiska", ex);
            }
        }

        private static void PlatniSpisakPrikaz()
        {
            try
            {
                Norvovik.Commands.Command.PlatePlatniSpisak();
            }
            catch (System.Exception ex)
            {
                Util.Forme.MsgBox.Greska("Greška kod prikaza platnog spiska", ex);
            }
        }

        private static void JprPrikaz(string radnik)
        {
            try
            {
                // radnik may be null, and it is passed to the modal form unchanged.
                Norvovik.Commands.Command.JprObrazacModal(radnik);
            }
            catch (System.Exception ex)
            {
                Util.Forme.MsgBox.Greska("Greška kod prikaza JPR obrasca", ex);
            }
        }

        /// <summary>
        /// Hides only a menu that exists, is not disposed and is visible. Hiding keeps the form
        /// alive so ZatvorifMeni can close it later.
        /// </summary>
        static private void SklonifMeni()
        {
            if (_fMeni != null && !_fMeni.IsDisposed && _fMeni.Visible)
                _fMeni.Hide();
        }
        static private void ZatvorifMeni()
        {
                // Closes the menu whether or not it is visible. A null or disposed menu is
                // skipped.
                if(_fMeni!=null && !_fMeni.IsDisposed)
                    _fMeni.Close();
        }

        //Fakture
        public static void RacunVpNaMail(string strBrojFakture, bool novaForma, string reportNaziv=null)
        {
            try
            {
                // The fiscalization form is used only when the open year is 2021 or later and the
                // Fiskalizacija setting is on. With year 2020, or with the setting off, the call
                // goes to Izvestaji.Interfejs, which does not receive reportNaziv. Errors from
                // either path are shown.
                if(NorvovikSys.GodinaInt>=2021 && Norvovik.Properties.Settings.Default.Fiskalizacija)
                {
                  FormFiskalizacija frm=new FormFiskalizacija();
                    frm.Prikaz(null, strBrojFakture, Izvestaji.Forme.TipFakture.VeleprodajniRacun,reportNaziv);
                }
                else
                     Izvestaji.Interfejs.RacunVpNaMail(strBrojFakture, novaForma);
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod otvaranja forme za slanje faktura", ex);
            }
        }
        public static void RacunMpNaMail(string strBrojFakture, bool novaForma)
        {
            // There is no catch here, so exceptions reach DetektujStartupParametre, which does not
            // catch them either.
            Izvestaji.Interfejs.RacunMpNaMail(strBrojFakture, novaForma);
        }
        public static void QrScan(string strTipKnjige)
        {
            Norvovik.View.FormUlazniRacun frm = new View.FormUlazniRacun();
            frm.Prikaz(strTipKnjige);
        }
        public static void QrScanIra(string strTipKnjige)
        {
            Norvovik.View.FormIzlazniRacunQr frm = new View.FormIzlazniRacunQr();
            frm.Prikaz(strTipKnjige);
        }
        public static void RacunUslugeNaMail(string strBrojFakture, bool novaForma, string reportNaziv = null)
        {
            // Only the year decides here; the Fiskalizacija setting is not checked. With no catch,
            // exceptions go to the caller.
            if (NorvovikSys.GodinaInt >= 2021)
            {
                FormFiskalizacija frm = new FormFiskalizacija();
                 frm.Prikaz(null, strBrojFakture, Izvestaji.Forme.TipFakture.FakturaUsluge, reportNaziv);
            }
            else
                 Izvestaji.Interfejs.RacunUslugeNaMail(strBrojFakture, novaForma);
        }
        public static void RacunKnjiznaNaMail(string strBrojFakture, bool novaForma)
        {
            if (NorvovikSys.GodinaInt >= 2021)
            {
                FormFiskalizacija frm = new FormFiskalizacija();
                 // The Knjizna type always gets a null report name. Years before 2021 use the
                 // older report path instead.
                 frm.Prikaz(null, strBrojFakture, Izvestaji.Forme.TipFakture.Knjizna, null);
            }
            else
                Izvestaji.Interfejs.RacunKnjiznaNaMail(strBrojFakture, novaForma);
        }
        public static void PdvPrijava(string knj, string godina, string mesec)
        {
            try
            {
                // Any exception from looking up the company data or from building PdvPrijavaTaxis
                // is reported in a message box, with the exception message appended to the text.
                FirmaPodaci firma = NorvovikSys.GetFirmaPodaci(knj);
                PdvPrijavaTaxis pdv = new PdvPrijavaTaxis(knj, godina, mesec, firma.Naziv);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Greška kod snimanja PDV prijave u XML " + ex.Message, "VelriTec - Pdv prijava", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //Forme
       static public void FajlNaMail(string strFajl)
        {
            
            Norvovik.Util.mail.EmailSettings settings = new Util.mail.EmailSettings();
            Norvovik.Util.mail.Email email = null;
            // The settings are loaded before the file check, so a missing file still loads them
            // and then returns with no message.
            settings.LoadSettings();
            FileInfo fi = new FileInfo(strFajl);
            if (!fi.Exists)
                return;
            // The body text includes the file name and settings.FromName, and the full path is
            // passed so the file can be attached.
            email = new Util.mail.Email("",fi.Name , "Poštovani, " + Environment.NewLine + Environment.NewLine + "U prilogu se nalazi fajl: "+fi.Name+"  " + Environment.NewLine + Environment.NewLine + "Srdačan pozdrav,  " + Environment.NewLine + Environment.NewLine + settings.FromName, strFajl);
            try
            {
                // Aws wins when both flags are set. With neither flag, Sender is not assigned
                // here. GetRequiredService throws when the service is not registered, and the
                // catch below shows that message.
                if (settings.Aws)
                    email.Sender = Servisi.ServiceProvider.GetRequiredService<Norvovik.Util.mail.IAwsEmailSender>();
                else if (settings.SendGrid)
                    email.Sender = Servisi.ServiceProvider.GetRequiredService<Norvovik.Util.mail.ISendGridEmailSender>();
                email.Show();
            }
            catch(Exception ex)
            {
                Norvovik.Util.Forme.MsgBox.Greska(ex.Message, ex);
            }
            
        }
        static public void ImportHbIzvod(string strFajl)
        {
            try
            {
                Norvovik.Model.HbClick.Importer importer = new Norvovik.Model.HbClick.Importer();
                // Import errors are shown with the exception message as the text, not with a fixed
                // title.
                importer.ImportFajl(strFajl);
            }
            catch (Exception ex)
            {
                Norvovik.Util.Forme.MsgBox.Greska(ex.Message, ex);
            }
        }
        static public void CkbDevIzvod(string strFajl)
        {
            try
            {
                Norvovik.Model.Ckb.DevizniIzvod importer = new Model.Ckb.DevizniIzvod();
                importer.OtvoriXml(strFajl);
            }
            catch (Exception ex)
            {
                Norvovik.Util.Forme.MsgBox.Greska(ex.Message, ex);
            }
        }
        static public void EbankIzvod(string strFajl)
        {
            try
            {
                Norvovik.Model.Ebank.stmtrslist importer = new Model.Ebank.stmtrslist();
                importer.OtvoriXml(strFajl);
            }
            catch (Exception ex)
            {
                Norvovik.Util.Forme.MsgBox.Greska(ex.Message, ex);
            }
        }

        // Izvestaji
        [Obsolete("Ne koristi se više Olap reporti")]
        static public void Report(string sIme, bool bNovaForma)
        {
        }
        
        static public void BilansPrikaz()
        {
            try
            { 
                // The balance window is looked up by two exact titles: first "Bilansi", then the
                // MDI-style "VelriTec - [Bilansi]". Any change to the window caption breaks the
                // lookup.
                IntPtr d = FormAPI.FindWindow(null, "Bilansi");
                if (d.ToInt32() != 0)
                {
                    Interfejs.hWnd = d;
                    // Both calls only append to poruke, giving "BILANS;KNJ" when the buffer was
                    // empty. Nothing is sent until a later call passes "<0>". The handle in the
                    // second call is not used while appending.
                    PosaljiPoruku("BILANS");
                    PosaljiPoruku(Interfejs.hWnd, "KNJ");
                }
                else
                {
                    d = FormAPI.FindWindow(null, "VelriTec - [Bilansi]");
                    if (d.ToInt32() != 0)
                    {
                        Interfejs.hWnd = d;
                        PosaljiPoruku("BILANS");
                        PosaljiPoruku(Interfejs.hWnd, "KNJ");
                    }
                    else
                    {
                        // No existing window was found. The target handle is cleared, a new
                        // balance view opens through Command.Bilans, and the menu is closed.
                        Interfejs.hWnd = IntPtr.Zero;
                        Command.Bilans(true);
                        ZatvorifMeni();
                    }
                }
                   
            }
            catch (Exception ex)
            {
                Util.Forme.MsgBox.Greska("Greška kod prikaza bilansa", ex);
            }
        }

        static public void IoppdPrikaz()
        {
            try
            {
                // The IOPPD command reads the options that the /IOPPD branch stored in
                // Plate.Obrasci.Opcije before calling here.
                Norvovik.Commands.Command.Ioppd();
            }
            catch (System.Exception ex)
            {
                Util.Forme.MsgBox.Greska("Greška kod prikaza IOPPD obrasca", ex);
            }
        }
        static public void TkClient()
        {
            try
            {
                // Errors are shown instead of rethrown, so the /TKCLIENT branch still closes the
                // menu and returns true.
                Norvovik.Commands.Command.SlanjePodatakaTrgKnjiga();     
            }
            catch (System.Exception ex)
            {
                Util.Forme.MsgBox.Greska("Greška kod prikaza Slanja podataka", ex);
            }
        }
        static public void ZiroRacunClient()
        {
            try
            {
                Norvovik.Commands.Command.SlanjePodatakaZiroRacuni();
            }
            catch (System.Exception ex)
            {
                Util.Forme.MsgBox.Greska("Greška kod prikaza Slanja podataka", ex);
            }
        }

        static public void PrijavaPdPrikaz()
        {
            try
            {
                Norvovik.Commands.Command.PrijavaPd();
            }
            catch (System.Exception ex)
            {
                Util.Forme.MsgBox.Greska("Greška kod prikaza PD obrasca", ex);
            }
        }

        static public void ImportujBraverio()
        {
            try
            {
                Norvovik.Commands.Command.ImportBraverio();
            }
            catch (System.Exception ex)
            {
                Util.Forme.MsgBox.Greska("Greška kod importa podataka", ex);
            }
        }
        static public  void ImportujEdiPiramida()
        {
            try
            {
                Norvovik.Commands.Command.ImportEdi();
            }
            catch (System.Exception ex)
            {
                Util.Forme.MsgBox.Greska("Greška kod importa podataka", ex);
            }
        }
        static public void ImportujCasino()
        {
            try
            {
                Norvovik.Commands.Command.ImportCasino();
            }
            catch (System.Exception ex)
            {
                Util.Forme.MsgBox.Greska("Greška kod importa podataka", ex);
            }
        }
        static public void ImportujEpitome()
        {
            try
            {
                Norvovik.Commands.Command.ImportEpitome();
            }
            catch (System.Exception ex)
            {
                Util.Forme.MsgBox.Greska("Greška kod importa podataka", ex);
            }
        }
        static public void Virmani()
        {
            try
            {
                Norvovik.Commands.Command.VirmaniLista();
            }
            catch (System.Exception ex)
            {
                Util.Forme.MsgBox.Greska("Greška kod prikaza virmana", ex);
            }
        }
        static public void OtpremnicaZaDiskont()
        {
            try
            {
                Norvovik.Commands.Command.OtpremniceDoskont();
            }
            catch (System.Exception ex)
            {
                Util.Forme.MsgBox.Greska("Greška kod prikaza otpremnica za diskont", ex);
            }
        }

        internal static bool DetektujStartupParametre(bool novaForma, nint intPtr)
        {
            // Clears the target window before dispatching, so a handle from an earlier run is not
            // reused by PosaljiPoruku.
            Interfejs.hWnd = IntPtr.Zero;
            Process current = System.Diagnostics.Process.GetCurrentProcess();
            // Compares the handle passed in with this process's own handle. Only a different
            // handle is stored in hProccessHandleCall.
            if (intPtr != current.Handle)
            {
                Interfejs.hProccessHandleCall = intPtr; 
            }
            return DetektujStartupParametre(novaForma);
        }

        internal static void PosaljiPoruku(string p)
        {
           // Sends or queues using whatever hWnd currently holds; it is zero unless BilansPrikaz
           // found a window.
           PosaljiPoruku(Interfejs.hWnd, p);
        }

        internal static void PosaljiPoruku(nint intPtr, string p)
        {
            try
            {
                // "<0>" works as a flush marker: the buffer is sent to intPtr, cast to int, and
                // then emptied. For example, "BILANS", "KNJ", "<0>" sends "BILANS;KNJ". If the
                // send throws, the catch swallows it and the buffer is kept, because the clearing
                // comes after the send.
                if (p.Equals("<0>"))
                {
                    Util.MessageHelper mh = new Util.MessageHelper();
                    mh.sendWindowsStringMessage((int)intPtr, 0, poruke);
                    poruke = String.Empty;
                }
                else
                {
                    // The first part is stored as it is and later parts get a ";" prefix. A null p
                    // throws at Equals above and is swallowed, so nothing is queued.
                    poruke += String.IsNullOrEmpty(poruke) ? p : ";" + p;
                }
            }
            catch(Exception)
            { }
        }
    }
}
