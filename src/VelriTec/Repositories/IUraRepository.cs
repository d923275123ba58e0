/*
 * Declares access to Ura records by id, by ikof or by a PdvFilterInput, their creation and
 * NextRedBroj per tip; Count is a settable property of the repository.
 */
using VelriTec.Application.Pdv;
using VelriTec.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VelriTec.Repositories
{
    public interface IUraRepository
    {
        int Count { get; set; }
        Task<IEnumerable<Ura>> GetAllAsync(PdvFilterInput filter);
        Task<Ura> GetById(int id);
        Task<Ura> GetByIkof(string ikof);
        Task<bool> CreateAsync(Ura ura);
        Task<IEnumerable<Ura>> GetByFilter(PdvFilterInput filter);
        Task<int> NextRedBroj(int tip);
        Task UpdateExtDokument(int id, string extDokumentId);
    }
}
