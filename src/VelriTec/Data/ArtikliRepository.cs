/*
 * Reads and writes article data through Dapper: the article master table, stock rows per location,
 * supplier links, and next-code generation. Each method opens its own connection from the injected
 * factory and disposes it before returning, so no connection or transaction is shared between
 * calls. Lookups by receipt, service receipt or calculation number select article codes from the
 * document's line table and then load the matching article rows. Bulk insert adds articles that
 * are missing and records supplier links in the same pass. NewId is separate: it only proposes a
 * code and writes nothing.
 */
using System;
using Dapper;
using VelriTec.Models;
using VelriTec.Repositories;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace VelriTec.Data
{
    /// <summary>
    /// Article repository behind IArtikliRepository; it holds no state except the connection
    /// factory, so instances can be reused across calls.
    /// </summary>
    public class ArtikliRepository : IArtikliRepository
    {
        private readonly IConnectionFactoryNorvovik _connectionFactory;
        /// <summary>
        /// SQL that copies supplier, supplier code and supplier name pairs from calculation lines
        /// into ArtikliDobavljac, limited to article codes with no link yet; grouping keeps one row
        /// per distinct combination.
        /// </summary>
        private const string ArtikliDobavljacIzKalk = "Insert into ArtikliDobavljac (Sifra, Dobavljac, SifraKodDobavljaca, NazivKodDobavljaca)\r\nSelect km.Sifra, k.partner as Dobavljac, km.Artikal as SifraKodDobavljaca, km.Naziv as NazivKodDobavljaca\r\nFrom KalkMP0 as k inner join KalkMP km on k.Broj = km.Broj\r\nwhere Not Sifra in (select Sifra from ArtikliDobavljac)\r\ngroup by km.Sifra, k.partner, km.Artikal, km.Naziv";
        public ArtikliRepository(IConnectionFactoryNorvovik connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        public IEnumerable<Artikli> GetAll()
        {
            using var connection = _connectionFactory.GetOpenConnection();

            // sifra is aliased to id, and Kategorija and Grupa to the *Id names, so Dapper can
            // fill the model's key and foreign-key properties; the trailing * still returns every
            // original column.
            return connection.Query<Artikli>("select sifra as id, Kategorija as KategorijaId, Grupa as GrupaId, * from artikli order by sifra");
        }

        public async Task<IEnumerable<Artikli>> GetAllAsync()
        {
            using var conn = _connectionFactory.GetOpenConnection();
            return await conn.QueryAsync<Artikli>("select sifra as id, Kategorija as KategorijaId, Grupa as GrupaId, * from artikli order by sifra");
        }

        public async Task<Stanje> StanjeBySifra(int sifra, string objekat)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            // QueryFirstOrDefaultAsync returns null when the article has no stock row at that
            // location.
            return await conn.QueryFirstOrDefaultAsync<Stanje>("select * from stanje where sifra = @sifra and objekat = @objekat", new { sifra = sifra, objekat = objekat });
        }

        public async Task<IEnumerable<Stanje>> StanjeObjekatAsync(string objekat)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            return await conn.QueryAsync<Stanje>("select * from stanje where objekat = @objekat", new { objekat = objekat });
        }

        public IEnumerable<Barkodovi> BarkodoviByRacunBroj(int broj)
        {
            using var connection = _connectionFactory.GetOpenConnection();
            // First query collects the article codes on the receipt; Dapper expands the IN @sifre
            // list in the second query into one parameter per code.
            var sifre = connection.Query<int>("select sifra from racun where broj = @broj", new { Broj = broj });

            return connection.Query<Barkodovi>("select Sifra as Id, NazivArtikla Naziv, Barkod from artikli where sifra IN @sifre", new { sifre = sifre });
        }

        public IEnumerable<Artikli> ArtikliByRacunBroj(int broj)
        {
            using var connection = _connectionFactory.GetOpenConnection();
            // Same lookup as BarkodoviByRacunBroj, but as a single query with a subselect,
            // returning full article rows.
            return connection.Query<Artikli>("select sifra as Id, * from artikli where sifra IN  (select sifra from racun where broj = @broj) ", new { Broj = broj });
        }

        public IEnumerable<Barkodovi> BarkodoviByRacunUslugeBroj(int broj)
        {
            using var connection = _connectionFactory.GetOpenConnection();
            // Same pattern as BarkodoviByRacunBroj, but reads codes from the racunu table (service
            // receipts) instead of racun.
            var sifre = connection.Query<int>("select sifra from racunu where broj = @broj", new { Broj = broj });

            return connection.Query<Barkodovi>("select Sifra as Id, NazivArtikla Naziv, Barkod from artikli where sifra IN @sifre", new { sifre = sifre });
        }

        public IEnumerable<Artikli> ArtikliByRacunUslugeBroj(int broj)
        {
            using var connection = _connectionFactory.GetOpenConnection();
            return connection.Query<Artikli>("select sifra as Id, * from artikli where sifra IN  (select sifra from racunu where broj = @broj) ", new { Broj = broj });
        }

        public async Task<IEnumerable<Artikli>> ArtikliByRacunBrojAsync(int broj)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            return await conn.QueryAsync<Artikli>("select sifra as Id,* from artikli where sifra IN  (select sifra from racun where broj = @broj)", new { Broj = broj });
        }

        public async Task<IEnumerable<Artikli>> ArtikliByKalkMpBrojAsync(int broj)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            // Articles used on a retail calculation, found through its kalkmp lines.
            return await conn.QueryAsync<Artikli>("select sifra as Id, * from artikli where sifra IN (select sifra from kalkmp where broj = @broj)", new { Broj = broj });
        }

        public async Task<Artikli?> ArtikliBySifra(int sifra)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            return await conn.QueryFirstOrDefaultAsync<Artikli>(@"select sifra as Id, * from artikli where sifra = @sifra", new { sifra = sifra });
        }

        public async Task<Artikli?> ArtikliByBarkod(string barkod)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            return await conn.QueryFirstOrDefaultAsync<Artikli>(@"select sifra as Id, * from artikli where barkod = @barkod", new { barkod = barkod });
        }

        public async Task<IEnumerable<Artikli>> ArtikliByKalkVpBrojAsync(int broj)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            // Wholesale counterpart of ArtikliByKalkMpBrojAsync; it reads codes from the kalk
            // table.
            return await conn.QueryAsync<Artikli>("select sifra as Id,* from artikli where sifra IN (select sifra from kalk where broj = @broj) ", new { Broj = broj });
        }

        public async Task<IEnumerable<Artikli>> ArtikliPoListiSifaraAsync(IEnumerable<int> listaSifre)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            // Dapper expands the sequence into a parameter list, so the articles come back in one
            // round trip.
            return await conn.QueryAsync<Artikli>("select sifra as Id,* from artikli where sifra IN @sifre", new { sifre = listaSifre });
        }
        /// <summary>
        /// Runs the synchronous query on the calling thread and wraps the result in a completed
        /// task; the two wrappers below do the same.
        /// </summary>
        public Task<IEnumerable<Barkodovi>> BarkodoviByRacunBrojAsync(int broj)
        {
            return Task.FromResult(BarkodoviByRacunBroj(broj));
        }

        public Task<IEnumerable<Barkodovi>> BarkodoviByRacunUslugeBrojAsync(int broj)
        {
            return Task.FromResult(BarkodoviByRacunUslugeBroj(broj));
        }

        public Task<IEnumerable<Artikli>> ArtikliByRacunUslugeBrojAsync(int broj)
        {
            return Task.FromResult(ArtikliByRacunUslugeBroj(broj));
        }

        /// <summary>
        /// Inserts one article with art.Id as Sifra, then reads it back by that code, so the caller
        /// gets the row as stored, including column defaults.
        /// </summary>
        public async Task<Artikli?> InsertArtikal(Artikli art)
        {
            using var conn = _connectionFactory.GetOpenConnection();

            await conn.ExecuteAsync("insert into [Artikli] ([Sifra], [Artikal], [NazivArtikla], [Jm], [Tarifa], [Pakovanje], [Barkod], " +
                "[Dobavljac], [SifraKodDobavljaca], [Sastav], [Tezina], [NetoTezina], [TrPak], [Cena], [FakCena], [Rabat], [VpCena], [MpCena], [Kategorija], [ZemljaUvoza]) " +
                "values (@Id, @Artikal, @NazivArtikla, @Jm, @Tarifa, @Pakovanje, @Barkod, @Dobavljac, @SifraKodDobavljaca, @Sastav, " +
                "@Tezina, @NetoTezina, @TrPak, @Cena, @FakCena, @Rabat, @VpCena, @MpCena, @KategorijaId, @ZemljaUvoza)",
                new
                {
                    Id = art.Id,
                    Artikal = art.Artikal,
                    NazivArtikla = art.NazivArtikla,
                    Jm = art.Jm,
                    Tarifa = art.Tarifa,
                    Pakovanje = art.Pakovanje,
                    Barkod = art.Barkod,
                    Dobavljac = art.Dobavljac,
                    SifraKodDobavljaca = art.SifraKodDobavljaca,
                    Sastav = art.Sastav,
                    Tezina = art.Tezina,
                    NetoTezina = art.NetoTezina,
                    TrPak = art.TrPak,
                    Cena = art.Cena,
                    FakCena = art.FakCena,
                    Rabat = art.Rabat,
                    VpCena = art.VpCena,
                    MpCena = art.MpCena,
                    KategorijaId = art.KategorijaId,
                    ZemljaUvoza = art.ZemljaUvoza
                });

            return await conn.QueryFirstOrDefaultAsync<Artikli>(@"select sifra as Id, * from artikli where sifra = @sifra", new { sifra = art.Id });
        }

        public async Task<int> CreateArtikliDobavljacAsync(ArtikalDobavljac artikalDobavljac)
        {
            using var con = _connectionFactory.GetOpenConnection();
            // Returns whatever InsertAsync<int> yields for the row, which the list variant treats
            // as an id when it is above zero.
            return await con.InsertAsync<int>(artikalDobavljac);
        }

        /// <summary>
        /// Inserts the links one by one on a single connection and returns how many inserts
        /// reported a positive result, not how many were attempted.
        /// </summary>
        public async Task<int> CreateArtikliDobavljacListAsync(IEnumerable<ArtikalDobavljac> artikalDobavljac)
        {
            int brojac = 0;
            using var con = _connectionFactory.GetOpenConnection();
            foreach (var artikal in artikalDobavljac)
            {
                int rez = await con.InsertAsync<int>(artikal);
                if (rez > 0)
                    brojac++;
            }

            return brojac;
        }

        /// <summary>
        /// Adds each article that does not exist yet and ensures it has a supplier link. The
        /// returned list holds the stored row for every input with a non-zero Id, whether or not it
        /// already existed.
        /// </summary>
        public async Task<IEnumerable<Artikli>> InsertArtikliList(IEnumerable<Artikli> artikli)
        {
            List<Artikli> noviLista = new List<Artikli>();
            using var conn = _connectionFactory.GetOpenConnection();

            bool isAccess = false;
            // A connection string containing .MDB is treated as Access, which switches on the
            // price scaling below.
            if (conn.ConnectionString.ToUpper().Contains(".MDB"))
            {
                isAccess = true;
            }

            foreach (var art in artikli)
            {
                // Id 0 means no article code, so the item is skipped and does not appear in the
                // result.
                if (art.Id == 0)
                    continue;

                // Only an unknown code is inserted; an existing article is left as it is but still
                // goes on to the supplier-link step.
                if (await conn.QueryFirstOrDefaultAsync<Artikli>(@"select sifra as Id, * from artikli where sifra = @sifra", new { sifra = art.Id }) == null)
                {
                    // New rows get Status 1; null package, discount and wholesale and retail
                    // prices are written as 0.
                    await conn.ExecuteAsync("insert into [Artikli] ([Sifra], [Artikal], [NazivArtikla], [Jm], [Tarifa], [Pakovanje], [Barkod], " +
                        "[Dobavljac], [SifraKodDobavljaca], [Sastav], [Tezina], [NetoTezina], [TrPak], [Cena], [FakCena], [Rabat], NabCena, [VpCena], [MpCena], [Kategorija], [ZemljaUvoza], Status) " +
                        "values (@id, @artikal, @nazivArtikla, @jm, @tarifa, @pakovanje, @barkod, @dobavljac, @sifraKodDobavljaca, @sastav, " +
                        "@tezina, @netoTezina, @trPak, @cena, @fakCena, @rabat, @nabCena, @vpCena, @mpCena, @kategorija, @zemljaUvoza, 1)",
                        new
                        {
                            id = art.Id,
                            artikal = art.Artikal,
                            nazivArtikla = art.NazivArtikla,
                            jm = art.Jm,
                            tarifa = art.Tarifa,
                            pakovanje = art.Pakovanje??0,
                            barkod = art.Barkod,
                            dobavljac = art.Dobavljac,
                            sifraKodDobavljaca = art.SifraKodDobavljaca,
                            sastav = art.Sastav,
                            tezina = art.Tezina,
                            netoTezina = art.NetoTezina,
                            trPak = art.TrPak,
                            cena = art.Cena * (isAccess ? 10000 : 1),
                            fakCena = art.FakCena * (isAccess ? 10000 : 1),
                            rabat = art.Rabat ?? 0,
                            nabCena = art.NabCena * (isAccess ? 10000 : 1),
                            vpCena = art.VpCena ?? 0,
                            mpCena = art.MpCena ?? 0,
                            kategorija = art.KategorijaId,
                            zemljaUvoza = art.ZemljaUvoza
                        });
                    // For Access, Cena, FakCena and NabCena were inserted multiplied by 10000, and
                    // this update divides them back; for example, 12.5 is stored as 125000 and
                    // then becomes 12.5 again.
                    if (isAccess)
                    {
                        conn.Execute($"Update Artikli set Cena = Cena / 10000, FakCena = FakCena / 10000, NabCena = NabCena / 10000 where Sifra = {art.Id}");
                    }
                }

                // Rereads the article so the result reflects the database, covering both the new
                // and the already existing case.
                var novi = await conn.QueryFirstOrDefaultAsync<Artikli>(@"select sifra as Id, * from artikli where sifra = @sifra", new { sifra = art.Id });
                if (novi is not null && !string.IsNullOrWhiteSpace(art.Dobavljac))
                {
                    // With a supplier code, the link is matched on supplier plus supplier code;
                    // without one, on supplier plus article name. A new link is added only when no
                    // match exists.
                    if (!string.IsNullOrWhiteSpace(art.SifraKodDobavljaca))
                    {
                        var u = await conn.QueryFirstOrDefaultAsync<ArtikalDobavljac>("select Id, Sifra, Dobavljac, SifraKodDobavljaca, NazivKodDobavljaca from ArtikliDobavljac where Dobavljac = @dobavljac and SifraKodDobavljaca = @sifraKodDobavljaca",
                                                                         new
                                                                         {
                                                                             dobavljac = art.Dobavljac,
                                                                             sifraKodDobavljaca = art.SifraKodDobavljaca
                                                                         });
                        if (u is null)
                        {
                            // The article name is saved as the supplier's name for the item.
                            await conn.ExecuteAsync(@"INSERT INTO ArtikliDobavljac (Sifra, Dobavljac, SifraKodDobavljaca, NazivKodDobavljaca) values (@sifra, @dobavljac, @sifraKodDobavljaca, @nazivKodDobavljaca)",
                                                                        new
                                                                        {
                                                                            sifra = art.Id,
                                                                            dobavljac = art.Dobavljac,
                                                                            sifraKodDobavljaca = art.SifraKodDobavljaca,
                                                                            nazivKodDobavljaca = art.NazivArtikla
                                                                        });
                        }
                    }
                    else
                    {
                        var u = await conn.QueryFirstOrDefaultAsync<ArtikalDobavljac>("select Id, Sifra, Dobavljac, SifraKodDobavljaca, NazivKodDobavljaca from ArtikliDobavljac where Dobavljac = @dobavljac and NazivKodDobavljaca = @nazivKodDobavljaca",
                                                                                                     new { dobavljac = art.Dobavljac, nazivKodDobavljaca = art.NazivArtikla });
                        if (u is null)
                        {
                            await conn.ExecuteAsync(@"INSERT INTO ArtikliDobavljac (Sifra, Dobavljac, NazivKodDobavljaca) values (@sifra, @dobavljac, @nazivKodDobavljaca)",
                                            new
                                            {
                                                sifra = art.Id,
                                                dobavljac = art.Dobavljac,
                                                nazivKodDobavljaca = art.NazivArtikla
                                            });
                        }
                    }
                }
                noviLista.Add(novi);
            }

            return noviLista;
        }

        /// <summary>
        /// Proposes the next article code for a category and returns it with the category's
        /// settings; nothing is reserved or written.
        /// </summary>
        public async Task<ArtikalGeneratorId> NewId(int kategorija)
        {
            using var conn = _connectionFactory.GetOpenConnection();

            // novo za NORVOVIK SQL 
            KategorijeExtended? kateg = await conn.QueryFirstOrDefaultAsync<KategorijeExtended>("select Kategorija as Id, Ime as Naziv, * from kategorije where nivo = 4 and kategorija = @kategorija", new { kategorija = kategorija });

            // ako ne postoji kategorija za default vrednosti noviId - nivo 3 ili 2
            if (kateg == null) 
            {
                // Fallback settings used when no level-4 category matches: length 6, counter 0,
                // auto-increment on.
                kateg = new KategorijeExtended
                {
                    Id = 1,
                    Brojac = 0,
                    Duzina = 6,
                    Autoinc = true,
                    Nivo = 4,
                    Naziv = "Default",
                };
            }

            // Highest code in the category plus one, ignoring 9990, 9991 and 9992; an empty
            // category gives 1. Example: category maximum 1005 gives 1006.
            var newId = (await conn.QueryFirstOrDefaultAsync<int?>("select max(Sifra) as id from Artikli where kategorija = @kategorija and not (sifra in (9990, 9991, 9992))", new { kategorija = kategorija })??0) + 1;

            // dodato kada se promeni status artikla neaktivan u aktivan da se ne bi doslo do povratka stare sifre
            if (await conn.QueryFirstOrDefaultAsync<Artikli?>(@"select Sifra as id, * from Artikli where sifra = @id", new { id = newId }) is not null)
            {
                // If the candidate code is already taken, for instance by an article in another
                // category, the highest code across all articles plus one is used instead (again
                // ignoring the three reserved codes): 1006 taken with a global maximum of 2040
                // gives 2041.
                newId = (await conn.QueryFirstOrDefaultAsync<int?>("select max(Sifra) as id from Artikli where not (sifra in (9990, 9991, 9992))") ?? 0) + 1;
            }

            return new ArtikalGeneratorId(newId, kateg);
        }
    }
}
