/*
 * Keeps contract rows in Ugovori and the links from contract and month to an issued invoice in
 * UgovorFakture, taking one open connection from the factory per call and disposing it at the end.
 * The same SQL runs through either OLE DB or SqlClient, so table-missing errors from both
 * providers are caught and the table is created on the spot. GetList builds Ugovori on its first
 * failed read, and ProveriTabeluUgovorFakture builds UgovorFakture before any method that touches
 * it. PrepisIzUplata turns account balances into new contracts. FakturaZaMjesecAsync finds the
 * invoice for a contract and month, UpisiFakturuAsync records that link, and
 * PosljednjeFakturisanoAsync reports the latest recorded month per FakturaPodlogaId.
 */
using Dapper;
using Norvovik.Util.SqlExt;
using VelriTec.Models.Fakture;
using VelriTec.Repositories;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Threading.Tasks;

namespace VelriTec.Data
{
    /// <summary>
    /// Holds no per-call state: each public method opens and disposes its own connection, so
    /// instances can be shared.
    /// </summary>
    public class UgovorRepository : IUgovoriRepository
    {
        private readonly ILogger _logger;
        private readonly IConnectionFactoryNorvovik _connectionFactory;
        /// <summary>
        /// Static, so it is shared by every instance in the process. It holds the connection
        /// strings whose UgovorFakture table has already been checked or created, so the check runs
        /// once per database. Every access is under a lock on the set itself.
        /// </summary>
        private static readonly HashSet<string> _provjerenaUgovorFakture = new HashSet<string>();
        public UgovorRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<UgovorRepository> logger)
        {
            _connectionFactory = connectionFactory;
            _logger = logger;
        }


