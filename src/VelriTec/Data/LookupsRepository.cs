/*
 * Reads reference data from the database: accounts, change types, categories and groups, business
 * units, tax rates, articles and supplier article codes. Each query opens its own connection from
 * the injected factory and disposes it before returning. The instance keeps two caches. One is the
 * tax-rate list together with the date it was computed for: GetTarifeAsync fills it, and
 * GetTarifaAsync reads from it when the date matches. The other is the business-unit list, filled
 * by GetObjektiAsync or lazily by GetObjekat. GetArtikliDobavljacAsync creates and seeds its table
 * when a read reports it missing, then retries once.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

using VelriTec.Models;
using VelriTec.Repositories;
using Norvovik.Util;
using Microsoft.Extensions.Logging;

namespace VelriTec.Data
{
  public class LookupsRepository : ILookupsRepository
  {
    private readonly IConnectionFactoryNorvovik _connectionFactory;
    private readonly ILogger<LookupsRepository> _logger;

    /// <summary>
    /// Rates from the most recent GetTarifeAsync call, with Stopa already adjusted for
    /// _tarifeKesDatum; they hold only for that date.
    /// </summary>
    private List<Tarife> _tarifeKes;
    /// <summary>
    /// Date the cached rates were computed for; null until the first load, so the first
    /// GetTarifaAsync call always goes to the database.
    /// </summary>
    private DateTime? _tarifeKesDatum;
    /// <summary>
    /// Business units, filled by GetObjektiAsync or on first use by GetObjekat; no method here
    /// clears it, so later database changes are seen only after GetObjektiAsync runs again.
    /// </summary>
    private List<Objekti> _objektiKes;

    public LookupsRepository(IConnectionFactoryNorvovik connectionFactory,
      ILogger<LookupsRepository> logger)
    {
      _connectionFactory = connectionFactory;
      _logger = logger;
    }

    public async Task<IEnumerable<KontniPlan>> GetKontniPlanAsync()
    {
      using (var con = _connectionFactory.GetOpenConnection())
      {
        // Only active accounts (aktivan <> 0) are returned; Dapper buffers rows by default, so the
        // result stays usable after the using block disposes the connection.
        return await con.QueryAsync<KontniPlan>
        (
          "Select Konto, Opis, Analitika, Kupci, Dobavljaci From KontniPlan where aktivan <> 0"
        );
      }
    }

    /// <summary>
    /// Returns the rate whose Tarifa equals the code, or null when none matches. Example: after
    /// GetTarifeAsync() has loaded today's rates, a call with datum null compares today with today
    /// and is answered from memory.
    /// </summary>
    public async Task<Tarife> GetTarifaAsync(string tarifa, DateTime? datum = null)
    {
      // A non-empty cache is used only when it was loaded for the requested date.
      if (_tarifeKes != null && _tarifeKes.Count > 0 && _tarifeKesDatum == (datum ?? DateTime.Today))
      {
        return _tarifeKes.FirstOrDefault(t => t.Tarifa == tarifa);
      }

      // A null date means today's rates; the cache does not hold this date at this point, so the
      // list is read fresh.
      if (!datum.HasValue)
      {
        datum = DateTime.Today;
      }

      // GetTarifeAsync also replaces the cache, so a second call for the same date is served
      // without a query.
      var tarifeAsync = await GetTarifeAsync(datum);
      return tarifeAsync.FirstOrDefault(t => t.Tarifa == tarifa);
    }

    public async Task<IEnumerable<Promene>> GetPromene()
    {
      using (var con = _connectionFactory.GetOpenConnection())
      {
        var listaAsync = await con.GetListAsync<Promene>();
        // The whole list is materialized before the connection is disposed.
        return listaAsync.OrderBy(p => p.Id).ToList();
      }
    }

    /// <summary>
    /// Financial change types have codes below 100 and goods ones (GetRobnePromene) 100 or more, so
    /// together they split the table; by SQL comparison rules, rows with a null Promena fall in
    /// neither.
    /// </summary>
    public async Task<IEnumerable<Promene>> GetFinPromene()
    {
      const string predicate = "where Promena < 100";
      using (var con = _connectionFactory.GetOpenConnection())
      {
        var promeneAsync = await con.GetListAsync<Promene>(predicate, buffered: true);
        return promeneAsync.OrderBy(p => p.Id).ToList();
      }
    }

    public async Task<IEnumerable<Promene>> GetRobnePromene()
    {
      using (var con = _connectionFactory.GetOpenConnection())
      {
        var promeneAsync = await con.GetListAsync<Promene>("where Promena >= 100", buffered: true);
        return promeneAsync.OrderBy(p => p.Id).ToList();
      }
    }

    /// <summary>
    /// Only level-4 rows of kategorije count as categories; GetGrupe reads the level-2 rows of the
    /// same table.
    /// </summary>
    public IEnumerable<Kategorije> GetKategorije()
    {
      const string sql = "select kategorija as id, ime as naziv, nivo from kategorije where nivo = 4 Order by nivo, kategorija";
      using (var con = _connectionFactory.GetOpenConnection())
      {
        return con.Query<Kategorije>(sql);
      }
    }

    public IEnumerable<KategorijeExtended> GetKategorijeExt()
    {
      const string sql = "select kategorija as id, ime as naziv, nivo, Duzina, Brojac, Autoinc, Prefiks, Grupa as GrupaId from kategorije where nivo = 4 Order by nivo, kategorija";
      using (var con = _connectionFactory.GetOpenConnection())
      {
        return con.Query<KategorijeExtended>(sql);
      }
    }

    public IEnumerable<Kategorije> GetGrupe()
    {
      const string sql = "select kategorija as id, ime as naziv, nivo from kategorije where nivo = 2 Order by nivo, kategorija";
      using (var con = _connectionFactory.GetOpenConnection())
      {
        return con.Query<Kategorije>(sql);
      }
    }

    /// <summary>
    /// Synchronous load with no schema check; unlike GetObjektiAsync it does not touch the cache
    /// itself, though GetObjekat stores its result.
    /// </summary>
    public IEnumerable<Objekti> GetObjekti()
    {
      const string sql =
        "select objekat as Sifra, naziv as naziv, BuCode, Konto, Trosak as KontoNabavna, Realizac as KontoPrihod," +
        " RealizacijaNS as KontoPrihodNs, Rabat, RabatNs, Rabat0, Tip, TipCene from Objekat ";
      using (var con = _connectionFactory.GetOpenConnection())
      {
        return con.Query<Objekti>(sql);
      }
    }

    public async Task<IEnumerable<Objekti>> GetObjektiAsync()
    {
      const string sql =
        "select objekat as Sifra, naziv as naziv, BuCode, Konto, Trosak as KontoNabavna, Realizac as KontoPrihod," +
        " RealizacijaNS as KontoPrihodNs, Rabat, RabatNs, Rabat0, Tip, TipCene from Objekat ";
      
      using (var con = _connectionFactory.GetOpenConnection())
      {
        // The select below reads BuCode, so the column is added first when the table lacks it; the
        // check goes through NorvovikKonekcija rather than con.
        if (!NorvovikKonekcija.PoljePostoji("BuCode", "Objekat"))
          con.Execute("alter table Objekat add BuCode nvarchar(10), TcrCode nvarchar(10)");

        var listaAsync = await con.QueryAsync<Objekti>(sql);
        // Refreshes the cache that GetObjekat searches, so a later GetObjekat sees these rows
        // without another query.
        _objektiKes = listaAsync.ToList();
        return listaAsync;
      }
    }

    /// <summary>
    /// Loads every business unit synchronously on the first call, then only searches the cached
    /// list; returns null when no Sifra matches.
    /// </summary>
    public Objekti GetObjekat(string sifra)
    {
      if (_objektiKes == null)
      {
        _objektiKes = GetObjekti().ToList();
      }

      return _objektiKes.FirstOrDefault(o => o.Sifra == sifra);
    }

    /// <summary>
    /// Loads every rate with its base Stopa (ZbirnaStopa). For today that list is returned as is.
    /// For any other date, each tarifestope row whose period covers the date overrides Stopa for
    /// its code. Either way the result becomes the cache.
    /// </summary>
    public async Task<IEnumerable<Tarife>> GetTarifeAsync(DateTime? datum = null)
    {
      if (!datum.HasValue)
      {
        datum = DateTime.Today;
      }

      using (var con = _connectionFactory.GetOpenConnection())
      {
        var sqlTarife =
          "select Tarifa, TarifaA, NazivTarife, ZbirnaStopa as Stopa, KontoR_Prenet as KontoUlazniPdv," +
          " KontoR_VP as KontoIzlazniPdv, KontoR_MP as KontoUkalkulisani from Tarife Order by Tarifa";

        var sqlTarStope = "select * from tarifestope order by tarifa";

        var listaAsync = await con.QueryAsync<Tarife>(sqlTarife);
        var tarife = listaAsync.ToList();

        // Today's rates skip tarifestope entirely, so any dated override that covers today is not
        // applied.
        if (datum == DateTime.Today)
        {
          _tarifeKes = tarife;
          _tarifeKesDatum = datum;
          return tarife;
        }

        var tarStopeAsync = await con.QueryAsync<TarifeStope>(sqlTarStope);
        foreach (var tarStope in tarStopeAsync)
        {
          if (!tarStope.DatumDo.HasValue)
          {
            // An open-ended period runs to the end of time. For example, a row with DatumOd before
            // datum and no DatumDo covers every later date.
            tarStope.DatumDo = DateTime.MaxValue;
          }

          // Both ends are inclusive. When several rows for one code cover the date, the one read
          // last in the result wins.
          if (datum < tarStope.DatumOd || (datum > tarStope.DatumDo))
          {
            continue;
          }

          // Stope rows whose code has no matching Tarife row are ignored.
          Tarife tar = tarife.FirstOrDefault(t => t.Tarifa == tarStope.Tarifa);
          if (tar != null)
          {
            tar.Stopa = tarStope.Stopa;
          }
        }
        // The cache now holds rates for this date, and GetTarifaAsync returns them for this date.
        _tarifeKes = tarife;
        _tarifeKesDatum = datum;
        return tarife;
      }
    }

    /// <summary>
    /// With svi set, all columns of every article are returned. Otherwise only the 10000 codes most
    /// used in RobnoStavke, plus any code found in RacunU, with a fixed column list.
    /// </summary>
    public async Task<IEnumerable<Artikli>> GetArtikliAsync(bool svi = false)
    {
      using (var con = _connectionFactory.GetOpenConnection())
      {
        if (svi)
        {
          return await con.QueryAsync<Artikli>("select sifra as id, Kategorija as KategorijaId, Grupa as GrupaId, * from artikli order by sifra");
        }

        return await con.QueryAsync<Artikli>
        (
          "select Sifra as Id, Artikal, Barkod, Jm, NazivArtikla, Tarifa, Kategorija as KategorijaId, Dobavljac, SifraKodDobavljaca," +
          " Sastav, Pakovanje, TrPak, Tezina, NetoTezina, Cena, FakCena, Rabat, ZemljaUvoza" +
          " from artikli where sifra in (select top 10000 sifra from RobnoStavke group by sifra Order by Count(1) desc ) or sifra in (select Sifra from RacunU group by sifra) order by sifra"
        );
      }
    }

    /// <summary>
    /// Returns the supplier's rows, or an empty list after logging when the read fails. prosao
    /// limits table creation to one attempt, so a failed creation cannot loop.
    /// </summary>
    public async Task<IEnumerable<ArtikalDobavljac>> GetArtikliDobavljacAsync(string dobavljac)
    {
      const string sql = "Select * from ArtikliDobavljac where Dobavljac = @dobavljac";
      using (var con = _connectionFactory.GetOpenConnection())
      {
        var prosao = false;

        while (true)
        {
          try
          {
            return await con.QueryAsync<ArtikalDobavljac>(sql, new { dobavljac });
          }
          catch (OleDbException ex)
          {
            var dbError = ex.Errors.Cast<OleDbError>().FirstOrDefault();
            // SQLState 3078 is the OleDb case the warning treats as a missing table.
            if (dbError?.SQLState == "3078" && prosao == false)
            {
              prosao = true;
              _logger.LogWarning("Tabelu ArtikliDobavljac nije moguće pronaći. Kreiram novu tabelu.");
              // The retry runs on the same open connection. If creation failed, it is only logged
              // there, so the retry fails again and ends in the logged error below.
              KreirajTabeluArtikliDobavljac(con);
              continue;
            }
            _logger.LogError(ex,
              "Greška pri čitanju tabele ArtikliDobavljac");
            break;
          }
          catch (SqlException ex)
          {
            SqlError sqlError = ex.Errors.Cast<SqlError>().FirstOrDefault();

            // SQL Server error 208 means an invalid object name, that is a missing table; this
            // path creates the table without logging a warning.
            if (sqlError.Number == 208 && prosao == false)
            {
              prosao = true;
              KreirajTabeluArtikliDobavljac(con);
              continue;
            }
            _logger.LogError(ex,
              "Greška pri čitanju tabele ArtikliDobavljac");
            break;
          }
          catch (Exception ex)
          {
            _logger.LogError(ex,
              "Greška pri čitanju tabele ArtikliDobavljac");
            break;
          }
        }

        return new List<ArtikalDobavljac>();
      }
    }

    /// <summary>
    /// Creates the table and a unique index on supplier, supplier code and name, then seeds it from
    /// Artikli. Errors are logged and not rethrown, so a failure after the CREATE leaves the
    /// earlier steps applied.
    /// </summary>
    private void KreirajTabeluArtikliDobavljac(IDbConnection con)
    {
      try
      {
        var sql = "CREATE TABLE ArtikliDobavljac (Id int not null identity(1,1), Sifra int, Dobavljac nvarchar(8) not null, SifraKodDobavljaca nvarchar(20), NazivKodDobavljaca nvarchar(60), CONSTRAINT PK_ArtikliDobavljac PRIMARY KEY (Id))";
        con.Execute(sql);

        sql ="CREATE UNIQUE INDEX IX_ArtikliDobavljacSifraKodDob ON ArtikliDobavljac (Dobavljac ASC, SifraKodDobavljaca ASC, NazivKodDobavljaca ASC)";
        con.Execute(sql);

        // Seeds one row per supplier and supplier-code pair with the highest Sifra. It skips empty
        // codes, supplier '0000', suppliers missing from Partneri and pairs already present.
        sql = "INSERT INTO ArtikliDobavljac (Sifra, Dobavljac, SifraKodDobavljaca) \r\n" +
              "select Max(Sifra) as Sifra, Dobavljac, SifraKodDobavljaca from Artikli as a \r\n" +
              "where (Not Dobavljac is null) and (not SifraKodDobavljaca is null) and (SifraKodDobavljaca <> '') and Dobavljac <> '0000'\r\n" +
              "    and a.Dobavljac in (Select Partner from Partneri)\r\n" +
              "    and not EXISTS (select Dobavljac, SifraKodDobavljaca from ArtikliDobavljac ad where ad.Dobavljac = a.Dobavljac and ad.SifraKodDobavljaca = a.SifraKodDobavljaca)\r\n" +
              "group by  Dobavljac, SifraKodDobavljaca";
        con.Execute(sql);

      }
      catch (Exception ex)
      {
        _logger.LogError(ex, "Greška pri kreiranju tabele ArtikliDobavljac");
      }
    }
  }
}
