/*
 * Makes sure the SQL Server table AgTransferAreas exists for the RepositoryEx over TransferArea.
 * When the table is missing, it is created with Code, Name and the two decimal rates Domaci and
 * Inostrani, then a unique index on Code is added. Connection ownership follows the caller: a
 * passed connection is opened if needed and not disposed, while a factory connection is disposed
 * when the method exits.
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
  public class TransferAreasRepository : RepositoryEx<TransferArea>
  {
    private readonly IConnectionFactoryNorvovik _connectionFactory;
    private readonly ILogger<TransferAreasRepository> _logger;

    public TransferAreasRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<TransferAreasRepository> logger) : base(connectionFactory)
    {
      _connectionFactory = connectionFactory;
      _logger = logger;
    }

    /// <summary>
    /// Returns false only if a CREATE statement throws, after logging it. Failures in Open or the
    /// existence check propagate to the caller.
    /// </summary>
    public bool ProveriStrukturu(IDbConnection conn = null)
    {
      var konekcija = conn ?? _connectionFactory.GetOpenConnection(null);
      try
      {

      if (konekcija.State != ConnectionState.Open)
        konekcija.Open();

      if (Util.NorvovikKonekcija.TabelaPostoji("AgTransferAreas", konekcija, Util.TipKonekcije.Glavna) == false)
      {
        // Kreiraj tabelu
        try
        {
          // Domaci and Inostrani as decimal(8,4) allow four digits on each side of the point, so
          // the largest value is 9999.9999. All columns are NOT NULL, so every insert must supply
          // them.
          String sql = "CREATE TABLE [dbo].[AgTransferAreas]([Id] [int] IDENTITY(1,1) NOT NULL,[Code] [nvarchar](10) NOT NULL,[Name] [nvarchar](255) NOT NULL," +
                      "[Domaci] [decimal](8, 4) NOT NULL,[Inostrani] [decimal](8, 4) NOT NULL,CONSTRAINT [PK_AgTransferAreas] PRIMARY KEY CLUSTERED ([Id] ASC)" +
                      "WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]";

          konekcija.Execute(sql);

          // Only one area may hold a given Code. If this statement fails, the table remains
          // without the index, and the next call returns true because the table now exists.
          sql = "CREATE UNIQUE NONCLUSTERED INDEX [IX_AgTransferAreas_Code] ON [dbo].[AgTransferAreas]([Code] ASC)" +
                "WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

          konekcija.Execute(sql);
        }
        catch (Exception ex)
        {
          _logger.LogError(ex, "Greska prilikom kreiranja tabele AgTransferAreas");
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
