/*
 * Reads and writes partner records in table Partneri, per-partner account rows in PartneriKonta
 * and supplier article codes in ArtikliDobavljac, using Dapper over connections from the injected
 * factory. Each public method opens its own connection in a using block and disposes it before
 * returning, so calls share no connection or transaction. Select lists alias columns to DTO
 * property names so Dapper can map them by name. Inserts cut text to fixed widths and, when a code
 * is already taken, derive the next one from the highest code below '6600'. Two readers build a
 * missing table, or add a missing column, and then run their query again.
 */
using Dapper;
using VelriTec.Application.Sifarnici.Dto;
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
    /// The only state is the connection factory and the logger. Every query runs on a fresh
    /// connection, so a check and the write that follows it (for example in the insert methods) run
    /// as separate statements.
    /// </summary>
    public class PartnerRepository :IPartnerRepository
    {
        private readonly IConnectionFactoryNorvovik _connectionFactory;
        private readonly ILogger<PartnerRepository> _logger;
        public PartnerRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<PartnerRepository> logger)
        {
            _connectionFactory = connectionFactory;
            _logger = logger;
        }

        /// <summary>
        /// Returns only accounts whose aktivan flag is nonzero. With Dapper's default buffered
        /// query, the rows are read in full before the connection is disposed.
        /// </summary>
        public async Task<IEnumerable<KontniPlan>> GetKontniPlanAsync()
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            return await con.QueryAsync<KontniPlan>("Select Konto, Opis, Analitika, Kupci, Dobavljaci From KontniPlan where aktivan <> 0");
        }

        public IEnumerable<KupacDto> GetKupci()
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            // Returns every partner, not only those flagged as customers, ordered by code. The
            // aliases map nazivFirme, regbroj, ulica and KontoK onto Naziv, Pdv, Adresa and
            // KontoKupca.
            return con.Query<KupacDto>("select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, partner2, KontoK as KontoKupca from Partneri Order by Partner");
        }
        public IEnumerable<DobavljacDto> GetDobavljaci()
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            // Unlike GetKupci, this keeps only rows whose dobavljac flag is nonzero, and it
            // selects ziroRacun and kontoD instead of partner2 and KontoK.
            return con.Query<DobavljacDto>("select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, ziroRacun, kontoD as KontoTroska from Partneri  where dobavljac <> 0 order by Partner");
        }

        public async Task<KupacDto> GetKupacAsync(string partner)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            // Returns null when no row has this exact code. The code is compared as a string, so
            // "0042" and "42" are different partners.
            return await con.QueryFirstOrDefaultAsync<KupacDto>("select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, partner2, KontoK as KontoKupca from Partneri Where Partner = @partner", new { partner });
        }

        public async Task<PartnerDto> GetDobavljacAsync(string partner)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            // Same supplier columns as GetDobavljacPartAsync, but mapped onto PartnerDto, so only
            // the properties PartnerDto shares with those aliases are filled.
            return await con.QueryFirstOrDefaultAsync<PartnerDto>("select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, ziroRacun, kontoD as KontoTroska from Partneri Where Partner = @partner", new { partner });
        }
        public async Task<DobavljacDto> GetDobavljacPartAsync(string partner)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            return await con.QueryFirstOrDefaultAsync<DobavljacDto>("select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, ziroRacun, kontoD as KontoTroska from Partneri Where Partner = @partner", new { partner });
        }
        public async Task<DobavljacDto> GetDobavljacByPibAsync(string pib)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            // The explicit null check makes sure partners without a PIB never match. When several
            // partners share a PIB, the first row the database returns wins, because the query has
            // no order.
            return await con.QueryFirstOrDefaultAsync<DobavljacDto>("select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, ziroRacun, kontoD as KontoTroska from Partneri  where not Pib is null and Pib = @pib", new { pib });
        }

        /// <summary>
        /// Picks one of three partner sets with the same supplier columns.
        /// </summary>
        public async Task<IEnumerable<DobavljacDto>> GetDobavljaciAsync(bool svi = false, bool kupci = false)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            string sql = "select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, ziroRacun, kontoD as KontoTroska from Partneri  where dobavljac <> 0 order by Partner";
            // svi takes precedence: with svi = true every partner is returned and kupci is
            // ignored. With only kupci = true the filter becomes Kupac <> 0, and with both false
            // it is dobavljac <> 0.
            if (svi)
            {
                sql = "select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, ziroRacun, kontoD as KontoTroska from Partneri  order by Partner";
            }
            else if (kupci)
            {
                sql = "select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, ziroRacun, kontoD as KontoTroska from Partneri  where Kupac <> 0 order by Partner";
            }
            return await con.QueryAsync<DobavljacDto>(sql);
        }

        public async Task<IEnumerable<KupacLiteDto>> GetKupciLiteAsync(bool aktivni)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            // When aktivni is true, only partners whose code appears in promet, racunu0 or robno
            // are kept; otherwise all partners are read. The ordering is appended to either text
            // below.
            string sql = aktivni ?
                "select [partner], nazivFirme as naziv, mesto, pib from Partneri where (partner in (select partner from promet)) or (partner in (select partner from racunu0)) or (partner in (select partner from robno)) "
                :
                "select [partner], nazivFirme as naziv, mesto, pib from Partneri ";
            var result = await con.QueryAsync<KupacLiteDto>(sql + " order by Partner");
            // Rows with a null code are dropped in memory after the query, so the result can be
            // shorter than the row count in Partneri.
            return result.Where(p => p.Partner != null);
        }

        public KupacDto GetKupac(string partner)
        {
            using IDbConnection db = _connectionFactory.GetOpenConnection();
            // Synchronous twin of GetKupacAsync with the same columns. It returns null when the
            // code is not found.
            return db.QueryFirstOrDefault<KupacDto>("select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, partner2, KontoK as KontoKupca from Partneri Where Partner = @partner", new { partner });
        }

        public PartnerDto GetPartnerDto(string partner)
        {
            using IDbConnection db = _connectionFactory.GetOpenConnection();
            // Maps the customer columns (partner2, KontoKupca) onto PartnerDto, while
            // GetDobavljacAsync fills the same type from the supplier columns.
            return db.QueryFirstOrDefault<PartnerDto>("select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, partner2, KontoK as KontoKupca from Partneri Where Partner = @partner", new { partner });
        }
        public async Task<PartnerDto> GetPartnerDtoAsync(string partner)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            return await con.QueryFirstOrDefaultAsync<PartnerDto>("select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, partner2, KontoK as KontoKupca from Partneri Where Partner = @partner", new { partner });
        }

        public async Task<IEnumerable<KupacDto>> GetKupciAsync(bool aktivni)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            string sql = aktivni ?
                "select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, partner2, KontoK as KontoKupca from Partneri where (partner in (select partner from promet)) or (partner in (select partner from racunu0)) or (partner in (select partner from robno)) Order by Partner"
                :
                "select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, partner2, KontoK as KontoKupca from Partneri Order by Partner";
            var result = await con.QueryAsync<KupacDto>(sql);
            // As in GetKupciLiteAsync, rows with a null code are removed after loading.
            return result.Where(p => p.Partner != null);
        }

        public async Task<KupacLiteDto> GetKupacLiteByPibAsync(string pib)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            string sql = "select [partner], nazivFirme as naziv, mesto, pib from Partneri ";
            // Matches on Pib without a null guard and without ordering, so the first matching row
            // is returned, or null when none match.
            return await con.QueryFirstOrDefaultAsync<KupacLiteDto>(sql + " where Pib = @pib", new { pib });
        }

        /// <summary>
        /// Inserts a partner flagged as both customer and supplier, and returns the code actually
        /// stored, which may differ from the one passed in.
        /// </summary>
        public async Task<string> InsertDobavljacAsync(DobavljacDto dobavljac)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            string sql = "select [partner], nazivFirme as naziv, mesto, pib from Partneri ";
            // Checks whether the requested code is already in use before choosing the code to
            // insert.
            var existing = await con.QueryFirstOrDefaultAsync<KupacLiteDto>(sql + " where Partner = @partner", new { dobavljac.Partner });
            if (existing != null)
            {
                // broj vec postoji
                var last = await con.QueryFirstOrDefaultAsync<KupacLiteDto>(sql + " where Partner < '6600' order by Partner desc");
                // The replacement code comes from the highest code that sorts below '6600' as a
                // string. Example: last "0042" has length 4, parses to 42, becomes 43 and is
                // padded to "0043". If the highest code does not parse as an integer, or no such
                // row exists, the caller's code is kept. PadLeft never shortens, so "9999" becomes
                // "10000".
                if (last != null)
                {
                    int len = last.Partner.Length;
                    if (int.TryParse(last.Partner, out int br))
                    {
                        br++;
                        dobavljac.Partner = string.Format("{0}", br).PadLeft(len, '0');
                    }
                }
            }
            string adresa = dobavljac.Ulica;
            // A null, empty or whitespace street becomes an empty string, so the length check
            // below never sees null.
            if (string.IsNullOrWhiteSpace(adresa))
            {
                adresa = "";
            }
            if (adresa.Length > 30)
            {
                adresa = adresa[..30];
            }
            // Street is cut to 30 characters, Mesto to 20 and Pib to 13; shorter or null values
            // pass through unchanged. Kupac and Dobavljac are both written as 1.
            await con.ExecuteAsync("INSERT Into Partneri (Partner, NazivFirme, Mesto, Ulica, Pib, KontoD, RegBroj, Kupac, Dobavljac) values (@partner, @nazivFirme, @mesto, @adresa, @pib, @kontoD, @pdvBroj, 1, 1)",
                new { dobavljac.Partner, nazivFirme = dobavljac.Naziv, Mesto = dobavljac.Mesto?.Length > 20 ? dobavljac.Mesto[..20] : dobavljac.Mesto, adresa, Pib = dobavljac.Pib?.Length > 13 ? dobavljac.Pib[..13] : dobavljac.Pib, kontoD = dobavljac.KontoTroska, pdvBroj = dobavljac.PdvBroj }
                );
            return dobavljac.Partner;
        }

        /// <summary>
        /// Follows the same code-selection and truncation steps as InsertDobavljacAsync. It writes
        /// Pdv into RegBroj and does not set KontoD.
        /// </summary>
        public async Task<string> InsertKupcaAsync(KupacDto kupac)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            string sql = "select [partner], nazivFirme as naziv, mesto, pib from Partneri ";
            var existing = await con.QueryFirstOrDefaultAsync<KupacLiteDto>(sql + " where Partner = @partner", new { kupac.Partner });
            if (existing != null)
            {
                // broj vec postoji
                var last = await con.QueryFirstOrDefaultAsync<KupacLiteDto>(sql + " where Partner < '6600' order by Partner desc");
                if (last != null)
                {
                    int len = last.Partner.Length;
                    if (int.TryParse(last.Partner, out int br))
                    {
                        br++;
                        kupac.Partner = string.Format("{0}", br).PadLeft(len, '0');
                    }
                }
            }
            string adresa = kupac.Ulica;
            if (string.IsNullOrWhiteSpace(adresa))
            {
                adresa = "";
            }
            if (adresa.Length > 30)
            {
                adresa = adresa[..30];
            }
            // Both role flags are set to 1 here too, so a partner inserted as a customer also
            // appears in the dobavljac <> 0 lists.
            await con.ExecuteAsync("INSERT Into Partneri (Partner, NazivFirme, Mesto, Ulica, Pib, RegBroj, Kupac, Dobavljac) values (@partner, @nazivFirme, @mesto, @adresa, @pib, @pdvBroj, 1, 1)",
                new { kupac.Partner, nazivFirme = kupac.Naziv, Mesto = kupac.Mesto?.Length > 20 ? kupac.Mesto[..20] : kupac.Mesto, adresa, Pib = kupac.Pib?.Length > 13 ? kupac.Pib[..13] : kupac.Pib, pdvBroj = kupac.Pdv }
                );
            return kupac.Partner;
        }

        /// <summary>
        /// Only a null code or "0000" triggers code selection; any other code is inserted exactly
        /// as given.
        /// </summary>
        public async Task<string> CreatePartnerAsync(Partneri kupac)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            if (kupac.Partner == null || kupac.Partner == "0000")
            {
                // novi partner sa nepostojećom šifrom
                string sql = "select [partner], nazivFirme as naziv, mesto, pib from Partneri ";
                var existing = await con.QueryFirstOrDefaultAsync<KupacLiteDto>(sql + " where Partner = @partner", new { kupac.Partner });
                // A null code cannot match through "Partner = @partner", so the null check forces
                // a new code. With "0000", a new code is chosen only when a partner with code
                // "0000" exists. When no code below '6600' exists, the code stays null or "0000".
                if (existing != null || kupac.Partner == null)
                {
                    // broj vec postoji ili nije dat
                    var last = await con.QueryFirstOrDefaultAsync<KupacLiteDto>(sql + " where Partner < '6600' order by Partner desc");
                    if (last != null)
                    {
                        int len = last.Partner.Length;
                        if (int.TryParse(last.Partner, out int br))
                        {
                            br++;
                            kupac.Partner = string.Format("{0}", br).PadLeft(len, '0');
                        }
                    }
                }
            }
            string adresa = kupac.Adresa;
            if (string.IsNullOrWhiteSpace(adresa))
            {
                adresa = "";
            }
            if (adresa.Length > 30)
            {
                adresa = adresa[..30];
            }
            // Writes neither accounts nor RegBroj; the same 30, 20 and 13 character limits apply
            // as in the other inserts.
            await con.ExecuteAsync("INSERT Into Partneri (Partner, NazivFirme, Mesto, Ulica, Pib, Kupac, Dobavljac) values (@partner, @nazivFirme, @mesto, @adresa, @pib, 1, 1)",
                new { kupac.Partner, nazivFirme = kupac.Naziv, Mesto = kupac.Mesto?.Length > 20 ? kupac.Mesto[..20] : kupac.Mesto, adresa, Pib = kupac.Pib?.Length > 13 ? kupac.Pib[..13] : kupac.Pib }
                );
            return kupac.Partner;
        }

        /// <summary>
        /// Updates a supplier only when its code already exists, and always returns the passed
        /// object.
        /// </summary>
        public async Task<DobavljacDto> UpdateDobavljacAsync(DobavljacDto dobavljac)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            string sql = "select [partner], nazivFirme as naziv, mesto, pib from Partneri ";
            // da vidim da li vec postoji
            var existing = await con.QueryFirstOrDefaultAsync<KupacLiteDto>(sql + " where Partner = @partner", new { dobavljac.Partner });
            if (existing != null)
            {
                string adresa = dobavljac.Ulica;
                if (string.IsNullOrWhiteSpace(adresa))
                {
                    adresa = "";
                }
                if (adresa.Length > 30)
                {
                    adresa = adresa[..30];
                }
                // The cut values are written back into the DTO, so the returned object carries the
                // same Mesto, Ulica and Pib that are stored.
                dobavljac.Mesto = dobavljac.Mesto?.Length > 20 ? dobavljac.Mesto[..20] : dobavljac.Mesto;
                dobavljac.Ulica = adresa;
                dobavljac.Pib = dobavljac.Pib?.Length > 13 ? dobavljac.Pib[..13] : dobavljac.Pib;
                // The update runs only when name, place, street or PIB differ from the row read
                // above.
                if (existing.Naziv != dobavljac.Naziv || existing.Mesto != dobavljac.Mesto || existing.Ulica != adresa || existing.Pib != dobavljac.Pib)
                {
                    // The WHERE clause uses the same code that is being set, so the code itself is
                    // not changed by this statement.
                    await con.ExecuteAsync("UPDATE Partneri SET Partner = @partner, NazivFirme = @nazivFirme, Mesto = @mesto, Ulica = @adresa, Pib = @pib, KontoD = @kontoD, RegBroj = @pdvBroj Where Partner = @partner",
                    new { dobavljac.Partner, nazivFirme = dobavljac.Naziv, dobavljac.Mesto, adresa = dobavljac.Ulica, dobavljac.Pib, kontoD = dobavljac.KontoTroska, pdvBroj = dobavljac.PdvBroj }
                    );
                }
            }
            return dobavljac;
        }

        /// <summary>
        /// Returns null when no partner has code sifra. Otherwise it writes the new PIB without
        /// shortening it and returns the earlier read with Pib replaced.
        /// </summary>
        public async Task<DobavljacDto> UpdatePartnerPib(string sifra, string pib)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            string sql = "select partner, nazivFirme as naziv, mesto, pib, regbroj as pdv, ulica as adresa, ziroRacun, kontoD as KontoTroska from Partneri ";
            // da vidim da li vec postoji
            var existing = await con.QueryFirstOrDefaultAsync<DobavljacDto>(sql + " where Partner = @sifra", new { sifra });
            if (existing != null)
            {
                con.Execute("update Partneri set Pib = @pib where Partner = @sifra", new { pib, sifra });
                existing.Pib = pib;
                return existing;
            }
            return null;
        }

        /// <summary>
        /// Proposes the next free partner code without reserving it, so two callers can receive the
        /// same value.
        /// </summary>
        public async Task<string> NextSifraPartneraAsync()
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            string sql = "select [partner], nazivFirme as naziv, mesto, pib from Partneri "; var last = await con.QueryFirstOrDefaultAsync<KupacLiteDto>(sql + " where Partner < '6600' order by Partner desc");
            if (last != null)
            {
                var posljednjaSifra = last.Partner;
                // When the highest code below '6600' is "6599", the code range below '6600' is
                // full in string order. The code is then taken from the row with the highest
                // PartnerId, whatever its code.
                if (posljednjaSifra == "6599")
                {
                    last = await con.QueryFirstOrDefaultAsync<KupacLiteDto>(sql + " order by PartnerId desc");
                    posljednjaSifra = last.Partner;
                }
                // The padding width comes from the row finally chosen. If its code does not parse,
                // that code is returned unchanged.
                int len = last.Partner.Length;
                if (int.TryParse(posljednjaSifra, out int br))
                {
                    br++;
                    last.Partner = string.Format("{0}", br).PadLeft(len, '0');
                }
                return last.Partner;
            }
            // An empty Partneri table yields "0001".
            return "0001";
        }

        /// <summary>
        /// Returns the article codes of one supplier, creating the table at most once when the
        /// first query fails with the checked error codes.
        /// </summary>
        public async Task<IEnumerable<ArtikalDobavljac>> GetArtikliDobavljacAsync(string dobavljac)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            // prosao limits table creation to a single attempt. A second failure with the same
            // code leaves the loop and returns an empty list.
            bool prosao = false;
            while (true)
            {
                try
                {
                    return await con.QueryAsync<ArtikalDobavljac>("Select * from ArtikliDobavljac where Dobavljac = @dobavljac", new { dobavljac });
                }
                catch (System.Data.OleDb.OleDbException e)
                {
                    // Only the first OLE DB error is inspected. If creating the table fails, the
                    // error is logged inside KreirajTabeluArtikliDobavljac, and the retried query
                    // then fails again and ends in the empty list.
                    if (e.Errors.Cast<System.Data.OleDb.OleDbError>().FirstOrDefault()?.SQLState == "3078" && !prosao)
                    {
                        prosao = true;
                        _logger.LogWarning("Tabelu ArtikliDobavljac nije moguće pronaći. Kreiram novu tabelu.");
                        KreirajTabeluArtikliDobavljac(con);
                        continue;
                    }
                    break;
                }
                catch (System.Data.SqlClient.SqlException e)
                {
                    if (e.Errors.Cast<System.Data.SqlClient.SqlError>().FirstOrDefault().Number == 208 && !prosao)
                    {
                        prosao = true;
                        KreirajTabeluArtikliDobavljac(con);
                        continue;
                    }
                    break;
                }
                catch (Exception ex)
                {
                    // Any other failure is logged and also turned into an empty list, so callers
                    // cannot tell a missing supplier from a read error.
                    _logger.LogError(ex, "Greška pri čitanju tabele ArtikliDobavljac");
                    break;
                }
            }
            return new List<ArtikalDobavljac>();
        }

        /// <summary>
        /// Runs three statements in order: create the table, add a unique index, then seed it from
        /// Artikli. Any exception is logged and not rethrown.
        /// </summary>
        private void KreirajTabeluArtikliDobavljac(IDbConnection con)
        {
            try
            {
                string sql = "CREATE TABLE ArtikliDobavljac (Id int not null identity(1,1), Sifra int, Dobavljac nvarchar(8) not null, SifraKodDobavljaca nvarchar(20), NazivKodDobavljaca nvarchar(60), CONSTRAINT PK_ArtikliDobavljac PRIMARY KEY (Id))";
                con.Execute(sql);
                // The unique index covers supplier, supplier code and supplier name together. Rows
                // that repeat only supplier and code are allowed as long as their names differ.
                sql = "CREATE UNIQUE INDEX IX_ArtikliDobavljacSifraKodDob ON ArtikliDobavljac (Dobavljac ASC, SifraKodDobavljaca ASC, NazivKodDobavljaca ASC)";
                con.Execute(sql);
                // Seeding takes one row per supplier and supplier-code pair, with the largest
                // Sifra. It skips null or empty supplier codes, supplier '0000', suppliers missing
                // from Partneri, and pairs already in the table.
                sql = "INSERT INTO ArtikliDobavljac (Sifra, Dobavljac, SifraKodDobavljaca) " +
                    $"select Max(Sifra) as Sifra, Dobavljac, SifraKodDobavljaca from Artikli as a " +
                    $"where (Not Dobavljac is null) and (not SifraKodDobavljaca is null) and (SifraKodDobavljaca <> '') and Dobavljac <> '0000'" +
                    $"    and a.Dobavljac in (Select Partner from Partneri)" +
                    $"    and not EXISTS (select Dobavljac, SifraKodDobavljaca from ArtikliDobavljac ad where ad.Dobavljac = a.Dobavljac and ad.SifraKodDobavljaca = a.SifraKodDobavljaca)" +
                    "group by  Dobavljac, SifraKodDobavljaca";
                con.Execute(sql);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Greška pri kreiranju tabele ArtikliDobavljac");
            }
        }

        /// <summary>
        /// Loads every account row of every partner into memory.
        /// </summary>
        public List<PartnerKonto> GetPartneriKonta()
        {
            using var con = _connectionFactory.GetOpenConnection();
            string sql = $"select Id, Partner, Konto, Tip, Objekat from PartneriKonta";
            return con.Query<PartnerKonto>(sql).ToList();
        }
        /// <summary>
        /// Returns the first account row for the partner, and null when there is none.
        /// </summary>
        public PartnerKonto GetPartnerKonto(string partner, TipKontaPartnera tip)
        {
            using (var con = _connectionFactory.GetOpenConnection())
            {
                bool prosao = false;
                while (true)
                {
                    try
                    {
                        string sql = "select * from PartneriKonta where partner = @partner";
                        var konto = con.QueryFirstOrDefault<PartnerKonto>(sql, new { partner });
                        // The row is read before the column check. When the Objekat column is
                        // missing, it is added and the loop reads the row again, so the returned
                        // row includes that column.
                        if (!Norvovik.Util.NorvovikKonekcija.PoljePostoji("Objekat", "PartneriKonta", con))
                        {
                            con.Execute("ALTER TABLE PartneriKonta ADD Objekat nvarchar(6) null");
                            continue;
                        }
                        return konto;
                    }
                    catch (System.Data.OleDb.OleDbException e)
                    {
                        // Besides the checked SQLState, a specific OLE DB error code also leads to
                        // creating the table. Any other error, or a repeat after one creation, is
                        // rethrown.
                        if (e.Errors.Cast<System.Data.OleDb.OleDbError>().FirstOrDefault()?.SQLState == "3078" || e.ErrorCode == -2147217865)
                        {
                            //kreiranje tabele
                            if (!prosao)
                            {
                                prosao = true;
                                string sql1 = "CREATE TABLE PartneriKonta (Id int identity(1,1) not null CONSTRAINT PK_PartneriKonta PRIMARY KEY, Partner nvarchar(8), Konto varchar(10), Tip TINYINT, Objekat nvarchar(6) null)";
                                con.Execute(sql1);
                                continue;
                            }
                        }
                        throw e;
                    }
                    catch (System.Data.SqlClient.SqlException e)
                    {
                        // For SQL Server, the same single creation attempt applies when the first
                        // error number is 208. The table is created with the Objekat column, so
                        // the column check then passes.
                        if (e.Errors.Cast<System.Data.SqlClient.SqlError>().FirstOrDefault()?.Number == 208)
                        {
                            //kreiranje tabele
                            if (!prosao)
                            {
                                prosao = true;
                                string sql1 = "CREATE TABLE PartneriKonta (Id int identity(1,1) not null, Partner nvarchar(8), Konto varchar(10), Tip TINYINT, Objekat nvarchar(6) null, " +
                           "CONSTRAINT [PK_PartneriKonta] PRIMARY KEY (Id ASC))";
                                con.Execute(sql1);
                                continue;
                            }
                        }
                        throw e;
                    }
                }
            }
        }
        /// <summary>
        /// An Id of zero or less means a new row; any other Id updates that row.
        /// </summary>
        public PartnerKonto InsertOrUpdatePartnerKonto(PartnerKonto partnerKonto)
        {
            using IDbConnection con = _connectionFactory.GetOpenConnection();
            if (partnerKonto.Id <= 0)
            {
                if (con.Execute("INSERT INTO PartneriKonta (Partner, Konto, Tip, Objekat) values (@p001Partner, @p002Konto, @p003Tip, @p004Objekat)",
                    new
                    {
                        p001Partner = partnerKonto.Partner,
                        p002Konto = partnerKonto.Konto,
                        p003Tip = partnerKonto.Tip,
                        p004Objekat = partnerKonto.Objekat
                    }) > 0)
                {
                    // The stored row is read back by partner and Tip so that the
                    // database-generated Id is returned. When several rows share partner and Tip,
                    // whichever row the database returns first is used.
                    return con.QueryFirstOrDefault<PartnerKonto>("select * from PartneriKonta where partner = @partner and Tip = @tip",
                        new
                        {
                            partnerKonto.Partner,
                            partnerKonto.Tip
                        });
                }
            }
            else
            {
                if (con.Execute("UPDATE PartneriKonta SET Partner = @p001Partner, Konto = @p002Konto, Tip = @p003Tip, Objekat = @p004Objekat Where Id = @p000id ",
                    new
                    {
                        p001Partner = partnerKonto.Partner,
                        p002Konto = partnerKonto.Konto,
                        p003Tip = partnerKonto.Tip,
                        p004Objekat = partnerKonto.Objekat,
                        p000id = partnerKonto.Id
                    }) > 0)
                {
                    // After an update, the row is reloaded by the new partner and Tip values, not
                    // by Id.
                    return con.QueryFirstOrDefault<PartnerKonto>("select * from PartneriKonta where partner = @partner and Tip = @tip",
                        new
                        {
                            partnerKonto.Partner,
                            partnerKonto.Tip
                        });
                }
            }
            // Reached when the insert or update affected no rows; the input object is returned
            // unchanged.
            return partnerKonto;
        }
    }
}
