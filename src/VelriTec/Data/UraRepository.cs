/*
 * Reads and writes Ura rows and their ura_1 cost lines through Dapper, on either SQL Server or an
 * Access database, with the engine chosen from NorvovikKonekcija.ConTip or from a ".mdb"
 * connection string. GetAllAsync builds a parameterised filter with GetDokumentUslov, stores the
 * total match count in Count and then reads one page. CreateAsync inserts the header, stamps user,
 * machine and time, and writes cost lines when there are several. On Access it scales the amounts
 * by 10000 before the insert and divides them back in SQL afterwards. ProveraStrukture adds
 * missing columns, indexes and the ura_1 table, and GetByIkof runs it before each lookup by Ikof.
 */
using Dapper;
using VelriTec.Application;
using VelriTec.Application.Pdv;
using VelriTec.DapperEx;
using VelriTec.Models;
using VelriTec.Repositories;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.Linq;
using System.Net.WebSockets;
using System.Threading.Tasks;
using Norvovik.Util;
using Norvovik.Util.SqlExt;

namespace VelriTec.Data
{
    public class UraRepository:RepositoryEx<Ura>, IUraRepository
    {
        private readonly IConnectionFactoryNorvovik _connectionFactory;
        private readonly ILogger<UraRepository> _logger;
        /// <summary>
        /// The connection factory is passed to the base repository and also kept here, because
        /// every method opens its own connection from it and disposes it before returning.
        /// </summary>
        public UraRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<UraRepository> logger) : base(connectionFactory)
        {
            _connectionFactory = connectionFactory;
            _logger = logger;
            // Any connection type other than SqlServer falls to the MSAccess dialect, so the SQL
            // that SimpleCrud generates for InsertAsync and paging matches the engine in use.
            if (NorvovikKonekcija.ConTip == TipKonekcije.SqlServer)
                SimpleCrud.SetDialect(SimpleCrud.Dialect.SqlServer);
            else
                SimpleCrud.SetDialect(SimpleCrud.Dialect.MSAccess);
        }

