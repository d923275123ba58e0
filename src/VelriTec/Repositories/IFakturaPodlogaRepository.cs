/*
 * Storage for invoice templates (FakturaPodloga) and their items. A template can also be created
 * from an existing invoice, identified by its document string and given a template name.
 */
using VelriTec.Models;
using VelriTec.Models.Fakture;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace VelriTec.Repositories
{
    public interface IFakturaPodlogaRepository
    {
        Task<FakturaPodloga> CreateAsync(FakturaPodloga podloga);
        Task<FakturaPodloga> CreateFromFakturaAsync(string dokument, string nazivPodloge);
        /// <summary>
        /// The optional IDbConnection lets a caller pass a connection it already holds. It defaults
        /// to null.
        /// </summary>
        Task<FakturaPodlogaStavka> CreateStavkaAsync(FakturaPodlogaStavka stavka, IDbConnection con = null);
        List<FakturaPodloga> GetPodlogeList();
        FakturaPodloga GetPodloga(int id);
        /// <summary>
        /// Takes no template id, unlike GetPodloga.
        /// </summary>
        List<FakturaPodlogaStavka> GetStavke();
        Task<FakturaPodloga> UpdateAsync(int id, FakturaPodloga podloga);
        Task<FakturaPodlogaStavka> UpdateStavkaAsync(FakturaPodlogaStavka stavka);
        Task DeleteAsync(FakturaPodloga podloga);
        Task DeleteStavkaAsync(FakturaPodlogaStavka stavka);
    }
}
