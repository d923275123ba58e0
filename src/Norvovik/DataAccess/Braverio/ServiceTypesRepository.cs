/*
 * Makes sure the AgServiceTypes table exists in the SQL Server database. When it is missing, the
 * table is created with an identity key, a required Shortcut, Description and Room flag, two
 * optional Pdv and Konto pairs, and a unique index on Shortcut. ProveriStrukturu returns true when
 * the table already exists or when both statements succeed. Otherwise it logs the exception and
 * returns false.
 */
using System;
using System.Data;
using Dapper;
using VelriTec.DapperEx;
using VelriTec.Data;
using Norvovik.Model.Braverio;
using Microsoft.Extensions.Logging;


namespace Norvovik.DataAccess.Braverio;

public class ServiceTypesRepository : RepositoryEx<ServiceType>
{
    private readonly IConnectionFactoryNorvovik _connectionFactory;

    private readonly ILogger<ServiceTypesRepository> _logger;
    
    public ServiceTypesRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<ServiceTypesRepository> logger):base(connectionFactory){

        _connectionFactory = connectionFactory;
        _logger = logger;

    }
    
    public bool ProveriStrukturu(IDbConnection conn=null)
    {            
        // Without a passed connection, one is taken from the factory. A passed connection that is
        // not open is opened before the check.
        using var ownedConn = conn == null ? _connectionFactory.GetOpenConnection() : null;
        if (conn==null)
        {
            conn = ownedConn;
        }
        
        if (conn.State!=ConnectionState.Open)
        {
            conn.Open();
        }

        // Creation runs only when TabelaPostoji reports the table as missing. An existing table is
        // accepted as it is, and its columns are not checked.
        if (!Util.NorvovikKonekcija.TabelaPostoji("AgServiceTypes", conn, Util.TipKonekcije.SQLServer))
        {
            try
            {
                string query =
                    @"CREATE TABLE [dbo].[AgServiceTypes]([Id] [int] IDENTITY(1,1) NOT NULL,[Shortcut] [nvarchar](10) NOT NULL,[Description] [nvarchar](255) NOT NULL,[Room] [bit] NOT NULL,[Pdv] [nvarchar](4) NULL,[Konto] [nvarchar](10) NULL,[Pdv2] [nvarchar](4) NULL,[Konto2] [nvarchar](10) NULL,CONSTRAINT [PK_AgServiceTypes] PRIMARY KEY CLUSTERED ([Id] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]";
                conn.Execute(query);

                // Shortcut must be unique. A failure here leaves the created table without its
                // index, and later calls will not add it because the table already exists.
                query =
                    @"CREATE UNIQUE NONCLUSTERED INDEX [IX_AgServiceTypes_Shortcut] ON [dbo].[AgServiceTypes]([Shortcut] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
                    conn.Execute(query);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Greska prilikom kreiranja tabele ServiceTypes");

                return false;
            }

        }

        return true;
    }
}
