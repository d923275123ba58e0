/*
 * Makes sure the table AgFaktureImportBraverio exists before the RepositoryEx base works with
 * FakturaImportBraverio rows, and creates it with a single statement when the existence check
 * reports it missing. A connection supplied by the caller is used and kept open. One taken from
 * the factory is disposed in the finally block on every exit path.
 */
using VelriTec;
using VelriTec.Data;
using VelriTec.DapperEx;
using System;
using System.Data;
using Microsoft.Extensions.Logging;
using Dapper;
using Norvovik.Model.Braverio;

namespace Norvovik.DataAccess.Braverio
{
  /// <summary>
  /// Repository for the AgFaktureImportBraverio table of imported invoices.
  /// </summary>
  public class FaktureImportBraverioRepository : RepositoryEx<FakturaImportBraverio>
  {
    private readonly IConnectionFactoryNorvovik _connectionFactory;
    private readonly ILogger<FaktureImportBraverioRepository> _logger;

    public FaktureImportBraverioRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<FaktureImportBraverioRepository> logger) : base(connectionFactory)
    {
      _connectionFactory = connectionFactory;
      _logger = logger;
    }

    /// <summary>
    /// Returns true when the table already existed or was just created. It returns false after
    /// logging a failed CREATE, while errors from Open or the existence check propagate.
    /// </summary>
    public bool ProveriStrukturu(IDbConnection conn = null)
    {
      var konekcija = conn ?? _connectionFactory.GetOpenConnection(null);

      try
      {
        if (konekcija.State != ConnectionState.Open)
          konekcija.Open();

        if (Util.NorvovikKonekcija.TabelaPostoji("AgFaktureImportBraverio", konekcija, Util.TipKonekcije.Glavna) == false)
        {
          // Kreiraj tabelu
          try
          {
            // No primary key or unique index is declared here, so duplicate rows are accepted.
            // TotalAmount as decimal(12,2) holds at most 9,999,999,999.99.
            String sql =
              "CREATE TABLE AgFaktureImportBraverio (Id int IDENTITY(1,1), Autonumli int, Tourop nvarchar(10), InvDate datetime, " +
              "InvType nvarchar(10), InvNumb int, TotalAmount decimal (12,2), " +
              "Prefix nvarchar(10) NULL, BrojFaktureNorvovik int NULL, BrojNorvovik int NULL, Dokument nvarchar(25), DatumFakture datetime NULL, DatumImporta datetime NULL)";

            konekcija.Execute(sql);

          }
          catch (Exception ex)
          {
            _logger.LogError(ex, "Greska prilikom kreiranja tabele AgFaktureImportBraverio");
            return false;
          }
        }

        return true;
      }
      finally
      {
        if (conn == null)
          konekcija.Dispose();
      }
    }

  }
}