        /// <summary>
        /// Finds the new row by the identity value that the insert produced on this connection.
        /// The returned object therefore carries the database-assigned Id.
        /// </summary>
        public async Task<Ugovor> Create(Ugovor ugovor)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                int maxId = 0;
                try
                {
                    // If this query fails, for example on an empty table or a missing one, the
                    // catch sets maxId to 0; the new row is found by its identity value instead.
                    maxId = conn.QueryFirstOrDefault<int>("select max(Id) as Id from Ugovori");
                }
                catch (Exception)
                {
                    maxId = 0;
                }
                await conn.ExecuteAsync("INSERT INTO Ugovori (Partner, FakturaPodlogaId, TipUgovora, Tip, Cena, CenaSaPdv, BrojUgovora, DatumUgovora, PraviFakture, Kolicina)" +
                    "values (@param01Partner, @param02FakturaPodlogaId, @param03TipUgovora, @param04Tip, @param05Cena, @param06CenaSaPdv, @param07Ugovor, " +
                    "@param08DatumUgovora, @param09PraviFakture, @param10Kolicina)",
                    new
                    {
                        param01Partner = ugovor.Partner,
                        param02FakturaPodlogaId = ugovor.FakturaPodlogaId,
                        param03TipUgovora = ugovor.TipUgovora,
                        param04Tip = ugovor.Tip,
                        param05Cena = AccessBroj.Za(conn, ugovor.Cena),
                        param06CenaSaPdv = AccessBroj.Za(conn, ugovor.CenaSaPdv),
                        param07Ugovor = ugovor.BrojUgovora,
                        param08DatumUgovora = ugovor.DatumUgovora,
                        param09PraviFakture = ugovor.PraviFakture,
                        param10Kolicina = ugovor.Kolicina
                    });
                int noviId = await conn.ExecuteScalarAsync<int>("SELECT @@IDENTITY");
                return await conn.QueryFirstOrDefaultAsync<Ugovor>("select * from Ugovori where Id = @id", new { id = noviId });
            }
        }

        /// <summary>
        /// Matches only on ugovor.Id. Deleting an Id that is not present affects no rows and
        /// raises nothing.
        /// </summary>
        public async Task DeleteAsync(Ugovor ugovor)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                await conn.ExecuteAsync("DELETE FROM Ugovori where Id = @id", new {id = ugovor.Id});
            }
        }

        /// <summary>
        /// Reads all contracts ordered by Id. If the read fails with the provider's table-missing
        /// code, the table is created and the loop retries the read once.
        /// </summary>
        public List<Ugovor> GetList()
        {
            // Limits table creation to one attempt. A second failure with the same code falls
            // through to break, and the method returns an empty list.
            bool obradjenGreskaTabelaNePostoji = false;
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                while (true)
                {
                    try
                    {
                        return conn.Query<Ugovor>("select * from Ugovori Order by Id").ToList();
                    }
                    catch (OleDbException olex)
                    {
                        var firstOledbErrorState = olex.Errors.Cast<OleDbError>().FirstOrDefault().SQLState;
                        // Only the first error in the collection is inspected. Any other state
                        // is rethrown.
                        if (firstOledbErrorState == "3078" && !obradjenGreskaTabelaNePostoji)
                        {
                            obradjenGreskaTabelaNePostoji = true;
                            // This OLE DB form declares the primary and foreign keys inline.
                            // PraviFakture gets no default here, unlike the SqlClient branch.
                            var s = @"CREATE TABLE Ugovori ( [Id] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_Ugovori] PRIMARY KEY, [Partner] nvarchar(6) NOT NULL, [FakturaPodlogaId] int NULL, [TipUgovora] int NULL, [Tip] nvarchar(10) NULL, [Cena] decimal(12, 4) NULL, [CenaSaPdv] decimal(12, 4) NULL,
        [BrojUgovora] nvarchar(15) NULL, [DatumUgovora] datetime NULL, [PraviFakture] bit NOT NULL, [Kolicina] int NULL, CONSTRAINT [FK_Ugovori_FakturaPodloga] FOREIGN KEY([FakturaPodlogaId])
REFERENCES FakturaPodloga (Id))";
                            conn.Execute(s);


                            // Restarts the loop so the select now runs against the freshly
                            // created, empty table.
                            continue;
                        }
                        if (firstOledbErrorState != "3078")
                        {
                            throw;
                        }
                        break;
                    }
                    catch (System.Data.SqlClient.SqlException sex)
                    {
                        if (sex.Errors.Cast<System.Data.SqlClient.SqlError>().FirstOrDefault().Number == 208 && !obradjenGreskaTabelaNePostoji)
                        {
                            obradjenGreskaTabelaNePostoji = true;
                            // The SqlClient branch creates the bare table first, then adds the
                            // clustered primary key, a default of 0 for PraviFakture and the
                            // checked foreign key to FakturaPodloga, each as a separate statement.
                            var s = @"CREATE TABLE Ugovori ( [Id] int IDENTITY(1,1) NOT NULL, [Partner] nvarchar(6) NOT NULL, [FakturaPodlogaId] int NULL, [TipUgovora] int NULL, [Tip] nvarchar(10) NULL, [Cena] decimal(12, 4) NULL, [CenaSaPdv] decimal(12, 4) NULL,
        [BrojUgovora] nvarchar(15) NULL, [DatumUgovora] datetime NULL, [PraviFakture] bit NOT NULL, [Kolicina] int NULL
)";
                            conn.Execute(s);
                            s = "ALTER TABLE [dbo].[Ugovori] ADD  CONSTRAINT [PK_Ugovori] PRIMARY KEY CLUSTERED ([Id] ASC)";
                            conn.Execute(s);
                            s = @"ALTER TABLE [dbo].[Ugovori] ADD  CONSTRAINT [DF_Ugovori_PraviFakture]  DEFAULT ((0)) FOR [PraviFakture]";
                            conn.Execute(s);
                            s = @"ALTER TABLE [dbo].[Ugovori]  WITH CHECK ADD  CONSTRAINT [FK_Ugovori_FakturaPodloga] FOREIGN KEY([FakturaPodlogaId])
REFERENCES [dbo].[FakturaPodloga] ([Id])";
                            conn.Execute(s);
                            s = "ALTER TABLE [dbo].[Ugovori] CHECK CONSTRAINT [FK_Ugovori_FakturaPodloga]";
                            conn.Execute(s);
                            continue;
                        }
                        if (sex.Errors.Cast<System.Data.SqlClient.SqlError>().FirstOrDefault().Number != 208)
                        {
                            throw;
                        }
                        break;
                    }                    
                }
                // Reached only after break, that is, after a second table-missing error.
                return new List<Ugovor>();
            }
        }

        public Ugovor GetUgovor(int id)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                return conn.QueryFirstOrDefault<Ugovor>("select * from Ugovori Where Id = @id", new { id = id });
            }
        }

        /// <summary>
        /// With no ORDER BY, which of a partner's several contracts comes back is not fixed by this
        /// query. It returns null when the partner has none.
        /// </summary>
        public Ugovor GetUgovor(string partner)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                return conn.QueryFirstOrDefault<Ugovor>("select * from Ugovori Where Partner = @partner", new { partner = partner });
            }
        }

        /// <summary>
        /// Inserts one contract per partner whose payments on konto up to doDatuma leave a credit
        /// balance. It returns only the rows added by this call and links each to a FakturaPodloga
        /// of Tip 3 whose Iznos equals the contract's CenaSaPdv.
        /// </summary>
        public List<Ugovor> PrepisIzUplata(string konto, DateTime doDatuma)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                var s = "select max(Id) as Id, Max(DatumUgovora) as DatumUgovora from Ugovori";
                int maxId = 0;
                // Records the highest Id before the insert, so the rows added below can be re-read
                // as those with a larger Id. When no row comes back, maxId stays 0.
                var maxUgovor = conn.QueryFirstOrDefault<Ugovor>(s);
                if (maxUgovor != null)
                {
                    maxId = maxUgovor.Id;
                }
                
                // The date is written into the SQL text, not passed as a parameter. The first flag
                // is true when the connection string contains ".mdb", and the time part "
                // 00:00:00" is stripped from the result.
                var datumParam = doDatuma.ToSqlParam(conn.ConnectionString.ToLower().Contains(".mdb"), false).Replace(" 00:00:00", "");
                // Worked example: a partner with Duguje 100 and Potrazuje 221 has a balance of
                // -121, which is below -25, so CenaSaPdv = 121, Cena = 121 / 1.21 = 100 and
                // Kolicina is the number of Promet rows. Partners listed in RacunU0 with Promena
                // 229 are skipped. So are partners that already have a TipUgovora 3 contract dated
                // in doDatuma's year, which stops a second run in the same year from adding
                // duplicates.
                s = @"insert into Ugovori ([Partner], FakturaPodlogaId, TipUgovora, Tip, Cena, CenaSaPdv, DatumUgovora, PraviFakture, Kolicina) select Partner, FakturaPodlogaId, TipUgovora, Tip, CenaSaPdv / 1.21 as Cena, CenaSaPdv, DatumUgovora, PraviFakture, Kolicina from 
