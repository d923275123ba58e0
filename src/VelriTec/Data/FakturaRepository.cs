/*
 * Reads and writes invoice headers in table racun0 and their line items in table racun through
 * Dapper, on connections taken from the injected factory. Each public method opens its own
 * connection and disposes it before returning. InsertDokument and UpdateDokument write the header
 * and then call CreateOrUpdateStavka inside one transaction, commit, and then return a fresh copy
 * loaded through GetByIdAsync. The static NorvovikKonekcija.ConTip chooses between two SQL forms
 * for some writes: one binds values as parameters, the other writes them into the SQL text as
 * invariant-culture literals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using VelriTec.Models;
using VelriTec.Repositories;
using Fiskalizacija;
using Microsoft.Extensions.Logging;
using Norvovik.Util;
using VelriTec.Application;
using VelriTec.Application.Faktura.Dto;

namespace VelriTec.Data
{
    /// <summary>
    /// Repository for invoices whose header key is the racun0 column Broj, exposed as Id, and whose
    /// items are keyed by Broj plus RedBroj.
    /// </summary>
    public class FakturaRepository : IFakturaRepository
    {
        /// <summary>
        /// Supplies every connection, including the separate system connection used for firm data,
        /// and the FirmaSifra used in lookups and log messages.
        /// </summary>
        private readonly IConnectionFactoryNorvovik _connectionFactory;

        private readonly ILogger<FakturaRepository> _logger;

        /// <summary>
        /// Sets IkofRef on the single header whose broj matches; UpdateIkofRef reports whether any
        /// row changed.
        /// </summary>
        private const string UpdateIkofRefSql = @"update racun0 set IkofRef = @IkofRef where broj = @broj";
        /// <summary>
        /// Porez is always written as the constant 1; iznos must be computed by the caller, as
        /// CreateOrUpdateStavka on Jet and InsertStavka do.
        /// </summary>
        private const string InsertStavkaSql = "insert into racun (Broj, RedBroj, Sifra, Kolicina, Cena, Tarifa, Stopa, Rabat, Porez, Iznos, CenaSaPdv) values (@broj, @redbroj, @sifra, @kolicina, @cena, @tarifa, @stopa, @rabat, 1, @iznos, @cenaSaPdv)";
        /// <summary>
        /// Used by CreateOrUpdateStavka for items that already have a number; the row is located by
        /// broj together with redbroj, and porez is reset to 1.
        /// </summary>
        private const string UpdateStavkaSql = "update racun set sifra = @sifra, kolicina = @kolicina, cena = @cena, tarifa = @tarifa, stopa = @stopa, rabat = @rabat, porez = 1, iznos = @iznos, CenaSaPdv = @cenaSaPdv where broj = @broj and redbroj = @redbroj";
        private const string InsertRacunSql =
            @"insert into [Racun0] 
                      ([Broj], [Dokument], [Dana], [Partner], [Iznos], [Placanje], [Objekat], [Protokol], 
                       [Knjizeno], [Promena], [TekstPre], [TekstPosle], [NacinOtpreme], SaPorezom, [Opis], [TipkPdv], [TipuPdv],
                       [Putnik], [Ikof], [Jikr], [QrCode], [BuCode], [TcrCode], [OperaterCode], [InvNum], [BrojNoCash], [BrojCash], IkofRef ) 
                    values (@Id, @Dokument, @Dana, @Partner, @Iznos, @Placanje, @Objekat, @Protokol, 
                     @Knjizeno, @Promena, @TekstPre, @TekstPosle, @NacinOtpreme, @SaPorezom, @Opis, @TipkPdv, @TipuPdv,
                     @Putnik, @Ikof, @Jikr, @QrCode, @BuCode, @TcrCode, @OperaterCode, @InvNum, @BrojNoCash, @BrojCash, @IkofRef)";

        /// <summary>
        /// The logger is used only for the not-found message in GetByDokumentAsync and the failures
        /// in InsertDokument and UpdateDokument.
        /// </summary>
        public FakturaRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<FakturaRepository> logger)
        {
            _connectionFactory = connectionFactory;
            _logger = logger;
        }

        /// <summary>
        /// Builds a query from the optional criteria in filter, where the leading "1=1" lets each
        /// present criterion be appended with "and"; with an empty filter every header is returned,
        /// ordered by Datum and then Dokument.
        /// </summary>
        public async Task<IEnumerable<Faktura>> GetAsync(FakturaFilter filter)
        {
            using var conn = _connectionFactory.GetOpenConnection();

            // "broj as id" maps the key column onto Id, while * still brings every other column.
            var uslov = "select broj as id, * from racun0 Where 1=1 ";
            var parametri = new DynamicParameters();

            if (filter.PromenaId != null)
                uslov += $" and promena = {filter.PromenaId}";

            if (!string.IsNullOrEmpty(filter.Partner))
            {
                uslov += " and partner like @partner";
                // Partner is a prefix match: a filter value of "AB" is bound as "AB%", so "ABC"
                // and "AB" both match.
                parametri.Add("partner", filter.Partner + "%");
            }

            if (!string.IsNullOrEmpty(filter.Objekat))
            {
                uslov += " and objekat = @objekat";
                parametri.Add("objekat", filter.Objekat);
            }

            if (filter.OdDatuma.HasValue)
            {
                var datstr = filter.OdDatuma.FormatDatum();
                uslov += " and datum >= " + datstr;
            }

            return await conn.QueryAsync<Racun0>(uslov + " order by Datum, Dokument", parametri);
        }

        /// <summary>
        /// Where-clause text comes from filter.FilterToUslov appended to "where 1=1 ", and the page
        /// number, page size and ordering by datum, dokument are passed to the paging extension.
        /// </summary>
        public async Task<IEnumerable<Faktura>> GetPagedAsync(PagedFakturaInput filter)
        {
            var uslov = "where 1=1 ";
            using var conn = _connectionFactory.GetOpenConnection();
            uslov += filter.FilterToUslov();
            return await conn.GetListPagedAsync<Racun0>(filter.Page, filter.Size, uslov, "datum, dokument");
        }

        /// <summary>
        /// Uses the same where-clause construction as GetPagedAsync, so the count describes the
        /// same rows that are paged.
        /// </summary>
        public async Task<int> Count(IDokumentFilter filter)
        {
            var uslov = "where 1=1 ";
            using var conn = _connectionFactory.GetOpenConnection();
            uslov += filter.FilterToUslov();
            return await conn.RecordCountAsync<Racun0>(uslov);
        }

        /// <summary>
        /// Totals are computed by DokumentRepositoryUtil.Sum over racun0 with the same filter; only
        /// Iznos and TotalCount are carried into the result.
        /// </summary>
        public async Task<IDokumentZbir> SumIznos(IDokumentFilter filter)
        {
            var zbir = await DokumentRepositoryUtil.Sum("racun0", _connectionFactory, filter);
            return new DokumentZbir(zbir.Iznos, zbir.TotalCount);
        }
        
        /// <summary>
        /// Looks a header up by its Dokument text rather than by Broj; if several rows share it,
        /// the first returned is used, and when none exists the miss is logged with the firm code
        /// and null is returned.
        /// </summary>
        public async Task<Faktura> GetByDokumentAsync(string id)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            const string sql = @"
select broj as id, * from racun0 Where Dokument = @id";
            var racun = await conn.QueryAsync<Faktura>(sql, new { id });
            var rac = racun.FirstOrDefault();
            if (rac == null)
            {
                _logger.LogInformation("Ne postoji faktura " + id + " fg " + _connectionFactory.FirmaSifra);
                return null;
            }

            // The buyer comes from the shared Konstante.PartnerById query; if no partner matches,
            // Kupac is set to null.
            var kupac = (await conn.QueryAsync<Partneri>(Konstante.PartnerById, new { PartnerId = rac.Partner })).FirstOrDefault();
            rac.Kupac = kupac;

            // Items are tied to the header by Broj and sorted by redbroj; unlike GetByIdAsync this
            // path loads neither Firma nor the article of each item.
            const string sqlStavke = @"select redbroj as id, broj as FakturaId, * from racun Where Broj = @id order by redbroj";
            var stavke = (await conn.QueryAsync<FakturaStavka>(sqlStavke, new { id = rac.Id })).ToList();
            rac.Stavke = stavke;
            
            return rac;
        }
        
        
        /// <summary>
        /// With detalji false only the header row is returned, without Kupac, Firma or Stavke; with
        /// detalji true the firm is read first on the system connection, which is disposed before
        /// the document connection opens.
        /// </summary>
        public async Task<Faktura> GetByIdAsync(int id, bool detalji = true)
        {
            Firma firma = null;
            if (detalji)
            {
                using (var connNorvovik =
                       _connectionFactory.GetOpenNorvovikSysConnection())
                {

                    var firmaSifra = _connectionFactory.FirmaSifra;
                    // The firm row is selected by the factory's current FirmaSifra, with firma
                    // aliased to naziv and regbroj to pdv so they land in those properties.
                    firma = await connNorvovik.QueryFirstOrDefaultAsync<Firma>(@"select firma as naziv, regbroj as pdv, * from firma
  where sifra = @sifra", new { sifra = firmaSifra });
                    // The same firma row is read a second time as FirmaZiro, and the accounts it
                    // yields for firma.Id are appended to firma.ZiroRacuni.
                    var fzs = connNorvovik.Query<FirmaZiro>("select * from firma where sifra = @sifra",
                        new { sifra = firmaSifra });
                    var firmaZiro = fzs.FirstOrDefault();

                    if (firmaZiro != null)
                        foreach (var firmaZiroRacun in firmaZiro.GetFirmaZiroRacuni(firma.Id))
                            firma.ZiroRacuni.Add(firmaZiroRacun);
                }
            }

            using (var conn = _connectionFactory.GetOpenConnection())
            {
                const string sql = @"
select broj as id, *
from racun0 Where Broj = @id";
                var racun = await conn.QueryAsync<Faktura>(sql, new { id });


                // No header with this Broj yields null, whatever detalji is.
                var rac = racun.FirstOrDefault();
                if (rac == null)
                    return null;
                
                    if (detalji)
                {
                    var kupac = await conn.GetAsync<Partneri>(rac.Partner);
                    rac.Kupac = kupac;
                    
                    rac.Firma = firma;
                    const string sqlStavke = @"select redbroj as id, broj as FakturaId, *
                        from racun Where Broj = @id order by redbroj";
                    var stavke = await conn.QueryAsync<FakturaStavka>(sqlStavke, new { id = rac.Id });
                    var racStavke = stavke.ToList();
                    rac.Stavke = racStavke;
                    // All articles of the document are fetched in one query through a subquery on
                    // racun, then matched to items in memory by article Id equal to item Sifra; an
                    // item with no matching article keeps Art unset.
                    var artikli = (await conn.GetListAsync<Artikal>("where sifra in (select sifra from racun where Broj = @id)",
                        new { id = rac.Id })).ToList();

                    foreach (var stavka in racStavke)
                    {
                        var art = artikli.FirstOrDefault(a => a.Id == stavka.Sifra);
                        if (art != null)
                            stavka.Art = art;
                    }
                }

                return rac;
            }
        }

        /// <summary>
        /// Exact match on Partner, materialized into a list before the connection is disposed.
        /// </summary>
        public async Task<IEnumerable<Faktura>> GetForPartnerAsync(string partner)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            const string sql = @"select broj as id, * from racun0 Where Partner = @id";
            return (await conn.QueryAsync<Faktura>(sql, new { id = partner })).ToList();
        }


        /// <summary>
        /// Forwards the firm code and the year, converted to text, to the shared connection
        /// factory.
        /// </summary>
        public void SetFirmaGodina(FirmaGodinaPar firmaGodinaPar)
        {
            _connectionFactory.SetFirmaGodina(firmaGodinaPar.FirmaSifra, firmaGodinaPar.Godina.ToString());
        }
        
        /// <summary>
        /// Takes the largest Dokument for the promena, restricted to objekat when one is given, and
        /// hands it to DajDokument of the matching VrstePromena row, whose result is returned; with
        /// no rows maxDok is null.
        /// </summary>
        public async Task<string> GetMaxDokumentZaPromenu(int? promenaId, string objekat = null)
        {
            string dokument;
            using var con = _connectionFactory.GetOpenConnection();
            {
                var sql = "SELECT Max(Dokument) from racun0 Where Promena = @promenaId";
                if (!string.IsNullOrEmpty(objekat))
                {
                    sql = @"SELECT Max(Dokument) from racun0 Where Objekat = @objekat and Promena = @promenaId";
                }
                var maxDok = await con.QueryFirstOrDefaultAsync<string>(sql, new { objekat, promenaId });
                var vrstaDokumenta = await con.QueryFirstOrDefaultAsync<Promene>(@"select * from VrstePromena where promena = @promenaId",
                    new { promenaId });
                
                dokument = vrstaDokumenta.DajDokument(maxDok, objekat);
            }
            return dokument;
        }


        public async Task<Faktura> InsertDokument(Faktura faktura)
        {
            using (var con = _connectionFactory.GetOpenConnection())
            {
                // The next Broj is the current maximum plus one, read before the transaction
                // starts: with a largest Broj of 41 the new header gets 42, and an empty table
                // gives 1.
                var maxId = await con.QueryFirstOrDefaultAsync<int?>("SELECT Max(Broj) from racun0");
                maxId = (maxId ?? 0) + 1;

                // pocetak transakcije za dokument
                var tran = con.BeginTransaction();
                var broj = maxId.GetValueOrDefault();
                // An empty or null Naslov is replaced by the fixed default title before the header
                // is built.
                if (string.IsNullOrEmpty(faktura.Naslov))
                {
                    faktura.Naslov = "Ra\u010dun";
                }
                try
                {
                    faktura.Id = broj;
                    // Every item receives the new number as FakturaId before anything is written.
                    foreach (var stavka in faktura.Stavke)
                    {
                        stavka.FakturaId = broj;
                    }

                    
                    
                    
                    // A Racun0 passed in is used as it is; any other Faktura is copied, with a
                    // null Datum or Valuta becoming today's date, a null Dana becoming 0 and
                    // DatumFiskal passed through DatumExtensions.Floor with a one-second span.
                    var rac = faktura as Racun0 ??
                              new Racun0()
                              {
                                  Id = faktura.Id,
                                  Dokument = faktura.Dokument,
                                  Datum = (faktura.Datum ?? DateTime.Today).Date,
                                  Valuta = (faktura.Valuta ?? DateTime.Today).Date,
                                  Dana = faktura.Dana ?? 0,
                                  Partner = faktura.Partner,
                                  Promena = faktura.Promena,
                                  Opis = faktura.Opis,
                                  Placanje = faktura.Placanje,
                                  NacinOtpreme = faktura.NacinOtpreme,
                                  Objekat = faktura.Objekat,
                                  TipkPdv = faktura.TipkPdv,
                                  TipuPdv = faktura.TipuPdv,
                                  TekstPre = faktura.TekstPre,
                                  TekstPosle =faktura.TekstPosle,
                                  Naslov =faktura.Naslov,
                                  Iznos = faktura.Iznos,
                                  Knjizeno = faktura.Knjizeno,
                                  Putnik = faktura.Putnik,
                                  SaPorezom = faktura.SaPorezom,
                                  Ikof = faktura.Ikof,
                                  InvNum=faktura.InvNum,                                                                
                                  Jikr = faktura.Jikr,
                                  TcrCode = faktura.TcrCode,
                                    QrCode = faktura.QrCode,
                                    BuCode = faktura.BuCode,
                                    OperaterCode = faktura.OperaterCode,
                                    
                                    DatumFiskal = DatumExtensions.Floor(faktura.DatumFiskal.GetValueOrDefault(),TimeSpan.FromSeconds(1)),
                                    BrojCash=faktura.BrojCash,
                                    BrojNoCash=faktura.BrojNoCash,
                                    Konto = faktura.Konto,
                                    Protokol = 0,
                                    IkofRef = faktura.IkofRef
                              };
                    

                    // Protokol is always 0 and Knjizeno always false in the insert, whatever rac
                    // holds, and a null SaPorezom is stored as true.
                    await con.ExecuteAsync(InsertRacunSql, new
                    {
                        rac.Id, rac.Dokument, rac.Dana, rac.Partner, rac.Iznos, rac.Placanje, rac.Objekat, Protokol = 0,
                        Knjizeno = false, rac.Promena, rac.TekstPre, rac.TekstPosle, rac.NacinOtpreme,
                        SaPorezom = rac.SaPorezom ?? true, rac.Opis, rac.TipkPdv, rac.TipuPdv,
                        rac.Putnik, rac.Ikof, rac.Jikr, rac.QrCode,  rac.BuCode, rac.TcrCode, 
                        rac.OperaterCode, rac.InvNum, rac.BrojCash, rac.BrojNoCash, rac.IkofRef
                    }, tran);

                    // Iznos and the three dates are written by this separate update inside the
                    // same transaction, in the form the connection type requires.
                    string sqlUpdate;
                    if (NorvovikKonekcija.ConTip == TipKonekcije.Jet)
                    {
                        // On Access (Jet) the dates are rendered as #yyyy/MM/dd# literals in the
                        // invariant culture and the amount with two decimals, e.g. 1234.5 becomes
                        // 1234.50.
                        var datumFiskalSql = rac.DatumFiskal.GetValueOrDefault().ToString("# yyyy/MM/dd HH:mm:ss #",
                            CultureInfo.InvariantCulture);
                        // A null date goes through GetValueOrDefault and is therefore written as
                        // DateTime.MinValue.
                        var datumSql = rac.Datum.GetValueOrDefault().ToString("# yyyy/MM/dd #", CultureInfo.InvariantCulture);
                        var valutaSql = rac.Valuta.GetValueOrDefault().ToString("# yyyy/MM/dd #", CultureInfo.InvariantCulture);

                        var iznosSql = rac.Iznos.GetValueOrDefault().ToString("0.00", CultureInfo.InvariantCulture);
                        sqlUpdate = $@"Update Racun0 set Iznos = {iznosSql}, DatumFiskal = {datumFiskalSql}, Datum = {datumSql}, Valuta = {valutaSql} where Broj = @broj";

                        con.Execute(sqlUpdate, new { broj }, tran);

                    }
                    else
                    {
                        // On a non-Jet connection the four values are bound by name from the
                        // anonymous object, and the row is again located by broj.
                        sqlUpdate =
                            @"Update Racun0 set Iznos = @iznos, DatumFiskal = @datumFiskal, Datum = @datum, Valuta = @valuta where broj = @broj";

                        // SQL Server binds the same four values as parameters.
                        con.Execute(sqlUpdate, new { broj, rac.Iznos, rac.DatumFiskal, rac.Datum, rac.Valuta }, tran);

                    }
                    
                    // Items are written inside the same transaction, so a failure there rolls back
                    // the header as well.
                    await CreateOrUpdateStavka(con, tran, faktura);

                    tran?.Commit();
                }
                catch (Exception e)
                {
                    // The transaction is rolled back and the exception logged, then rethrown
                    // unchanged to the caller.
                    tran?.Rollback();
                    _logger.LogError(e, "Greška kod kreiranja KlakVp");
                    throw;
                }
            }

            // The document is reloaded with details after the connection is disposed, so the
            // caller receives the stored values, including the item numbers assigned during
            // insert.
            return await GetByIdAsync(faktura.Id);
        }

        public async Task<Faktura> UpdateDokument(Faktura faktura)
        {
            using (var con = _connectionFactory.GetOpenConnection())
            {
                // pocetak transakcije za dokument
                var trans = con.BeginTransaction();

                try
                {
                    // Only the fields listed here are copied from faktura into the entity passed
                    // to UpdateAsync, which locates the header through Id.
                    var racun = new Racun0()
                    {
                        Id = faktura.Id,
                        Dokument = faktura.Dokument, Datum = faktura.Datum, Valuta = faktura.Valuta, Dana = faktura.Dana,
                        Partner = faktura.Partner, Promena = faktura.Promena, Opis = faktura.Opis, Placanje = faktura.Placanje,
                        NacinOtpreme = faktura.NacinOtpreme, Objekat = faktura.Objekat, TipkPdv = faktura.TipkPdv, TipuPdv = faktura.TipuPdv,
                        TekstPre = faktura.TekstPre, TekstPosle = faktura.TekstPosle, Naslov = faktura.Naslov, Iznos = faktura.Iznos,
                        Knjizeno = faktura.Knjizeno, Putnik = faktura.Putnik, Protokol=faktura.Protokol
                    };

                    await con.UpdateAsync(racun, trans);
                    
                    // Items are written in the same transaction as the header; on any exception
                    // both are rolled back and the exception is rethrown.
                    await CreateOrUpdateStavka(con, trans, faktura);
                    
                    trans.Commit();
                }
                catch (Exception e)
                {
                    trans.Rollback();
                    _logger.LogError(e, "Faktura UpdateDokument");
                    throw;
                }
            }

            // Returns the stored state reloaded with details rather than the object passed in.
            return await GetByIdAsync(faktura.Id);
        }

        /// <summary>
        /// Decides item by item whether to insert or update, using the transaction passed in so the
        /// numbering read sees rows written earlier in the same transaction.
        /// </summary>
        private async  Task CreateOrUpdateStavka(IDbConnection con, IDbTransaction trans, Faktura faktura)
        {
            int? maxRedBroj;
            // dohvati max redbroj za dokument

            const string sqlMax = "SELECT Max(redbroj) as br from racun Where Broj = @broj";
            // A document without items yields null here, which the next line treats the same as 0.
            maxRedBroj = await con.QueryFirstOrDefaultAsync<int?>(sqlMax, new { broj = faktura.Id }, trans);

            // stavke za kreiranje su one za koje je RedniBroj ne postoji ili je nula (ako se kreira nova)
            var novi = maxRedBroj.GetValueOrDefault(0) == 0;
            // When the document has no items yet, every item is inserted whatever its Id;
            // otherwise items with Id zero or below are inserted and the rest updated. Example:
            // with a current maximum of 3 and item Ids 1, 0, 2, -1, the item with 0 gets 4, the
            // one with -1 gets 5, and items 1 and 2 are updated.
            foreach (var stavka in faktura.Stavke)
            {
                if (stavka.Id <= 0 | novi)
                {
                    maxRedBroj = maxRedBroj.GetValueOrDefault(0) + 1;

                    // The assigned number overwrites stavka.Id, so the caller's object carries the
                    // redbroj that was stored.
                    stavka.Id = maxRedBroj.GetValueOrDefault();

                    if (NorvovikKonekcija.ConTip == TipKonekcije.Jet)
                    {
                        // On Jet all values are bound as parameters, and iznos is kolicina times
                        // cena rounded to four decimals, with null quantity or price counted as 0.
                        await con.ExecuteAsync(InsertStavkaSql, new
                        {
                            broj = faktura.Id, redbroj = stavka.Id, stavka.Sifra, stavka.Kolicina, stavka.Cena,
                            stavka.Tarifa, stavka.Stopa, stavka.Rabat, iznos = Math.Round((stavka.Kolicina ?? 0) * (stavka.Cena ?? 0), 4),
                                                        stavka.CenaSaPdv
                        }, trans);
                    }
                    else
                    {                       
                        // string podatka idu u invariant kulturi - to je najbolja praksa
                        var kol = (stavka.Kolicina ?? 0).ToString("0.000", CultureInfo.InvariantCulture);
                        // Numbers are written into the SQL text with fixed decimals: Kolicina 2.5
                        // becomes 2.500, Cena 12.3 becomes 12.3000, a null Rabat becomes 0.00, and
                        // iznos 12.3 × 2.5 becomes 30.7500.
                        var cen = (stavka.Cena ?? 0).ToString("0.0000", CultureInfo.InvariantCulture);
                        var rab = (stavka.Rabat ?? 0).ToString("0.00", CultureInfo.InvariantCulture);
                        var iznosTekst = decimal.Round((stavka.Cena ?? 0) * (stavka.Kolicina ?? 0), 4)
                            .ToString("0.0000", CultureInfo.InvariantCulture);
                        var cenSaPdv = stavka.CenaSaPdv.ToString("0.0000", CultureInfo.InvariantCulture);
                        var sql =
                            $"insert into racun (broj, redbroj, sifra, kolicina, cena, tarifa, stopa, rabat, porez, iznos, cenaSaPdv) values (@broj, @redbroj, @sifra, {kol}, {cen}, @tarifa, @stopa, {rab}, 1, {iznosTekst}, {cenSaPdv})";

                        // Only the key columns, sifra, tarifa and stopa are bound; the numeric
                        // values are already part of the SQL text.
                        await con.ExecuteAsync(sql, new
                        {
                            broj = faktura.Id, redbroj = stavka.Id, stavka.Sifra,
                             stavka.Tarifa, stavka.Stopa
                        }, trans);
                    }
                    
                }

                else // postojece stavke samo update
                {
                    // Existing items are updated in place with the values carried by the item,
                    // including its own Iznos, which is not recomputed here.
                    await con.ExecuteAsync(UpdateStavkaSql, new
                    {
                        broj = faktura.Id, stavka.RedBroj, stavka.Sifra, stavka.Kolicina, stavka.Cena, stavka.Tarifa,
                        stavka.Stopa, stavka.Rabat, stavka.Iznos, stavka.Opis, stavka.CenaSaPdv
                    }, trans);
                }

                

            }
        }

        /// <summary>
        /// Returns the next free item number for document id, one more than its largest RedBroj:
        /// with a largest RedBroj of 7 the result is 8.
        /// </summary>
        public async Task<int> GetMaxRedBroj(int? id)
        {
            using (var con = _connectionFactory.GetOpenConnection())
            {
                const string sql = "SELECT Max(RedBroj) from racun Where Broj = @broj";
                var maxRedBr = await con.QueryFirstOrDefaultAsync<int>(sql, new { broj = id });
                ++maxRedBr;
                return maxRedBr;
            }
        }

        /// <summary>
        /// Inserts a single item on its own connection and without a transaction, numbering it one
        /// past the document's largest RedBroj and computing iznos as kolicina times cena rounded
        /// to four decimals.
        /// </summary>
        public async Task<FakturaStavka> InsertStavka(FakturaStavka stavka)
        {
            using (var conn = _connectionFactory.GetOpenConnection())
            {
                const string sql = "SELECT Max(RedBroj) from racun Where Broj = @broj";
                var maxRedBr = await conn.QueryFirstOrDefaultAsync<int>(sql, new { broj = stavka.FakturaId });
                ++maxRedBr;
                stavka.Id = maxRedBr;

                await conn.ExecuteAsync(InsertStavkaSql, new
                {
                    broj = stavka.FakturaId, redbroj = stavka.Id, stavka.Sifra, stavka.Kolicina, stavka.Cena, stavka.Tarifa, stavka.Stopa,
                    stavka.Rabat, iznos = Math.Round((stavka.Kolicina ?? 0) * (stavka.Cena ?? 0), 4), stavka.CenaSaPdv
                });
                
                // The stored row is read back so the result carries the database values, with
                // redbroj aliased to Id and broj to FakturaId.
                return await conn.QueryFirstOrDefaultAsync<FakturaStavka>("select redbroj as Id, broj as FakturaId, * from racun where broj = @FakturaId and redbroj = @Id", 
                    new { stavka.FakturaId, stavka.Id });
            }
        }

        /// <summary>
        /// Delegates to Dapper's UpdateAsync on the item entity and returns the number it reports.
        /// </summary>
        public async Task<int> UpdateStavka(FakturaStavka stavka)
        {
            using (var conn = _connectionFactory.GetOpenConnection())
            {
                return await conn.UpdateAsync(stavka);
            }
        }

        public bool UpdateIkofRef(int broj, string ikofRef)
        {
            using (var conn = _connectionFactory.GetOpenConnection())
            {
                // True when at least one header row with this broj was changed, false when none
                // matched.
                return conn.Execute(UpdateIkofRefSql, new { broj, ikofRef }) > 0;
            }
        }
    }
}
