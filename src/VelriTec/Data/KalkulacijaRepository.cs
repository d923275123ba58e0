/*
 * Purchase costings: retail in KalkMP0/KalkMp (KalkulacijaRepository) and wholesale in Kalk0/Kalk
 * (KalkulacijaVpRepository). Both tables have the same layout, so one base class holds the SQL and
 * takes the table names. Each call opens and disposes its own connection. A document is inserted
 * header first and then line by line without a transaction; the caller removes a partly written
 * document with DeleteSaStavkamaAsync.
 */
using Dapper;
using VelriTec.Application;
using VelriTec.Models;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace VelriTec.Data
{
    /// <summary>
    /// Retail costing contract. GetAsync, GetIznosPoProdajnim and SetRefKey are implemented in
    /// KalkulacijaRepository itself. The other members come from KalkulacijaRepositoryBase, apart
    /// from InsertDokument, which each class adds for its own model type.
    /// </summary>
    public interface IKalkulacijaRepository
    {
        Task<IEnumerable<Kalkulacija>> GetAsync(DokumentFilter filter);
        Task<decimal> GetIznosPoProdajnim(int id);
        void SetRefKey(int id, string refKey);
        Task<bool> GetFakturaPartnerPostoji(string partner, string brFakture);
        Task<string> GetMaxDokumentZaPromenu(int? promenaId, string objekat = null);
        Task<Kalkulacija> InsertDokument(Kalkulacija kalkulacija);
        Task DeleteSaStavkamaAsync(int id);
        void KreirajIndex();
    }

    /// <summary>
    /// Wholesale costing contract, a subset of the retail one. Everything except InsertDokument is
    /// served by KalkulacijaRepositoryBase working on the Kalk0/Kalk tables.
    /// </summary>
    public interface IKalkulacijaVpRepository
    {
        Task<bool> GetFakturaPartnerPostoji(string partner, string brFakture);
        Task<string> GetMaxDokumentZaPromenu(int? promenaId, string objekat = null);
        Task<KalkulacijaVp> InsertDokument(KalkulacijaVp kalkulacija);
        Task DeleteSaStavkamaAsync(int id);
        void KreirajIndex();
    }

    public class KalkulacijaRepository : KalkulacijaRepositoryBase, IKalkulacijaRepository
    {
        /// <summary>
        /// KalkMP0 is the header table, KalkMp the line table, and KALKMPSIFRA the name of the line
        /// index that KreirajIndex drops and recreates.
        /// </summary>
        public KalkulacijaRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<KalkulacijaRepository> logger)
            : base(connectionFactory, logger, "KalkMP0", "KalkMp", "KALKMPSIFRA")
        {
        }

        public async Task<IEnumerable<Kalkulacija>> GetAsync(DokumentFilter filter)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            // broj, sif_val and u_objekat are aliased to the model's Id, SifVal and UObjekat, and
            // * then brings in every column under its own name. The "where 1=1" gives a complete
            // where clause, so the text from filter.FilterToUslov() can be appended directly after
            // it.
            var sql = $"select broj as Id, sif_val as SifVal, u_objekat as UObjekat, * from {_tabela} where 1=1 " + filter.FilterToUslov() + " order by datum, dokument";
            return (await conn.QueryAsync<Kalkulacija>(sql)).ToList();
        }

        /// <summary>
        /// Vrijednost kalkulacije po prodajnim cijenama (količina × cijena).
        /// </summary>
        public async Task<decimal> GetIznosPoProdajnim(int id)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            // SUM over a document with no lines returns NULL, which becomes 0. Example: lines of 2
            // × 10.00 and 3 × 5.00 give 35.00.
            return await conn.ExecuteScalarAsync<decimal?>($"select sum(kolicina * cena) from {_tabelaStavke} where broj = @broj", new { broj = id }) ?? 0m;
        }

        /// <summary>
        /// Ključ dokumenta na serveru se čuva u koloni sif_val.
        /// </summary>
        public void SetRefKey(int id, string refKey)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            // Stores the key in sif_val, the column GetAsync reads back as SifVal.
            conn.Execute($"update {_tabela} set sif_val = @refKey where broj = @broj", new { refKey, broj = id });
        }

        public async Task<Kalkulacija> InsertDokument(Kalkulacija kalkulacija)
        {
            // InsertAsync sets kalkulacija.Id and every line's KalkulacijaId and Id, so the
            // returned object carries the numbers that were written.
            await InsertAsync(kalkulacija, kalkulacija.Stavke);
            return kalkulacija;
        }
    }

    public class KalkulacijaVpRepository : KalkulacijaRepositoryBase, IKalkulacijaVpRepository
    {
        public KalkulacijaVpRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<KalkulacijaVpRepository> logger)
            : base(connectionFactory, logger, "Kalk0", "Kalk", "KALKSIFRA")
        {
        }

        public async Task<KalkulacijaVp> InsertDokument(KalkulacijaVp kalkulacija)
        {
            await InsertAsync(kalkulacija, kalkulacija.Stavke);
            return kalkulacija;
        }
    }

    /// <summary>
    /// Holds all SQL shared by the retail and wholesale costings. The table and index names come
    /// from the derived constructors and are put into the SQL text, so they must be the fixed names
    /// passed there.
    /// </summary>
    public abstract class KalkulacijaRepositoryBase
    {
        protected readonly IConnectionFactoryNorvovik _connectionFactory;
        protected readonly ILogger _logger;
        protected readonly string _tabela;
        protected readonly string _tabelaStavke;
        private readonly string _indeks;

        protected KalkulacijaRepositoryBase(IConnectionFactoryNorvovik connectionFactory, ILogger logger, string tabela, string tabelaStavke, string indeks)
        {
            _connectionFactory = connectionFactory;
            _logger = logger;
            _tabela = tabela;
            _tabelaStavke = tabelaStavke;
            _indeks = indeks;
        }

        public async Task<bool> GetFakturaPartnerPostoji(string partner, string brFakture)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            // Counts header rows with the same partner and invoice number, so a caller can detect
            // an invoice that is already entered; any count above zero gives true.
            var broj = await conn.ExecuteScalarAsync<int>($"select count(*) from {_tabela} where partner = @partner and brFakture = @brFakture", new { partner, brFakture });
            return broj > 0;
        }

        /// <summary>
        /// Sljedeći broj dokumenta iz najvećeg broja za promjenu (i objekat), po pravilu iz VrstePromena.
        /// </summary>
        public async Task<string> GetMaxDokumentZaPromenu(int? promenaId, string objekat = null)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            // With no objekat, the maximum is taken over all objects of the change type. With an
            // objekat it is taken within that object only. Dokument is read as a string, so Max
            // compares it as text.
            var maxDokumentQuery = $"SELECT Max(Dokument) from {_tabela} Where Promena = @promenaId";
            if (!string.IsNullOrEmpty(objekat))
            {
                maxDokumentQuery = $"SELECT Max(Dokument) from {_tabela} Where Promena = @promenaId and Objekat = @objekat";
            }

            var br = await conn.QueryFirstOrDefaultAsync<string>(maxDokumentQuery, new { promenaId, objekat });
            // The change type's row from VrstePromena decides how the next number is formed from
            // br. br is null when no document of that type exists yet.
            var promena = await conn.QueryFirstOrDefaultAsync<Promene>("select promena as Id, * from VrstePromena where promena = @promenaId", new { promenaId });
            return promena.DajDokument(br);
        }

        public async Task DeleteSaStavkamaAsync(int id)
        {
            using var conn = _connectionFactory.GetOpenConnection();
            // Lines go first, then the header. Neither statement is in a transaction, so a failure
            // in the second leaves the header without its lines.
            await conn.ExecuteAsync($"delete from {_tabelaStavke} where broj = @broj", new { broj = id });
            await conn.ExecuteAsync($"delete from {_tabela} where broj = @broj", new { broj = id });
        }

        /// <summary>
        /// Indeks po šifri artikla se pravi ponovo bez jedinstvenosti, pa isti artikal može dvaput
        /// na jednoj kalkulaciji.
        /// </summary>
        public void KreirajIndex()
        {
            using var conn = _connectionFactory.GetOpenConnection();
            try
            {
                // DROP fails when the index does not exist. That case is logged at information
                // level and creation goes on. A failure of CREATE INDEX itself propagates to the
                // caller.
                conn.Execute($"DROP INDEX {_indeks} ON {_tabelaStavke}");
            }
            catch (Exception e)
            {
                _logger.LogInformation(e, "Indeks {Indeks} ne postoji", _indeks);
            }
            conn.Execute($"CREATE INDEX {_indeks} ON {_tabelaStavke} (Broj, Sifra)");
        }

        protected async Task InsertAsync<TStavka>(KalkulacijaBase kalk, ICollection<TStavka> stavke) where TStavka : KalkulacijaStavka
        {
            using var conn = _connectionFactory.GetOpenConnection();
            // The new Broj is the current maximum plus one, and 1 for an empty table. For example,
            // a maximum of 41 gives 42. The value is set on kalk before any insert, so it stays
            // set even if the insert fails.
            var maxBroj = await conn.QueryFirstOrDefaultAsync<int?>($"SELECT Max(Broj) from {_tabela}");
            kalk.Id = (maxBroj ?? 0) + 1;
            try
            {
                await conn.ExecuteAsync(
                    $"insert into {_tabela} (Broj, Dokument, Datum, Partner, BrFakture, DatumFakture, Dospece, Objekat, U_Objekat, Komision, Knjizeno, Iznos, Konto1, Protokol, Promena, CeneFazno, " +
                    "Placanje, TipkPdv, TipuPdv, IznosPDV, StopaPDV, IznosPDV2, StopaPDV2, IznosPDV3, StopaPDV3, Placeno, Opis, Ikof) " +
                    "values (@Id, @Dokument, @Datum, @Partner, @BrFakture, @DatumFakture, @Dospece, @Objekat, @UObjekat, @Komision, @Knjizeno, @Iznos, @Konto1, @Protokol, @Promena, @CeneFazno, " +
                    "@Placanje, @TipkPdv, @TipuPdv, @IznosPdv, @StopaPdv, @IznosPdv2, @StopaPdv2, @IznosPdv3, @StopaPdv3, @Placeno, @Opis, @Ikof)",
                    new
                    {
                        kalk.Id, kalk.Dokument, kalk.Datum, kalk.Partner, kalk.BrFakture, kalk.DatumFakture, kalk.Dospece, kalk.Objekat, UObjekat = kalk.UObjekat ?? kalk.Objekat,
                        kalk.Komision, kalk.Knjizeno, kalk.Iznos, kalk.Konto1, Protokol = kalk.Protokol ?? 0, kalk.Promena, kalk.CeneFazno,
                        kalk.Placanje, kalk.TipkPdv, kalk.TipuPdv, kalk.IznosPdv, kalk.StopaPdv, kalk.IznosPdv2, kalk.StopaPdv2, kalk.IznosPdv3, kalk.StopaPdv3, kalk.Placeno, kalk.Opis, kalk.Ikof
                    });

                // Lines are numbered 1, 2, 3… in the collection's order. Each line's Id is
                // overwritten with that number and its KalkulacijaId with the header's Broj.
                var redBroj = 0;
                foreach (var s in stavke)
                {
                    s.KalkulacijaId = kalk.Id;
                    s.Id = ++redBroj;
                    await conn.ExecuteAsync(
                        $"insert into {_tabelaStavke} (Broj, RedBroj, Sifra, Tarifa, Kolicina, FakCena, Rabat, NabCena, Marza, MarzaPr, Cena, Stopa, Republicki, r_izn, pdr_izn, StopaPDV, Knjizeno, Naziv, Jm, Barkod, Artikal) " +
                        "values (@KalkulacijaId, @Id, @Sifra, @Tarifa, @Kolicina, @FakCena, @Rabat, @NabCena, @Marza, @MarzaPr, @Cena, @Stopa, @Republicki, @RIzn, @PdrIzn, @StopaPdv, @Knjizeno, @Naziv, @Jm, @Barkod, @Artikal)",
                        new
                        {
                            s.KalkulacijaId, s.Id, s.Sifra, s.Tarifa, s.Kolicina, s.FakCena, s.Rabat, s.NabCena, s.Marza, s.MarzaPr, s.Cena, s.Stopa, s.Republicki, s.RIzn, s.PdrIzn,
                            s.StopaPdv, s.Knjizeno, s.Naziv, s.Jm, s.Barkod, s.Artikal
                        });
                }
            }
            catch (Exception e)
            {
                // Rows already written (the header and any earlier lines) remain. The exception is
                // rethrown unchanged after logging.
                _logger.LogError(e, "Greška kod kreiranja kalkulacije u {Tabela}", _tabela);
                throw;
            }
        }
    }
}