(select Partner, 3 as FakturaPodlogaId, 3 as TipUgovora, 'u' as Tip, -1 * (Sum(Duguje) - SUM(Potrazuje)) as CenaSaPdv, Count(*) as Kolicina, Max(Datum) as DatumUgovora, 1 as PraviFakture from Promet where Konto = @konto and Datum <= " + datumParam + @" Group by Partner " + string.Format(@"having (Sum(Duguje) - SUM(Potrazuje)) < -25) as uplate where (((uplate.Partner) Not In (select Partner from RacunU0 where Promena = 229) And (uplate.Partner) Not In (Select Partner from Ugovori Where TipUgovora = 3 and year(DatumUgovora) = {0})))", doDatuma.Year);
                // A null konto is sent as an empty string, so it matches only Promet rows whose
                // Konto is empty.
                conn.Execute(s, new { konto = konto ?? string.Empty });
                s = "select * from Ugovori where Id > @id";
                var ugovoriDodati = conn.Query<Ugovor>(s, new { id = maxId }).ToList();

                s = "select * from FakturaPodloga where Tip = 3 order by Id";
                var podloge = conn.Query<FakturaPodloga>(s).ToList();
                foreach (var item in ugovoriDodati)
                {
                    // Takes the first podloga by Id whose Iznos equals the contract's CenaSaPdv
                    // exactly. A contract with no matching amount keeps FakturaPodlogaId 3 from
                    // the insert.
                    var podlogaUplate = podloge.FirstOrDefault(x => x.Iznos == item.CenaSaPdv);
                    if (podlogaUplate != null && item.FakturaPodlogaId != podlogaUplate.Id)
                    {
                        item.FakturaPodlogaId = podlogaUplate.Id;
                        // Updates the in-memory item as well as the row, so the returned list
                        // matches the database.
                        conn.Execute(string.Format("Update Ugovori set FakturaPodlogaId = {0} where Id = {1}", podlogaUplate.Id, item.Id));
                    }

                }               
                return ugovoriDodati;
            }
        }

        // Tabela UgovorFakture pamti koja je mjesecna faktura izdata za koji ugovor.
        private void ProveriTabeluUgovorFakture(IDbConnection conn)
        {
            // A null connection string is keyed as an empty string.
            string kljuc = conn.ConnectionString ?? string.Empty;
            lock (_provjerenaUgovorFakture)
            {
                // The lock is held from this check through the Add below, so only one thread
                // probes the table, and creation happens only in the catch, when the probe fails.
                if (_provjerenaUgovorFakture.Contains(kljuc))
                {
                    return;
                }
            try
            {
                // WHERE 1 = 0 reads no rows; the statement only fails or succeeds depending on
                // whether the table exists.
                conn.ExecuteScalar<int>("SELECT COUNT(*) FROM UgovorFakture WHERE 1 = 0");
            }
            catch (Exception ex) when (TabelaNePostoji(ex))
            {
                // Any exception not recognised by TabelaNePostoji, including a failure while
                // creating the table, propagates. In that case the key is not added, and the check
                // repeats on the next call.
                conn.Execute("CREATE TABLE UgovorFakture (Id int IDENTITY(1,1) NOT NULL CONSTRAINT PK_UgovorFakture PRIMARY KEY, " +
                    "UgovorId int NOT NULL, Godina int NOT NULL, Mjesec int NOT NULL, Broj int NOT NULL)");
                conn.Execute("CREATE INDEX ix_UgovorFakture_Ugovor ON UgovorFakture (UgovorId, Godina, Mjesec)");
                conn.Execute("CREATE INDEX ix_UgovorFakture_Broj ON UgovorFakture (Broj)");
                _logger.LogInformation("Napravljena tabela UgovorFakture");
            }
                _provjerenaUgovorFakture.Add(kljuc);
            }
        }

        /// <summary>
        /// Recognises a missing table by any error in the collection, unlike GetList, which looks
        /// only at the first error. For OLE DB it accepts the states 3078 and 42S02 or native error
        /// 208. For SqlClient it accepts number 208.
        /// </summary>
        private static bool TabelaNePostoji(Exception ex)
        {
            if (ex is OleDbException olex)
            {
                return olex.Errors.Cast<OleDbError>().Any(x => x.SQLState == "3078" || x.SQLState == "42S02" || x.NativeError == 208);
            }
            if (ex is System.Data.SqlClient.SqlException sex)
            {
                return sex.Errors.Cast<System.Data.SqlClient.SqlError>().Any(x => x.Number == 208);
            }
            return false;
        }

        public async Task<bool> PostojiFakturaZaMjesecAsync(Ugovor ugovor, int godina, int mjesec, IEnumerable<int> sifreStavki)
        {
            // True when FakturaZaMjesecAsync finds any invoice number, whether already recorded or
            // newly matched.
            return (await FakturaZaMjesecAsync(ugovor, godina, mjesec, sifreStavki)).HasValue;
        }

        /// <summary>
        /// Returns the invoice number for the contract and month. Its first choice is a number
        /// already recorded in UgovorFakture that still exists in RacunU0; if there are several,
        /// the lowest wins because of the ORDER BY. Otherwise it returns the first of the partner's
        /// unrecorded invoices in that month whose item codes match sifreStavki. It returns null
        /// when neither search finds one.
        /// </summary>
        public async Task<int?> FakturaZaMjesecAsync(Ugovor ugovor, int godina, int mjesec, IEnumerable<int> sifreStavki)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                ProveriTabeluUgovorFakture(conn);
                // Faktura vec evidentirana za ugovor i mjesec
                int? evidentirani = (await conn.QueryAsync<int>("SELECT r.Broj FROM UgovorFakture AS uf " +
                    "INNER JOIN RacunU0 AS r ON r.Broj = uf.Broj WHERE uf.UgovorId = @p1UgovorId AND uf.Godina = @p2Godina " +
                    "AND uf.Mjesec = @p3Mjesec ORDER BY r.Broj", new { p1UgovorId = ugovor.Id, p2Godina = godina, p3Mjesec = mjesec })).Cast<int?>().FirstOrDefault();
                if (evidentirani != null)
                {
                    return evidentirani;
                }

                // Neevidentirane fakture partnera za mjesec; vraca se ona koja ima tacno trazene stavke
                var fakture = await conn.QueryAsync<int>("SELECT r.Broj FROM RacunU0 AS r WHERE r.Partner = @p1Partner " +
                    "AND Year(r.Datum) = @p2Godina AND Month(r.Datum) = @p3Mjesec AND r.Broj NOT IN (SELECT uf.Broj FROM UgovorFakture AS uf)", new
                    {
                        p1Partner = ugovor.Partner,
                        p2Godina = godina,
                        p3Mjesec = mjesec
                    });
                // Duplicates in sifreStavki collapse into a set. An empty or null list returns
                // null before any invoice's items are read, so an unrecorded invoice is never
                // matched against nothing.
                System.Collections.Generic.HashSet<int> trazene = new System.Collections.Generic.HashSet<int>(sifreStavki ?? Enumerable.Empty<int>());
                if (trazene.Count == 0)
                {
                    return null;
                }
                foreach (int broj in fakture)
                {
                    var sifre = await conn.QueryAsync<int?>("SELECT Sifra FROM RacunU WHERE Broj = @p1Broj", new { p1Broj = broj });
                    // The items must form exactly the same set, ignoring null codes and repeats.
                    // Example: required {10, 20} matches items 10, 20, 20 and null, but not items
                    // 10 alone or 10, 20, 30.
                    if (trazene.SetEquals(sifre.Where(x => x.HasValue).Select(x => x.Value)))
                    {
                        return broj;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Inserts a new link row every time; nothing here checks whether the same contract and
        /// month, or the same Broj, is already recorded.
        /// </summary>
        public async Task UpisiFakturuAsync(int ugovorId, int godina, int mjesec, int broj)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                ProveriTabeluUgovorFakture(conn);
                await conn.ExecuteAsync("INSERT INTO UgovorFakture (UgovorId, Godina, Mjesec, Broj) VALUES " +
                    "(@p1UgovorId, @p2Godina, @p3Mjesec, @p4Broj)", new
                    {
                        p1UgovorId = ugovorId,
                        p2Godina = godina,
                        p3Mjesec = mjesec,
                        p4Broj = broj
                    });
            }
        }

        /// <summary>
        /// Returns a map from FakturaPodlogaId to the latest recorded period. A period is year *
        /// 100 + month, so year 5 and month 3 give 503, which sorts after any month of year 4 and
        /// before month 11 of year 5 (511).
        /// </summary>
        public async Task<Dictionary<int, int>> PosljednjeFakturisanoAsync()
        {
            // Posljednji fakturisani period (godina * 100 + mjesec) po podlozi fakture
            Dictionary<int, int> rez = new Dictionary<int, int>();
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                ProveriTabeluUgovorFakture(conn);
                foreach (var red in await conn.QueryAsync<PeriodPodloge>("SELECT u.FakturaPodlogaId AS PodlogaId, " +
                    "MAX(uf.Godina * 100 + uf.Mjesec) AS Period FROM UgovorFakture AS uf INNER JOIN Ugovori AS u ON " +
                    "u.Id = uf.UgovorId GROUP BY u.FakturaPodlogaId"))
                {
                    // Contracts without a FakturaPodlogaId form a group with a null key; that
                    // group is skipped, as is a null period.
                    if (red.PodlogaId != null && red.Period != null)
                    {
                        rez[(int)red.PodlogaId] = (int)red.Period;
                    }
                }
            }
            return rez;
        }

        /// <summary>
        /// Receives the grouped query row. Both properties are nullable because the grouped
        /// FakturaPodlogaId and the aggregate can be null.
        /// </summary>
        private sealed class PeriodPodloge
        {
            public int? PodlogaId { get; set; }
            public int? Period { get; set; }
        }

        /// <summary>
        /// The WHERE clause matches on ugovor.Id. When a row changes, the method returns it as
        /// re-read from the database; otherwise it returns the passed object unchanged.
        /// </summary>
        public async Task<Ugovor> UpdateAsync(int id, Ugovor ugovor)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                if (await conn.ExecuteAsync("UPDATE Ugovori SET Partner = @param01Partner, FakturaPodlogaId = @param02FakturaPodlogaId, TipUgovora = " +
                    "@param03TipUgovora, Tip = @param04Tip, Cena = @param05Cena, CenaSaPdv = @param06CenaSaPdv, BrojUgovora = @param07BrojUgovora, DatumUgovora = " +
                    "@param08DatumUgovora, PraviFakture = @param09PraviFakture, Kolicina = @param10Kolicina Where Id = @param99Id",
                    new
                    {
                        param01Partner = ugovor.Partner,
                        param02FakturaPodlogaId = ugovor.FakturaPodlogaId,
                        param03TipUgovora = ugovor.TipUgovora,
                        param04Tip = ugovor.Tip,
                        param05Cena = AccessBroj.Za(conn, ugovor.Cena),
                        param06CenaSaPdv = AccessBroj.Za(conn, ugovor.CenaSaPdv),
                        param07BrojUgovora = ugovor.BrojUgovora,
                        param08DatumUgovora = ugovor.DatumUgovora,
                        param09PraviFakture = ugovor.PraviFakture,
                        param10Kolicina = ugovor.Kolicina,
                        param99Id = ugovor.Id
                    }) > 0)
                {
                    return await conn.QueryFirstOrDefaultAsync<Ugovor>("select * from Ugovori where Id = @id", new { id = ugovor.Id });
                }
                return ugovor;
            }
        }

    }
}
