/*
 * Invoice (Faktura) access: reads by id, partner, document string, filter or page, plus counts and
 * amount sums over a document filter. Also covers inserts and updates of invoices and their items,
 * and the highest item number or document number used for numbering.
 */
using VelriTec.Application;
using VelriTec.Application.Faktura.Dto;
using VelriTec.Models;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace VelriTec.Repositories
{
    public interface IFakturaRepository
    {
        /// <summary>
        /// detalji defaults to true, so a caller opts out only by passing false.
        /// </summary>
        Task<Faktura> GetByIdAsync(int id, bool detalji = true);
        Task<IEnumerable<Faktura>> GetForPartnerAsync(string partner);
        Task<IEnumerable<Faktura>> GetAsync(FakturaFilter filter);
        Task<Faktura> GetByDokumentAsync(string id);
        Task<IEnumerable<Faktura>> GetPagedAsync(PagedFakturaInput filter);
        Task<int> Count(IDokumentFilter filter);
        Task<IDokumentZbir> SumIznos(IDokumentFilter filter);
        /// <summary>
        /// The only member that takes a FirmaGodinaPar. No other method takes a firm or year
        /// argument.
        /// </summary>
        void SetFirmaGodina(FirmaGodinaPar firmaGodinaPar);
        Task<int> GetMaxRedBroj(int? id);
        /// <summary>
        /// Both the change id and objekat are optional, with objekat defaulting to null.
        /// </summary>
        Task<string> GetMaxDokumentZaPromenu(int? promenaId, string objekat = null);
        Task<Faktura> InsertDokument(Faktura faktura);
        /// <summary>
        /// The only synchronous update here. It takes a document number rather than an invoice and
        /// reports its result as a bool.
        /// </summary>
        bool UpdateIkofRef(int broj, string ikofRef);
        Task<Faktura> UpdateDokument(Faktura faktura);
        Task<FakturaStavka> InsertStavka(FakturaStavka stavka);
        Task<int> UpdateStavka(FakturaStavka stavka);
    }
}
