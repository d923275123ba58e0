/*
 * Makes sure the AgTourOperators table exists in the SQL Server database. When it is missing, the
 * table is created with an identity key, a required Code, Name and Partner, and a unique index on
 * Code. ProveriStrukturu returns true when the table already exists or when both statements
 * succeed. Otherwise it logs the exception and returns false.
 */
using System;
using System.Data;
using Dapper;
using VelriTec.DapperEx;
using VelriTec.Data;
using Norvovik.Model.Braverio;
using Microsoft.Extensions.Logging;


namespace Norvovik.DataAccess.Braverio;

public class TourOperatorsRepository : RepositoryEx<TourOperator>
{
    private readonly IConnectionFactoryNorvovik _connectionFactory;

    private readonly ILogger<TourOperatorsRepository> _logger;
    
    public TourOperatorsRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<TourOperatorsRepository> logger):base(connectionFactory){

        _connectionFactory = connectionFactory;
        _logger = logger;

    }
    
    public bool ProveriStrukturu(IDbConnection conn=null)
    {            
        // Without a passed connection, one is taken from the factory. A passed connection that is
        // not open is opened first.
        using IDbConnection vlastitaKonekcija = conn == null ? _connectionFactory.GetOpenConnection() : null;
        if (conn==null)
        {
            conn = vlastitaKonekcija;
        }
        
        if (conn.State!=ConnectionState.Open)
        {
            conn.Open();
        }

        if (!Util.NorvovikKonekcija.TabelaPostoji("AgTourOperators", conn, Util.TipKonekcije.SQLServer))
        {
            try
            {
                string query =
                    @"CREATE TABLE [dbo].[AgTourOperators]([Id] [int] IDENTITY(1,1) NOT NULL,[Code] [nvarchar](10) NOT NULL,[Name] [nvarchar](255) NOT NULL,[Partner] [nvarchar](6) NOT NULL,CONSTRAINT [PK_AgTourOperators] PRIMARY KEY CLUSTERED ([Id] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]) ON [PRIMARY]";
                conn.Execute(query);

                // Code must be unique per tour operator. If this statement fails, the table
                // already created remains, and the next call finds it and does not retry the
                // index.
                query =
                    @"CREATE UNIQUE NONCLUSTERED INDEX [IX_AgTourOperators_Code] ON [dbo].[AgTourOperators]([Code] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
                    conn.Execute(query);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Greska prilikom kreiranja tabele TourOperators");

                return false;
            }

        }

        return true;
    }
}
