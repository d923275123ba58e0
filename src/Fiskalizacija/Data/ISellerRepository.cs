/*
 * Declares seller storage: listing with an optional PIB filter, lookup by PIB, and adding or
 * updating a seller.
 */
using Fiskalizacija.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fiskalizacija.Data
{
    public interface ISellerRepository
    {
        Task<IEnumerable<SellerDto>> GetAll(string pib = null);

        Task<SellerDto> Get(string pib);

        Task<SellerDto> Add(SellerDto seller);
    }
}
