/*
 * Process-wide settings held in static fields behind static properties: FTP access, backup folder,
 * SQL Server name, database and login, the working year, and logging service endpoints. Because
 * every value is static, a change made by any caller is seen by all code in the process.
 */
namespace Norvovik.Util
{
    public class Opcije
    {
        #region Fields

        /// <summary>
        /// These initial values apply until a caller assigns one: local server, integrated security
        /// on and a fixed backup folder and year.
        /// </summary>
        private static string _sqlServerIme = "localhost";
        private static string _sqlBaza = "";
        private static string _sqlUser = "sa";
        private static string _sqlPass = "<sql-password>";
        private static bool _sqlIntegratedSecurity = true;
        private static string _ftpServer = "";
        private static string _ftpUser = "";
        private static string _ftpPass = "";
        private static bool _ftpPasivMod = false;
        private static string _backupPath = @"c:\Arhiva";
        private static string _godina = "2010";

        #endregion

        #region Ftp Settings

        /// <summary>
        /// Ftp Server name
        /// </summary>
        public static string FtpServer
        {
            get { return _ftpServer; }
            set { _ftpServer = value; }
        }

        /// <summary>
        /// Ftp Server username
        /// </summary>
        public static string FtpUser
        {
            get { return _ftpUser; }
            set { _ftpUser = value; }
        }

        /// <summary>
        /// Ftp Server password
        /// </summary>
        public static string FtpPass
        {
            get { return _ftpPass; }
            set { _ftpPass = value; }
        }

        /// <summary>
        /// Gets/Sets whether Ftp passive mode is used
        /// </summary>
        public static bool FtpPasivMod
        {
            get { return _ftpPasivMod; }
            set { _ftpPasivMod = value; }
        }
        #endregion

        public static string BackupPath
        {
            get { return _backupPath; }
            set { _backupPath = value; }
        }


        #region Sql Server

        public static string SqlServerIme
        {
            get { return _sqlServerIme; }
            set { _sqlServerIme = value; }
        }


        public static string SqlBaza
        {
            get { return _sqlBaza; }
            set { _sqlBaza = value; }
        }

        public static string SqlUser
        {
            get { return _sqlUser; }
            set { _sqlUser = value; }
        }

        public static string SqlPass
        {
            get { return _sqlPass; }
            set { _sqlPass = value; }
        }

        public static bool SqlIntegratedSecurity
        {
            get { return _sqlIntegratedSecurity; }
            set { _sqlIntegratedSecurity = value; }
        }


        /// <summary>
        /// The year is kept as text, so callers compare and join it as a string.
        /// </summary>
        public static string Godina { get { return _godina; } set { _godina = value; } }

        #endregion



        public static void SaveSettings()
        {

        }
        public static void LoadSettings()
        {

        }

        /// <summary>
        /// Logging endpoints: a host name, a remote API base address, a local API base address and
        /// an API key, each settable at run time.
        /// </summary>
        public static string NorvovikLogerServer { get; set; } = "logger.example";
        
        public static string NorvovikLogerApiServer { get; set; } = "http://logger.example";
        
        public static string NorvovikLogerApiServerL { get; set; } = "http://localhost:5000";
        
        public static string NorvovikLogerApiKey { get; set; } = "<logger-api-key>";

        /// <summary>
        /// Base address of the licence server (NorvovikSys.ValidateLicence), settable at run time.
        /// </summary>
        public static string NorvovikLicencaServer { get; set; } = "http://licence-service.example";



    }


}
