using Norvovik.Util;
using VelriTec.Application;
using System;
using System.Data;

namespace VelriTec.Data
{
    /// <summary>
    /// Ova klasa mi služi za povezivanje sa bazom podataka iz web konteksta ponekad sa Matične firme a ponekad direktno sa firme
    /// Sve instance ove klase u Web projektu imaju iste vrednosti povezivanja
    /// pre otvaranja konekcije ovu instancu podesim na željenu firmu koja se uzima iz query patha
    /// </summary>
    public class ConnectionFactoryNorvovik : IConnectionFactoryNorvovik, IConnectionFactory
    {
        public static string DefaultConnectionString;
        public static string DefaultNorvovikSysConnectionString;
        public static int BrojInstanci { get; private set; }
        public static bool SqLite;
        private static readonly object _brojInstanciLock = new object();

        public ConnectionFactoryNorvovik()
        {
            _connString = NorvovikKonekcija.ConString;
            _connNorvovikSysString = NorvovikSys.conStringSys;
            TipKonekcije = NorvovikKonekcija.ConTip;
            _isAccess = TipKonekcije == TipKonekcije.Access;
            SetFirmaGodina(NorvovikSys.GetKnjGodina());

            _sesija = Guid.NewGuid().ToString();
            lock (_brojInstanciLock)
            {
                BrojInstanci++;
            }
        }

        public void SetConnectionString(string conString)
        {
            _connString = conString;
        }

        public void SetNorvovikSysConnectionString(string conString)
        {
            _connNorvovikSysString = conString;
        }

        public IDbConnection GetOpenConnection(string conString = null)
        {
            try
            {
                if (string.IsNullOrEmpty(conString) && !string.IsNullOrEmpty(_connString))
                    conString = _connString;

                if (TipKonekcije == TipKonekcije.Access)
                {
                    IDbConnection conn = NorvovikKonekcija.GetOpenConnection(conString);
                    _isAccess = true;
                    return conn;
                }

                return NorvovikKonekcija.GetOpenConnection(conString);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        public IDbConnection GetOpenNorvovikSysConnection(string conString = null)
        {
            try
            {
                return NorvovikKonekcija.GetOpenConnection(conString ?? NorvovikSys.GetconStringSys());
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Koristi se pri prijavi da se izuzme firma i godina u konekcionom stringu
        /// </summary>
        public void UseNorvovikSysConnection()
        {
            // Setujem naziv+string prve firme iz norvovik sys
            _connString = _connNorvovikSysString;
        }

        /// <summary>
        /// kod matične je prazan string
        /// </summary>
        public string GetConnectionString()
        {
            // željena firma je setovana pre poziva i upotrebljena u ConnString 
            return "Provider=SQLNCLI11.1;" + _connString;
        }

        public string GetNorvovikSysConnectionString()
        {
            return "Provider=SQLNCLI11.1;" + _connNorvovikSysString;
        }

        public string FirmaSifra { get ; set ; }
        public short? Godina { get; set; }
        public string FirmaGodina => $"{FirmaSifra}-{Godina:0000}";
        public TipKonekcije TipKonekcije { get; set; }
        public bool IsAccess => _isAccess;

        public void SetFirmaGodina(string firmaSifra, string godina = null)
        {
            if (!string.IsNullOrEmpty(firmaSifra))
            {
                string firma = firmaSifra;

                if (firma.Contains("-"))
                {
                    var p = firma.Split('-');
                    firma = p[0];
                    godina = p[1];
                }
                if (firma.Contains(";"))
                {
                    var p = firma.Split(';');
                    firma = p[0];
                    godina = p[1];
                }
                if (short.TryParse(godina, out short g))
                {
                    if (string.IsNullOrEmpty(FirmaSifra) || !FirmaSifra.Equals(firma) || !Godina.Equals(g))
                    {
                        FirmaSifra = firma;
                        Godina = g;
                    }
                }
            }
            else
            {
                Console.WriteLine("Nema fg");
            }
        }

        private string _connString;
        private string _connNorvovikSysString;
        private bool _isAccess;
        private readonly string _sesija;
    }
}
