/*
 * Holds the client's process-wide settings as static members: server and identity endpoints, the
 * sync interval, and the signed-in users and sessions for two back ends. Endpoint properties are
 * computed on each read, so after a SetServer call every URL built afterwards uses the new server.
 * The user and session properties cache a value in a static field and persist it through
 * PreferencesHelpers or PreferencesHelpersVelriTec. This keeps the two back ends' users and
 * sessions in separate stores under the same keys.
 */
using ZaltaRio.Client.Helpers;
using ZaltaRio.Client.Models;
using Microsoft.IdentityModel.Tokens;
using System.Security.Claims;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace ZaltaRio.Client
{
    public class GlobalSettings
    {
        /// <summary>
        /// Code outside this assembly can change DefaultServerEndpoint only through SetServer,
        /// because its setter is internal.
        /// </summary>
        public static string DefaultServerEndpoint { get; internal set; } = "https://api.pos-service.example";
        public static string DefaultIdentityServerEndpoint { get; set; } = "https://id.pos-service.example";
        public static string DefaultIdentityServerEndpointVelriTec { get; set; } = "https://id.erp-service.example";
        public static string VelriTecApiEndpoint { get; set; } = "https://erp.backoffice.example/";

        /// <summary>
        /// Appends the token path to the current identity endpoint. The VelriTec variant uses its
        /// own endpoint, which SetServer never changes.
        /// </summary>
        public static string SignInEndpoint => DefaultIdentityServerEndpoint + "/connect/token";
        public static string SignInEndpointVelriTec => DefaultIdentityServerEndpointVelriTec + "/connect/token";

        public static string SettingsEndpoint =>
            $"{DefaultServerEndpoint}/api/app/fiskal-registracija/fiscal-settings";

        public static string TcrSettingsEndpoint =>
            $"{DefaultServerEndpoint}/api/app/fiskal-registracija/tcr-setting";

        public static string CertificateEndpoint =>
            $"{DefaultServerEndpoint}/api/app/fiskal-registracija/certificate";

        public static string CertificatePreuzmiEndpoint =>
            $"{DefaultServerEndpoint}/api/app/fiskal-registracija/certificate/preuzmi";

        public static string CertificateValidEndpoint =>
            $"{DefaultServerEndpoint}/api/app/fiskal-registracija/certificate-valid";

        public static string FiskalizujEndpoint =>
            $"{DefaultServerEndpoint}/api/app/fiskalizacija/fiskalizuj-racun";

        public static string RegisterTcrEndpoint =>
            $"{DefaultServerEndpoint}/api/app/fiskal-registracija/tcr-register";

        public static string FiskalizujDepozitEndpoint =>
            $"{DefaultServerEndpoint}/api/app/fiskalizacija/fiskalizuj-depozit";

        public static string ZReportDataEndpoint => $"{DefaultServerEndpoint}/api/app/minipos/zReportData";
        public static string ZReportEndpoint => $"{DefaultServerEndpoint}/api/app/minipos/zReport";

        public static string GreskaEndpoint => $"{DefaultServerEndpoint}/api/app/greske/greska";
        public static string TenantByName => $"{DefaultServerEndpoint}/api/abp/multi-tenancy/tenants/by-name";
        public static string PretplataPib => $"{DefaultServerEndpoint}/api/app/pretplata";
        

        /// <summary>
        /// A null or empty argument leaves that endpoint as it is, so either endpoint can be
        /// changed on its own.
        /// </summary>
        public static void SetServer(string serverEndpoint = null, string identityServerEndpoint = null)
        {
            if (!string.IsNullOrEmpty(serverEndpoint))
            {
                DefaultServerEndpoint = serverEndpoint;
            }

            if (!string.IsNullOrEmpty(identityServerEndpoint))
            {
                DefaultIdentityServerEndpoint = identityServerEndpoint;
            }
        }

        /// <summary>
        /// Seconds between syncs: 60 * 60 * 3 is 10800, which is three hours.
        /// </summary>
        private static int _timeForSync = 60 * 60 * 3;

        public static void SetTimeForSinc(int seconds)
        {
            // Only negative values are replaced: -5 becomes 120, while 0 is stored as 0.
            if (seconds < 0)
            {
                seconds = 120;
            }

            _timeForSync = seconds;
        }

        public static int TimeForSync => _timeForSync;

        private static User _user;
        private static User _userVelriTec;

        public static User User
        {
            get
            {
                // Loads from preferences on the first read. If nothing is stored, the field stays
                // null, so every later read asks preferences again until a value is set.
                if (_user == null)
                {
                    _user = PreferencesHelpers.Get("User", default(User));
                }

                return _user;
            }
            set
            {
                // Persists first and then caches, so the next read returns this value without
                // going to preferences, unless the value is null.
                PreferencesHelpers.Set("User", value);
                _user = value;
            }
        }
        public static User UserVelriTec
        {
            get
            {
                if (_userVelriTec == null)
                {
                    _userVelriTec = PreferencesHelpersVelriTec.Get("User", default(User));
                }

                return _userVelriTec;
            }
            set
            {
                PreferencesHelpersVelriTec.Set("User", value);
                _userVelriTec = value;
            }
        }

        private static NorvovikSesija _norvovikSesija;
        public static NorvovikSesija Sesija
        {
            get
            {
                if (_norvovikSesija == null)
                {
                    // Same lazy load as User, but under the "NorvovikSesija" key.
                    // AuthenticationService.ChangeTenantAsync fills it, and its LoginAsync reads
                    // the tenant id from it.
                    _norvovikSesija = PreferencesHelpers.Get<NorvovikSesija>("NorvovikSesija", default(NorvovikSesija));
                }

                return _norvovikSesija;
            }
            set
            {
                PreferencesHelpers.Set("NorvovikSesija", value);
                _norvovikSesija = value;
            }
        }

        private static NorvovikSesija _norvovikSesijaVelriTec;
        public static NorvovikSesija SesijaVelriTec
        {
            get
            {
                if (_norvovikSesijaVelriTec == null)
                {
                    // The VelriTec counterpart, filled by
                    // AuthenticationServiceVelriTec.ChangeTenantAsync and read by that class's
                    // login and refresh.
                    _norvovikSesijaVelriTec = PreferencesHelpersVelriTec.Get<NorvovikSesija>("NorvovikSesija", default(NorvovikSesija));
                }

                return _norvovikSesijaVelriTec;
            }
            set
            {
                PreferencesHelpersVelriTec.Set("NorvovikSesija", value);
                _norvovikSesijaVelriTec = value;
            }
        }

        public static string FirmaGodinaHeaderValue { get; set; } = "01-2025";
        public static string Kljuc { get; set; } = "YOUR_KEY";
    }
}
