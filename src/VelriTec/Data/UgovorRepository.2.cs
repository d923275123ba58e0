/*
 * Keeps rows of the Ugovori table and reads them back as Ugovor objects through Dapper. Each
 * method opens its own connection from the factory and disposes it when the method ends, so no
 * state is shared between calls. The code handles both OleDb and SqlClient errors, and GetList
 * creates the table the first time a query finds it missing. PrepisIzUplata builds contracts from
 * grouped Promet rows and links them to FakturaPodloga rows by amount. Create and PrepisIzUplata
 * both note the highest Id before inserting and then read back only rows above it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using VelriTec;
using VelriTec.Models.Fakture;
using VelriTec.Query;
using VelriTec.Repositories;
using Norvovik.Util.SqlExt;
using VelriTec.Models.Evidencija;
using VelriTec.Models;
using Microsoft.Extensions.Logging;


namespace VelriTec.Data
{
    /// <summary>
    /// Implements IUgovoriRepository with plain SQL. Callers pass and receive Ugovor objects.
    /// </summary>
    public class UgovorRepository : IUgovoriRepository
    {
        private readonly ILogger _logger;
        private readonly IConnectionFactoryNorvovik _connectionFactory;
        public UgovorRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<UgovorRepository> logger)
        {
            _connectionFactory = connectionFactory;
            _logger = logger;
        }

        /// <summary>
        /// Inserts every column except Id and BrojUgovora is taken from BrojUgovora. It returns the
        /// row read back from the database, or null when the final select finds nothing.
        /// </summary>
        public async Task<Ugovor?> Create(Ugovor podloga)
        {
            using var conn = _connectionFactory.GetOpenConnection();

            // If reading the maximum fails, maxId stays 0.
            var maxId = 0;
            try
            {
                maxId = conn.QueryFirstOrDefault<int>("select max(Id) as Id from Ugovori");
            }
            catch (Exception)
            {
                maxId = 0;
            }


            await conn.ExecuteAsync(
                @"INSERT INTO Ugovori (Partner, FakturaPodlogaId, TipUgovora, Tip, Cena, CenaSaPdv, BrojUgovora, DatumUgovora, PraviFakture, Kolicina)" +
                @"values (@param01Partner, @param02FakturaPodlogaId, @param03TipUgovora, @param04Tip, @param05Cena, @param06CenaSaPdv, @param07Ugovor, @param08DatumUgovora, @param09PraviFakture, @param10Kolicina)",
                new
                {
                    param01Partner = podloga.Partner,
                    param02FakturaPodlogaId = podloga.FakturaPodlogaId,
                    param03TipUgovora = podloga.TipUgovora,
                    param04Tip = podloga.Tip,
                    param05Cena = podloga.Cena,
                    param06CenaSaPdv = podloga.CenaSaPdv,
                    param07Ugovor = podloga.BrojUgovora,
                    param08DatumUgovora = podloga.DatumUgovora,
                    param09PraviFakture = podloga.PraviFakture,
                    param10Kolicina = podloga.Kolicina
                });

            // The new row is read back by the identity value this connection last generated.
            var newId = await conn.ExecuteScalarAsync<int>("select @@IDENTITY");
            // Both conditions must hold, so a generated identity that is not above the earlier
            // maximum yields null rather than an older row.
            return await conn.QueryFirstOrDefaultAsync<Ugovor>($"select * from Ugovori where Id > @id and Id = @newId", new { id = maxId, newId = newId });
        }

        /// <summary>
        /// Deletes only by podloga.Id. A missing row is not reported, because the affected count is
        /// discarded.
        /// </summary>
        public async Task DeleteAsync(Ugovor podloga)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            await conn.ExecuteAsync(
                @"DELETE FROM Ugovori where Id = @id", new { id = podloga.Id });
        }

        /// <summary>
        /// Returns all rows ordered by Id. When the table is missing, it tries to create it once
        /// and then queries again.
        /// </summary>
        public List<Ugovor> GetList()
        {

            var first = false;
            using var conn = _connectionFactory.GetOpenConnection();
            // At most one attempt to create the table is made per call. If the query fails again
            // as missing, the loop ends and an empty list is returned; other errors are rethrown.
            // Exceptions other than these two provider types propagate.
            while (true)
            {
                try
                {
                    return conn.Query<Ugovor>("select * from Ugovori Order by Id").ToList();
                }
                catch (System.Data.OleDb.OleDbException e)
                {
                    // Only the first provider error is examined to decide whether the table is
                    // treated as missing.
                    var o = e.Errors.Cast<System.Data.OleDb.OleDbError>().FirstOrDefault();
                    if (o.SQLState == "3078" && !first)
                    {
                        first = true;

                        // Under OleDb one statement declares the identity key, primary key and
                        // foreign key to FakturaPodloga together.
                        var sql = @"CREATE TABLE Ugovori ( [Id] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_Ugovori] PRIMARY KEY, [Partner] nvarchar(6) NOT NULL, [FakturaPodlogaId] int NULL, [TipUgovora] int NULL, [Tip] nvarchar(10) NULL, [Cena] decimal(12, 4) NULL, [CenaSaPdv] decimal(12, 4) NULL,
        [BrojUgovora] nvarchar(15) NULL, [DatumUgovora] datetime NULL, [PraviFakture] bit NOT NULL, [Kolicina] int NULL, CONSTRAINT [FK_Ugovori_FakturaPodloga] FOREIGN KEY([FakturaPodlogaId])
REFERENCES FakturaPodloga (Id))";
                        conn.Execute(sql);
                        // Goes back to the select. With first now true, a second missing-table
                        // error ends at the break instead of creating again.
                        continue;
                    }
                    if (o.SQLState != "3078")
                        throw;
                    break;
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    var o = ex.Errors.Cast<System.Data.SqlClient.SqlError>().FirstOrDefault();
                    // Number 208 is the case this code treats as the table being missing under
                    // SqlClient.
                    if (o.Number == 208 && !first)
                    {
                        first = true;

                        // Under SqlClient the table is created bare, and the constraints are added
                        // by the following statements, in that order.
                        var sql = @"CREATE TABLE Ugovori ( [Id] int IDENTITY(1,1) NOT NULL, [Partner] nvarchar(6) NOT NULL, [FakturaPodlogaId] int NULL, [TipUgovora] int NULL, [Tip] nvarchar(10) NULL, [Cena] decimal(12, 4) NULL, [CenaSaPdv] decimal(12, 4) NULL,
        [BrojUgovora] nvarchar(15) NULL, [DatumUgovora] datetime NULL, [PraviFakture] bit NOT NULL, [Kolicina] int NULL
)";
                        conn.Execute(sql);
                        sql = @"ALTER TABLE [dbo].[Ugovori] ADD  CONSTRAINT [PK_Ugovori] PRIMARY KEY CLUSTERED ([Id] ASC)";
                        conn.Execute(sql);
                        // Gives PraviFakture a default of 0, which the OleDb table definition does
                        // not declare.
                        sql = @"ALTER TABLE [dbo].[Ugovori] ADD  CONSTRAINT [DF_Ugovori_PraviFakture]  DEFAULT ((0)) FOR [PraviFakture]";
                        conn.Execute(sql);
                        sql = @"ALTER TABLE [dbo].[Ugovori]  WITH CHECK ADD  CONSTRAINT [FK_Ugovori_FakturaPodloga] FOREIGN KEY([FakturaPodlogaId])
REFERENCES [dbo].[FakturaPodloga] ([Id])";
                        conn.Execute(sql);
                        // Turns on enforcement of the foreign key that was just added WITH CHECK.
                        sql = @"ALTER TABLE [dbo].[Ugovori] CHECK CONSTRAINT [FK_Ugovori_FakturaPodloga]";
                        conn.Execute(sql);
                        continue;

                    }
                    if (o.Number != 208)
                        throw;
                    break;

                }
            }
            // Reached only after a break, that is, when the table still counts as missing after
            // one creation attempt.
            return new List<Ugovor>();
        }

        /// <summary>
        /// Returns null when no row has this Id.
        /// </summary>
        public Ugovor GetUgovor(int id)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            return conn.QueryFirstOrDefault<Ugovor>("select * from Ugovori Where Id = @id", new { id = id });
        }

        /// <summary>
        /// Looks up by partner code. If several rows share it, the query gives no order, so which
        /// row is returned is not fixed.
        /// </summary>
        public Ugovor GetUgovor(string partner)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            return conn.QueryFirstOrDefault<Ugovor>("select * from Ugovori Where Partner = @partner", new { partner = partner });
        }

        /// <summary>
        /// Inserts one contract per partner whose konto balance up to doDatuma is below -25. It
        /// then returns the inserted rows, with FakturaPodlogaId relinked where an amount matches.
        /// </summary>
        public List<Ugovor> PrepisIzUplata(string konto, DateTime doDatuma)
        {

            using var conn = _connectionFactory.GetOpenConnection();

            var sql = "select max(Id) as Id, Max(DatumUgovora) as DatumUgovora from Ugovori";
            var maxId = 0;
            // The maximum Id marks where the new rows will start. It stays 0 when the query
            // returns no row.
            var max = conn.QueryFirstOrDefault<Ugovor>(sql);
            if (max != null)
                maxId = max.Id;

            // The flag passed to ToSqlParam depends on whether the connection string names an .mdb
            // file. Any " 00:00:00" time part is then removed, and the result is placed directly
            // into the SQL text.
            var datObr = doDatuma.ToSqlParam(conn.ConnectionString.ToLower().Contains(".mdb"), false);
            datObr = datObr.Replace(" 00:00:00", "");

            // Worked example: a partner with Duguje 100 and Potrazuje 200 has a difference of
            // -100, which is below -25, so CenaSaPdv = 100, Cena = 100 / 1.21 ≈ 82.64, and
            // Kolicina is the number of Promet rows. Partners are skipped if they appear in
            // RacunU0 with Promena 229 or already have a TipUgovora 3 contract in doDatuma's year.
            sql = "insert into Ugovori ([Partner], FakturaPodlogaId, TipUgovora, Tip, Cena, CenaSaPdv, DatumUgovora, PraviFakture, Kolicina) select Partner, FakturaPodlogaId, TipUgovora, Tip, CenaSaPdv / 1.21 as Cena, CenaSaPdv, DatumUgovora, PraviFakture, Kolicina from " +
                $" (select Partner, 3 as FakturaPodlogaId, 3 as TipUgovora, 'u' as Tip, -1 * (Sum(Duguje) - SUM(Potrazuje)) as CenaSaPdv, Count(*) as Kolicina, Max(Datum) as DatumUgovora, 1 as PraviFakture from Promet where Konto = @konto and Datum <= {datObr}" +
                    $" Group by Partner having (Sum(Duguje) - SUM(Potrazuje)) < -25) as uplate where (((uplate.Partner) Not In (select Partner from RacunU0 where Promena = 229) And (uplate.Partner) Not In (Select Partner from Ugovori Where TipUgovora = 3 and year(DatumUgovora) = {doDatuma.Year})))";

            conn.Execute(sql, new { konto = konto });

            // Reads back only the rows above the earlier maximum, which are taken to be the ones
            // just inserted.
            sql = "select * from Ugovori where Id > @id";
            var ugovori = conn.Query<Ugovor>(sql, new { id = maxId }).ToList();

            var fakPodloge = conn.Query<FakturaPodloga>("select * from FakturaPodloga where Tip = 3 order by Id").ToList();
            foreach (var item in ugovori)
            {
                // Matching is by exact amount equality. Because the list is ordered by Id, the
                // lowest-Id FakturaPodloga with that Iznos wins.
                var fp = fakPodloge.FirstOrDefault(x => x.Iznos == item.CenaSaPdv);
                if (fp != null)
                {
                    if (item.FakturaPodlogaId != fp.Id)
                    {
                        item.FakturaPodlogaId = fp.Id;
                        // Writes to the database only when the link actually changes. The
                        // in-memory item is updated as well, so the returned list matches the
                        // table.
                        conn.Execute(string.Format("Update Ugovori set FakturaPodlogaId = {0} where Id = {1}", fp.Id, item.Id));
                    }
                }
            }
            return ugovori;
        }

        /// <summary>
        /// Updates every column of the row whose Id is podloga.Id. It returns the re-read row when
        /// at least one row was affected, and otherwise returns podloga unchanged.
        /// </summary>
        public async Task<Ugovor?> UpdateAsync(int id, Ugovor podloga)
        {
            using var conn = _connectionFactory.GetOpenConnection();

            if (await conn.ExecuteAsync(@"UPDATE Ugovori SET Partner = @param01Partner, FakturaPodlogaId = @param02FakturaPodlogaId, TipUgovora = @param03TipUgovora, " +
               @"Tip = @param04Tip, Cena = @param05Cena, CenaSaPdv = @param06CenaSaPdv, BrojUgovora = @param07BrojUgovora, DatumUgovora = @param08DatumUgovora, PraviFakture = @param09PraviFakture, Kolicina = @param10Kolicina " +
               @"Where Id = @param99Id",
                new
                {
                    param01Partner = podloga.Partner,
                    param02FakturaPodlogaId = podloga.FakturaPodlogaId,
                    param03TipUgovora = podloga.TipUgovora,
                    param04Tip = podloga.Tip,
                    param05Cena = podloga.Cena,
                    param06CenaSaPdv = podloga.CenaSaPdv,
                    param07BrojUgovora = podloga.BrojUgovora,
                    param08DatumUgovora = podloga.DatumUgovora,
                    param09PraviFakture = podloga.PraviFakture,
                    param10Kolicina = podloga.Kolicina,
                    param99Id = podloga.Id
                }) > 0)
            {
                return await conn.QueryFirstOrDefaultAsync<Ugovor>($"select * from Ugovori where Id = @id", new { id = podloga.Id });
            }

            // Reached when no row matched, so the caller gets back its own object rather than
            // null.
            return podloga;
        }
    }
}
