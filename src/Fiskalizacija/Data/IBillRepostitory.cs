/*
 * Declares the bill store: synchronous and asynchronous lookup by id, IKOF existence checks,
 * listings for a PIB and TCR code by year, month or day (including offline bills), the next
 * invoice number, and creating, offline-updating and error-recording bills.
 */
using Fiskalizacija.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fiskalizacija.Data
{
    public interface IBillRepostitory
    {
        BillDto GetBill(string id);

        Task<bool> IkofExists(string id);

        Task<BillDto> GetBillAsync(string id);

        Task<IEnumerable<BillDto>> GetBills(string pib, string tcrCode, int year);

        Task<IEnumerable<BillDto>> GetBillsForDay(string pib, string tcrCode, System.DateTime datum);

        Task<IEnumerable<BillDto>> GetOffLineBillsForDay(string pib, string tcrCode, System.DateTime datum);

        Task<IEnumerable<BillDto>> GetBillsForMonth(string pib, string tcrCode, int year, int month);

        /// <summary>
        /// The counter is scoped by the cash flag, TCR code, business unit code and year.
        /// </summary>
        Task<int> GetNextInvNo(bool cash, string tcrCode, string businessUnitCode, int year);

        void CreateTableFiscalLog();

        Task Create(BillDto bill);

        Task UpdateOffLine(BillDto bill);

        Task CreateError(BillDto bill);
    }
}
