using System.Data;

namespace VelriTec
{
    /// <summary>
    /// Opens database connections for the selected company and year, or for the NorvovikSys
    /// database.
    /// </summary>
    public interface IConnectionFactory
    {
        
        void SetConnectionString(string conString);
        void UseNorvovikSysConnection();
        void SetNorvovikSysConnectionString(string conString);
        /// <summary>
        /// The connection returned is already open. The caller owns it and must dispose of it.
        /// </summary>
        IDbConnection GetOpenConnection(string? conString = null);
        IDbConnection GetOpenNorvovikSysConnection(string? conString = null);
        string GetConnectionString();
        string GetNorvovikSysConnectionString();

        /// <summary>
        /// Selects the company, and optionally the year, used by the connections.
        /// </summary>
        void SetFirmaGodina(string firmaSifra, string? godina = null);

        string FirmaSifra { get; set; }
        short? Godina { get; set; }
        string FirmaGodina { get; }

        bool IsAccess { get; }
    }
}
