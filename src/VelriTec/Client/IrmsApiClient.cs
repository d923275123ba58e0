/*
 * Queries the tax portal's public API without authentication: it looks up one taxpayer by
 * identification number and fetches an entity's details by numeric id. The request service gets
 * its base URL once, in the constructor, so both calls pass relative paths.
 */
using System.Linq;
using System.Threading.Tasks;
using ZaltaRio.Client.Irms;
using ZaltaRio.Client.Services;

namespace VelriTec.Client
{
    public class IrmsApiClient : IIrmsApiClient
    {
        private readonly IRequestServiceIrmsPortal _requestService;
        
        /// <summary>
        /// Address of the tax portal's public API; the program sets it from its settings.
        /// </summary>
        public static string BaseApiUrl { get; set; } = "https://irms.tax.gov.me/public/";

        public IrmsApiClient(IRequestServiceIrmsPortal requestService)

        {
            _requestService = requestService;
            // BaseApiUrl is read only here, so changing it later affects only clients built after
            // the change.
            _requestService.SetBaseUrl(BaseApiUrl);
        }

        public async Task<BusinessEntityResponse> GetTaxPayer(string pib)
        {
            var url = $"api/business-entities?page=1&perPage=1&identificationNumber={pib}";
            
            var result = await _requestService.GetNoAuthAsync<BusinessEntiteasResponse>(url);
            return result?.Results?.FirstOrDefault();
        }

        public async Task<BusinessEntityDetailsResponse> GetBusinessEntity(int id)
        {
            var url = $"api/business-entity/{id}";
            return await _requestService.GetNoAuthAsync<BusinessEntityDetailsResponse>(url);
        }
    }
}
