/*
 * Keeps process-wide report settings in static properties: the signing-certificate choice, e-mail
 * flags, the report folder, the definitions folder and the definition file name. The
 * PutanjeDefinicije and DefinicijaIzvestaja setters normalise what they receive, while the other
 * properties store values unchanged.
 */
namespace Norvovik.Izvestaji
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using C1.C1Excel;
    using Properties;

    public class OpcijeIzvestaji
    {
        static string _sertifikatID = "CN=PostaCG CA";
        public static bool PotpisSertifikatom { get; set; }

        public static string SertifikatID
        {
            get { return _sertifikatID; }
            set { _sertifikatID = value; }
        }

        static string _lokacijaIzvestaja = "c:\\VelriTec\\Report";
        public static string LokacijaIzvestaja
        {
            get { return _lokacijaIzvestaja; }
            set { _lokacijaIzvestaja = value; }
        }
        public static bool emailZaPoslovnice { get; set; }
        public static bool emailSlanje{ get; set; }
        public static bool emailSlanjeOutlook { get; set; }

        static string _putanjeDefinicije = "c:\\VelriTec\\Report";
        public static string PutanjeDefinicije
        {
            get
            {
                return _putanjeDefinicije;
            }
            // Creates the folder when it is missing. If creation throws, the property falls back
            // to the fixed root folder instead of the requested path, so the getter can return a
            // different value than the one that was set.
            set
            {
                var putanja = value;
                if (!Directory.Exists(putanja))
                {
                    try
                    {
                        Directory.CreateDirectory(putanja);
                    }
                    catch (System.Exception ex)
                    {
                        _putanjeDefinicije = @"c:\VelriTec";
                        return;
                    }
                }
                _putanjeDefinicije = putanja;
            }
        }


        static string _definicijaIzvestaja = "NorvovikIzvestaji.dldr";
        public static string DefinicijaIzvestaja
        {
            get { return _definicijaIzvestaja; }
            // A value without a colon is treated as relative and gets a prefix: the directory of a
            // FileInfo built from the assembly's file location, so the prefix is the folder that
            // holds the assembly.
            set
            {
                _definicijaIzvestaja = value;
                if (!_definicijaIzvestaja.Contains(":"))
                {
                    var fi = new FileInfo(Assembly.GetExecutingAssembly().Location);
                    _definicijaIzvestaja =  fi.DirectoryName + "\\" + _definicijaIzvestaja;
                }
            }
        }
    }
}
