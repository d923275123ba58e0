/*
 * Declares lookups for reference lists and an aggregate LookupsModel. Most calls are asynchronous,
 * but GetGrupe and GetKategorije return synchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using VelriTec.Application.Sifarnici.Dto;

namespace VelriTec.Application.Sifarnici
{
    public interface ILookupsService
    {
        Task<LookupsModel> GetAsync();
        Task<IEnumerable<ArtikliDto>> GetArtikliAsync();
        IEnumerable<GrupaDto> GetGrupe();
        IEnumerable<KategorijaDto> GetKategorije();
        Task<IEnumerable<KupacDto>> GetKupci(bool aktivni = false);
        Task<IEnumerable<ObjekatDto>> GetObjekti(TipObjektaEnum? tip);
        Task<IEnumerable<TarifaDto>> GetTarife(DateTime? datum = default);
    }
}
