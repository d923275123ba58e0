/*
 * Contract for fiscalizing an invoice by number, cancelling it, creating an invoice from a bill,
 * fetching a bill by its IKOF and listing invoices.
 */
using VelriTec.Models;
using Fiskalizacija.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Norvovik
{
    public interface IFiskalizacijaRacunService
    {
        /// <summary>
        /// Both the subsequent delivery type and the period may be null.
        /// </summary>
        Task<Fiskalizacija.Services.FiscalBillOutput> FiskalizujAsync(int broj, Fiskalizacija.Efi.SubseqDelivTypeSType? subseqDelivTypeSType, string period = null);
        Task<int> KreirajFakturuIzBill(BillDto bill);
        Task<BillDto> GetBillByIkof(string ikof);
        Task<List<Faktura>> ListaFaktura();
        Task<Fiskalizacija.Services.CancelBillOutput> StornoAsync(int broj);
    }
}
