/*
 * Contract for looking up a business entity's details and a taxpayer by PIB through the IRMS
 * portal.
 */
using System.Threading.Tasks;

namespace Norvovik.Services
{
    public interface IIrmsPortalService
    {
        Task<ZaltaRio.Client.Irms.BusinessEntityDetailsResponse> GetBusinessEntityAsync(string pib);
        Task<ZaltaRio.Client.Irms.BusinessEntityResponse> GetTaxPayerAsync(string pib);
    }
}
