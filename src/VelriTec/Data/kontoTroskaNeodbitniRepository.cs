/*
 * Keeps rows of the KontoTroskaNeodbitni table, each keyed by Konto with a Procenat value and the
 * creating user and machine, using Dapper over open connections from the injected factory. Get and
 * GetAll call ProveraStrukture first, which creates the table when it seems to be missing. Save
 * does not call it, so it needs the table to exist already. Save writes by looking up the key and
 * then inserting or updating, with a separate path when the connection string names an .mdb file.
 */
using Dapper;

using Norvovik.Util;

using Microsoft.Extensions.Logging;

using VelriTec.Models;
using VelriTec.Repositories;

using System;
using System.Collections.Generic;
using System.Data;

namespace VelriTec.Data
{
	public class KontoTroskaNeodbitniRepository : IKontoTroskaNeodbitniRepository
    {
        private readonly IConnectionFactoryNorvovik _connectionFactory;
        private readonly ILogger<KontoTroskaNeodbitniRepository> _logger;

        public KontoTroskaNeodbitniRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<KontoTroskaNeodbitniRepository> logger)
        {
            _connectionFactory = connectionFactory;
            _logger = logger;

            // SimpleCrud's dialect is set for the whole process each time this class is built; any
            // connection type other than SQL selects SQLite.
            if (NorvovikKonekcija.ConTip == TipKonekcije.SQL)
            {
                SimpleCrud.SetDialect(SimpleCrud.Dialect.SqlServer);
            }
            else
            {
                SimpleCrud.SetDialect(SimpleCrud.Dialect.SQLite);
            }
        }

        public KontoTroskaNeodbitni Get(string konto)
        {
			using IDbConnection conn = _connectionFactory.GetOpenConnection();
            {
				ProveraStrukture(conn);
				// QueryFirstOrDefault returns null when no row has this Konto.
				return conn.QueryFirstOrDefault<KontoTroskaNeodbitni>("select * from KontoTroskaNeodbitni where Konto = @konto", new { konto });
			}
        }

		public IEnumerable<KontoTroskaNeodbitni> GetAll()
		{
			using IDbConnection conn = _connectionFactory.GetOpenConnection();
			{
				ProveraStrukture(conn);
				// Dapper buffers the results by default, so the rows are read before the
				// connection is disposed.
				return conn.Query<KontoTroskaNeodbitni>("select * from KontoTroskaNeodbitni Order by Konto");
			}
		}

		/// <summary>
		/// The connection is returned open, and the caller must dispose it.
		/// </summary>
		public IDbConnection GetConnection()
        {
            return _connectionFactory.GetOpenConnection();
		}

        /// <summary>
        /// Any exception from the existence check counts as a missing table, so the CREATE TABLE
        /// statement then runs. That statement throws if the table is in fact there.
        /// </summary>
        public void ProveraStrukture(IDbConnection conn)
        {
			bool postojiTabela = false;

			if (conn.State != ConnectionState.Open)
			{
				conn.Open();
			}

			try
			{
				postojiTabela = NorvovikKonekcija.TabelaPostoji("KontoTroskaNeodbitni", conn);
			}
			catch(Exception)
			{
				postojiTabela = false;
			}

			if (!postojiTabela)
			{
				string sql = @"CREATE TABLE KontoTroskaNeodbitni (Konto nvarchar(10) NOT NULL, Procenat money not null, Kreirao varchar(30), Ws varchar(30), CONSTRAINT [PK_KontoTroskaNeodbitni] PRIMARY KEY (Konto ASC))";

				// The .mdb statement declares the primary key inline on the column instead of as a
				// table-level constraint.
				if (conn.ConnectionString.ToLower().Contains(".mdb"))
				{
                    sql = @"CREATE TABLE KontoTroskaNeodbitni (Konto nvarchar(10) NOT NULL CONSTRAINT PK_KontoTroskaNeodbitni PRIMARY KEY, Procenat money not null, Kreirao varchar(30), Ws varchar(30))";				
				}

				conn.Execute(sql);
			}
		}

        public void Save(KontoTroskaNeodbitni kontoTroskaNeodbitni)
        {
            using IDbConnection conn = _connectionFactory.GetOpenConnection();
            {
                if (conn.ConnectionString.ToLower().Contains(".mdb"))
                {
                    // Looking up the existing row by key decides between insert and update.
                    KontoTroskaNeodbitni postojeci = conn.QueryFirstOrDefault<KontoTroskaNeodbitni>("select * from KontoTroskaNeodbitni where Konto = @Konto", new { Konto = kontoTroskaNeodbitni.Konto });
                    if (postojeci == null)
                    {
                        // The insert stores Procenat times 10000, and the following update divides
                        // it back and rounds it to 2 places. For example, 12.5 is inserted as
                        // 125000 and then becomes 12.5 again.
                        decimal proc = kontoTroskaNeodbitni.Procenat * 10000;
						string sql = @"insert into KontoTroskaNeodbitni (Konto, Procenat) values (@Konto, @Procenat)";
                        conn.Execute(sql, new { Konto = kontoTroskaNeodbitni.Konto, Procenat = proc });
                        // In this branch, Kreirao and Ws are filled only when the row is first
                        // created.
                        sql = @"update KontoTroskaNeodbitni set Procenat = Round(Procenat / 10000,2), Kreirao = @P001Kreirao, Ws = @P002Ws where Konto = @P003Konto";
                        conn.Execute(sql, new { P001Kreirao = Environment.UserName, P002Ws = Environment.MachineName, P003Konto = kontoTroskaNeodbitni.Konto });
                    }
                    else 
                    { 
                        // Updating an existing .mdb row changes only Procenat and leaves Kreirao
                        // and Ws unchanged.
                        string sql = @"update KontoTroskaNeodbitni set Procenat = @P001procenat where Konto = @P003Konto";
                        conn.Execute(sql, new
                        {
                            P001procenat = kontoTroskaNeodbitni.Procenat,
                            P003Konto = kontoTroskaNeodbitni.Konto
                        });
                    }
                }
                else
                {
                    KontoTroskaNeodbitni postojeci = conn.QueryFirstOrDefault<KontoTroskaNeodbitni>("select * from KontoTroskaNeodbitni where Konto = @Konto", new { Konto = kontoTroskaNeodbitni.Konto });
                    if (postojeci != null)
                    {
                        // On other databases an update also refreshes Ws with the current machine
                        // name but keeps Kreirao.
                        string sql = @"update KontoTroskaNeodbitni set Procenat = @Procenat, Ws = @Ws where Konto = @Konto";
                        conn.Execute(sql, new
                        {
                            Konto = kontoTroskaNeodbitni.Konto,
                            Procenat = kontoTroskaNeodbitni.Procenat,
                            Ws = Environment.MachineName
                        });
                    }
                    else
                    {
                        // The insert and the Kreirao/Ws update are separate statements with no
                        // transaction. If the second one fails, the row stays with null Kreirao
                        // and Ws.
                        string sql = @"insert into KontoTroskaNeodbitni (Konto, Procenat) values (@Konto, @Procenat)";
                        conn.Execute(sql, new { Konto = kontoTroskaNeodbitni.Konto, Procenat = kontoTroskaNeodbitni.Procenat });
                        sql = @"update KontoTroskaNeodbitni set Kreirao = @Kreirao, Ws = @Ws where Konto = @Konto";
                        conn.Execute(sql, new { Konto = kontoTroskaNeodbitni.Konto, Kreirao = Environment.UserName, Ws = Environment.MachineName });
                    }
                }
            }
        }
    }
}
