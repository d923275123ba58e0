/*
 * Start of Norvovik.exe. The order matters: logging first (services, forms and view models create
 * their loggers from ApplicationLogging.LoggerFactory in their constructors), then the settings
 * and the report options made from them, the company, year and connection strings from the ini
 * files, the service provider, the subscriber and update configurations (My), and then the main
 * menu, which runs a command-line switch if one was given. After the menu closes come the daily
 * update step and the last telemetry flush.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AutoMapper;
using Fiskalizacija.Data;
using Fiskalizacija.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Norvovik.Arhiva;
using Norvovik.DataAccess;
using Norvovik.DataAccess.NorvovikSys;
using Norvovik.Integracija1c;
using Norvovik.Integracija1c.BankovniRacuni;
using Norvovik.Services;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Serilog;
using VelriTec;
using VelriTec.Application;
using VelriTec.Arhiva;
using VelriTec.AutoMapper;
using VelriTec.Client;
using VelriTec.Data;
using VelriTec.Repositories;
using VelriTec.Repositories.NorvovikSys;
using ZaltaRio.Client;
using ZaltaRio.Client.Services;

namespace Norvovik
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Serilog.Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Information()
                .WriteTo.File(Path.Combine("logs", "norvovik-.log"), rollingInterval: RollingInterval.Day)
                .CreateLogger();
            ApplicationLogging.LoggerFactory = new LoggerFactory().AddSerilog();
            MsgBox.ZapisGreske = s => Serilog.Log.Error(s);
            Application.ThreadException += (s, e) => MsgBox.Greska("Neočekivana greška", e.Exception);

            // Report options come from the settings, as FormOpcije copies them after a save.
            Izvestaji.OpcijeIzvestaji.SertifikatID = Properties.Settings.Default.SertifikatID;
            Izvestaji.OpcijeIzvestaji.PotpisSertifikatom = Properties.Settings.Default.PotpisSertifikatom;
            Izvestaji.OpcijeIzvestaji.LokacijaIzvestaja = Properties.Settings.Default.LokacijaIzvestaja;
            Izvestaji.OpcijeIzvestaji.emailSlanje = Properties.Settings.Default.emailSlanje;
            Izvestaji.OpcijeIzvestaji.emailZaPoslovnice = Properties.Settings.Default.emailZaPoslovnice;
            Izvestaji.OpcijeIzvestaji.DefinicijaIzvestaja = Properties.Settings.Default.DefinicijaIzvestaja;

            // Address of the tax portal's invoice verification (QR codes of fiscal invoices), when it is set.
            if (!string.IsNullOrEmpty(Properties.Settings.Default.EfiTaxVerify))
                Fiskalizacija.VerifyInvoice.InvoiceVerification.VerifyUrl = Properties.Settings.Default.EfiTaxVerify;

            // Address of the logger service (Command.PosaljiNorvovikKorisnik), when it is set.
            if (!string.IsNullOrEmpty(Properties.Settings.Default.NorvovikLogerApiServer))
                Opcije.NorvovikLogerApiServer = Properties.Settings.Default.NorvovikLogerApiServer;
            // Addresses of the POS service and its sign-in (certificates, subscription) and of the tax
            // portal's taxpayer register, when they are set.
            GlobalSettings.SetServer(Properties.Settings.Default.PosServer, Properties.Settings.Default.PosIdentityServer);
            if (!string.IsNullOrEmpty(Properties.Settings.Default.IrmsPortalServer))
                IrmsApiClient.BaseApiUrl = Properties.Settings.Default.IrmsPortalServer;
            // Address of the licence server (NorvovikSys.ValidateLicence), when it is set.
            if (!string.IsNullOrEmpty(Properties.Settings.Default.NorvovikLicencaServer))
                Opcije.NorvovikLicencaServer = Properties.Settings.Default.NorvovikLicencaServer;

            // Open book and year from dldlokal.ini, then the NorvovikSys and company connection
            // strings from norvovik.ini.
            try
            {
                NorvovikSys.GetKnjGodina();
                NorvovikSys.GetconStringSys();
                NorvovikKonekcija.GetConString();
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "Podešavanja baze nisu učitana");
                MsgBox.Greska("Greška kod čitanja podešavanja baze", ex);
            }

            Servisi.ServiceProvider = NapraviServise();

            My.Ucitaj();
            try
            {
                Telemetry.SetPretplata(My.Pretplata.GetInfo());
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Podaci firme za telemetriju nisu učitani");
            }

            try
            {
                Application.Run(new Meni());
            }
            finally
            {
                DnevnoAzuriranje.PosleRadaIzVelriTec();
                Telemetry.FlushOnClose();
                Serilog.Log.CloseAndFlush();
            }
        }

        /// <summary>
        /// Every service the program resolves, registered to the implementation the code has.
        /// </summary>
        internal static IServiceProvider NapraviServise()
        {
            var services = new ServiceCollection();
            services.AddLogging(b => b.AddSerilog());
            services.Configure<FiscalOptions>(o =>
            {
                o.PingServer = Properties.Settings.Default.PingServer;
                o.PingDisabled = Properties.Settings.Default.PingDisabled;
            });

            services.AddSingleton<ConnectionFactoryNorvovik>();
            services.AddSingleton<IConnectionFactoryNorvovik>(sp => sp.GetRequiredService<ConnectionFactoryNorvovik>());
            services.AddSingleton<IMapper>(sp => new MapperConfiguration(c => c.AddProfile<AutoMapperProfileConfiguration>()).CreateMapper());
            services.AddSingleton<VelriTec.ObjectMapping.IObjectMapper, AutoMapperObjectMapper>();
            services.AddSingleton<IDialogService, DialogService>();

            // Fiscalisation: settings, deposits, bills and sellers in data\*.json;
            // certificates in the company database, where SertifikatManager moves them.
            services.AddSingleton<IFiscalSettingsRepository, FiscalSettingsRepository>();
            services.AddSingleton<ICertificateRepository, SertifikatRepository>();
            services.AddSingleton<IBillRepostitory>(sp => new BillRepostitory(null));
            services.AddSingleton<IDepositRepostitory, DepositRepostitory>();
            services.AddSingleton<ISellerRepository, SellerRepository>();
            services.AddTransient<IFiskalizacijaService, FiskalizacijaService>();

            // Remote services.
            services.AddSingleton<RequestService>();
            services.AddSingleton<IRequestService>(sp => sp.GetRequiredService<RequestService>());
            // The taxpayer register client sets its own base address, so it gets its own instance.
            services.AddSingleton<IRequestServiceIrmsPortal>(sp => new RequestService());
            services.AddSingleton<IAuthenticationService, AuthenticationService>();
            services.AddSingleton<IPosApiClient, PosApiClient>();
            services.AddSingleton<IIrmsApiClient, IrmsApiClient>();
            services.AddSingleton<IIrmsPortalService, IrmsPortalService>();
            services.AddSingleton<ISertifikatManager, SertifikatManager>();
            services.AddSingleton<IArhivaServiceClient, ArhivaServiceClient>();
            services.AddSingleton<Util.mail.IAwsEmailSender, AwsMailSenderService>();
            services.AddSingleton<Util.mail.ISendGridEmailSender, SendGridSender>();
            services.AddSingleton<ITkClientService, TkClientService>();
            services.AddSingleton<IBankovniRacuniClientService, BankovniRacuniClientService>();

            // Repositories on the company and NorvovikSys databases.
            services.AddTransient<IFakturaRepository, FakturaRepository>();
            services.AddTransient<ILookupsRepository, LookupsRepository>();
            services.AddTransient<IPartnerRepository, PartnerRepository>();
            services.AddTransient<IIraRepository, IraRepository>();
            services.AddTransient<IUraRepository, UraRepository>();
            services.AddTransient<IUgovoriRepository, UgovorRepository>();
            services.AddTransient<IFakturaUslugeRepository, FakturaUslugeRepository>();
            services.AddTransient<IFakturaPodlogaRepository, FakturaPodlogaRepository>();
            services.AddTransient<IVirmanRepository, VirmanRepository>();
            services.AddTransient<IArtikliRepository, ArtikliRepository>();
            services.AddTransient<IKalkulacijaRepository, KalkulacijaRepository>();
            services.AddTransient<IKalkulacijaVpRepository, KalkulacijaVpRepository>();
            services.AddTransient<IPeriodRepository, PeriodRepository>();
            services.AddTransient<INorvovikSettingRepository, NorvovikSettingRepository>();

            // Application services.
            services.AddTransient<IUlazniRacuniService, UlazniRacuniService>();
            services.AddTransient<IArtikliImportService, ArtikliImportService>();
            services.AddTransient<IZaduzenjaManager, ZaduzenjaManager>();
            services.AddTransient<IBankovniRacuniManager, BankovniRacuniManager>();

            return services.BuildServiceProvider();
        }
    }
}
