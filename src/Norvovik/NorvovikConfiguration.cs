/*
 * Holds the report names used for four kinds of invoice, starting from built-in defaults and
 * replaced from app settings when initConfiguration is called. Until that call, the defaults stay
 * in effect.
 */
namespace Norvovik
{
    public class NorvovikConfiguration
    {
        public static readonly NorvovikConfiguration Instance = new NorvovikConfiguration();
        static NorvovikConfiguration()
        {
        }

        /// <summary>
        /// No setting is read for this folder, so only code that assigns the field directly can
        /// change it.
        /// </summary>
        public static string LogFolder = @"c:\velritec\log";
        /// <summary>
        /// These initializers can use the constants declared below because a const value is fixed
        /// at compile time, whatever its position in the class.
        /// </summary>
        public static string ReportFakturaVp = RepFakturaVp;
        public static string ReportFakturaMp = RepFakturaMp;
        public static string ReportFakturaUsluge = RepFakturaUsl;
        public static string ReportFakturaKnjizna = RepFakturaKnjizna;

        private const string RepFakturaVp = "Faktura 1 Expo";
        private const string RepFakturaMp = "Faktura MP1";
        private const string RepFakturaUsl = "Faktura NORVOVIK1";
        private const string RepFakturaKnjizna = "Faktura 1 Expo Knjizna";

        public static void initConfiguration()
        {
            // Each setting has its own try, so a failed read leaves just that field at its
            // previous value and the others still load. A missing key yields null, and the field
            // falls back to its constant.
            try
            {
                ReportFakturaVp = System.Configuration.ConfigurationManager.AppSettings["ReportFakturaVp"] ?? RepFakturaVp;
            }
            catch { }
            try
            {
                ReportFakturaMp = System.Configuration.ConfigurationManager.AppSettings["ReportFakturaMp"] ?? RepFakturaMp;
            }
            catch { }
            try
            {
                ReportFakturaUsluge = System.Configuration.ConfigurationManager.AppSettings["ReportFakturaUsluge"] ?? RepFakturaUsl;
            }
            catch { }
            try
            {
                ReportFakturaKnjizna = System.Configuration.ConfigurationManager.AppSettings["ReportFakturaKnjizna"] ?? RepFakturaKnjizna;
            }
            catch { }
        }
    }
}
