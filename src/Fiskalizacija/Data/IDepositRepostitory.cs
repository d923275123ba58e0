/*
 * Declares the cash deposit store: lookup by id, or by PIB, TCR code and date both synchronously
 * and asynchronously, a listing for one PIB, withdrawals for one TCR and day, and creation.
 */
using Fiskalizacija.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fiskalizacija.Data
{
    public interface IDepositRepostitory
    {
        CashDepositDto GetDeposit(string id);

        Task<IEnumerable<CashDepositDto>> GetDeposites(string pib);

        CashDepositDto GetDeposit(string pib, string tcrCode, System.DateTime datum);

        Task<CashDepositDto> GetDepositAsync(string pib, string tcrCode, System.DateTime datum);

        Task<IEnumerable<CashDepositDto>> GetWithdraws(string pib, string tcrCode, System.DateTime datum);

        Task Create(CashDepositDto cashDepositDto);
    }
}
