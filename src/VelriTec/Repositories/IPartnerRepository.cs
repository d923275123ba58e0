/*
 * Declares access to partners in three shapes: KupacDto or KupacLiteDto, DobavljacDto, and the
 * general PartnerDto. It also covers their PartnerKonto records and the dobavljac's
 * ArtikalDobavljac list. Reads come as synchronous and asynchronous calls, and lookups go by
 * partner code or by pib. The insert and create calls, like NextSifraPartneraAsync, hand back a
 * string, while InsertOrUpdatePartnerKonto hands back a PartnerKonto.
 */
using VelriTec.Application.Sifarnici.Dto;
using VelriTec.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VelriTec.Repositories
{
    public interface IPartnerRepository
    {
        Task<IEnumerable<KontniPlan>> GetKontniPlanAsync();
        IEnumerable<KupacDto> GetKupci();
        IEnumerable<DobavljacDto> GetDobavljaci();
        Task<KupacDto> GetKupacAsync(string partner);
        Task<PartnerDto> GetDobavljacAsync(string partner);
        Task<DobavljacDto> GetDobavljacPartAsync(string partner);
        Task<DobavljacDto> GetDobavljacByPibAsync(string pib);
        /// <summary>
        /// Both flags default to false, so a call with no arguments passes svi and kupci as false.
        /// </summary>
        Task<IEnumerable<DobavljacDto>> GetDobavljaciAsync(bool svi = false, bool kupci = false);
        Task<IEnumerable<KupacLiteDto>> GetKupciLiteAsync(bool aktivni);
        KupacDto GetKupac(string partner);
        PartnerDto GetPartnerDto(string partner);
        Task<PartnerDto> GetPartnerDtoAsync(string partner);
        Task<IEnumerable<KupacDto>> GetKupciAsync(bool aktivni);
        Task<KupacLiteDto> GetKupacLiteByPibAsync(string pib);
        Task<string> InsertDobavljacAsync(DobavljacDto dobavljac);
        Task<string> InsertKupcaAsync(KupacDto kupac);
        Task<string> CreatePartnerAsync(Partneri kupac);
        Task<DobavljacDto> UpdateDobavljacAsync(DobavljacDto dobavljac);
        Task<DobavljacDto> UpdatePartnerPib(string sifra, string pib);
        Task<string> NextSifraPartneraAsync();
        Task<IEnumerable<ArtikalDobavljac>> GetArtikliDobavljacAsync(string dobavljac);
        List<PartnerKonto> GetPartneriKonta();
        /// <summary>
        /// The lookup takes a TipKontaPartnera as well as the partner code.
        /// </summary>
        PartnerKonto GetPartnerKonto(string partner, TipKontaPartnera tip);
        PartnerKonto InsertOrUpdatePartnerKonto(PartnerKonto partnerKonto);
    }
}
