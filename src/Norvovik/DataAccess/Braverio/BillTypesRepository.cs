/*
 * Makes sure the SQL Server table AgBillTypes exists before this RepositoryEx over BillType works
 * with it, and creates the table when the existence check reports it missing. The table has an
 * identity Id as its clustered primary key and a unique index on Code. ProveriStrukturu uses the
 * caller's connection when one is given. Otherwise it takes one from the factory and disposes only
 * that one.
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
  public class BillTypesRepository : RepositoryEx<BillType>
  {
    private readonly IConnectionFactoryNorvovik _connectionFactory;
    private readonly ILogger<BillTypesRepository> _logger;

    public BillTypesRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<BillTypesRepository> logger) : base(connectionFactory)
    {
      _connectionFactory = connectionFactory;
      _logger = logger;
    }

    /// <summary>
    /// Returns false only when one of the two CREATE statements throws. Errors from opening the
    /// connection or from the existence check are not caught and reach the caller. A closed
    /// connection passed in by the caller is opened here and left open.
    /// </summary>
    public bool ProveriStrukturu(IDbConnection conn = null)
    {
      var konekcija = conn ?? _connectionFactory.GetOpenConnection(null);
      try
      {

      if (konekcija.State != ConnectionState.Open)
        konekcija.Open();

      if (Util.NorvovikKonekcija.TabelaPostoji("AgBillTypes", konekcija, Util.TipKonekcije.Glavna) == false)
      {
        // Kreiraj tabelu
        try
        {
          String sql = "CREATE TABLE [dbo].[AgBillTypes]([Id] [int] IDENTITY(1,1) NOT NULL,[Code] [nvarchar](10) NOT NULL,[Name] [nvarchar](255) NOT NULL,[Active] [bit] NOT NULL," +
                      "CONSTRAINT [PK_AgBillTypes] PRIMARY KEY CLUSTERED ([Id] ASC)" +
                      "WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]";

          konekcija.Execute(sql);

          // The unique index lets only one row hold each Code. If this statement throws, the table
          // created just before stays in place, and a later call finds the table and returns true
          // without creating the index.
          sql = "CREATE UNIQUE NONCLUSTERED INDEX [IX_AgBillTypes_Code] ON [dbo].[AgBillTypes]([Code] ASC)" +
                "WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

          konekcija.Execute(sql);

        }
        catch (Exception ex)
        {
          _logger.LogError(ex, "Greska prilikom kreiranja tabele BillTypes");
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
