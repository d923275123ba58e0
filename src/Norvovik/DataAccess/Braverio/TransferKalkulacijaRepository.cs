/*
 * Makes sure the SQL Server table AgTransferKalkulacija exists for the RepositoryEx over
 * TransferKalkulacija. When the table is missing, it is created and a unique index on ServTypeName
 * is added. A connection the caller supplies is opened if closed and left to the caller. One taken
 * from the factory is disposed in the finally block, including when an exception escapes.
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
  public class TransferKalkulacijaRepository : RepositoryEx<TransferKalkulacija>
  {
    private readonly IConnectionFactoryNorvovik _connectionFactory;
    private readonly ILogger<TransferKalkulacijaRepository> _logger;

    public TransferKalkulacijaRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<TransferKalkulacijaRepository> logger) : base(connectionFactory)
    {
      _connectionFactory = connectionFactory;
      _logger = logger;
    }

    /// <summary>
    /// Returns true when the table exists or was created. It returns false after logging a failure
    /// of either CREATE, while errors from Open or the existence check are rethrown to the caller.
    /// </summary>
    public bool ProveriStrukturu(IDbConnection conn = null)
    {
      var konekcija = conn ?? _connectionFactory.GetOpenConnection(null);

      try
      {
        if (konekcija.State != ConnectionState.Open)
          konekcija.Open();

        if (Util.NorvovikKonekcija.TabelaPostoji("AgTransferKalkulacija", konekcija, Util.TipKonekcije.Glavna) == false)
        {
          // Kreiraj tabelu
          try
          {
            // The kilometre columns use decimal(10,2), up to 99,999,999.99, and the Inostrani and
            // Domaci shares use decimal(12,8), up to 9999.99999999. GranicniPrelaz is the only
            // nullable column.
            String sql = "CREATE TABLE [dbo].[AgTransferKalkulacija]([Id] [int] IDENTITY(1,1) NOT NULL,[RecordType] [int] NOT NULL,[ServTypeName] [nvarchar](30) NOT NULL," +
                         "[GranicniPrelaz] [nvarchar](100) NULL,[UkupnoKm] [decimal](10, 2) NOT NULL,[KmUZemlji] [decimal](10, 2) NOT NULL,[KmUInostranstvu] [decimal](10, 2) NOT NULL," +
                         "[Inostrani] [decimal](12, 8) NOT NULL,[Domaci] [decimal](12, 8) NOT NULL,CONSTRAINT [PK_AgTransferKalkulacija] PRIMARY KEY CLUSTERED ([Id] ASC)" +
                         "WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]";

            konekcija.Execute(sql);

            // The unique index makes ServTypeName a lookup key with one row per name, so inserting
            // a second row with the same name fails. If this statement throws, the table stays and
            // later calls skip index creation.
            sql = "CREATE UNIQUE NONCLUSTERED INDEX [IX_AgTransferKalkulacija_ServTypeName] ON [dbo].[AgTransferKalkulacija]([ServTypeName] ASC)" +
                  "WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

            konekcija.Execute(sql);

          }
          catch (Exception ex)
          {
            _logger.LogError(ex, "Greska prilikom kreiranja tabele AgTransferKalkulacija");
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
