/*
 * Reads and writes invoice templates (FakturaPodloga rows, each with its FakturaPodlogaStavke
 * items) through Dapper, opening a connection per call from the injected
 * IConnectionFactoryNorvovik. The read paths catch a provider error treated as a missing table,
 * call KreirajTabele to create both tables in SQL Server or .mdb syntax, and seed a default
 * template in the background through CreateAsync. CreateFromFakturaAsync copies an invoice header
 * and its lines into a new template, passing its own open connection to CreateStavkaAsync for each
 * item. GetPodlogeList fills the _podloge and _stavke fields, and GetStavke reuses _stavke when it
 * holds items.
 */
using Dapper;
using VelriTec.Models.Fakture;
using VelriTec.Repositories;
using Microsoft.Extensions.Logging;
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using VelriTec.Data;

namespace VelriTec.Data.Repositories
{
    /// <summary>
    /// Repozitorij za pristup podlogama
    /// Automatski kreiraj tablice i inicijalnu šablonu za ispostavljanje fakature
    /// Podloga sadrži header i stavke tj. predlozak prema kojem se angažuje
    /// </summary>
    public class FakturaPodlogaRepository : IFakturaPodlogaRepository
    {
        public FakturaPodlogaRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<FakturaPodlogaRepository> logger)
        {
            _connectionFactory = connectionFactory;
            _logger = logger;
        }

        /// <summary>
        /// Svi predlošci iendentno od promene
        /// </summary>
        /// <returns>Listu predložaka</returns>
        public System.Collections.Generic.List<FakturaPodloga> GetPodlogeList()
        {
            // Reset first so that leaving the loop below without a successful read returns an
            // empty list rather than an older result.
            _podloge = new System.Collections.Generic.List<FakturaPodloga>();
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                // ako se dogodi exception može biti da tabela ne postoji
                bool kreirano = false;
                // The query runs at most twice: the first missing-table error creates the tables
                // and sets kreirano, a second one breaks out with the empty list, and any other
                // error is rethrown.
                while(true)
                {
                    try
                    {
                        var podloge = conn.Query<FakturaPodloga>("Select * from FakturaPodloga order by Id");
                        _podloge = podloge.ToList();
                        break;
                    }
                    catch (OleDbException oe)
                    {
                        // SQLState 3078 on the first OleDb error is the case handled by creating
                        // the tables; the SqlException branch below does the same for error number
                        // 208.
                        if (oe.Errors.Cast<OleDbError>().FirstOrDefault()?.SQLState == "3078" && !kreirano)
                        {
                            KreirajTabele();
                            kreirano = true;
                        }
                        else if (oe.Errors.Cast<OleDbError>().FirstOrDefault()?.SQLState != "3078")
                            throw;
                        else
                            break;
                    }
                    catch (SqlException f)
                    {
                        if (f.Errors.Cast<SqlError>().FirstOrDefault().Number == 208 && !kreirano)
                        {
                            KreirajTabele();
                            kreirano = true;
                        }
                        else if (f.Errors.Cast<SqlError>().FirstOrDefault().Number != 208)
                            throw;
                        else
                            break;
                    }
                    catch (Exception e)
                    {
                        _logger.LogError(e, "Greška pri čitanju podloga");
                        throw;
                    }
                }

                // ako stavke ne postoje prazna stavka se kreira u klijentu
                var stavke = conn.Query<FakturaPodlogaStavka>("Select * from FakturaPodlogaStavke order by Id");
                // All items of all templates are loaded in one query and kept in _stavke, which
                // GetStavke later returns without reading the database again.
                _stavke = stavke.ToList();

                foreach (var item in _podloge)
                {
                    // Items are attached in memory by matching FakturaPodlogaId to each template's
                    // Id; a template with no items gets an empty list.
                    item.Stavke = _stavke.Where(x => x.FakturaPodlogaId == item.Id).ToList();
                }

                return _podloge;
            }
        }

        public FakturaPodloga GetPodloga(int id)
        {
            // rez starts as a blank template, so when a catch creates the tables instead of
            // reading, the method goes on with that blank object rather than returning null.
            FakturaPodloga rez = new FakturaPodloga();
            bool kreirano = false;
            using IDbConnection conn = _connectionFactory.GetOpenConnection();
            try
            {
                rez = conn.QueryFirstOrDefault<FakturaPodloga>("Select * From FakturaPodloga where Id = @id", new { id });
            }
            catch (OleDbException oe)
            {
                // On the missing-table error the tables are created and the read is not repeated;
                // every other OleDb error is rethrown.
                if (oe.Errors.Cast<OleDbError>().FirstOrDefault()?.SQLState == "3078" && !kreirano)
                {
                    KreirajTabele();
                }
                else
                    throw;
            }
            catch (SqlException f)
            {
                if (f.Errors.Cast<SqlError>().FirstOrDefault().Number == 208 && !kreirano)
                {
                    KreirajTabele();
                    kreirano = true;
                }
                else
                    throw;
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Greška pri čitanju podloge {Id}", id);
                throw;
            }

            // Null is returned only when the query succeeds and finds no row with this id; items
            // are then read for that template, ordered by RedBroj rather than Id.
            if (rez is null)
                return null;

            // ako stavke ne postoje prazna stavka se kreira u klijentu
            var stavke = conn.Query<FakturaPodlogaStavka>("Select * from FakturaPodlogaStavke where FakturaPodlogaId = @id order by RedBroj", new {id});
            var list = stavke.ToList();
            rez.Stavke = list;

            return rez;
        }

        public System.Collections.Generic.List<FakturaPodlogaStavka> GetStavke()
        {
            // An empty or unset cache counts as a miss, so a database with no items is queried on
            // every call; a filled cache is returned as is, even if items were added since.
            if (_stavke is not null && _stavke.Any())
                return _stavke;

            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                // ako stavke ne postoje prazna stavka se kreira u klijentu
                var stavke = conn.Query<FakturaPodlogaStavka>("Select * from FakturaPodlogaStavke order by Id");
                _stavke = stavke.ToList();
                return _stavke;
            }

        }

        /// <summary>
        /// Creates FakturaPodloga before FakturaPodlogaStavke because the item table's foreign key
        /// references it; with ON DELETE CASCADE, deleting a template deletes its items. When the
        /// connection string contains .mdb, each table uses an Access form with the primary key
        /// declared inline.
        /// </summary>
        void KreirajTabele()
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                string sql = @"CREATE TABLE FakturaPodloga (
	Id int NOT NULL,
	Naziv nvarchar(100) NULL,
	Tip smallint NULL,
	NeAktivna bit NULL,
	Promena int NULL,
	Iznos decimal(12, 2) NULL,
	Objekat nvarchar(3) NULL
