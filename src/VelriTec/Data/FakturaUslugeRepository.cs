/*
 * Reads and writes invoice headers (table racunu0) and their line items (table racunu) through
 * Dapper, mostly over one connection opened in the constructor and shared by every call. The read
 * methods build a where clause from a filter with DokumentRepositoryUtil, while GetByIdAsync
 * assembles a full invoice from the company, partner, line and article rows. InsertDokument gives
 * a new header the next Broj, replaces a duplicate Dokument, inserts the header, rewrites amount
 * and dates with a backend-specific update, then hands the lines to CreateOrUpdateStavka and
 * reloads the result. Line numbers (redbroj) are numbered per invoice by taking the current
 * maximum and adding one. GetMaxRedBroj and UpdateIkofRef open their own short-lived connection
 * instead of using the shared one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Norvovik.Util;
using VelriTec.Application;
using VelriTec.Application.Faktura.Dto;
using VelriTec.Models;
using VelriTec.Repositories;
using Fiskalizacija;
using Fiskalizacija.Data.Sql;
using Microsoft.Extensions.Logging;

namespace VelriTec.Data;

public class FakturaUslugeRepository: IFakturaUslugeRepository
{          
    /// <summary>
    /// Supplies the shared connection, the company code read in GetByIdAsync, the company/year
    /// switch and the separate connections used by GetMaxRedBroj and UpdateIkofRef.
    /// </summary>
    private readonly IConnectionFactoryNorvovik _connectionFactory;        
    /// <summary>
    /// Opened once in the constructor and reused by most methods for the repository's lifetime;
    /// UpdateDokument starts its transaction on this same connection.
    /// </summary>
    private readonly IDbConnection _conn;
    private readonly ILogger<FakturaUslugeRepository> _logger;

    /// <summary>
    /// A line is identified by the pair broj (invoice number) and redbroj (line number within that
    /// invoice); only the listed columns are changed.
    /// </summary>
    private const string UpdateStavkaSql = "update racunu set sifra = @sifra, Kolicina = @kolicina, Cena = @cena, tarifa = @tarifa, stopa = @stopa, rabat = @rabat  where broj = @broj and redbroj = @redbroj";

    private const string UpdateIkofRefSql = "update racunu0 set IkofRef = @IkofRef where broj = @broj";

    /// <summary>
    /// Porez is written as the constant 1; iznos, artikal and konto are computed by the caller
    /// before this statement runs.
    /// </summary>
    private const string InsertStavkaSql =
        "insert into racunu (broj, redbroj, sifra, kolicina, cena, tarifa, stopa, rabat, opis, porez, iznos, artikal, konto, objekat, cenaSaPdv) " +
        "values (@broj, @redbroj, @sifra, @kolicina, @cena, @tarifa, @stopa, @rabat, @opis, 1, @iznos, @artikal, @konto, @objekat, @cenaSaPdv)";
        
    /// <summary>
    /// Datum, Valuta and DatumFiskal are not part of this insert; InsertDokument writes them with a
    /// follow-up update right after it.
    /// </summary>
    private const string InsertRacunSql = "insert into [RacunU0] ([Broj], [Dokument], [Dana], [Partner], [Iznos], [Placanje], [Objekat], [Protokol], [Knjizeno], [Promena], [TekstPre], [TekstPosle], [NacinOtpreme], " +
        "SaPorezom, [Opis], [TipkPdv], [TipuPdv], [Putnik], [Ikof], [Jikr], [QrCode], [BuCode], [TcrCode], [OperaterCode], [InvNum], [BrojNoCash], [BrojCash], [Konto], [Naslov], IkofRef) " +
        "values (@Id, @Dokument, @Dana, @Partner, @Iznos, @Placanje, @Objekat, @Protokol, @Knjizeno, @Promena, @TekstPre, @TekstPosle, @NacinOtpreme, " +
        "@SaPorezom, @Opis, @TipkPdv, @TipuPdv, @Putnik, @Ikof, @Jikr, @QrCode, @BuCode, @TcrCode, @OperaterCode, @InvNum, @BrojNoCash, @BrojCash, @Konto, @Naslov, @IkofRef)";

    /// <summary>
    /// The connection is opened here, so constructing the repository already requires the database
    /// to be reachable.
    /// </summary>
    public FakturaUslugeRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<FakturaUslugeRepository> logger)
    {            
        _connectionFactory = connectionFactory;
        _conn = _connectionFactory.GetOpenConnection();
        _logger = logger;
    }

    public async Task<IEnumerable<Racunu0>> GetAsync(FakturaFilter filter)
    {
        // The constant condition 1=1 gives the filter text from FilterToUslov a where clause to
        // extend even when it adds nothing; broj is aliased to Id for the model's key.
        var query = "select broj AS Id, * from racunu0 Where 1=1 ";
        query += DokumentRepositoryUtil.FilterToUslov(filter);
        query += " order by Datum, Dokument";

        return (await _conn.QueryAsync<Racunu0>(query)).ToList();
    }

    public async Task<IEnumerable<Racunu0>> GetPagedAsync(PagedFakturaInput filter)
    {
        var whereClause = "where 1=1 ";
        whereClause += DokumentRepositoryUtil.FilterToUslov(filter);

        // Uses the same filter text as GetAsync and the same datum, dokument ordering, so pages
        // follow the order of the full list.
        return await _conn.GetListPagedAsync<Racunu0>(filter.Page, filter.Size, whereClause, "datum, dokument");
    }

    public async Task<int> Count(IDokumentFilter filter)
    {
        var whereClause = "where 1=1 ";
        whereClause += DokumentRepositoryUtil.FilterToUslov(filter);

        // Builds the where clause exactly as GetPagedAsync does, so the count matches the paged
        // results for the same filter.
        return await _conn.RecordCountAsync<Racunu0>(whereClause);
    }

    public async Task<IDokumentZbir> SumIznos(IDokumentFilter filter)
    {
        // The sum runs through the factory rather than the shared connection; only the amount and
        // the total count are passed on.
        var zbirRaw = await DokumentRepositoryUtil.Sum("racunu0", _connectionFactory, filter);
        return new DokumentZbir(zbirRaw.Iznos, zbirRaw.TotalCount);
    }

    /// <summary>
    /// Finds the header by document number, then reloads it by Broj so the result carries full
    /// details; a missing row or a Broj of 0 returns null.
    /// </summary>
    public async Task<Racunu0> GetByDokumentAsync(string dokument)
    {
        var id = 0;
        var rac = await _conn.QueryFirstOrDefaultAsync<Racunu0>("select broj AS Id, * from racunu0 Where Dokument = @id", new { id = dokument });
        if (rac != null)
        {
            id = rac.Id;
        }
        if (id == 0)
            return null;
        return await GetByIdAsync(id);
    }

    /// <summary>
    /// With detalji true, also attaches the company with its bank accounts, the partner, the
    /// ordered lines and their articles. A missing header throws ArgumentOutOfRangeException. A
    /// failure while reading the company is only logged, and the invoice is returned with whatever
    /// company data was read.
    /// </summary>
    public async Task<Racunu0> GetByIdAsync(int id, bool detalji = true)
    {            
        Firma firma = null;
        var conn = _conn;
        if (detalji)
        {
            try
            {
                var sifra = _connectionFactory.FirmaSifra;
                // The same company row is mapped twice, as Firma for the header data and as
                // FirmaZiro for the bank accounts added to firma.ZiroRacuni.
                firma = await conn.QueryFirstOrDefaultAsync<Firma>(
                    "select firma as naziv, regbroj as pdv, * from firma where sifra = @sifra", new { sifra});
                var firmaZiro = conn.Query<FirmaZiro>("select * from firma where sifra = @sifra", new { sifra}).FirstOrDefault();
                if (firmaZiro != null)
                {
                    var ziroRacuni = firmaZiro.GetFirmaZiroRacuni(firma.Id);
                    foreach (var ziroRacun in ziroRacuni)
                    {
                        firma.ZiroRacuni.Add(ziroRacun);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogInformation("Firma nije pročitana");
            }
        }

        // The header is read after the company, so a failed company read does not stop the header
        // lookup.
        var racuni = await conn.QueryAsync<Racunu0>("select broj AS Id, * from racunu0 Where Broj = @id", new { id = id });
        var rac = racuni.FirstOrDefault();
        if (rac == null)
            throw new ArgumentOutOfRangeException("id");
        if (detalji)
        {
            // The partner is loaded by key from the header's Partner value.
            var kupac = await conn.GetAsync<Partneri>(rac.Partner);
            rac.Kupac = kupac;
            rac.Firma = firma;
            // Lines come back ordered by redbroj, with redbroj mapped to Id and broj to FakturaId.
            var racStavke = (await conn.QueryAsync<Racunu>("select redbroj AS Id, broj AS FakturaId, * from racunu Where Broj = @id order by redbroj", new { id = rac.Id })).ToList();
            rac.StavkeRac = racStavke;

            // All articles for the invoice come from one query and are matched to lines in memory
            // by Sifra; a line with no matching article keeps its Art unchanged.
            var artikli = (await conn.QueryAsync<Artikal>(DokumentRepositoryUtil.ArtikliZaStavkeSql("racunu"), new { broj = rac.Id})).ToList();

            foreach (var stavka in racStavke)
            {
                var artikal = artikli.FirstOrDefault(a => a.Id == stavka.Sifra);
                if (artikal != null)
                    stavka.Art = artikal;
            }
            
        }

        return rac;
    }

    public async Task<IEnumerable<Racunu0>> GetForPartnerAsync(string partner)
    {            
        // Returns every header for the partner with no ordering and no line details.
        var racuni = await _conn.QueryAsync<Racunu0>("select broj AS Id, * from racunu0 Where Partner = @id", new {id = partner});
        return racuni.ToList();
    }

    public void SetFirmaGodina(FirmaGodinaPar firmaGodinaPar)
    {
        // The year is passed on to the factory as text.
        _connectionFactory.SetFirmaGodina(firmaGodinaPar.FirmaSifra, firmaGodinaPar.Godina.ToString());
    }

    /// <summary>
    /// Finds the highest Dokument for the document type, optionally limited to one Objekat, and
    /// lets the type row from VrstePromena derive the next document number from it.
    /// </summary>
    public async Task<string> GetMaxDokumentZaPromenu(int? promenaId, string objekat = null)
    {
        var conn = _conn;
        var maxDokumentQuery = "SELECT Max(Dokument) from racunu0 Where Promena = @promenaId";
        if (!string.IsNullOrEmpty(objekat))
        {
            maxDokumentQuery = "SELECT Max(Dokument) from racunu0 Where Objekat = @objekat and Promena = @promenaId";
        }

        var br = await conn.QueryFirstOrDefaultAsync<string>(maxDokumentQuery, new { promenaId, objekat });
        var promena = await conn.QueryFirstOrDefaultAsync<Promene>("select * from VrstePromena where promena = @promenaId", new { promenaId });
        return promena.DajDokument(br);
    }

    public async Task<List<Racunu0>> InsertLista(List<Racunu0> lista)
    {
        // Invoices are inserted one at a time with no enclosing transaction, so a failure stops
        // the loop and leaves the earlier invoices stored.
        var racuni = new List<Racunu0>();
        foreach (var rac in lista)
        {
            racuni.Add(await InsertDokument(rac));
        }

        return racuni;
    }
        
    public async Task<Racunu0> InsertDokument(Racunu0 faktura)
    {            
        var conn = _conn;
        // The new Broj is the current maximum plus one; for example a maximum of 41 gives 42, and
        // an empty table gives 1.
        var maxBroj = await conn.QueryFirstOrDefaultAsync<int?>("SELECT Max(Broj) from racunu0");            
        var broj = (maxBroj ?? 0) + 1;
        try
        {
            faktura.Id = broj;

            // When the requested Dokument already exists, it is replaced by a number derived for
            // the invoice's Promena, without an Objekat restriction.
            var postojeći = await conn.QueryFirstOrDefaultAsync<string>("SELECT Dokument from racunu0 where Dokument = @dokument", 
                new {dokument = faktura.Dokument});
            if (!string.IsNullOrWhiteSpace(postojeći))
            {                    
                faktura.Dokument = await GetMaxDokumentZaPromenu(faktura.Promena);
            }

            // Lines are pointed at the new Broj before they are written, so they follow the
            // header's number.
            foreach (var stavka in faktura.StavkeRac)
            {
                stavka.FakturaId = broj;
            }

            // The copy normalises values: Datum and Valuta are cut to the date or default to
            // today, Dana defaults to 0, Knjizeno and Protokol are reset, and DatumFiskal is
            // truncated to whole seconds, for example 10:15:30.750 becomes 10:15:30.
            var rac = new Racunu0
            {
                Id = faktura.Id,
                Dokument = faktura.Dokument,
                Datum = faktura.Datum?.Date?? DateTime.Today,
                Valuta = faktura.Valuta?.Date ?? DateTime.Today,
                Dana = faktura.Dana?? 0,
                Partner = faktura.Partner,
                Promena = faktura.Promena,
                Opis = faktura.Opis,
                Placanje = faktura.Placanje,
                NacinOtpreme = faktura.NacinOtpreme,
                SaPorezom = faktura.SaPorezom,
                Objekat = faktura.Objekat,
                TipkPdv = faktura.TipkPdv,
                TipuPdv = faktura.TipuPdv,
                TekstPre = faktura.TekstPre,
                TekstPosle = faktura.TekstPosle,
                Iznos = faktura.Iznos,
                Knjizeno = false,
                Ikof = faktura.Ikof,
                InvNum = faktura.InvNum,
                Jikr = faktura.Jikr,
                TcrCode = faktura.TcrCode,
                QrCode = faktura.QrCode,
                BuCode = faktura.BuCode,
                OperaterCode = faktura.OperaterCode,
                DatumFiskal = faktura.DatumFiskal.GetValueOrDefault().Floor(TimeSpan.FromSeconds(1)),
                Naslov = faktura.Naslov,
                Putnik = faktura.Putnik,
                BrojCash = faktura.BrojCash,
                BrojNoCash = faktura.BrojNoCash,
                Konto = faktura.Konto,
                Protokol = 0,
                IkofRef = faktura.IkofRef,
                StavkeRac = faktura.StavkeRac
            };

            // A null SaPorezom is stored as true.
            await conn.ExecuteAsync(InsertRacunSql,
                new { rac.Id, rac.Dokument, rac.Dana, rac.Partner, rac.Iznos, rac.Placanje, rac.Objekat, Protokol = 0, Knjizeno = false, rac.Promena, rac.TekstPre, rac.TekstPosle, rac.NacinOtpreme, SaPorezom = rac.SaPorezom ?? true,
                    rac.Opis, rac.TipkPdv, rac.TipuPdv, rac.Putnik, rac.Ikof, rac.Jikr, rac.QrCode, rac.BuCode, rac.TcrCode, rac.OperaterCode, rac.InvNum, rac.BrojCash, rac.BrojNoCash,
                    rac.Konto, rac.Naslov, rac.IkofRef});

            // On Win connections the values are embedded as #yyyy/MM/dd# literals. DatumFiskal is
            // written only when its year is after 2021, which also skips the default value that a
            // missing fiscal date turns into.
            if (NorvovikKonekcija.ConTip == TipKonekcije.Win)
            {
                // Okidač triger nepravilno računa iznos pa ga zato radi ovo
                var datumFiskalSql = rac.DatumFiskal.GetValueOrDefault().ToString("# yyyy/MM/dd HH:mm:ss #", CultureInfo.InvariantCulture);
                var datumSql = rac.Datum.GetValueOrDefault().ToString("# yyyy/MM/dd #", CultureInfo.InvariantCulture);
                var valutaSql = rac.Valuta.GetValueOrDefault().ToString("# yyyy/MM/dd #", CultureInfo.InvariantCulture);
                // The amount uses two decimals and the invariant culture, for example 1234.5
                // becomes 1234.50; a null amount becomes 0.00.
                var iznos = rac.Iznos.GetValueOrDefault(0).ToString("0.00", CultureInfo.InvariantCulture);
                if(rac.DatumFiskal != null && rac.DatumFiskal.Value.Year > 2021)
                    conn.Execute("Update RacunU0 set Iznos = " + iznos + ", DatumFiskal = " + datumFiskalSql +
                                 ", Datum = " + datumSql + ", Valuta = " + valutaSql + " where Broj = @broj", new { broj });
                else
                    conn.Execute("Update RacunU0 set Iznos = " + iznos +
                                 ", Datum = " + datumSql + ", Valuta = " + valutaSql + " where Broj = @broj", new { broj });
            }
            else
            {
                // Other backends pass the same values as parameters, with DatumFiskal in a
                // separate update under the same year rule.
                conn.Execute("Update RacunU0 set Iznos = @iznos, Datum = @datum, Valuta = @valuta where broj = @broj", new { broj, rac.Iznos, rac.Datum, rac.Valuta});
                if (rac.DatumFiskal != null && rac.DatumFiskal.Value.Year > 2021)
                    conn.Execute("Update RacunU0 set DatumFiskal = @datumFiskal where broj = @broj",
                        new { broj, rac.Iznos, rac.Datum, rac.Valuta, rac.DatumFiskal });
            }
                
            // The lines are written after the header with no transaction, so each statement
            // commits on its own.
            await CreateOrUpdateStavka(conn, null, rac);          
        }
        catch (Exception e)
        {
            // The error is logged and rethrown; rows already written before the failure stay in
            // the database.
            _logger.LogError(e, "Greška kod kreiranja racunu0");
            throw;
        }
            

        // The invoice is reloaded with details so the caller gets the stored values, including any
        // renumbered Dokument.
        return await GetByIdAsync(faktura.Id);
    }

    /// <summary>
    /// The header update and, when stavke is true, the line writes share one transaction that is
    /// rolled back on any error; the reload runs after the commit.
    /// </summary>
    public async Task<Racunu0> UpdateDokument(Racunu0 faktura, bool stavke = true)
    {
        var conn = _conn;
        var trans = conn.BeginTransaction();
        try
        {
            await conn.UpdateAsync(faktura, trans);
            if (stavke)
            {
                await CreateOrUpdateStavka(conn, trans, faktura);
            }
            trans.Commit();
        }
        catch (Exception e)
        {
            trans.Rollback();                
            _logger.LogError(e, "RacunU0 UpdateDokument");
            throw;
        }

        return await GetByIdAsync(faktura.Id);
    }             

    /// <summary>
    /// Each line is either inserted with a new redbroj or updated by broj and redbroj. New numbers
    /// continue from the invoice's current maximum; for example, with a maximum of 3, two new lines
    /// get 4 and 5. A null line list returns right after the maximum is read.
    /// </summary>
    private async Task CreateOrUpdateStavka(IDbConnection con, IDbTransaction? trans, Racunu0 faktura)
    {
        string postojeciBrojQuery =
            "SELECT Max(redbroj) as br from racunu Where Broj = @broj";

        var rbr = await con.QueryFirstOrDefaultAsync<int?>(postojeciBrojQuery, new { broj = faktura.Id}, transaction: trans);
        // When the invoice has no lines yet, every line is inserted and its Id is overwritten;
        // this is how InsertDokument's lines are numbered 1, 2, 3 and so on.
        var novi = !rbr.HasValue || rbr.Value == 0;

        var listaStavki = faktura.StavkeRac;
        if (listaStavki is null)
        {
            return;
        }
            
        foreach (var stavka in listaStavki)
        {
            if (stavka.Id <= 0 || novi)
            {
                // The article supplies the stored artikal and konto values; without an article,
                // artikal falls back to the Sifra text and konto to 6122.
                var art = await con.QueryFirstOrDefaultAsync<ArtikalKonto>("select top 1 sifra as id, artikal, konto from artikli where sifra = @sifra",
                    new {sifra = stavka.Sifra }, trans);
                rbr = (rbr ?? 0) + 1;
                stavka.Id = rbr.GetValueOrDefault();
                
                // NPG connections use the parameterised insert, with iznos equal to Kolicina times
                // Cena rounded to four places and nulls counted as 0; for example 3 times 1.23456
                // gives 3.7037.
                if (NorvovikKonekcija.ConTip == TipKonekcije.NPG)
                {                            
                    await con.ExecuteAsync(InsertStavkaSql, new
                    {
                        broj = faktura.Id,
                        redbroj = stavka.Id,
                        stavka.Sifra,
                        Kolicina = stavka.Kolicina,
                        Cena = stavka.Cena,
                        tarifa = stavka.Tarifa,                            
                        stopa = stavka.Stopa,
                        rabat = stavka.Rabat,
                        opis = stavka.Opis,
                        iznos = Math.Round(stavka.Kolicina.GetValueOrDefault(0) * stavka.Cena.GetValueOrDefault(0), 4),
                        artikal = art == null ? stavka.Sifra.ToString() : art.Artikal,                        
                        konto = (art != null && !string.IsNullOrEmpty(art.Konto)) ? art.Konto : "6122",
                        objekat = faktura.Objekat,
                        cenaSaPdv = stavka.CenaSaPdv
                    }, trans);
                }
                else
                {
                    // Numbers are written as invariant-culture literals with fixed decimals
                    // (kolicina 3, cena and iznos 4, rabat 2), so 1.23456 is stored as 1.235; null
                    // values become 0.
                    var kolicina = stavka.Kolicina.GetValueOrDefault().ToString("0.000", CultureInfo.InvariantCulture);
                    var cena = stavka.Cena.GetValueOrDefault().ToString("0.0000", CultureInfo.InvariantCulture);
                    var rabat = stavka.Rabat.GetValueOrDefault(0).ToString("0.00", CultureInfo.InvariantCulture);
                    var iznos = decimal.Round((stavka.Cena * stavka.Kolicina).GetValueOrDefault(),4).ToString("0.0000", CultureInfo.InvariantCulture);
                    var cenaSaPdv = stavka.CenaSaPdv.ToString("0.0000", CultureInfo.InvariantCulture);
                    // pošto NPG driver ne radi u slučaju da Količina ima više od dve decimale ovo ipak je rađeno preko Dapper-a
                    var komanda = $"insert into racunu (broj, redbroj, sifra, kolicina, cena, tarifa, stopa, rabat, opis, porez, iznos, artikal, konto, objekat, cenaSaPdv) " +
                                  $"values (@broj, @redbroj, @sifra, {kolicina}, {cena}, @tarifa, @stopa, {rabat}, @opis, 1, {iznos}, @artikal, @konto, @objekat, {cenaSaPdv})";

                    // This insert is passed the transaction, like the NPG branch, so it runs
                    // inside any transaction the caller opened.
                    await con.ExecuteAsync(komanda, new { broj = faktura.Id, redbroj = stavka.Id, 
                        stavka.Sifra, 
                        tarifa = stavka.Tarifa,                            
                        stopa = stavka.Stopa,
                        opis = stavka.Opis,
                        artikal = art == null ? stavka.Sifra.ToString() : art.Artikal,                        
                        konto = (art != null && !string.IsNullOrEmpty(art.Konto)) ? art.Konto : "6122",
                        objekat = faktura.Objekat
                    }, trans);
                }
                
                
            }
            else
            {   
                // An existing line keeps its artikal, konto, iznos, objekat and cenaSaPdv; only
                // the columns named in UpdateStavkaSql change.
                await con.ExecuteAsync(UpdateStavkaSql, new
                {
                    broj = faktura.Id,
                    redbroj = stavka.Id,
                    stavka.Sifra,
                    Kolicina =  stavka.Kolicina,
                    Cena = stavka.Cena,
                    stavka.Tarifa,
                    stavka.Stopa,
                    stavka.Rabat,
                    stavka.Opis
                }, trans);
            }
                
        }
    }

    public async Task<int> GetMaxRedBroj(int? id)
    {            
        // Uses its own connection, disposed when the method returns, and returns the highest
        // RedBroj for the invoice plus one.
        using var con = _connectionFactory.GetOpenConnection();
        string postojeciBrojQuery =
            "SELECT Max(RedBroj) from racunu Where Broj = @broj";

        return await con.QueryFirstOrDefaultAsync<int>(postojeciBrojQuery, new { broj = id }) + 1;
    }

    /// <summary>
    /// Adds a single line to an existing invoice. It numbers the line after the current maximum,
    /// takes objekat from the header and applies the same article fallbacks, then always uses the
    /// parameterised insert with no transaction.
    /// </summary>
    public async Task<Racunu?> InsertStavka(Racunu stavka)
    {
        string postojeciBrojQuery =
            "SELECT Max(RedBroj) from racunu Where Broj = @broj";
        var conn = _conn;
        var rbr = await conn.QueryFirstOrDefaultAsync<int>(postojeciBrojQuery, new { broj = stavka.FakturaId }) + 1;

        var obj = await conn.QueryFirstOrDefaultAsync<string>("select objekat from racunu0 where broj = @broj", new {broj = stavka.FakturaId});
        var art = await conn.QueryFirstOrDefaultAsync<ArtikalKonto>("select top 1 sifra id, artikal, konto from artikli where sifra = @sifra",
            new { sifra = stavka.Sifra });
        stavka.Id = rbr;
        await conn.ExecuteAsync(InsertStavkaSql, new
        {
            broj = stavka.FakturaId,
            redbroj = stavka.Id,
            stavka.Sifra,
            kolicina = stavka.Kolicina,
            Cena = stavka.Cena,
            tarifa = stavka.Tarifa,                            
            stopa = stavka.Stopa,
            rabat = stavka.Rabat,
            opis = stavka.Opis,
            iznos = Math.Round(stavka.Kolicina.GetValueOrDefault(0) * stavka.Cena.GetValueOrDefault(0), 4),
            artikal = art == null ? stavka.Sifra.ToString() : art.Artikal,
            konto = (art != null && !string.IsNullOrEmpty(art.Konto)) ? art.Konto : "6122",
            objekat = obj,
            stavka.CenaSaPdv
        });
        // The line is read back from the table so the caller sees the stored row, including the
        // computed iznos, artikal and konto.
        return await conn.QueryFirstOrDefaultAsync<Racunu>(
            "select broj as FakturaId, redbroj as Id, * from racunu where broj = @FakturaId and redbroj = @Id", new { stavka.FakturaId, stavka.Id});
    }

    public async Task<int> UpdateStavka(Racunu stavka)
    {            
        // Writes the whole line object through the shared connection's generic UpdateAsync,
        // without a transaction.
        return await _conn.UpdateAsync(stavka);
    }

    public bool UpdateIkofRef(int broj, string ikofRef)
    {
        // Uses its own connection and reports true when at least one header row with that Broj was
        // updated.
        using var con = _connectionFactory.GetOpenConnection();
        return con.Execute(UpdateIkofRefSql, new
        {
            broj, ikofRef
        }) > 0;
    }
}
