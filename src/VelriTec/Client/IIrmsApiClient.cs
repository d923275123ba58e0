/*
 * Contract for looking up a taxpayer by pib and a business entity's details by id.
 */
using ZaltaRio.Client.Irms;
using System.Threading.Tasks;

namespace VelriTec.Client
{
    public interface IIrmsApiClient
    {
        Task<BusinessEntityResponse> GetTaxPayer(string pib);

        Task<BusinessEntityDetailsResponse> GetBusinessEntity(int id);
    }
}
