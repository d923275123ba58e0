/*
 * Static entry points that open application forms and run two background sync jobs. Most methods
 * ask FormMenadzer.Postoji whether a form with a given class name exists. Only when none is found
 * do they build a new instance and pass it to FormMenadzer.Prikaz, and many then call ShowDialog
 * when FormMenadzer.GlavniMeni is null. The fiscal methods instead call the form's own Prikaz or
 * PrikazNoModal, chosen by the same GlavniMeni test. ArhivirajGlavnuKnjigu and
 * PosaljiNorvovikKorisnik first resolve a subscriber through NorvovikSys.GetPretplatnik and then
 * archive data or push it to the log API. Each is guarded by its own static flag, so a call made
 * while a run is in progress returns at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using AutoMapper;
using CommunityToolkit.Mvvm.Messaging;
using Norvovik.Forme;
using Norvovik.Izvestaji;
using Norvovik.Izvestaji.Forme;
using Norvovik.Log.Api;
using Norvovik.Log.Client;
using Norvovik.Os;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.View;
using Microsoft.Extensions.Logging;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Norvovik.Commands
{
    /// <summary>
    /// Every member is static, so the two flags below are shared by all callers in the process, not
    /// held per instance.
    /// </summary>
    public class Command
    {
        /// <summary>
        /// Set to true while PosaljiNorvovikKorisnik runs and tested at its start. It is cleared
        /// before each of its returns and before the rethrow in the year-posting block.
        /// </summary>
        private static bool _slanjeKor;
        /// <summary>
        /// Set to true while ArhivirajGlavnuKnjigu runs. It is cleared when the subscriber lookup
        /// fails, after both archives finish, and before an archiving error is rethrown.
        /// </summary>
        private static bool _arhiviranje;
        
        public static void Execute(string cmd)
        {
        }

        /// <summary>
        /// When Postoji reports a form named FormBilansi, this method creates nothing and does
        /// nothing else.
        /// </summary>
        internal static void Bilans()
        {
            if (!FormMenadzer.Postoji(nameof(FormBilansi)))
            {
                FormMenadzer.Prikaz(new FormBilansi());
            }
        }

        /// <summary>
        /// The check uses the class name only. An open FormFiskalizacija of any invoice type
        /// therefore also blocks FiskalKnjizna and FiskalRacunVp. The same TipFakture value goes to
        /// both the constructor and the show call.
        /// </summary>
        internal static void FiskalRacun()
        {
            if (!FormMenadzer.Postoji(nameof(FormFiskalizacija)))
            {
                var forma = new FormFiskalizacija(TipFakture.IZL_RACUN);
                FormMenadzer.Prikaz(forma);
                // With no main menu, the form's own Prikaz is used. With a main menu,
                // PrikazNoModal is used, and this call returns without waiting for the form.
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.Prikaz(null, null, TipFakture.IZL_RACUN, null);
                }
                else
                {
                    forma.PrikazNoModal(null, null, TipFakture.IZL_RACUN, null);
                }
            }
        }

        /// <summary>
        /// Same flow as FiskalRacun, but with TipFakture.UL_FAKTURA passed to the constructor and
        /// to the show call.
        /// </summary>
        internal static void FiskalKnjizna()
        {
            if (!FormMenadzer.Postoji(nameof(FormFiskalizacija)))
            {
                var forma = new FormFiskalizacija(TipFakture.UL_FAKTURA);
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.Prikaz(null, null, TipFakture.UL_FAKTURA, null);
                }
                else
                {
                    forma.PrikazNoModal(null, null, TipFakture.UL_FAKTURA, null);
                }
            }
        }

        internal static void InvoiceVerify()
        {
            if (!FormMenadzer.Postoji(nameof(FormUlazniRacun)))
            {
                FormMenadzer.Prikaz(new FormUlazniRacun());
            }
        }

        internal static void IzlazniRacunQr()
        {
            if (!FormMenadzer.Postoji(nameof(FormIzlazniRacunQr)))
            {
                FormMenadzer.Prikaz(new FormIzlazniRacunQr());
            }
        }

        internal static void IzracunajStazForma()
        {
            if (!FormMenadzer.Postoji(nameof(FormRadniStaz)))
            {
                FormMenadzer.Prikaz(new FormRadniStaz());
            }
        }

        /// <summary>
        /// Same flow as FiskalRacun, using TipFakture.IZL_AVANSNI.
        /// </summary>
        internal static void FiskalRacunVp()
        {
            if (!FormMenadzer.Postoji(nameof(FormFiskalizacija)))
            {
                var forma = new FormFiskalizacija(TipFakture.IZL_AVANSNI);
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.Prikaz(null, null, TipFakture.IZL_AVANSNI, null);
                }
                else
                {
                    forma.PrikazNoModal(null, null, TipFakture.IZL_AVANSNI, null);
                }
            }
        }

        internal static void FiskalPodesavanja()
        {
            if (!FormMenadzer.Postoji(nameof(FormFiskalPodesavanja)))
            {
                FormMenadzer.Prikaz(new FormFiskalPodesavanja());
            }
        }

        internal static void FiskalIkof()
        {
            if (!FormMenadzer.Postoji(nameof(FormKreirajIkof)))
            {
                FormMenadzer.Prikaz(new FormKreirajIkof());
            }
        }

        internal static void FinansijskiIskaz()
        {
            if (!FormMenadzer.Postoji(nameof(FinansijskiIskazForm)))
            {
                FormMenadzer.Prikaz(new FinansijskiIskazForm());
            }
        }

        /// <summary>
        /// The form is registered with FormMenadzer first. It is shown modally here only when
        /// GlavniMeni is null, and then this call blocks until the form closes. With a main menu
        /// present, nothing beyond FormMenadzer.Prikaz happens here.
        /// </summary>
        internal static void PrijavaPd()
        {
            if (!FormMenadzer.Postoji(nameof(PrijavaPdFormIrms)))
            {
                var forma = new PrijavaPdFormIrms();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Same register-then-maybe-ShowDialog pattern as PrijavaPd, applied to FormTkClient.
        /// </summary>
        internal static void SlanjePodatakaTrgKnjiga()
        {
            if (!FormMenadzer.Postoji(nameof(FormTkClient)))
            {
                var forma = new FormTkClient();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Same pattern, applied to FormZiroRacunClient. ShowDialog runs only when no main menu
        /// exists.
        /// </summary>
        internal static void SlanjePodatakaZiroRacuni()
        {
            if (!FormMenadzer.Postoji(nameof(FormZiroRacunClient)))
            {
                var forma = new FormZiroRacunClient();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        internal static void VirmaniLista()
        {
            if (!FormMenadzer.Postoji(nameof(VirmanListaForm)))
            {
                var forma = new VirmanListaForm();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Opens PrijavaPdForm. This is a different class from the PrijavaPdFormIrms used by
        /// PrijavaPd and PrijavaPd2025, so the two can be open at the same time.
        /// </summary>
        internal static void PrijavaPd2023()
        {
            if (!FormMenadzer.Postoji(nameof(PrijavaPdForm)))
            {
                var forma = new PrijavaPdForm();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        internal static void SqlUpit()
        {
            if (!FormMenadzer.Postoji(nameof(UpitSQL)))
            {
                FormMenadzer.Prikaz(new UpitSQL());
            }
        }

        internal static void ImportMastersoft()
        {
            if (!FormMenadzer.Postoji(nameof(FormImportMastersoft)))
            {
                FormMenadzer.Prikaz(new FormImportMastersoft());
            }
        }

        internal static void ImportPrimaTech()
        {
            if (!FormMenadzer.Postoji(nameof(FormImportPrimaTech)))
            {
                FormMenadzer.Prikaz(new FormImportPrimaTech());
            }
        }

        internal static void ImportArtsoft()
        {
            if (!FormMenadzer.Postoji(nameof(FormImportArtsoft)))
            {
                FormMenadzer.Prikaz(new FormImportArtsoft());
            }
        }

        internal static void JprObrazac()
        {
            if (!FormMenadzer.Postoji(nameof(FormJpr)))
            {
                FormMenadzer.Prikaz(new FormJpr());
            }
        }

        /// <summary>
        /// This method has no Postoji check and no FormMenadzer registration. Each call creates a
        /// fresh FormJpr and passes the worker string to PrikazModal, so it does not conflict with
        /// a FormJpr opened by JprObrazac.
        /// </summary>
        internal static void JprObrazacModal(string radnik)
        {
            FormJpr forma = new FormJpr();
            forma.PrikazModal(radnik);
        }



        /// <summary>
        /// Same register-then-maybe-ShowDialog pattern, applied to FormOtpremnice.
        /// </summary>
        internal static void OtpremniceDoskont()
        {
            if (!FormMenadzer.Postoji(nameof(FormOtpremnice)))
            {
                var forma = new FormOtpremnice();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        internal static void PdvPrijava()
        {
            if (!FormMenadzer.Postoji(nameof(PdvPrijavaForm)))
            {
                FormMenadzer.Prikaz(new PdvPrijavaForm());
            }
        }

        internal static void PdvPrijavaPre2025()
        {
            if (!FormMenadzer.Postoji(nameof(PdvPrijavaPre2025Form)))
            {
                FormMenadzer.Prikaz(new PdvPrijavaPre2025Form());
            }
        }

        /// <summary>
        /// Same pattern for FormImportCasino. The following import methods up to IzvrsiNaSveBaze
        /// repeat it with their own form classes.
        /// </summary>
        internal static void ImportCasino()
        {
            if (!FormMenadzer.Postoji(nameof(FormImportCasino)))
            {
                var forma = new FormImportCasino();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        internal static void ImportEpitome()
        {
            if (!FormMenadzer.Postoji(nameof(FormImportEpitome)))
            {
                var forma = new FormImportEpitome();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        internal static void ImportRekapitulacijaExcel()
        {
            if (!FormMenadzer.Postoji(nameof(FormImportRekapitulacijaExcel)))
            {
                var forma = new FormImportRekapitulacijaExcel();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        internal static void ImportKonta()
        {
            if (!FormMenadzer.Postoji(nameof(FormImportKonta)))
            {
                var forma = new FormImportKonta();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        internal static void ImportVrstaPromena()
        {
            if (!FormMenadzer.Postoji(nameof(FormImportKonta)))
            {
                var forma = new FormImportKonta();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        internal static void IzvrsiNaSveBaze()
        {
            if (!FormMenadzer.Postoji(nameof(FormIzvrsiNaSveBaze)))
            {
                var forma = new FormIzvrsiNaSveBaze();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        /// <summary>
        /// nameof returns only the last identifier, so the existence check looks for the plain name
        /// FormSpiskovi, not the namespace-qualified one.
        /// </summary>
        internal static void PlatePlatniSpisak()
        {
            if (!FormMenadzer.Postoji(nameof(Plate.Obrasci.FormSpiskovi)))
            {
                Plate.Obrasci.FormSpiskovi forma = new Plate.Obrasci.FormSpiskovi();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Ioppd starts the update check with the name Ioppd. It neither awaits nor stores the
        /// result, so the form is shown as soon as that call returns.
        /// </summary>
        internal static void Ioppd()
        {
            if (!FormMenadzer.Postoji(nameof(Plate.Obrasci.FormIOPPD)))
            {
                My.ProveriNovuVerzijuUpdateServisAsync("Ioppd");
                FormMenadzer.Prikaz(new Plate.Obrasci.FormIOPPD());
            }
        }

        /// <summary>
        /// When modal is true, the Postoji check is skipped and a new FormBilansi is always shown
        /// maximized through PrikazDialog. When false, it falls back to the single-instance
        /// overload.
        /// </summary>
        internal static void Bilans(bool modal)
        {
            if (modal)
            {
                FormMenadzer.PrikazDialog(new FormBilansi(), FormWindowState.Maximized);
            }
            else
            {
                Bilans();
            }
        }

        /// <summary>
        /// Fetches the full subscriber record and archives its general ledger and then its PDV
        /// data. A second call made while the first is still awaiting returns immediately without
        /// doing anything.
        /// </summary>
        public static async Task ArhivirajGlavnuKnjigu(NorvovikKorisnikDto pretplata)
        {
            if (_arhiviranje)
            {
                return;
            }
            _arhiviranje = true;
            NorvovikKorisnikDto dldkor;
            try
            {
                // A lookup failure is written to the console and swallowed, so the caller sees a
                // normal completion and no archive is attempted.
                dldkor = NorvovikSys.GetPretplatnik(pretplata);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                _arhiviranje = false;
                return;
            }

            try
            {
                Arhiva.ArhivaGk arg = new Arhiva.ArhivaGk();
               // The two archives run in sequence. If the general-ledger archive throws,
               // ArhivirajPdv is never reached.
               await arg.ArhivirajGlavnuKnjigu(dldkor);

                Arhiva.ArhivaPdv arp = new Arhiva.ArhivaPdv();
                await arp.ArhivirajPdv(dldkor);
                _arhiviranje = false;

            }
            catch (Exception )
            {
                _arhiviranje = false;
                throw;
            }
        }

        /// <summary>
        /// Synchronous upload of subscriber data to the log API. A subscriber that is not activated
        /// is registered or has its companies refreshed. For an activated one, unsent companies are
        /// posted, then refreshed locally, then year-database rows are posted. When GetPretplatnik
        /// returns null, nothing is sent.
        /// </summary>
        public static void PosaljiNorvovikKorisnik(NorvovikKorisnikDto pretplata)
        {
            if (_slanjeKor)
            {
                return;
            }

            // A new logger is created on each call, after the busy check, so a skipped call logs
            // nothing.
            ILogger log = ApplicationLogging.LoggerFactory.CreateLogger<Command>();
            log.LogInformation("Početak slanja pretplatnika na dldlog");
            _slanjeKor = true;
            NorvovikKorisnikDto dldkor = null;
            try
            {
                dldkor = NorvovikSys.GetPretplatnik(pretplata);
            }
            catch (Exception e)
            {
                // Lookup errors are printed and tracked but not rethrown, and the method ends as
                // if nothing was due.
                Console.WriteLine(e.Message);
                Telemetry.TrackException(e);
                _slanjeKor = false;
                return;
            }

            if (dldkor != null)
            {
                // The Base64-encoded API key is set both in the global Configuration.ApiKey map
                // and in this client's default headers. x-firma is taken from the passed
                // pretplata.Sifra, not from the fetched record.
                Configuration.ApiKey["x-apikey"] = ApiClient.Base64Encode(Opcije.NorvovikLogerApiKey);
                NorvovikKorisnikApi api = new NorvovikKorisnikApi(new ApiClient(Opcije.NorvovikLogerApiServer)
                { DefaultHeader = { ["x-apikey"] = ApiClient.Base64Encode(Opcije.NorvovikLogerApiKey), ["x-firma"] = ApiClient.Base64Encode(pretplata.Sifra) } });
                // Only a value equal to false enters this branch. Every path through it ends at
                // the return below, so such a subscriber never reaches the company upload.
                if (dldkor.Aktiviran == false)
                {
                    try
                    {
                        // When the server has no record for this id, the subscriber is posted. A
                        // reply beginning with DUPLIKAT marks the local companies as duplicates
                        // and stops there; any other reply leads to the server's company list
                        // being written back locally.
                        if (api.ApiNorvovikKorisnikByIdGet(dldkor.Id) == null)
                        {
                            string rez = api.ApiNorvovikKorisnikPost(dldkor);
                            if (rez.StartsWith("DUPLIKAT"))
                            {
                                NorvovikSys.AzurirajFirmedDuplikat(dldkor.Id);
                                _slanjeKor = false;
                                return;
                            }
                            NorvovikSys.AzurirajFirme(api.ApiGetFirmeKontrolByKorisnikIdGet(dldkor.Id));
                        }
                        else
                        {
                            // When the subscriber already exists remotely, only the company list
                            // is pulled. It is applied only when the list is not null.
                            IEnumerable<FirmaDto> lst = api.ApiGetFirmeKontrolByKorisnikIdGet(dldkor.Id);
                            if (lst != null)
                            {
                                NorvovikSys.AzurirajFirme(lst);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        log.LogError(e, "Slanje Podataka za neaktiviranog korisnika");
                        Telemetry.TrackException(e);
                    }

                    _slanjeKor = false;
                    return;
                }

                // A company counts as unsent when its RedGuid is null. For example, with three
                // companies where one has no RedGuid, only that one is posted below.
                List<FirmaDto> neposlateFirme = dldkor.Firme.Where(f => f.RedGuid == null).ToList();
                if (neposlateFirme.Any())
                {
                    log.LogInformation($"Slanje {neposlateFirme.Count} firmi u dldlog");
                    // The name is kept outside the try block so that the catch can log which
                    // company's post failed.
                    string naziDFirme = "";
                    foreach (FirmaDto firma in neposlateFirme)
                    {
                        // Each company is posted in its own try block, so one failed post is
                        // logged and the loop moves on to the next company.
                        try
                        {
                            naziDFirme = firma.Naziv;
                            long idfirme = api.ApiNorvovikFirmaPost(firma.ToNorvovikFirmaDto());
                            // The remote id is stored only when it is positive. Otherwise
                            // NorvovikFirmaId keeps its earlier value, and that value later goes
                            // into the year records.
                            if (idfirme > 0)
                            {
                                firma.NorvovikFirmaId = idfirme;
                                log.LogInformation($"Slanje Podataka za firmu {naziDFirme} {idfirme}");
                            }
                            else
                            {
                                log.LogInformation($"Firma {naziDFirme} poslata ali je odgovor: {idfirme}");
                            }
                        }
                        catch (Exception e)
                        {
                            log.LogError(e, "Slanje Podataka za firmu " + naziDFirme);
                            Telemetry.TrackException(e);
                        }
                    }
                    
                    try
                    {
                        // azuriraj samo prethodne firme
                        IEnumerable<FirmaDto> lnew = api.ApiGetFirmeKontrolByKorisnikIdGet(dldkor.Id);
                        if (lnew != null)
                        {
                            NorvovikSys.AzurirajFirme(lnew.ToList().Where(p => neposlateFirme.Any(x => p.Sifra == x.Sifra)));
                        }

                        // god baze
                        List<NorvovikFirmaGodinaDto> lgodbaze = new List<NorvovikFirmaGodinaDto>();
                        // Year rows are built for every company of the subscriber, not only the ones
                        // just sent. Each row uses the company's NorvovikFirmaId as it stands after
                        // the loop above.
                        foreach (FirmaDto firma in dldkor.Firme)
                        {
                            foreach (GodinaDto godina in firma.Godine)
                            {
                                lgodbaze.Add(new NorvovikFirmaGodinaDto { NorvovikFirmaId = firma.NorvovikFirmaId, Godina = godina.Godina, Baza = godina.Baza });
                            }
                        }

                        // All year rows go out in one request. An error here or in the refresh
                        // above clears the flag and reaches the caller, whereas per-company errors
                        // in the loop do not.
                        api.ApiNorvovikFirmaGodinePost(lgodbaze);
                    }
                    catch (Exception)
                    {
                        _slanjeKor = false;
                        throw;
                    }

                }
            }
            _slanjeKor = false;
        }

        /// <summary>
        /// Shows FormFakture modally on every call, without FormMenadzer. Any exception from
        /// building or showing it is reported to the user through MsgBox.Greska and not rethrown.
        /// </summary>
        public static void EmailFakture()
        {
            try
            {
                FormFakture frm = new FormFakture();
                frm.ShowDialog();
            }
            catch (Exception e)
            {
                MsgBox.Greska("Greška: ", e);
            }
        }

        public static void OSAmort()
        {
            if (!FormMenadzer.Postoji(nameof(FormAmort)))
            {
                FormMenadzer.Prikaz(new FormAmort());
            }
        }

        public static void UgovoriPodloge()
        {
            if (!FormMenadzer.Postoji(nameof(FormUgovoriSpisak)))
            {
                FormMenadzer.Prikaz(new FormUgovoriSpisak());
            }
        }

        /// <summary>
        /// Opens the OsPS1 report with an empty parameter set and the current connection string.
        /// </summary>
        public static void ObrazacOsPs1()
        {
            IzvestajFast frm = new IzvestajFast();
            Dictionary<string, string> par = new Dictionary<string, string>();
            string izvFRX = "Izvestaji\\OsPS1.frx";
            string conStr = NorvovikKonekcija.ConString;
            // For an MsSql connection, a string without a Provider= prefix has SQLOLEDB.1
            // prepended. For example, "Server=s;Database=d" becomes
            // "Provider=SQLOLEDB.1;Server=s;Database=d". Because of ToUpper, "provider=..." counts
            // as already prefixed. Other connection types pass unchanged.
            if (NorvovikKonekcija.ConTip == TipKonekcije.MsSql)
            {
                if (!conStr.ToUpper().StartsWith("PROVIDER="))
                {
                    conStr = "Provider=SQLOLEDB.1;" + conStr;
                }
            }

            frm.Prikaz(izvFRX, conStr, par);
        }

        internal static void IzvestajiSvi()
        {
            FormMenadzer.Postoji("FormQuery");
        }

        /// <summary>
        /// Opens the same FormAmort as OSAmort. Both share one name check, so only one of the two
        /// can be open at a time.
        /// </summary>
        internal static void OSKnjigaInventara()
        {
            if (!FormMenadzer.Postoji(nameof(FormAmort)))
            {
                FormMenadzer.Prikaz(new FormAmort());
            }
        }

        internal static void ImportBraverio()
        {
            if (!FormMenadzer.Postoji(nameof(FormImportBraverio)))
            {
                var forma = new FormImportBraverio();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        internal static void ImportEdi()
        {
            if (!FormMenadzer.Postoji(nameof(FormImportEdi)))
            {
                var forma = new FormImportEdi();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Uses the same PrijavaPdFormIrms class and name check as PrijavaPd, so the two methods
        /// open an identical form and block each other.
        /// </summary>
        internal static void PrijavaPd2025()
        {
            if (!FormMenadzer.Postoji(nameof(PrijavaPdFormIrms)))
            {
                var forma = new PrijavaPdFormIrms();
                FormMenadzer.Prikaz(forma);
                if (FormMenadzer.GlavniMeni == null)
                {
                    forma.ShowDialog();
                }
            }
        }
    }
}
