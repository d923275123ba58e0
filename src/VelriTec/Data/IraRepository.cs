/*
 * Stores and reads rows of the Ira table through Dapper and its SimpleCrud extensions, choosing
 * the SQL dialect in the constructor from the global connection type. Most methods open their own
 * connection and close it before returning, while CreateAsync can also work on a connection the
 * caller passes in and then leaves it open. ProveraStrukture adds missing columns and widens text
 * columns on demand, and GetByIkof runs it before every lookup. Inserts take one of two paths: for
 * an .MDB connection string, amounts are scaled by 10000, written with explicit SQL and divided
 * back inside the database; other databases use InsertAsync followed by an audit update.
 */
using Dapper;
using Norvovik.Util.SqlExt;
using VelriTec.Application;
using VelriTec.Application.Pdv;
using VelriTec.DapperEx;
using VelriTec.Models;
using VelriTec.Repositories;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace VelriTec.Data
{
   /// <summary>
   /// Count is state kept on the instance: GetAllAsync overwrites it on every call, so it holds the
   /// total row count of the most recent paged search made through this repository.
   /// </summary>
   public class IraRepository : RepositoryEx<Ira>, IIraRepository
   {
      private readonly IConnectionFactoryNorvovik _connectionFactory;

      private readonly ILogger<IraRepository> _logger;

      public IraRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<IraRepository> logger) : base(connectionFactory)
      {
         _connectionFactory = connectionFactory;
         _logger = logger;

         // SetDialect is called on the SimpleCrud type, so the setting applies to the whole
         // process: whichever repository was constructed last decides the dialect for every
         // SimpleCrud call.
         if (Norvovik.Util.NorvovikKonekcija.ConTip == Norvovik.Util.TipKonekcije.Access)
            SimpleCrud.SetDialect(SimpleCrud.Dialect.MSAccess);
         else
            SimpleCrud.SetDialect(SimpleCrud.Dialect.SQLServer);
      }

      /// <summary>
      /// The returned connection is already open and belongs to the caller, who must dispose it.
      /// </summary>
      public IDbConnection GetConnection()
      {
         return _connectionFactory.GetOpenConnection();
      }

      /// <summary>
      /// Each column check runs a query with a false condition, which returns no rows but fails if
      /// the column does not exist. Any exception is treated as a missing column and triggers the
      /// ALTER statements. A failure in any of those statements propagates to the caller.
      /// </summary>
      public void ProveraStrukture(IDbConnection conn)
      {
         var korekcijaOk = false;
         try
         {
            conn.Query<Ira>("select Ikof from Ira where 1 = 0");
            korekcijaOk = true;
         }
         catch (Exception)
         {
            korekcijaOk = false;
         }
         if (!korekcijaOk)
         {
            // Ikof, Kreirao and Ws are added together, so the Ikof probe above decides for all
            // three columns.
            conn.Execute("ALTER TABLE Ira ADD Ikof varchar(32), Kreirao varchar(30), Ws varchar(30)");
            // SysDatum may already exist even when Ikof does not, and adding an existing column
            // would fail, so it is checked separately here.
            if (!Norvovik.Util.NorvovikKonekcija.PoljePostoji("SysDatum", "Ira"))
               conn.Execute("ALTER TABLE Ira ADD SysDatum datetime");

            // Besides Ira, this widens Dokument in tPromet, Promet and Nalog, so those tables
            // change on the same trigger.
            conn.Execute("ALTER TABLE Ira ALTER COLUMN Napomena nvarchar(50)");
            conn.Execute("ALTER TABLE Ira ALTER COLUMN Dokument nvarchar(20)");
            conn.Execute("ALTER TABLE tPromet ALTER COLUMN Dokument nvarchar(30)");
            conn.Execute("ALTER TABLE Promet ALTER COLUMN Dokument nvarchar(30)");
            conn.Execute("ALTER TABLE Nalog ALTER COLUMN Dokument nvarchar(30)");
            conn.Execute("CREATE INDEX [IX_Ira_Ikof] ON Ira (Ikof ASC);");
         }

         // The second probe covers databases where Ikof already existed but SysDatum did not, so
         // the first block was skipped entirely.
         korekcijaOk = false;
         try
         {
            conn.Query<Ira>("select SysDatum from Ira where 1 = 0");
            korekcijaOk = true;
         }
         catch (Exception)
         {
            korekcijaOk = false;
         }
         if (!korekcijaOk)
         {
            conn.Execute("ALTER TABLE Ira ADD SysDatum datetime");
         }
      }

      #region searching

      public async Task<IEnumerable<Ira>> GetAllAsync(PdvFilterInput filter)
      {
         using (var conn = _connectionFactory.GetOpenConnection())
         {
            var where = GetDokumentUslov(filter);
            var size = filter.PageSize;
            var parametri = new { filter.Tip, filter.Mesec, filter.Partner, filter.OdDatuma, filter.DoDatuma };
            Count = await conn.RecordCountAsync<Ira>(where, parametri);
            if (Count <= size)
               filter.Page = 1;
            return (await conn.GetListPagedAsync<Ira>(filter.Page ?? 1, size ?? 500, where, "Record", parametri, null, null, true)).ToList();
         }
      }

      private string GetDokumentUslov(IDokumentFilter filter)
      {
         var where = $"where tip = @tip ";
         if (filter.Mesec.GetValueOrDefault(0) > 0)
            where += $"  and MONTH(datum) = @mesec";
         else
         {
            if (filter.OdDatuma.HasValue)
               where += " AND datum >= @odDatuma";
            if (filter.DoDatuma.HasValue)
               where += " AND datum < @doDatuma";
         }
         if (!string.IsNullOrEmpty(filter.Partner))
            where += " AND partner = @partner";

         return where;
      }

      /// <summary>
      /// Has the same shape as GetDokumentUslov, but writes the values straight into the SQL text.
      /// PromenaId is used as the tip, dates are formatted by FormatDatum, and text values are
      /// quoted with each single quote doubled, so A'B becomes 'A''B'. It also filters on Objekat.
      /// </summary>
      private string GetUslovStr(IDokumentFilter filter)
      {
         var where = $"where tip = {filter.PromenaId} ";
         if (filter.Mesec.GetValueOrDefault(0) > 0)
            where += $"  and MONTH(datum) = {filter.Mesec}";
         else
         { 
            if (filter.OdDatuma.HasValue)
               where += " AND datum >= " + filter.OdDatuma.FormatDatum(false, false);
            if (filter.DoDatuma.HasValue)
               where += " AND datum < " + filter.DoDatuma.FormatDatum(true, false);
         }
         if (!string.IsNullOrEmpty(filter.Partner))
            where += " AND partner = '" + filter.Partner.Replace("'", "''") + "'";

         if (!string.IsNullOrEmpty(filter.Objekat))
            where += " AND objekat = '" + filter.Objekat.Replace("'", "''") + "'";

         return where;
      }

      #endregion


      //  Ira      
      public int Count { get; set; }     

      /// <summary>
      /// The aliases fill PartnerNaziv and Id on the model. QueryFirstAsync throws when no row has
      /// this Record, unlike GetByIkof, which returns null.
      /// </summary>
      public async Task<Ira> GetById(int id)
      {
         using (var conn = _connectionFactory.GetOpenConnection())
         {
            return await conn.QueryFirstAsync<Ira>("select *, naziv as PartnerNaziv, Record as Id from ira Where Record = @id", new { id });
         }
      }
      /// <summary>
      /// The structure check runs first on the same connection, so the Ikof column exists before it
      /// is queried. The method returns null when no row matches.
      /// </summary>
      public async Task<Ira> GetByIkof(string ikof)
      {
         using (var conn = _connectionFactory.GetOpenConnection())
         {
            ProveraStrukture(conn);         

            return await conn.QueryFirstOrDefaultAsync<Ira>("select *, naziv as PartnerNaziv, Record as Id from ira Where Ikof = @ikof", new { ikof });
         }      
      }
      /// <summary>
      /// Returns the Record of the new row. A connection passed in as con is used and left open;
      /// otherwise one is opened and disposed in finally. When both Konto and Partner are set, the
      /// partner's KontoK is updated and the partner is marked as a customer before the insert. Any
      /// exception is logged and rethrown.
      /// </summary>
      public async Task<int> CreateAsync(Ira ira, IDbConnection con)
      {
         // Sve finasije uradi preko glavnog 10000 valute
         int val = 10000;
         var sql = "insert into Ira (Tip,RedBroj,Dokument, Datum, Partner, Naziv, PIB, Napomena, Placen, IznosRn, NePodl, Oslob, Nulta, OsnObvez, PorObvez, OsnPotr, PorPotr, Protokol, Konto, Nalog, Objekat, Dospece, Operater, KontoKD, OsnovicaNS, OsnObvezNS, PorObvezNs, OsnPotrNS, PorPotrNS, KontoPr7) values (@tip, @redBroj, @dokument, @Datum, @partner, @partnerNaziv, @pib, @napomena, @placen, @iznosRn, @osnovica, @porUku, @porOdbi, @porNeodbi, @konto, @objekat, @Dospece, @operater, @kontoKd, @osnovicaOs, @osnovicaNs, @osnovicaSs, @pdvOs, @pdvNs, @pdvSs, @osnovica0, @DatumPrijema, @DatumFakture )";
         
         if (Norvovik.Util.NorvovikKonekcija.ConTip == Norvovik.Util.TipKonekcije.Access)
         {
            sql = sql.Replace("@Dospece", ira.Dospece.ToSqlParam(true, false));
            sql = sql.Replace("@Datum", ira.Datum.ToSqlParam(true, false));
         }
         // Ownership follows con: the finally block disposes conn only when this method opened it.
         var conn = con ?? _connectionFactory.GetOpenConnection();

         // Primetio da se pri unosu u nasu bazu gresko desava (nije potpuna) pa stavio
         bool jeAcc = false;
         // The insert path depends on the connection string containing ".MDB" in any letter case,
         // not on ConTip.
         if (conn.ConnectionString.ToUpper().Contains(".MDB")) jeAcc = true;
         bool skalirano = false;

         try
         {
            // Azuriranje tabele partneri pri mapiranju partnera
            if (!string.IsNullOrWhiteSpace(ira.Konto) && !string.IsNullOrWhiteSpace(ira.Partner))
               conn.Execute("UPDATE Partneri set KontoK = @konto, Kupac = 1 where Partner = @partner", new { konto = ira.Konto, partner = ira.Partner });

            // Prvo insert pa zatim dobavljanje ID-a pa update
            if (jeAcc)
            {
               // The amounts are multiplied by val (10000) before the insert, and the update below
               // divides them by 10000 and rounds to two decimals inside the database. For
               // example, IznosRn 1234.56 is sent as 12345600 and stored back as 1234.56. The
               // caller's object is modified here and restored in finally.
               ira.IznosRn = ira.IznosRn * val;
               ira.NePodl = ira.NePodl * val;
               ira.Oslob = ira.Oslob * val;
               ira.Nulta = ira.Nulta * val;
               ira.OsnObvez = ira.OsnObvez * val;
               ira.PorObvez = ira.PorObvez * val;
               ira.OsnPotr = ira.OsnPotr * val;
               ira.PorPotr = ira.PorPotr * val;
               ira.OsnovicaNs = ira.OsnovicaNs * val;
               ira.OsnObvezNs = ira.OsnObvezNs * val;
               ira.PorObvezNs = ira.PorObvezNs * val;
               ira.OsnPotrNs = ira.OsnPotrNs * val;
               ira.PorPotrNs = ira.PorPotrNs * val;
               ira.OsnovicaSs = ira.OsnovicaSs * val;
               ira.OsnObvezSs = ira.OsnObvezSs * val;
               ira.PorObvezSs = ira.PorObvezSs * val;
               ira.OsnPotrSs = ira.OsnPotrSs * val;
               ira.PorPotrSs = ira.PorPotrSs * val;
               // Set only after every field is scaled, so finally divides back only values that
               // were actually multiplied.
               skalirano = true;

               // The explicit column list includes Ikof, KontoPr15 and the Ss amount columns, each
               // bound by name to the property of the same name below.
               sql = "insert into ira (Datum, Dokument, Dospece, Ikof, IznosRn, Konto, KontoKd, KontoPr7, KontoPr15, Nalog, Napomena, Naziv, NePodl, Nulta, Objekat, Operater, Oslob, OsnObvez, OsnObvezNS, OsnovicaNS, OsnPotr, OsnPotrNS, Partner, Pib, Placen, PorObvez, PorObvezNS, PorPotr, PorPotrNS, OsnObvezSs, OsnovicaSs, OsnPotrSs, PorObvezSs, PorPotrSs, Protokol, RedBroj, Tip)" +
                    "values (@Datum, @Dokument, @Dospece, @Ikof, @IznosRn, @Konto, @KontoKd, @KontoPr7, @KontoPr15, @Nalog,@Napomena,@Naziv,@NePodl,@Nulta,@Objekat,@Operater,@Oslob, @OsnObvez, @OsnObvezNs, @OsnovicaNs, @OsnPotr, @OsnPotrNs, @Partner, @Pib, @Placen, @PorObvez, @PorObvezNs," +
                    " @PorPotr, @PorPotrNs, @OsnObvezSs, @OsnovicaSs, @OsnPotrSs, @PorObvezSs, @PorPotrSs, @Protokol, @RedBroj, @Tip)";

               await conn.ExecuteAsync(sql, new
               {
                  ira.Datum,
                  ira.Dokument,
                  ira.Dospece,
                  ira.Ikof,
                  ira.IznosRn,
                  ira.Konto,
                  ira.KontoKd,
                  ira.KontoPr7,
                  ira.KontoPr15,
                  ira.Nalog,
                  ira.Napomena,
                  ira.Naziv,
                  ira.NePodl,
                  ira.Nulta,
                  ira.Objekat,
                  ira.Operater,
                  ira.Oslob,
                  ira.OsnObvez,
                  ira.OsnObvezNs,
                  ira.OsnovicaNs,
                  ira.OsnPotr,
                  ira.OsnPotrNs,
                  ira.Partner,
                  ira.Pib,
                  ira.Placen,
                  ira.PorObvez,
                  ira.PorObvezNs,
                  ira.PorPotr,
                  ira.PorPotrNs,
                  ira.OsnObvezSs,
                  ira.OsnovicaSs,
                  ira.OsnPotrSs,
                  ira.PorObvezSs,
                  ira.PorPotrSs,
                  ira.Protokol,
                  ira.RedBroj,
                  ira.Tip
               });

               // @@IDENTITY is read on the same connection right after the insert. Selecting it
               // from ira yields one identical row per table row, and the table is not empty
               // because the insert just added a row, so First returns the new key.
               int id1 = (await conn.QueryAsync("select @@IDENTITY AS id from ira")).First().id;

               // I sada naknadna izmene
               string sysDatum = System.DateTime.Now.ToSqlParam(true, false);
               // Sets the audit fields from the OS user and machine name, puts SysDatum into the
               // SQL text as a formatted date literal, and reverses the scaling. The literal 10000
               // here must stay equal to val, or the stored amounts will be wrong.
               await conn.ExecuteAsync(@"Update Ira set Kreirao = @p001, Ws = @p002, SysDatum = " + sysDatum + @" , IznosRn = Round(IznosRn / 10000,2), NePodl = Round(NePodl / 10000,2), Oslob = Round(Oslob / 10000,2), Nulta = Round(Nulta / 10000,2), OsnObvez = Round(OsnObvez / 10000,2), PorObvez = Round(PorObvez / 10000,2), OsnPotr = Round(OsnPotr / 10000,2), PorPotr = Round(PorPotr / 10000,2), OsnovicaNS = Round(OsnovicaNS / 10000,2), OsnObvezNS = Round(OsnObvezNS / 10000,2), PorObvezNs = Round(PorObvezNs / 10000,2), OsnPotrNS = Round(OsnPotrNS / 10000,2), PorPotrNS = Round(PorPotrNS / 10000,2), OsnovicaSs = Round(OsnovicaSs / 10000,2), OsnObvezSs = Round(OsnObvezSs / 10000,2), PorObvezSs = Round(PorObvezSs / 10000,2), OsnPotrSS = Round(OsnPotrSS / 10000,2), PorPotrSS = Round(PorPotrSS / 10000,2) where Record = @p003", new { p001 = System.Environment.UserName, p002 = System.Environment.MachineName, p003 = id1 });

               return id1;
            }
            else
            {
               // Imalo je problema sa zaokruzivanjima...kod sql-a
               int id2 = await conn.InsertAsync<int>(ira);

               // InsertAsync returns the new key. The audit fields are then written in a second
               // statement with parameters, and the amounts are stored without scaling.
               conn.Execute("Update Ira set Kreirao = @kreirao, Ws = @ws, SysDatum = @sysDatum where Record = @id",
                                            new
                                            {
                                               kreirao = System.Environment.UserName,
                                               ws = System.Environment.MachineName,
                                               sysDatum = System.DateTime.Now,
                                               id = id2
                                            });

               return id2;
            }
         }
         catch (Exception ex)
         {
            // throw without an argument rethrows the same exception with its stack trace, after
            // logging.
            _logger.LogError(ex, "Greška kod kreiranja stavke u Knjizi Izlaznih Računa");
            throw;
         }
         finally
         {
            if (con == null)
               conn.Dispose();
            // Runs on success and on failure, so the caller always gets its amounts back at their
            // original scale.
            if (skalirano)
            {
               ira.IznosRn = ira.IznosRn / val;
               ira.NePodl = ira.NePodl / val;
               ira.Oslob = ira.Oslob / val;
               ira.Nulta = ira.Nulta / val;
               ira.OsnObvez = ira.OsnObvez / val;
               ira.PorObvez = ira.PorObvez / val;
               ira.OsnPotr = ira.OsnPotr / val;
               ira.PorPotr = ira.PorPotr / val;
               ira.OsnovicaNs = ira.OsnovicaNs / val;
               ira.OsnObvezNs = ira.OsnObvezNs / val;
               ira.PorObvezNs = ira.PorObvezNs / val;
               ira.OsnPotrNs = ira.OsnPotrNs / val;
               ira.PorPotrNs = ira.PorPotrNs / val;
               ira.OsnovicaSs = ira.OsnovicaSs / val;
               ira.OsnObvezSs = ira.OsnObvezSs / val;
               ira.PorObvezSs = ira.PorObvezSs / val;
               ira.OsnPotrSs = ira.OsnPotrSs / val;
               ira.PorPotrSs = ira.PorPotrSs / val;
            }
         }
      }

      /// <summary>
      /// Needs an exact match on Tip, Partner and Datum, with Datum compared to OdDatuma rather
      /// than a range; DoDatuma and Mesec are ignored.
      /// </summary>
      public async Task<IEnumerable<Ira>> GetByFilter(PdvFilterInput filter)
      {
         using (var conn = _connectionFactory.GetOpenConnection())
         {
            return await conn.QueryAsync<Ira>("select *, naziv as PartnerNaziv, Record as Id from ira Where Tip = @tip and Partner = @partner and Datum = @datum", new { filter.Tip, filter.Partner, datum = filter.OdDatuma });
         }
      }

      /// <summary>
      /// Returns the highest RedBroj for this Tip plus one. MAX over no rows gives NULL, so the
      /// first number is 1; if the maximum is 41, the result is 42.
      /// </summary>
      public async Task<int> NextRedBroj(int tip)
      {
         using (var conn = _connectionFactory.GetOpenConnection())
         {
            var max = await conn.QueryFirstOrDefaultAsync<int?>("select max(RedBroj) as RedBroj from ira Where Tip = @tip", new { tip });
            if (max == null)
               max = 1;
            else
               max = max + 1;
            return max ?? 1;
         }
      }

      /// <summary>
      /// When no row has this Record, nothing changes and no error is raised, because the
      /// affected-row count is discarded.
      /// </summary>
      public async Task UpdateExtDokument(int id, string extDokumentId)
      {
         using (var con = _connectionFactory.GetOpenConnection())
         {
            await con.ExecuteAsync("UPDATE ira SET ExtDokumentId = @extDokumentId WHERE Record = @id", new { id, extDokumentId });
         }
      }
   }
}