, CONSTRAINT [PK_FakturaPodloga] PRIMARY KEY (Id ASC))";
                // The check runs on the lower-cased connection string, so a path ending in .MDB
                // also selects the Access syntax.
                if (conn.ConnectionString.ToLower().Contains(".mdb"))
                {
                    sql = @"CREATE TABLE FakturaPodloga (
	Id int NOT NULL CONSTRAINT PK_FakturaPodloga PRIMARY KEY,
	Naziv nvarchar(100) NULL,
	Tip smallint NULL,
	NeAktivna bit NULL,
	Promena int NULL,
	Iznos decimal(12, 2) NULL,
	Objekat nvarchar(3) NULL
)";
                }
                conn.Execute(sql);

                // The foreign key clause is shared by both item table variants and has no
                // brackets, so ReplaceZagrade leaves it unchanged.
                string fk = ", CONSTRAINT FK_FakturaPodlogaStavke_FakturaPodloga FOREIGN KEY(FakturaPodlogaId)\r\nREFERENCES FakturaPodloga (Id)\r\nON UPDATE CASCADE\r\nON DELETE CASCADE\r\n";
                sql = @"CREATE TABLE [dbo].[FakturaPodlogaStavke](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[FakturaPodlogaId] [int] NOT NULL,
	[RedBroj] [int] NOT NULL,
	[Sifra] [int] NOT NULL,
	[Artikal] [nvarchar](13) NULL,
	[Naziv] [nvarchar](100) NOT NULL,
	[Tarifa] [nvarchar](4) NOT NULL,
	[Stopa] [decimal](5, 1) NOT NULL,
	[Kolicina] [decimal](12, 2) NOT NULL,
	[Rabat] [decimal](5, 2) NOT NULL,
	[Cena] [decimal](12, 4) NOT NULL,
	[CenaSaPdv] [decimal](12, 4) NOT NULL,
	[Konto] [nvarchar](10) NULL,
	[Objekat] [nvarchar](3) NULL
