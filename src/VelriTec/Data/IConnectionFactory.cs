/*
 * Abstracts a connection source that keeps a main connection string and a NorvovikSys string. It
 * hands out opened connections, exposes the strings in provider-prefixed form, and tracks the
 * current company code and year.
 */
using System.Data;
using System.Data.Common;

namespace VelriTec.Data
{
    public interface IConnectionFactory
    {
        void SetConnectionString(string conString);

        /// <summary>
        /// Redirects the main connection to the NorvovikSys string in implementations such as
        /// ConnectionFactory.
        /// </summary>
        void UseNorvovikSysConnection();

        void SetNorvovikSysConnectionString(string conString);

        IDbConnection? GetOpenConnection(string? conString = null);

        IDbConnection? GetOpenNorvovikSysConnection(string? conString = null);

        string GetConnectionString();

        string GetNorvovikSysConnectionString();

        void SetFirmaGodina(string firmaSifra, string godina = null);
        string FirmaSifra { get; set; }
        short? Godina { get; set; }
        string FirmaGodina { get; }
        bool IsAccess { get; }
    }
}
