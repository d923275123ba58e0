/*
 * Serves reference lists by reading from the lookups and partner repositories and converting model
 * objects to DTOs through the injected mapper. GetAsync gathers categories, objects, lite
 * customers, tariffs and changes into one LookupsModel. Each of the other methods returns a single
 * list. The asynchronous calls in GetAsync are awaited in sequence rather than run concurrently.
 */
using VelriTec.Application.Sifarnici.Dto;
using System.Threading.Tasks;
using VelriTec.Repositories;
using VelriTec.ObjectMapping;
using System.Collections.Generic;
using System.Linq;

namespace VelriTec.Application.Sifarnici
{
    public class LookupsService : ILookupsService
    {
        private readonly ILookupsRepository _repository;
        private readonly IPartnerRepository _partnerRepository;
        private readonly IObjectMapper _objectMapper;

        public LookupsService(ILookupsRepository lookupsRepository, IPartnerRepository partnerRepository, IObjectMapper objectMapper)
        {
            _repository = lookupsRepository;
            _partnerRepository = partnerRepository;
            _objectMapper = objectMapper;
        }

        /// <summary>
        /// Categories are read synchronously before the awaited calls. Customers are fetched with
        /// false and tariffs with a null date, matching the default arguments of GetKupci and
        /// GetTarife.
        /// </summary>
        public async Task<LookupsModel> GetAsync()
        {
            var modelKategorije = _repository.GetKategorije();
            var modelObjekti = await _repository.GetObjektiAsync();
            var modelKupci = await _partnerRepository.GetKupciLiteAsync(false);
            // Builds KupacDto objects by hand with only Partner, Naziv and Mesto. Select is
            // deferred, so this projection runs again each time Kupci is enumerated.
            var modelKupciDto = modelKupci.Select(p => new KupacDto { Partner = p.Partner, Naziv = p.Naziv, Mesto = p.Mesto });
            var modelTarife = await _repository.GetTarifeAsync(null);
            var modelPromene = await _repository.GetPromene();
            // The mapped changes are materialized with ToList before PromeneListe receives them.
            var promene = new PromeneListe(_objectMapper.Map<IEnumerable<PromenaDto>>(modelPromene).ToList());
            return new LookupsModel
            {
                Kategorije = _objectMapper.Map<IEnumerable<KategorijaDto>>(modelKategorije),
                Objekti = _objectMapper.Map<IEnumerable<ObjekatDto>>(modelObjekti),
                Kupci = modelKupciDto,
                Tarife = _objectMapper.Map<IEnumerable<TarifaDto>>(modelTarife),
                Promene = promene,
            };
        }

        /// <summary>
        /// Returns the repository's KupacDto sequence as is, with no mapping step.
        /// </summary>
        public async Task<IEnumerable<KupacDto>> GetKupci(bool aktivni = false)
        {
            return await _partnerRepository.GetKupciAsync(aktivni);
        }

        public IEnumerable<KategorijaDto> GetKategorije()
        {
            var modelKategorije = _repository.GetKategorije();
            return _objectMapper.Map<IEnumerable<KategorijaDto>>(modelKategorije);
        }

        public IEnumerable<GrupaDto> GetGrupe()
        {
            var modelGrupe = _repository.GetGrupe();
            return _objectMapper.Map<IEnumerable<GrupaDto>>(modelGrupe);
        }

        public async Task<IEnumerable<ObjekatDto>> GetObjekti(TipObjektaEnum? tip)
        {
            var objekti = await _repository.GetObjektiAsync();
            var retlista = _objectMapper.Map<IEnumerable<ObjekatDto>>(objekti);

            // A null tip returns every mapped object; otherwise the result is a deferred Where
            // over the mapped sequence.
            if (tip != null)
            {
                return retlista.Where(o => o.Tip == tip);
            }

            return retlista;

        }

        public async Task<IEnumerable<TarifaDto>> GetTarife(System.DateTime? datum = null)
        {
            var tarife = await _repository.GetTarifeAsync(datum);
            return _objectMapper.Map<IEnumerable<TarifaDto>>(tarife);
        }

        public async Task<IEnumerable<ArtikliDto>> GetArtikliAsync()
        {
            var artikli = await _repository.GetArtikliAsync(false);
            return _objectMapper.Map<IEnumerable<ArtikliDto>>(artikli);
        }
    }

}
