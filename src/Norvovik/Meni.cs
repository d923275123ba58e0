/*
 * Main window of the program: an MDI container whose menu offers the Command entries and the
 * dialogs nothing else opens. While it is shown it is the parent of the forms FormMenadzer shows;
 * once shown it hands itself to Interfejs, which runs a command-line switch if one was given (most
 * switches hide and then close this window, which ends the program). Without a switch it starts
 * the background sending of the subscriber's companies and the archiving of the ledger.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Extensions.Logging;
using Norvovik.Commands;
using Norvovik.Forme;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.View;

namespace Norvovik
{
    public partial class Meni : Form
    {
        public Meni()
        {
            InitializeComponent();
        }

        private void Meni_Load(object sender, EventArgs e)
        {
            Text = "Norvovik - " + NorvovikSys.KnjStr + " " + NorvovikSys.GodinaStr;
            Interfejs.FMeni = this;
        }

        /// <summary>
        /// Forms open inside the menu only while it is shown. A switch that hides the menu (and
        /// closes it when its job is done) gets no parent window, so the commands show their forms
        /// as dialogs, as they do when there is no menu. It is set before the window is shown,
        /// because the switch runs from the Shown event, which may fire inside the base call.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            FormMenadzer.GlavniMeni = value ? this : null;
            base.SetVisibleCore(value);
        }

        /// <summary>
        /// The switch runs once the window is shown, because a switch may close the window and a
        /// window cannot be closed while it is still loading.
        /// </summary>
        private void Meni_Shown(object sender, EventArgs e)
        {
            if (!Interfejs.DetektujParametre(this, true))
            {
                PokreniPozadinskePoslove();
            }
        }

        /// <summary>
        /// Both jobs talk to remote services and only log their errors.
        /// </summary>
        private static void PokreniPozadinskePoslove()
        {
            ILogger log = ApplicationLogging.CreateLogger<Meni>();
            Task.Run(() => Command.PosaljiNorvovikKorisnik(My.Pretplata))
                .ContinueWith(t => log.LogError(t.Exception, "Slanje pretplatnika"), TaskContinuationOptions.OnlyOnFaulted);
            Task.Run(() => Command.ArhivirajGlavnuKnjigu(My.Pretplata))
                .ContinueWith(t => log.LogError(t.Exception, "Arhiviranje glavne knjige"), TaskContinuationOptions.OnlyOnFaulted);
        }

        private static void Pokreni(Action akcija)
        {
            try
            {
                akcija();
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod otvaranja forme", ex);
            }
        }

        private void mnuFiskalRacun_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.FiskalRacun());
        }

        private void mnuFiskalRacunVp_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.FiskalRacunVp());
        }

        private void mnuFiskalKnjizna_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.FiskalKnjizna());
        }

        private void mnuFiskalPodesavanja_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.FiskalPodesavanja());
        }

        private void mnuFiskalIkof_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.FiskalIkof());
        }

        private void mnuPdvStatus_Click(object sender, EventArgs e)
        {
            Pokreni(() =>
            {
                using (var forma = new FormPdvStatus(NorvovikSys.FirmaP.Pib, NorvovikSys.FirmaP.Naziv))
                    forma.ShowDialog(this);
            });
        }

        private void mnuProvjeraPib_Click(object sender, EventArgs e)
        {
            Pokreni(() =>
            {
                using (var forma = new FormProvjeraPib())
                    forma.ShowDialog(this);
            });
        }

        private void mnuEmailFakture_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.EmailFakture());
        }

        private void mnuInvoiceVerify_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.InvoiceVerify());
        }

        private void mnuIzlazniRacunQr_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.IzlazniRacunQr());
        }

        private void mnuUgovoriPodloge_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.UgovoriPodloge());
        }

        private void mnuPdvPrijava_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.PdvPrijava());
        }

        private void mnuPdvPrijavaPre2025_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.PdvPrijavaPre2025());
        }

        private void mnuPrijavaPd_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.PrijavaPd());
        }

        private void mnuPrijavaPd2025_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.PrijavaPd2025());
        }

        private void mnuPrijavaPd2023_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.PrijavaPd2023());
        }

        private void mnuFinansijskiIskaz_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.FinansijskiIskaz());
        }

        private void mnuBilans_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.Bilans());
        }

        private void mnuPlatniSpisak_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.PlatePlatniSpisak());
        }

        private void mnuIoppd_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.Ioppd());
        }

        private void mnuJpr_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.JprObrazac());
        }

        private void mnuRadniStaz_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.IzracunajStazForma());
        }

        private void mnuOsAmort_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.OSAmort());
        }

        private void mnuOsKnjigaInventara_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.OSKnjigaInventara());
        }

        private void mnuObrazacOsPs1_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.ObrazacOsPs1());
        }

        private void mnuImportMastersoft_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.ImportMastersoft());
        }

        private void mnuImportPrimaTech_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.ImportPrimaTech());
        }

        private void mnuImportArtsoft_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.ImportArtsoft());
        }

        private void mnuImportKonta_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.ImportKonta());
        }

        private void mnuImportVrstaPromena_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.ImportVrstaPromena());
        }

        private void mnuImportRekapitulacijaExcel_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.ImportRekapitulacijaExcel());
        }

        private void mnuImportCasino_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.ImportCasino());
        }

        private void mnuImportEpitome_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.ImportEpitome());
        }

        private void mnuImportBraverio_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.ImportBraverio());
        }

        private void mnuImportEdi_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.ImportEdi());
        }

        private void mnuOtpremniceDiskont_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.OtpremniceDoskont());
        }

        private void mnuTkClient_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.SlanjePodatakaTrgKnjiga());
        }

        private void mnuZiroRacuni_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.SlanjePodatakaZiroRacuni());
        }

        private void mnuVirmani_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.VirmaniLista());
        }

        private void mnuSqlUpit_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.SqlUpit());
        }

        private void mnuIzvrsiNaSveBaze_Click(object sender, EventArgs e)
        {
            Pokreni(() => Command.IzvrsiNaSveBaze());
        }

        private void mnuOpcije_Click(object sender, EventArgs e)
        {
            Pokreni(() => new FormOpcije().Prikaz());
        }

        private void mnuUpdater_Click(object sender, EventArgs e)
        {
            Pokreni(() =>
            {
                using (var forma = new FormUpdater())
                    forma.ShowDialog(this);
            });
        }

        private void mnuIzlaz_Click(object sender, EventArgs e)
        {
            Pokreni(() => Close());
        }
    }
}
