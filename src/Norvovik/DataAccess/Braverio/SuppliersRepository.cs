/*
 * Makes sure the AgSuppliers table exists in the SQL Server database, creating it with an identity
 * key and a unique index on Code when it is missing. ProveriStrukturu returns true when the table
 * already exists or when both statements succeed. Otherwise it logs the exception and returns
 * false.
 */
using Dapper;
using VelriTec.DapperEx;
using VelriTec.Data;
using Norvovik.Model.Braverio;
using Microsoft.Extensions.Logging;
using System;
using System.Data;

namespace Norvovik.DataAccess.Braverio;

public class SuppliersRepository : RepositoryEx<Supplier>
{
    private readonly IConnectionFactoryNorvovik _connectionFactory;

    private readonly ILogger<SuppliersRepository> _logger;
    
    public SuppliersRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<SuppliersRepository> logger):base(connectionFactory){

        _connectionFactory = connectionFactory;
        _logger = logger;

    }
    
    public bool ProveriStrukturu(IDbConnection conn=null)
    {            
        // A caller may pass its own connection. Without one, a connection is taken from the
        // factory, and a closed connection is opened before the table check.
        using IDbConnection vlastitaKonekcija = conn==null ? _connectionFactory.GetOpenConnection() : null;
        if (conn==null)
        {
            conn = vlastitaKonekcija;
        }
        
        if (conn.State!=ConnectionState.Open)
        {
            conn.Open();
        }

        if (!Util.NorvovikKonekcija.TabelaPostoji("AgSuppliers", conn, Util.TipKonekcije.SQLServer))
        {
            try
            {
                string query =
                    @"CREATE TABLE [dbo].[AgSuppliers]([Id] [int] IDENTITY(1,1) NOT NULL,[Code] [nvarchar](10) NOT NULL,[Name] [nvarchar](255) NOT NULL,[Country] [nvarchar](50) NULL,CONSTRAINT [PK_AgSuppliers] PRIMARY KEY CLUSTERED ([Id] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]";
                conn.Execute(query);

                // The unique index makes the database reject a second supplier with the same Code.
                // The two statements do not run in a transaction, so if this one fails the table
                // stays, and later calls find it and skip creation entirely.
                query =
                    @"CREATE UNIQUE NONCLUSTERED INDEX [IX_AgSuppliers_Code] ON [dbo].[AgSuppliers]([Code] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
                    conn.Execute(query);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Greska prilikom kreiranja tabele Suppliers");

                return false;
            }

        }

        return true;
    }
}
