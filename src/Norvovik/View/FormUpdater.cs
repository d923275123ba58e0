/*
 * Runs a two-stage update when the form loads. First the updater tool is checked and, if a newer
 * one exists, downloaded and installed; only after that stage finishes, installed or reported
 * current, is the main application checked. Both stages use update service instances from
 * UpdateServiceFactory, and progress arrives as events that may be raised off the UI thread, so
 * every handler re-posts itself with BeginInvoke before touching controls. Handlers detach
 * themselves as each step ends, and each stage records its check time and version in a JSON file
 * under the user's local app data folder.
 */
using CommunityToolkit.Mvvm.Messaging;
using Norvovik.Util.Forme;
using CaldaRel.Models;
using CaldaRel.Services;
using Fiskalizacija.Services;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Windows.Forms;

namespace Norvovik.View
{
    public partial class FormUpdater : Form
    {
        private readonly ILogger<FormUpdater> _logger;
        /// <summary>
        /// Starts as the updater-tool instance and is replaced by the main-application instance
        /// when that stage begins; the updater stage itself works on a local variable instead.
        /// </summary>
        private UpdateService _updateService;

        public FormUpdater()
        {
            InitializeComponent();
            _logger = ApplicationLogging.LoggerFactory.CreateLogger<FormUpdater>();
            _updateService = UpdateServiceFactory.InstanceUpdater;
        }
        private void ProveriUpdate()
        {
            // With no active subscription or no network, the method stops here with only a status
            // message, so no service is configured and no event handlers are attached.
            if (My.Pretplata.Aktiviran == false)
            { txtInfo.Text = "DEMO VERZIJA - Ažuriranje nije dostupno"; return; }

            if (InternetKonekcija.ProveriMrezu() == false)
            { txtInfo.Text = "Nema internet konekcije - provera nove verzije nije moguća"; return; }

            txtInfo.Text = "Provera nove verzije programa";
            try
            {
                // Switches to the main-application service and points it at the main configuration
                // before any event can fire.
                _updateService = UpdateServiceFactory.Instance;
                _updateService.SetAplikacijaKonfiguracija(My.AplikacijaKonfiguracija);
                _updateService.Poruka += updateService_Poruka;
                // Removing before adding keeps exactly one subscription of this handler even if
                // this method runs twice, since both the updater's completion handler and its
                // no-update message call it.
                _updateService.NewVersionAvailable -= updateService_NewVersionAvailable;
                _updateService.NewVersionAvailable += updateService_NewVersionAvailable;
                // RunUpdateCheck only looks for a version; whether to download is left to the
                // user's answer in PreuzmiNovuVerziju, unlike the updater stage, which calls
                // RunUpdate.
                UpdateRunner.RunUpdateCheck(_updateService);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Greška kod provere nove verzije programa");
                txtInfo.Text = "Greška kod provere nove verzije programa: " + ex.Message;
                MessageBox.Show("Greška kod provere nove verzije programa: " + ex.Message, "Greška", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ProveriUpdateCaldaRel()
        {
            if (My.Pretplata.Aktiviran == false)
            { txtInfo.Text = "DEMO VERZIJA - Ažuriranje nije dostupno"; return; }
            if (InternetKonekcija.ProveriMrezu() == false)
            {
                txtInfo.Text = "Nema internet konekcije - provera nove verzije CaldaRel-a nije moguća";
                return;
            }

            txtInfo.Text = "Provera nove verzije CaldaRel-a";
            try
            {
                // Kept in a local, so the field keeps whichever instance it held; later handlers
                // get this instance back from the event sender.
                var updateService = UpdateServiceFactory.InstanceUpdater;
                updateService.SetAplikacijaKonfiguracija(My.KonfiguracijaUpdater);
                updateService.Poruka += updateService_Poruka;
                // Takes off the main-application handler in case it was attached to this instance
                // and attaches the updater-specific one, so a newer updater goes straight to
                // download and install without asking the user.
                updateService.NewVersionAvailable -= updateService_NewVersionAvailable;
                updateService.NewVersionAvailable += updateService_NewVersionAvailableUpdater;
                UpdateRunner.RunUpdate(updateService);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Greška kod provere nove verzije programa");
                txtInfo.Text = "Greška kod provere nove verzije programa: " + ex.Message;
                MessageBox.Show("Greška kod provere nove verzije programa: " + ex.Message, "Greška", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Returns false only when the JSON record exists, was written less than 3 hours ago and
        /// holds the same version as the current updater configuration. For example, a record from
        /// 10:00 with a matching version gives 2.5 h and false at 12:30, but 3.5 h and true at
        /// 13:30. An unreadable or corrupt file is logged and also yields true.
        /// </summary>
        private bool ProveraVremenaUpdatera(UpdateService updateService, AplikacijaKonfiguracija konfiguracijaUpdater)
        {
            var putanja = Path.Combine(Application.LocalUserAppDataPath, "CaldaRel.json");
            if (File.Exists(putanja))
            {
                try
                {
                    var json = File.ReadAllText(putanja);
                    var poslednjaProvera = Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateInfo>(json);
                    if (poslednjaProvera != null)
                    {
                        var poslednjaVerzija = poslednjaProvera.Verzija;
                        var razlika = DateTime.Now - poslednjaProvera.VremeProvere;
                        if (razlika.TotalHours < 3 && poslednjaVerzija == My.KonfiguracijaUpdater.Verzija)
                        {
                            txtInfo.Text = "Nije pronađena nova verzija CaldaRel-a (provera rađena pre manje od 3 sata)";
                            return false;
                        }
                    }
                }
                catch (Exception exx)
                {
                    _logger.LogError(exx, "Greška kod čitanja informacija o poslednjoj proveri CaldaRel-a");
                }
            }
            else
            {
                // When there is no record yet, one is seeded from the given configuration,
                // DownloadUrl included, and true is returned; a later call within 3 hours with the
                // same version then returns false.
                var updateInfo = new UpdateInfo
                {
                    Naziv = konfiguracijaUpdater.Naziv,
                    VremeProvere = DateTime.Now,
                    Verzija = konfiguracijaUpdater.Verzija,
                    DownloadUrl= konfiguracijaUpdater.DownloadUrl
                };
                try
                {
                    var jsons = JsonConvert.SerializeObject(updateInfo);
                    File.WriteAllText(putanja, jsons);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Greška kod upisivanja informacija o poslednjoj proveri CaldaRel-a");
                }
            }

            return true;
        }

        /// <summary>
        /// Main-application stage: detaches its handlers from the sender and hands the offered
        /// version string to PreuzmiNovuVerziju, which asks the user.
        /// </summary>
        private void updateService_NewVersionAvailable(object sender, string e)
        {
            // Events can arrive off the UI thread; BeginInvoke queues the same call on the UI
            // thread and returns without waiting, and the queued call then passes this check.
            if (this.InvokeRequired)
            {

                Action action = () => updateService_NewVersionAvailable(sender, e);
                this.BeginInvoke(action);
                return;
            }
            var updateService = sender as UpdateService;
            if (updateService != null)
            {
                updateService.Poruka -= updateService_Poruka;
                updateService.NewVersionAvailable -= updateService_NewVersionAvailable;
            }
            PreuzmiNovuVerziju(e);
        }

        /// <summary>
        /// Updater stage: swaps the version handler for download and completion handlers before
        /// DownloadAndInstallUpdate starts, so both of those events are already handled when they
        /// fire.
        /// </summary>
        private void updateService_NewVersionAvailableUpdater(object sender, string e)
        {
            if (this.InvokeRequired)
            {

                Action action = () => updateService_NewVersionAvailableUpdater(sender, e);
                this.BeginInvoke(action);
                return;
            }
            var updateService = sender as UpdateService;
            if (updateService != null)
            {
                updateService.Poruka -= updateService_Poruka;
                updateService.NewVersionAvailable -= updateService_NewVersionAvailableUpdater;
                updateService.UpdateCompleted += updateServiceUpdater_UpdateCompleted;
                updateService.DownloadCompleted += updateServiceUpdater_DownloadCompleted;
                updateService.DownloadAndInstallUpdate();
            }
        }

        /// <summary>
        /// Passes the string from the download event to InstallUpdate; UpdateCompleted stays
        /// attached so the result reaches updateServiceUpdater_UpdateCompleted.
        /// </summary>
        private void updateServiceUpdater_DownloadCompleted(object sender, string e)
        {
            if (this.InvokeRequired)
            {

                Action action = () => updateServiceUpdater_DownloadCompleted(sender, e);
                this.BeginInvoke(action);
                return;
            }
            var updateService = sender as UpdateService;
            if (updateService != null)
            {
                updateService.Poruka -= updateService_Poruka;
                updateService.NewVersionAvailable -= updateService_NewVersionAvailableUpdater;
                updateService.DownloadCompleted -= updateServiceUpdater_DownloadCompleted;
                updateService.InstallUpdate(e);
            }
        }

        /// <summary>
        /// Overwrites the updater's JSON record with the current time and configured version,
        /// without a download URL; ProveraVremenaUpdatera compares against this record. Write
        /// failures are only logged.
        /// </summary>
        private void UpisUpdateInfoUpdater(object sender, string e)
        {
            if (this.InvokeRequired)
            {
                Action action = () => UpisUpdateInfoUpdater(sender, e);
                this.BeginInvoke(action);
                return;
            }

            var putanja = Path.Combine(Application.LocalUserAppDataPath, "CaldaRel.json");
            var updateInfo = new UpdateInfo
            {
                Naziv = My.KonfiguracijaUpdater.Naziv,
                VremeProvere = DateTime.Now,
                Verzija = My.KonfiguracijaUpdater.Verzija,
            };

            try
            {
                var json = JsonConvert.SerializeObject(updateInfo);
                File.WriteAllText(putanja, json);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Greška kod upisivanja informacija o poslednjoj proveri CaldaRel-a");
            }
        }

        /// <summary>
        /// Same as UpisUpdateInfoUpdater but for the main application, in its own JSON file in the
        /// same folder.
        /// </summary>
        private void UpisUpdateInfoNorvovik(object sender, string e)
        {
            if (this.InvokeRequired)
            {
                Action action = () => UpisUpdateInfoNorvovik(sender, e);
                this.BeginInvoke(action);
                return;
            }

            var putanja = Path.Combine(Application.LocalUserAppDataPath, "Norvovik.json");
            var updateInfo = new UpdateInfo
            {
                Naziv = My.AplikacijaKonfiguracija.Naziv,
                VremeProvere = DateTime.Now,
                Verzija = My.AplikacijaKonfiguracija.Verzija,
            };

            try
            {
                var json = JsonConvert.SerializeObject(updateInfo);
                File.WriteAllText(putanja, json);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Greška kod upisivanja informacija o poslednjoj proveri CaldaRel-a");
            }
        }

        /// <summary>
        /// Ends the updater stage. On an error only the message is shown and the main-application
        /// check does not run; on success the record is refreshed and ProveriUpdate starts the
        /// second stage.
        /// </summary>
        private void updateServiceUpdater_UpdateCompleted(object sender, string e, Exception exception)
        {
            if (this.InvokeRequired)
            {
                Action action = () => updateServiceUpdater_UpdateCompleted(sender, e, exception);
                this.BeginInvoke(action);
                return;
            }

            var updateService = sender as UpdateService;

            if (updateService != null)
            {
                updateService.UpdateCompleted -= updateServiceUpdater_UpdateCompleted;
                updateService.Poruka -= updateService_Poruka;
                updateService.DownloadCompleted -= updateServiceUpdater_DownloadCompleted;
                if (exception != null)
                {
                    updateService_Poruka(sender, "Došlo je do greške tokom ažuriranja: " + exception.Message);
                }
                else
                {
                    updateService_Poruka(sender, "CaldaRel je uspešno ažuriran. Sada će se preuzeti nova verzija programa Norvovik.");
                    UpisUpdateInfoUpdater(sender, e);
                    ProveriUpdate();
                }
            }

        }

        /// <summary>
        /// Status messages from either service. Two sentinel strings act as commands rather than
        /// text, null or empty restores the default status, and anything else is shown as is.
        /// </summary>
        private void updateService_Poruka(object sender, string e)
        {
            if (this.InvokeRequired)
            {
                Action action = () => updateService_Poruka(sender, e);
                this.BeginInvoke(action);
                return;
            }
            if (string.IsNullOrEmpty(e))
            { txtInfo.Text = "Provera nove verzije programa"; return; }

            // A download request is acted on only when the sender is configured for the main
            // application, and the offered version comes from the service's Verzija rather than
            // from the message.
            if (e.Equals("PREUZMI!!!"))
            {
                txtInfo.Text = "Preuzimanje nove verzije programa";
                var service = sender as UpdateService;
                if (service != null && service.AplikacijaKonfiguracija.Naziv.Equals("Norvovik"))
                {
                    PreuzmiNovuVerziju(service.Verzija.Verzija);
                }
                return;
            }

            // Nothing to update: every handler comes off the sender and the matching JSON record
            // is refreshed; when the sender is the updater, this also starts the main-application
            // stage.
            if (e.Equals("<!!!NEMA UPDATE!!!>"))
            {
                txtInfo.Text = "Ne postoji nova verzija programa";

                var service = sender as UpdateService;
                if (service != null)
                {
                    service.Poruka -= updateService_Poruka;
                    service.NewVersionAvailable -= updateService_NewVersionAvailable;
                    service.NewVersionAvailable -= updateService_NewVersionAvailableUpdater;
                    service.DownloadCompleted -= updateServiceUpdater_DownloadCompleted;
                    service.UpdateCompleted -= updateServiceUpdater_UpdateCompleted;
                    if (service.AplikacijaKonfiguracija.Naziv.Equals("Norvovik"))
                    {
                        UpisUpdateInfoNorvovik(sender, e);
                    }
                    else if (service.AplikacijaKonfiguracija.Naziv.Equals("CaldaRel"))
                    {
                        UpisUpdateInfoUpdater(sender, e);
                        ProveriUpdate();
                    }
                }
                return;
            }
            txtInfo.Text = e;
        }

        /// <summary>
        /// Shows the version string to the user; on Yes the updater stage is rerun when no file
        /// exists at the updater's local path, and otherwise the updater is started, which installs
        /// the new version.
        /// </summary>
        private void PreuzmiNovuVerziju(string e)
        {
            if (MsgBox.Show("Nova verzija programa " + e + " je dostupna.\n\nDa li želite da preuzmete novu verziju?", "Nova verzija programa", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (!File.Exists(My.KonfiguracijaUpdater.PutanjaLokal))
                {
                    ProveriUpdateCaldaRel();
                }
                else _updateService.OpenFile(My.KonfiguracijaUpdater.PutanjaLokal);
            }
        }

        /// <summary>
        /// Loading the form starts the updater stage; the main-application check then follows from
        /// its completion handler or its no-update message.
        /// </summary>
        private void FormUpdater_Load(object sender, EventArgs e)
        {
            ProveriUpdateCaldaRel();
        }
    }
}
