/*
 * Declares operator storage: listing with an optional PIB filter, lookup by operator code, and
 * adding or updating an operator.
 */
using Fiskalizacija.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fiskalizacija.Data
{
    public interface IOperaterRepository
    {
        Task<IEnumerable<OperaterDto>> GetAll(string pib = null);

        Task<OperaterDto> Get(string operaterCode);

        Task<OperaterDto> Add(OperaterDto operater);
    }
}
