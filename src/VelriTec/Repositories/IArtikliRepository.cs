/*
 * Access to articles (Artikli), their barcodes and stock (Stanje). Articles are found by code, by
 * barcode, by a list of codes, or by the number of a receipt, service receipt or retail or
 * wholesale calculation. Articles and article-supplier links can be inserted.
 */
using VelriTec.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VelriTec.Repositories
{
    public interface IArtikliRepository
    {
        IEnumerable<Artikli> GetAll();
        Task<IEnumerable<Artikli>> GetAllAsync();
        /// <summary>
        /// Code and barcode lookups return one article each, unlike the document lookups, which
        /// return sequences.
        /// </summary>
        Task<Artikli> ArtikliBySifra(int sifra);
        Task<Artikli> ArtikliByBarkod(string barkod);
        /// <summary>
        /// Takes both an article code and an objekat, so a stock lookup covers one objekat only.
        /// </summary>
        Task<Stanje> StanjeBySifra(int sifra, string objekat);
        Task<IEnumerable<Stanje>> StanjeObjekatAsync(string objekat);
        /// <summary>
        /// Receipt and service-receipt lookups come as sync and async pairs. The calculation
        /// lookups (KalkMp, KalkVp) exist only as async.
        /// </summary>
        IEnumerable<Barkodovi> BarkodoviByRacunBroj(int broj);
        IEnumerable<Artikli> ArtikliByRacunBroj(int broj);
        IEnumerable<Barkodovi> BarkodoviByRacunUslugeBroj(int broj);
        IEnumerable<Artikli> ArtikliByRacunUslugeBroj(int broj);
        Task<IEnumerable<Barkodovi>> BarkodoviByRacunBrojAsync(int broj);
        Task<IEnumerable<Artikli>> ArtikliByRacunBrojAsync(int broj);
        Task<IEnumerable<Artikli>> ArtikliByKalkMpBrojAsync(int broj);
        Task<IEnumerable<Artikli>> ArtikliByKalkVpBrojAsync(int broj);
        Task<IEnumerable<Artikli>> ArtikliPoListiSifaraAsync(IEnumerable<int> listaSifre);
        Task<IEnumerable<Barkodovi>> BarkodoviByRacunUslugeBrojAsync(int broj);
        Task<IEnumerable<Artikli>> ArtikliByRacunUslugeBrojAsync(int broj);
        Task<Artikli> InsertArtikal(Artikli artikal);
        /// <summary>
        /// Takes a category, so the generated id depends on the category passed in.
        /// </summary>
        Task<ArtikalGeneratorId> NewId(int kategorija);
        Task<IEnumerable<Artikli>> InsertArtikliList(IEnumerable<Artikli> artikli);
        /// <summary>
        /// Both supplier-link inserts return an int rather than the stored entity, unlike
        /// InsertArtikal, which returns an Artikli.
        /// </summary>
        Task<int> CreateArtikliDobavljacAsync(ArtikalDobavljac artikalDobavljac);
        Task<int> CreateArtikliDobavljacListAsync(IEnumerable<ArtikalDobavljac> artikalDobavljac);
    }
}
