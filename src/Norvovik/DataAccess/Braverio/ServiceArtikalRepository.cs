/*
 * Makes sure the AgServiceArtikal table exists in the SQL Server database. When it is missing, the
 * table is created with an identity key, a required Service, Sifra and Description, optional Ino,
 * Konto and Pdv columns, and a unique index on Service. ProveriStrukturu returns true when the
 * table already exists or when both statements succeed. Otherwise it logs the exception and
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

public class ServiceArtikalRepository : RepositoryEx<ServiceArtikal>
{
    private readonly IConnectionFactoryNorvovik _connectionFactory;

    private readonly ILogger<ServiceArtikalRepository> _logger;
    
    public ServiceArtikalRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<ServiceArtikalRepository> logger):base(connectionFactory){

        _connectionFactory = connectionFactory;
        _logger = logger;

    }
    
    public bool ProveriStrukturu(IDbConnection conn=null)
    {            
        // Without a passed connection, one is taken from the factory. A passed connection that is
        // not open is opened before the check.
        using IDbConnection ownConn = conn==null ? _connectionFactory.GetOpenConnection() : null;
        if (conn==null)
        {
            conn = ownConn;
        }
        
        if (conn.State!=ConnectionState.Open)
        {
            conn.Open();
        }

        // Creation runs only when TabelaPostoji reports the table as missing. An existing table is
        // accepted as it is, and its columns are not checked.
        if (!Util.NorvovikKonekcija.TabelaPostoji("AgServiceArtikal", conn, Util.TipKonekcije.SQLServer))
        {
            try
            {
                string query =
                    @"CREATE TABLE [dbo].[AgServiceArtikal]([Id] [int] IDENTITY(1,1) NOT NULL,[Service] [nvarchar](30) NOT NULL,[Sifra] [nvarchar](6) NOT NULL,[Description] [nvarchar](50) NOT NULL,[SifraIno] [nvarchar](10) NULL,[DescriptionIno] [nvarchar](50) NULL,[Konto] [nvarchar](10) NULL,[Pdv] [nvarchar](4) NULL,[KontoIno] [nvarchar](10) NULL,[PdvIno] [nvarchar](4) NULL,CONSTRAINT [PK_AgServiceArtikal] PRIMARY KEY CLUSTERED ([Id] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]";
                conn.Execute(query);

                // Each Service value, up to 30 characters, may map to only one row. If this
                // statement fails, the created table remains without the index, and later calls
                // skip creation.
                query =
                    @"CREATE UNIQUE NONCLUSTERED INDEX [IX_AgServiceArtikal_Service] ON [dbo].[AgServiceArtikal]([Service] ASC) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
                conn.Execute(query);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Greska prilikom kreiranja tabele ServiceArtikal");

                return false;
            }

        }

        return true;
    }
}
