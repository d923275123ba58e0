/*
 * Fetches taxpayer data through the injected IIrmsApiClient, awaiting each call and returning its
 * result unchanged.
 */
using VelriTec.Client;
using ZaltaRio.Client.Irms;
using System.Threading.Tasks;

namespace Norvovik.Services
{
    public class IrmsPortalService : IIrmsPortalService
    {
        private readonly IIrmsApiClient _irmsApiClient;

        public IrmsPortalService(IIrmsApiClient irmsApiClient)
        {
            _irmsApiClient = irmsApiClient;
        }

        public async Task<BusinessEntityResponse?> GetTaxPayerAsync(string pib)
        {
            return await _irmsApiClient.GetTaxPayer(pib);
        }

        public async Task<BusinessEntityDetailsResponse?> GetBusinessEntityAsync(string pib)
        {
            // Two calls run in order: the pib lookup supplies the TaxpayerId for the business
            // entity request, and a null lookup result returns null without making the second
            // call.
            var taxPayerResponse = await _irmsApiClient.GetTaxPayer(pib);
            if (taxPayerResponse is null) return null;
            return await _irmsApiClient.GetBusinessEntity(taxPayerResponse.TaxpayerId);
        }
    }
}