        /// <summary>
        /// Brings the schema up to what this repository queries. Each step first checks that the
        /// table or column is missing, so a repeated call on an up-to-date database only runs the
        /// checks.
        /// </summary>
        private void ProveraStrukture(IDbConnection conn)
        {
            bool postoji = false;
            try
            {
                // The "1 = 0" condition returns no rows, so the query only tests whether the Ikof
                // column can be referenced. An error is taken to mean the column is missing, and
                // the whole first batch of changes is then applied.
                var ura = conn.Query<Ura>("select Ikof from Ura where 1 = 0");
                postoji = true;
            }
            catch(Exception)
            {
                postoji= false;
            }
            if (postoji == false)
            {
                conn.Execute("ALTER TABLE Ura ADD Ikof varchar(32), BrojFiskalRacuna varchar(42), Kreirao varchar(30), Ws varchar(30)");
                // The SysDatum check sits inside the batch, so SysDatum is not added twice when
                // the Ura table already has it.
                if (!NorvovikKonekcija.PoljePostoji("SysDatum", "Ura"))
                {
                    conn.Execute("ALTER TABLE Ura ADD SysDatum datetime");
                }
                // Widens the Napomena and Dokument columns of Ura, and the Dokument columns of
                // tPromet, Promet and Nalog. This runs only in the same pass that adds Ikof.
                conn.Execute("ALTER TABLE Ura ALTER COLUMN Napomena nvarchar(50)");  
                conn.Execute("ALTER TABLE Ura ALTER COLUMN Dokument nvarchar(20)");  
                conn.Execute("ALTER TABLE tPromet ALTER COLUMN Dokument nvarchar(30)");
                conn.Execute("ALTER TABLE Promet ALTER COLUMN Dokument nvarchar(30)"); 
                conn.Execute("ALTER TABLE Nalog ALTER COLUMN Dokument nvarchar(30)");
                // On Access the two date columns are also converted to datetime.
                if (NorvovikKonekcija.ConTip == TipKonekcije.Access)
                {
                    conn.Execute("ALTER TABLE Ura ALTER COLUMN DatumPrijema datetime");
                    conn.Execute("ALTER TABLE Ura ALTER COLUMN DatumFakture datetime");
                }
                conn.Execute("CREATE INDEX [IX_Ura_Ikof] ON Ura (Ikof ASC);");
            }
            // The Kalk0 and KalkMP0 tables are optional. Each one gets Ikof, Kreirao, Ws and an
            // Ikof index only if the table exists and has no Ikof column yet.
            if (NorvovikKonekcija.TabelaPostoji("KalkMP0", conn))
            {
                postoji = NorvovikKonekcija.PoljePostoji("Ikof", "KalkMP0", conn);
                if (!postoji)
                {
                    conn.Execute("ALTER TABLE KalkMP0 add Ikof varchar(32), Kreirao varchar(30), Ws varchar(30)");
                    conn.Execute("CREATE INDEX [IX_KalkMP0_Ikof] ON KalkMP0 (Ikof ASC);");

                }
            }
            if (NorvovikKonekcija.TabelaPostoji("Kalk0", conn))
            {
                postoji = NorvovikKonekcija.PoljePostoji("Ikof", "Kalk0", conn);
                if (!postoji)
                {
                    conn.Execute("ALTER TABLE Kalk0 add Ikof varchar(32), Kreirao varchar(30), Ws varchar(30)");
                    conn.Execute("CREATE INDEX [IX_Kalk0_Ikof] ON Kalk0 (Ikof ASC);");
                }
            }
            // BrojFiskalRacuna and SysDatum are checked again on their own. A database that
            // already had Ikof skipped the batch above, but may still lack these two columns.
            if (!NorvovikKonekcija.PoljePostoji("BrojFiskalRacuna", "ura", conn))
            {
                conn.Execute("ALTER TABLE Ura ADD BrojFiskalRacuna varchar(42)");
            }
            if (!NorvovikKonekcija.PoljePostoji("SysDatum", "ura", conn))
            {
                conn.Execute("ALTER TABLE Ura ADD SysDatum datetime null");
            }
            try
            {
                if (!NorvovikKonekcija.TabelaPostoji("ura_1", conn))
                {
                    // The ura_1 table holds cost lines that point to Ura.Record through Broj. The
                    // unique index rejects two lines with the same Broj, Konto, Objekat and Opis.
                    string sql = "CREATE TABLE ura_1 (Id int not null identity(1,1), Broj int not null, Konto nvarchar(10) not null, Objekat nvarchar(6), Iznos money, Opis nvarchar(50), CONSTRAINT PK_ura_1 PRIMARY KEY (Id ASC))";
                    // For .mdb files the primary key is declared inline on the Id column instead
                    // of as a separate table constraint clause.
                    if (conn.ConnectionString.ToLower().Contains(".mdb"))
                    {
                        sql = "CREATE TABLE ura_1 (Id int not null identity(1,1) CONSTRAINT PK_ura_1 PRIMARY KEY, Broj int not null, Konto nvarchar(10) not null, Objekat nvarchar(6), Iznos money, Opis nvarchar(50))";
                    }
                    conn.Execute(sql);
                    sql = "CREATE INDEX IX_ura_1_Broj ON ura_1 (Broj ASC)";
                    conn.Execute(sql);
                    sql = "CREATE UNIQUE INDEX IX_ura_1_Broj_Konto_Objekat_Opis ON ura_1 (Broj ASC, Konto ASC, Objekat ASC, Opis ASC)";
                    conn.Execute(sql);
                    // With ON DELETE CASCADE, deleting an Ura row also removes its ura_1 lines.
                    sql = "ALTER TABLE ura_1 ADD CONSTRAINT FK_ura_1_Ura FOREIGN KEY (Broj) REFERENCES Ura (Record) ON DELETE CASCADE";
                    conn.Execute(sql);
                }
                else if (!NorvovikKonekcija.PoljePostoji("Id", "ura_1", conn))
                {
                    // This handles an older ura_1 table that has no Id column. Lines whose Broj
                    // has no matching Ura.Record are deleted first, because otherwise adding the
                    // foreign key below would fail on them.
                    conn.Execute("delete From ura_1 where not Broj in (select Record from ura)");
                    if (conn.ConnectionString.ToLower().Contains(".mdb"))
                    {
                        // The old PkUra_1 key is dropped so that the new identity column Id can
                        // become the primary key. The SQL Server branch adds the column and the
                        // key in two statements.
                        conn.Execute("ALTER TABLE ura_1 DROP CONSTRAINT PkUra_1");
                        conn.Execute("ALTER TABLE ura_1 ADD Id int NOT NULL IDENTITY(1,1) CONSTRAINT PK_ura_1 PRIMARY KEY");
                    }
                    else
                    {
                        conn.Execute("ALTER TABLE [dbo].[ura_1] DROP CONSTRAINT [PkUra_1]");
                        conn.Execute("ALTER TABLE ura_1 ADD Id int NOT NULL IDENTITY(1,1)");
                        conn.Execute("ALTER TABLE ura_1 ADD CONSTRAINT PK_ura_1 PRIMARY KEY (Id ASC)");
                    }                  
                    string sql = "CREATE INDEX IX_ura_1_Broj ON ura_1 (Broj ASC)";
                    conn.Execute(sql);
                    sql = "CREATE UNIQUE INDEX IX_ura_1_Broj_Konto_Objekat_Opis ON ura_1 (Broj ASC, Konto ASC, Objekat ASC, Opis ASC)";
                    conn.Execute(sql);
                    sql = "ALTER TABLE ura_1 ADD CONSTRAINT FK_ura_1_Ura FOREIGN KEY (Broj) REFERENCES Ura (Record) ON DELETE CASCADE";
                    conn.Execute(sql);
                }
            }
            catch (Exception)
            {
                throw;                
            }
        }
    