" + $", CONSTRAINT [PK_FakturaPodlogaStavke] PRIMARY KEY ([Id] ASC) {fk}" + ")";

                // The Access variant keeps [dbo]. and the bracketed types in the literal and
                // relies on ReplaceZagrade below to strip them before execution.
                if (conn.ConnectionString.ToLower().Contains(".mdb"))
                {
                    sql = @"CREATE TABLE [dbo].[FakturaPodlogaStavke](
	[Id] [int] IDENTITY(1,1) NOT NULL CONSTRAINT [PK_FakturaPodlogaStavke] PRIMARY KEY,
	[FakturaPodlogaId] [int] NOT NULL,
	[RedBroj] [int] NOT NULL,
	[Sifra] [int] NOT NULL,
	[Artikal] [nvarchar](13) NULL,
	[Naziv] [nvarchar](100) NOT NULL,
	[Tarifa] [nvarchar](4) NOT NULL,
	[Stopa] [decimal](5, 1) NOT NULL,
	[Kolicina] [decimal](12, 2) NOT NULL,
	[Rabat] [decimal](5, 2) NOT NULL,
	[Cena] [decimal](12, 4) NOT NULL,
	[CenaSaPdv] [decimal](12, 4) NOT NULL,
	[Konto] [nvarchar](10) NULL,
	[Objekat] [nvarchar](3) NULL
" + $" {fk}" + ")";

                    sql = ReplaceZagrade(sql);
                }

                conn.Execute(sql);

                // Seed template with fixed values; CreateAsync casts Tip to int and does not
                // insert NeAktivna.
                FakturaPodloga prazna = new FakturaPodloga
                {
                    Id = 1, 
                    Naziv = "Podloga 1",
                    Promena = 229,
                    Objekat = "40",
                    Tip = TipPodlogeEnum.FAKTURA,
                    Iznos = 0m,
                    NeAktivna = false
                };

                // samo da mi ne traje kreiranje podloge ostatak ide u paraleli
                Task.Run(async () =>
                {
                    // The task is not awaited, so KreirajTabele and the read that triggered it
                    // return before the seed row exists, and a failure inside CreateAsync does not
                    // reach the caller.
                    await CreateAsync(prazna);
                });
            }
        }

        /// <summary>
        /// Replace [ ] i dbo tj, za konverziju [dbo].[tabela1] u tabela1
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        string ReplaceZagrade(string sql)
        {
            // Example: [dbo].[FakturaPodlogaStavke]([Id] [int] becomes FakturaPodlogaStavke(Id
            // int; the [dbo]. prefix is removed first because stripping brackets first would leave
            // dbo. behind.
            sql = sql.Replace("[dbo].", "");
            sql = sql.Replace("[", "");
            sql = sql.Replace("]", "");
            return sql;
        }

        /// <summary>
        /// The caller supplies Id because FakturaPodloga.Id is not an identity column; the row is
        /// read back so the result holds the stored values, and NeAktivna and Stavke are not
        /// written.
        /// </summary>
        public async Task<FakturaPodloga> CreateAsync(FakturaPodloga podloga)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                await conn.ExecuteAsync(
                    $"INSERT INTO FakturaPodloga (Id, Naziv, Promena, Tip, Objekat, Iznos) values (@param0Id, @param1Naziv, @param2Promena, @param3Tip, @param4Objekat, @param5Iznos)"
                    ,
                    new { param0Id = podloga.Id, param1Naziv = podloga.Naziv, param2Promena = podloga.Promena, param3Tip = (int)podloga.Tip, param4Objekat = podloga.Objekat, param5Iznos = podloga.Iznos });

                return await conn.QueryFirstAsync<FakturaPodloga>("Select * from FakturaPodloga where Id = @id", new { id = podloga.Id });
            }
        }

        /// <summary>
        /// Kreira novu podlogu pravilnim povezivanjem sa podlogom
        /// </summary>
        /// <param name="dokument"></param>
        /// <param name="nazivPodloge"></param>
        /// <returns></returns>
        public async Task<FakturaPodloga> CreateFromFakturaAsync(string dokument, string nazivPodloge)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                // napravim novi ID za podlogu
                int id = conn.QueryFirstOrDefault<int>("select max(Id) as Id from FakturaPodloga");
                // The new Id is the current maximum plus one, e.g. a highest Id of 7 gives the new
                // template Id 8.
                id++;

                // Defaults used when no invoice matches dokument: Tip FAKTURA, Promena 229, no
                // Objekat, Iznos not set.
                FakturaPodloga rez = new FakturaPodloga() { Id = id, Naziv = nazivPodloge, Tip = TipPodlogeEnum.FAKTURA, Promena = 229 };

                // narinem stavku
                var racun = conn.QueryFirstOrDefault<Models.Faktura>(
                    "select broj as Id, * from RacunU0 where Dokument = @dokument", new { dokument });
                // When the invoice is found, its Objekat, Promena and Iznos (0 when null) replace
                // the defaults before the insert.
                if (racun is not null)
                {
                    rez.Objekat = racun.Objekat;
                    rez.Promena = (int)racun.Promena;
                    rez.Iznos = racun.Iznos.GetValueOrDefault(0.0m);
                }

                await conn.ExecuteAsync(
                    $"INSERT INTO FakturaPodloga (Id, Naziv, Promena, Tip, Objekat, Iznos) values (@param0Id, @param1Naziv, @param2Promena, @param3Tip, @param4Objekat, @param5Iznos)"
                    ,
                    new { param0Id = rez.Id, param1Naziv = rez.Naziv, param2Promena = rez.Promena, param3Tip = (int)rez.Tip, param4Objekat = rez.Objekat, param5Iznos = rez.Iznos });

                // The template is read back before any items are added; if no invoice was found it
                // is returned here without items.
                rez = await conn.QueryFirstAsync<FakturaPodloga>("Select * from FakturaPodloga where Id = @id", new { id = rez.Id });

                if (racun is null)
                    return rez;

                // Invoice lines are matched on broj equal to the invoice's Id, which the header
                // query above took from its broj column.
                var stavkeRacuna = (await conn.QueryAsync<Models.Racunu>(
                    "select redbroj AS Id, broj AS FakturaId, * from racunu Where Broj = @id order by redbroj", new { id = racun.Id })).ToList();

                foreach (Models.FakturaStavka rs in stavkeRacuna)
                {
                    var ns = new Models.Fakture.FakturaPodlogaStavka();
                    ns.RedBroj = rs.RedBroj;
                    ns.Sifra = rs.Sifra.GetValueOrDefault(0);
                    ns.Artikal = rs.Artikal;
                    ns.Naziv = rs.Opis;
                    ns.Tarifa = rs.Tarifa;
                    ns.Objekat = rs.Objekat;
                    // The negative Id marks an item not yet stored; the INSERT in
                    // CreateStavkaAsync omits Id, so the database assigns it.
                    ns.Id = -rs.RedBroj;
                    ns.Cena = rs.Cena.GetValueOrDefault();
                    // CenaSaPdv comes from the line's GetCenaSaPdv applied to Cena, with 0 passed
                    // when Cena is null.
                    ns.CenaSaPdv = rs.GetCenaSaPdv(rs.Cena.GetValueOrDefault(0.0m));
                    ns.FakturaPodlogaId = rez.Id;
                    ns.Kolicina = rs.Kolicina.GetValueOrDefault();
                    ns.Konto = rs.Konto;
                    ns.Rabat = rs.Rabat.GetValueOrDefault(0.0m);
                    // A null Stopa falls back to 21.0, while a null Kolicina or Cena becomes 0.
                    ns.Stopa = rs.Stopa.GetValueOrDefault(21.0m);
                    var stavka = ns;
                    // Each item is inserted on this same open connection, and the stored row
                    // returned is added to rez.Stavke.
                    var novaStavka = await CreateStavkaAsync(stavka, conn);
                    rez.Stavke.Add(novaStavka);
                }

                return rez;
            }
        }

        public async Task<FakturaPodloga> UpdateAsync(int id, FakturaPodloga podloga)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                // The row to change is chosen by the id argument rather than podloga.Id; Id itself
                // is not updated, and the stored row is read back by that id.
                await conn.ExecuteAsync(
                    $"UPDATE FakturaPodloga SET Naziv = @param1Naziv, Promena = @param2Promena, Tip = @param3Tip, Objekat = @param4Objekat, Iznos = @param5Iznos, NeAktivna = @param6NeAktivna Where Id = @param9Id"
                    ,
                    new { param0Id = podloga.Id, param1Naziv = podloga.Naziv, param2Promena = podloga.Promena, param3Tip = (int)podloga.Tip, param4Objekat = podloga.Objekat, param5Iznos = podloga.Iznos, param6NeAktivna = podloga.NeAktivna, param9Id = id });

                return await conn.QueryFirstAsync<FakturaPodloga>("Select * from FakturaPodloga where Id = @id", new { id });
            }
        }

        public async Task<FakturaPodlogaStavka> CreateStavkaAsync(FakturaPodlogaStavka stavka, IDbConnection con = null)
        {
            // A supplied connection is used and left open for its owner; only a connection opened
            // here goes into vlastita and is disposed at the end.
            var conn = con ?? _connectionFactory.GetOpenConnection();
            using IDbConnection vlastita = con is null ? conn : null;

            try
            {
                conn.QueryFirstOrDefault<int>("select max(Id) as Id from FakturaPodlogaStavke");
            }
            catch (Exception)
            {
            }

            // Id is omitted so the database assigns it; the row returned afterwards is the item
            // with the highest Id under the same FakturaPodlogaId, taken as the one just written.
            await conn.ExecuteAsync(
                $"INSERT INTO FakturaPodlogaStavke (Naziv, Artikal, Sifra, Objekat, Cena, CenaSaPdv, FakturaPodlogaId, RedBroj, Tarifa, Stopa, Kolicina, Rabat, Konto) values (@param01Naziv, @param02Artikal, @param03Sifra, @param04Objekat, @param05Cena, @param06CenaSaPdv, @param07FakturaPodlogaId, @param08RedBroj, @param09Tarifa, @param10Stopa, @param11Kolicina, @param12Rabat, @param13Konto)"
                ,
                new
                {
                    param01Naziv = stavka.Naziv,
                    param02Artikal = stavka.Artikal,
                    param03Sifra = stavka.Sifra,
                    param04Objekat = stavka.Objekat,
                    param05Cena = stavka.Cena,
                    param06CenaSaPdv = stavka.CenaSaPdv,
                    param07FakturaPodlogaId = stavka.FakturaPodlogaId,
                    param08RedBroj = stavka.RedBroj,
                    param09Tarifa = stavka.Tarifa,
                    param10Stopa = stavka.Stopa,
                    param11Kolicina = stavka.Kolicina,
                    param12Rabat = stavka.Rabat,
                    param13Konto = stavka.Konto
                });

            // da izlistam šta smo zapisali
            return await conn.QueryFirstAsync<FakturaPodlogaStavka>("Select * from FakturaPodlogaStavke where FakturaPodlogaId = @id order by Id desc", new { id = stavka.FakturaPodlogaId });
        }

        public async Task<FakturaPodlogaStavka> UpdateStavkaAsync(FakturaPodlogaStavka stavka)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                // Every column, including FakturaPodlogaId and RedBroj, is overwritten from
                // stavka, so the caller must send the full item; the row is matched by stavka.Id.
                await conn.ExecuteAsync(
                    $"UPDATE FakturaPodlogaStavke SET Naziv = @param01Naziv, Artikal = @param02Artikal, Sifra = @param03Sifra, Objekat = @param04Objekat, Cena = @param05Cena, CenaSaPdv = @param06CenaSaPdv, FakturaPodlogaId = @param07FakturaPodlogaId, RedBroj = @param08RedBroj, Tarifa = @param09Tarifa, Stopa = @param10Stopa, Kolicina = @param11Kolicina, Rabat = @param12Rabat, Konto = @param13Konto Where Id = @param99Id"
                    ,
                    new
                    {
                        param01Naziv = stavka.Naziv,
                        param02Artikal = stavka.Artikal,
                        param03Sifra = stavka.Sifra,
                        param04Objekat = stavka.Objekat,
                        param05Cena = stavka.Cena,
                        param06CenaSaPdv = stavka.CenaSaPdv,
                        param07FakturaPodlogaId = stavka.FakturaPodlogaId,
                        param08RedBroj = stavka.RedBroj,
                        param09Tarifa = stavka.Tarifa,
                        param10Stopa = stavka.Stopa,
                        param11Kolicina = stavka.Kolicina,
                        param12Rabat = stavka.Rabat,
                        param13Konto = stavka.Konto,
                        param99Id = stavka.Id
                    });

                return await conn.QueryFirstAsync<FakturaPodlogaStavka>("Select * from FakturaPodlogaStavke where Id = @id", new { id = stavka.Id });
            }
        }

        public async Task DeleteAsync(FakturaPodloga podloga)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                // When KreirajTabele created the tables, the ON DELETE CASCADE foreign key removes
                // the template's items; nothing here deletes them directly.
                await conn.ExecuteAsync(
                    $"DELETE FROM FakturaPodloga where Id = @id"
                    ,
                    new { id = podloga.Id });
            }
        }

        public async Task DeleteStavkaAsync(FakturaPodlogaStavka stavka)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                await conn.ExecuteAsync(
                    $"DELETE FROM FakturaPodlogaStavke where Id = @id"
                    ,
                    new { id = stavka.Id });
            }
        }

        private readonly IConnectionFactoryNorvovik _connectionFactory;
        private readonly ILogger _logger;
        /// <summary>
        /// Filled by GetPodlogeList and replaced on each call.
        /// </summary>
        private System.Collections.Generic.List<FakturaPodloga> _podloge;
        /// <summary>
        /// Holds every item of every template after GetPodlogeList or GetStavke, and GetStavke
        /// returns it while it is non-empty.
        /// </summary>
        private System.Collections.Generic.List<FakturaPodlogaStavka> _stavke;
    }
}
