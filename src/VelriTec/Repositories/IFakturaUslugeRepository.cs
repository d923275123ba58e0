/*
 * Declares data access for Racunu0 documents and their Racunu items: filtered, paged and single
 * reads, a count and a sum over an IDokumentFilter, inserts and updates of documents and items,
 * and number lookups. SetFirmaGodina takes the FirmaGodinaPar company-year pair.
 */
using VelriTec.Application;
using VelriTec.Application.Faktura.Dto;
using VelriTec.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VelriTec.Repositories
{
    public interface IFakturaUslugeRepository
    {
        Task<IEnumerable<Racunu0>> GetAsync(FakturaFilter filter);
        Task<IEnumerable<Racunu0>> GetPagedAsync(PagedFakturaInput filter);
        Task<int> Count(IDokumentFilter filter);
        Task<IDokumentZbir> SumIznos(IDokumentFilter filter);
        Task<Racunu0> GetByDokumentAsync(string dokument);
        /// <summary>
        /// detalji defaults to true, so the short call asks for the details as well.
        /// </summary>
        Task<Racunu0> GetByIdAsync(int id, bool detalji = true);
        Task<IEnumerable<Racunu0>> GetForPartnerAsync(string partner);
        void SetFirmaGodina(FirmaGodinaPar firmaGodinaPar);
        Task<string> GetMaxDokumentZaPromenu(int? promenaId, string objekat = null);
        Task<List<Racunu0>> InsertLista(List<Racunu0> lista);
        Task<Racunu0> InsertDokument(Racunu0 faktura);
        Task<Racunu0> UpdateDokument(Racunu0 faktura, bool stavke = true);
        Task<int> GetMaxRedBroj(int? id);
        Task<Racunu> InsertStavka(Racunu stavka);
        Task<int> UpdateStavka(Racunu stavka);
        /// <summary>
        /// Unlike the other writes, this one is synchronous and reports its outcome as a bool.
        /// </summary>
        bool UpdateIkofRef(int broj, string ikofRef);
    }
}
