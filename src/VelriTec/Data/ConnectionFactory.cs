/*
 * Creates open database connections from per-instance connection strings, which are seeded from
 * static defaults when the instance is constructed. A static switch makes GetOpenConnection use
 * SQLite for every instance, while the NorvovikSys connection always uses SQL Server. The instance
 * also holds the current company code and year, which SetFirmaGodina parses and FirmaGodina
 * formats. Each opened connection is returned to the caller, which must dispose it.
 */
using System.Data.SqlClient;
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace VelriTec.Data
{
    public class ConnectionFactory : IConnectionFactory
    {
        private string _connString, _connNorvovikSysString;
        /// <summary>
        /// These defaults are copied only when an instance is constructed, so changing them later
        /// does not affect existing instances.
        /// </summary>
        public static string? DefaultConnectionString;
        public static string? DefaultNorvovikSysConnectionString;

        private bool _isAccess;
        private readonly string _sesija;

        /// <summary>
        /// Counts constructor calls across all instances. Nothing shown here ever decrements it.
        /// </summary>
        public static int BrojInstanci { get; private set; }
        public static bool SqLite = false;

        public ConnectionFactory()
        {
            _connString = DefaultConnectionString;
            _connNorvovikSysString = DefaultNorvovikSysConnectionString;
            // DefaultConnectionString must be set before construction, or ToLower throws on null.
            // The Access flag is computed only here, so a later SetConnectionString does not
            // change IsAccess.
            _isAccess = _connString.ToLower().Contains(".mdb");
            _sesija = Guid.NewGuid().ToString();
            BrojInstanci++;
        }

        public void SetConnectionString(string conString)
        {
            _connString = conString;
        }

        public void SetNorvovikSysConnectionString(string conString)
        {
            _connNorvovikSysString = conString;
        }

        /// <summary>
        /// A conString argument is used for this call only. It does not replace the stored string.
        /// </summary>
        public IDbConnection? GetOpenConnection(string? conString = null)
        {
            try
            {
                // With the static flag set, every instance opens SQLite on the main string; the
                // NorvovikSys connection always opens SQL Server.
                if (SqLite)
                {
                    var c0 = new SqliteConnection(conString ?? _connString);
                    c0.Open();
                    return c0;
                }
                var c = new SqlConnection(conString ?? _connString);
                c.Open();
                return c;
            }
            catch (Exception e)
            {
                // Failures are written to the console and then rethrown, so callers still receive
                // the original exception.
                Console.WriteLine(e);
                throw;
            }
        }

        public IDbConnection? GetOpenNorvovikSysConnection(string? conString = null)
        {
            try
            {
                var c = new SqlConnection(conString ?? _connNorvovikSysString);
                c.Open();
                return c;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// metoda se koristi za save svih podataka u masterdb - NorvovikSys
        /// </summary>
        public void UseNorvovikSysConnection()
        {
            // After this, GetOpenConnection also targets the NorvovikSys database until the string
            // is set again.
            _connString = _connNorvovikSysString;
        }

        /// <summary>
        /// Prepends a fixed provider prefix to the stored string, giving the form that
        /// provider-based clients expect. The string used by GetOpenConnection is unaffected.
        /// </summary>
        public string GetConnectionString()
        {
            return "Provider=SQLNCLI11.1;" + _connString;
        }

        public string GetNorvovikSysConnectionString()
        {
            return "Provider=SQLNCLI11.1;" + _connNorvovikSysString;
        }

        public string FirmaSifra { get; set; }

        public short? Godina { get; set; }

        /// <summary>
        /// The year is padded to four digits: FirmaSifra A1 with Godina 24 gives A1-0024. A null
        /// Godina leaves the year empty, giving A1-.
        /// </summary>
        public string FirmaGodina => $"{FirmaSifra}-{Godina:0000}";

        public bool IsAccess => _isAccess;

        public void SetFirmaGodina(string firmaSifra, string godina = null)
        {
            if (!string.IsNullOrEmpty(firmaSifra))
            {
                var sifra = firmaSifra;
                // A combined value overrides the godina argument. Input X-2024 gives code X and
                // year 2024, and any parts after the second are ignored.
                if (sifra.Contains("-"))
                {
                    var delovi = sifra.Split('-');
                    sifra = delovi[0];
                    godina = delovi[1];
                }

                // An unparseable or empty year leaves both properties unchanged. For example, X-
                // yields an empty second part, so nothing is assigned. The properties are only
                // written when the code or year actually differs from the current values.
                if (short.TryParse(godina, out var godinaParsed))
                    if (string.IsNullOrEmpty(FirmaSifra) || !FirmaSifra.Equals(sifra) || !Godina.Equals(godinaParsed))
                    {
                        FirmaSifra = sifra;
                        Godina = godinaParsed;
                    }

            }
            else
            {
                Console.WriteLine("Nema fg");
            }
        }
    }
}
