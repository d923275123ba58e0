/*
 * Declares the contract FiscalSettingsRepository fulfils: listing with an optional PIB filter,
 * lookup by PIB and TCR, removal by TCR, and an upsert.
 */
using Fiskalizacija.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fiskalizacija.Data
{
    public interface IFiscalSettingsRepository
    {
        Task<List<FiscalSettings>> GetSettings(string pib = null);

        Task<List<FiscalSettings>> GetByPib(string pib);

        Task<FiscalSettings> GetByTcr(string pib, string tcr);
        Task RemoveTcr(string pib, string tcr);

        Task<FiscalSettings> Add(FiscalSettings settings);
    }
}