        /// <summary>
        /// Returns one page of the Ura rows that match the filter, ordered by Record. It also
        /// leaves the total number of matching rows in Count.
        /// </summary>
        public async Task<IEnumerable<Ura>> GetAllAsync(PdvFilterInput filter)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            {
                string where = GetDokumentUslov(filter);
                // All five parameters are always passed, even when GetDokumentUslov leaves some of
                // them out of the condition.
                var parametri = new {tip= filter.Tip,mesec= filter.Mesec, partner= filter.Partner, odDatuma = filter.OdDatuma, doDatuma = filter.DoDatuma};
                Count = await conn.RecordCountAsync<Ura>(where, parametri);
                // If every match fits on one page, the caller's filter.Page is reset to 1, so an
                // old page number cannot return an empty page. For example, with Count 120 and
                // PageSize 500 the page becomes 1. When PageSize is null this only happens if
                // Count is 0.
                if (Count <= (filter.PageSize ?? 0))
                {
                    filter.Page = 1;
                }
                // A null Page defaults to 1 and a null PageSize defaults to 500.
                return (await conn.GetListPagedAsync<Ura>(filter.Page ?? 1, filter.PageSize ?? 500, where, "Record", parametri)).ToList<Ura>();
            }
        }
       

        private string GetDokumentUslov(IDokumentFilter filter)
        {
            string sql = "where tip = @tip ";
            if (filter.Mesec.GetValueOrDefault(0) > 0)
            {
                sql += $"  and MONTH(datum) = @mesec";
            }
            else
            {
                // OdDatuma is inclusive and DoDatuma is exclusive, so a range from one month's
                // first day to the next month's first day covers exactly one month.
                if (filter.OdDatuma.HasValue)
                {
                    sql += $" AND datum >= @odDatuma";
                }
                if (filter.DoDatuma.HasValue)
                {
                    sql += $" AND datum < @doDatuma";
                }
            }           
            if (!String.IsNullOrEmpty(filter.Partner))
            {
                sql+= $" AND partner = @partner";
            }
            return sql;
        }

        /// <summary>
        /// Has the same structure as GetDokumentUslov, but puts the values into the SQL as literals
        /// and takes the type from PromenaId instead of Tip. Quotes are doubled in text values, and
        /// this version can also filter by Objekat.
        /// </summary>
        private string GetUslovStr(IDokumentFilter filter)
        {
            string sql = $"where tip = {filter.PromenaId} ";
            if (filter.Mesec.GetValueOrDefault(0) > 0)
            {
                sql += $"  and MONTH(datum) = {filter.Mesec}";
            }
            else
            {
                if (filter.OdDatuma.HasValue)
                {
                    sql = sql + " AND datum >= " + filter.OdDatuma.FormatDatum(false);
                }
                if (filter.DoDatuma.HasValue)
                {
                    sql = sql + " AND datum < " + filter.DoDatuma.FormatDatum(true);
                }
            }
            if (!String.IsNullOrEmpty(filter.Partner))
            {
                sql = sql + " AND partner = '" + filter.Partner.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(filter.Objekat))
            {
                sql = sql + " AND objekat = '" + filter.Objekat.Replace("'", "''") + "'";
            }

            return sql;
        }
    
        /// <summary>
        /// Set by GetAllAsync to the number of rows matching the filter before paging. It is
        /// instance state, so it reflects the most recent call.
        /// </summary>
        public int Count { get; set; }

        public async Task<Ura> GetById(int id)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            {
                // Record is returned as Id and naziv as PartnerNaziv. QueryFirstAsync throws when
                // no row has that Record.
                return await conn.QueryFirstAsync<Ura>("select *, naziv as PartnerNaziv, Record as Id from ura Where Record = @id", new { id = id });
            }
        }

        public async Task<Ura> GetByIkof(string ikof)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            // The schema check runs before the query so that the Ikof column exists. A database
            // without the column gets it here instead of failing the select. Returns null when no
            // row matches.
            ProveraStrukture(conn);
            return await conn.QueryFirstOrDefaultAsync<Ura>("select *, naziv as PartnerNaziv, Record as Id from ura Where Ikof = @ikof", new { ikof = ikof }); 
        }

        public async Task<bool> CreateAsync(Ura ura)
        {
            string sql = "insert into Ura (Tip, RedBroj, Dokument, Datum, Partner, Naziv, Pib, Napomena, Placen, IznosRn, Osnovica, PorUku, PorOdbi, PorNeodbi, Konto, Objekat, Dospece, Operater, KontoKd, OsnovicaOs, OsnovicaNs, OsnovicaSs, PdvOs, PdvNs, PdvSs, Osnovica0, DatumPrijema, DatumFakture) values (@tip, @redBroj, @dokument, @Datum, @partner, @partnerNaziv, @pib, @napomena, @placen, @iznosRn, @osnovica, @porUku, @porOdbi, @porNeodbi, @konto, @objekat, @Dospece, @operater, @kontoKd, @osnovicaOs, @osnovicaNs, @osnovicaSs, @pdvOs, @pdvNs, @pdvSs, @osnovica0, @DatumPrijema, @DatumFakture )";
            if (_connectionFactory.Godina < 2025)
                sql = "insert into Ura (Tip, RedBroj, Dokument, Datum, Partner, Naziv, Pib, Napomena, Placen, IznosRn, Osnovica, PorUku, PorOdbi, PorNeodbi, Konto, Objekat, Dospece, Operater, KontoKd, OsnovicaOs, OsnovicaNs, PdvOs, PdvNs, Osnovica0, DatumPrijema, DatumFakture) values (@tip, @redBroj, @dokument, @Datum, @partner, @partnerNaziv, @pib, @napomena, @placen, @iznosRn, @osnovica, @porUku, @porOdbi, @porNeodbi, @konto, @objekat, @Dospece, @operater, @kontoKd, @osnovicaOs, @osnovicaNs,  @pdvOs, @pdvNs, @osnovica0, @DatumPrijema, @DatumFakture )";
            if (NorvovikKonekcija.ConTip == TipKonekcije.SqlServer)
            {
                sql = sql.Replace("@Dospece", ura.Dospece.ToSqlParam(useValue: true));
                sql = sql.Replace("@DatumFakture", ura.DatumFakture.ToSqlParam(useValue: true));
                sql = sql.Replace("@DatumPrijema", ura.DatumPrijema.ToSqlParam(useValue: true));
                sql = sql.Replace("@Datum", ura.Datum.ToSqlParam(useValue: true));
            }
            using var conn = _connectionFactory.GetOpenConnection();
            {
                bool isMDB = false;
                // Access is detected from ".MDB" in the connection string, in any letter case.
                // This is separate from the dialect chosen from ConTip.
                if (conn.ConnectionString.ToUpper().Contains(".MDB"))
                    isMDB = true;
                // The amounts are saved here because the Access branch rescales them on the
                // caller's object. The finally block puts these values back, whether the insert
                // succeeds or throws.
                var staroIznosRn = ura.IznosRn;
                var staroOsnovica = ura.Osnovica;
                var staroOsnovica0 = ura.Osnovica0;
                var staroOsnovicaNs = ura.OsnovicaNs;
                var staroOsnovicaSs = ura.OsnovicaSs;
                var staroOsnovicaOs = ura.OsnovicaOs;
                var staroPorUku = ura.PorUku;
                var staroPorOdbi = ura.PorOdbi;
                var staroPorNeodbi = ura.PorNeodbi;
                var staroPdvNs = ura.PdvNs;
                var staroPdvSs = ura.PdvSs;
                var staroPdvOs = ura.PdvOs;
                try
                {
                    // The partner's KontoD is updated only when both Konto and Partner are set,
                    // and the partner is then flagged with Dobavljac = 1.
                    if (!string.IsNullOrWhiteSpace(ura.Konto) && !string.IsNullOrWhiteSpace(ura.Partner))
                    {
                        conn.Execute("UPDATE Partneri set KontoD = @konto, Dobavljac = 1 where Partner = @partner", new { konto = ura.Konto, partner = ura.Partner });
                    }

                    if (isMDB)
                    {
                        // On Access each amount is stored multiplied by 10000, and the UPDATE
                        // below divides it back and rounds it to two decimals. For example, 12.34
                        // is inserted as 123400 and becomes 12.34 again after Round(123400 /
                        // 10000, 2).
                        ura.IznosRn = ura.IznosRn*10000;
                        ura.Osnovica = ura.Osnovica*10000;
                        ura.Osnovica0 = ura.Osnovica0*10000;
                        ura.OsnovicaNs = ura.OsnovicaNs*10000;
                        ura.OsnovicaSs = ura.OsnovicaSs*10000;
                        ura.OsnovicaOs = ura.OsnovicaOs*10000;
                        ura.PorUku = ura.PorUku*10000; 
                        ura.PorOdbi = ura.PorOdbi*10000; 
                        ura.PorNeodbi = ura.PorNeodbi*10000; 
                        ura.PdvNs = ura.PdvNs*10000;
                        ura.PdvSs = ura.PdvSs*10000;
                        ura.PdvOs = ura.PdvOs*10000;

                        int id = await conn.InsertAsync<int>(ura);
                        // On this path the current time is placed into the SQL as a literal, while
                        // the user and machine names are passed as parameters.
                        string appDatum = DateTime.Now.ToSqlParam(useValue: true);
                        bool azurirano = false;
                        if (_connectionFactory.FirmaGodina != null)
                        {
                            // The 2025-and-later form of the update also divides OsnovicaSs and
                            // PdvSs. The fallback update below leaves those two columns out.
                            if (_connectionFactory.Godina >= 2025)
                            {
                                await conn.ExecuteAsync(
                                    $"Update Ura set Kreirao = @p001, Ws = @p002, SysDatum = {appDatum} , IznosRn = Round(IznosRn / 10000,2), Osnovica = Round(Osnovica / 10000,2), Osnovica0 = Round(Osnovica0 / 10000,2), OsnovicaNs = Round(OsnovicaNs / 10000,2), OsnovicaSs = Round(OsnovicaSs / 10000,2), OsnovicaOs = Round(OsnovicaOs / 10000,2), PorUku = Round(PorUku / 10000,2), PorOdbi = Round(PorOdbi / 10000,2), PorNeodbi = Round(PorNeodbi / 10000,2), PdvNs = Round(PdvNs / 10000,2), PdvSs = Round(PdvSs / 10000,2), PdvOs = Round(PdvOs / 10000,2) where Record = @p003",
                                    new { p001 = Environment.UserName, p002 = Environment.MachineName, p003 = id});
                                azurirano = true;
                            }
                        }

                        if (!azurirano)
                        {
                            await conn.ExecuteAsync($"Update Ura set Kreirao = @p001, Ws = @p002, SysDatum = {appDatum} , IznosRn = Round(IznosRn / 10000,2), Osnovica = Round(Osnovica / 10000,2), Osnovica0 = Round(Osnovica0 / 10000,2), OsnovicaNs = Round(OsnovicaNs / 10000,2), OsnovicaOs = Round(OsnovicaOs / 10000,2), PorUku = Round(PorUku / 10000,2), PorOdbi = Round(PorOdbi / 10000,2), PorNeodbi = Round(PorNeodbi / 10000,2), PdvNs = Round(PdvNs / 10000,2), PdvOs = Round(PdvOs / 10000,2) where Record = @p003",
                                new { p001 = Environment.UserName, p002 = Environment.MachineName, p003 = id});
                        }

                        // snimanje troskova, ako ima vise od jednog konta
                        if (ura.Troskovi != null && ura.Troskovi.Count() > 1)
                        {
                            foreach (var trosak in ura.Troskovi)
                            {
                                trosak.Broj = id;
                                // Empty Objekat or Opis values become SQL null, and other text
                                // values are quoted with any single quotes doubled.
                                string vrednostObjekat = !string.IsNullOrWhiteSpace(trosak.Objekat) ? $"'{trosak.Objekat.Replace("'", "''")}'" : "null";
                                string vrednostOpis = !string.IsNullOrWhiteSpace(trosak.Opis) ? $"'{trosak.Opis.Replace("'", "''")}'" : "null";
                                // Invariant culture keeps the decimal point a dot in the SQL text.
                                // For example, 1234.5 is written as "1234.50".
                                string vrednostIznos = trosak.Iznos.ToString("0.00", CultureInfo.InvariantCulture);
                                await conn.ExecuteAsync($"INSERT INTO ura_1 (Broj, Konto, Objekat, Opis, Iznos) VALUES ({trosak.Broj}, '{trosak.Konto?.Replace("'", "''")}', {vrednostObjekat}, {vrednostOpis}, {vrednostIznos})");

                                await conn.ExecuteAsync($"Update ura set Konto = '*' where Record = {id}");
                            }
                        }
                        return true;
                    }
                    else
                    {
                        // Outside Access the amounts go in unscaled. User, machine and time are
                        // then written as parameters in one update, which includes SysDatum as a
                        // DateTime.
                        int id = await conn.InsertAsync<int>(ura);
                        conn.Execute($"Update Ura set Kreirao = @kreirao, Ws = @ws, SysDatum = @sysDatum where Record = @id", new { kreirao = Environment.UserName, ws = Environment.MachineName, sysDatum = DateTime.Now, id=id });
                        if (ura.Troskovi != null && ura.Troskovi.Count() > 1 )
                        {
                            foreach (var trosak in ura.Troskovi)
                            {
                                trosak.Broj = id;
                                // Each cost line gets the new header's Record as its Broj before
                                // SimpleCrud inserts it into its mapped table.
                                await conn.InsertAsync<int>(trosak);
                                await conn.ExecuteAsync($"Update ura set Konto = '*' where Record = {id}");
                            }
                        }
                        return true;
                    }
                    
                }
                catch (Exception ex)
                {
                    // The error is logged and then rethrown, so the caller still sees the failure
                    // after the finally block has restored the amounts.
                    _logger.LogError(ex,"Greška kod kreiranja ura");
                    throw;
                }
                finally
                {
                    if (isMDB)
                    {
                        ura.IznosRn = staroIznosRn;
                        ura.Osnovica = staroOsnovica;
                        ura.Osnovica0 = staroOsnovica0;
                        ura.OsnovicaNs = staroOsnovicaNs;
                        ura.OsnovicaSs = staroOsnovicaSs;
                        ura.OsnovicaOs = staroOsnovicaOs;
                        ura.PorUku = staroPorUku;
                        ura.PorOdbi = staroPorOdbi;
                        ura.PorNeodbi = staroPorNeodbi;
                        ura.PdvNs = staroPdvNs;
                        ura.PdvSs = staroPdvSs;
                        ura.PdvOs = staroPdvOs;
                    }
                }
            }
        }
                
        public async Task<IEnumerable<Ura>> GetByFilter(PdvFilterInput filter)
        {
            using var conn = _connectionFactory.GetOpenConnection();
           
            {
                // Matches on exact equality for type, partner and date, using OdDatuma as the
                // date. DoDatuma and Mesec are not used. A null OdDatuma turns the date test into
                // "Datum = NULL", which matches no row.
                return await conn.QueryAsync<Ura>("select *, naziv as PartnerNaziv, Record as Id from ura Where Tip = @tip and Partner = @partner and Datum = @datum", new { tip = filter.Tip, partner = filter.Partner, datum = filter.OdDatuma});
            }
        }

        public async Task<int> NextRedBroj(int tip)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            { 
                // The next number is the highest RedBroj for this type plus one. For example, a
                // maximum of 41 gives 42. When the type has no rows, MAX returns NULL and the
                // result is 1.
                int? ret = await conn.QueryFirstOrDefaultAsync<int?>("select max(RedBroj) as RedBroj from ura Where Tip = @tip", new {tip = tip});
                if (ret == null)
                    ret = 1; 
                else
                    ret = ret + 1;
                return ret.GetValueOrDefault(1);
            }
        }

        public async Task UpdateExtDokument(int id, string extDokumentId)
        {
            using (var con = _connectionFactory.GetOpenConnection())
            {
                // Sets ExtDokumentId on the Ura row with this Record. If no row matches, the
                // update changes nothing and no error is raised.
                await con.ExecuteAsync("update ura set ExtDokumentId = @extDokumentId where Record = @id", new { id = id, extDokumentId = extDokumentId });
            }
        }
    }
}
