/*
 * Declares access to Ira rows: reads by id, IKOF, filter or column condition, creation on a passed
 * or its own connection, the next row number per type, and storing an external document id on a
 * row.
 */
using VelriTec.Application.Pdv;
using VelriTec.Models;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace VelriTec.Repositories
{
    public interface IIraRepository
    {
        int Count { get; set; }
        IDbConnection GetConnection();
        /// <summary>
        /// Takes a connection from the caller, such as one obtained from GetConnection.
        /// </summary>
        void ProveraStrukture(IDbConnection conn);
        /// <summary>Svi redovi knjige (iz RepositoryEx); whereCondition je objekat "kolona = vrijednost".</summary>
        IEnumerable<Ira> GetAll(object whereCondition = null);
        Task<IEnumerable<Ira>> GetAllAsync(PdvFilterInput filter);
        Task<Ira> GetById(int id);
        Task<Ira> GetByIkof(string ikof);
        /// <summary>Bez konekcije (con = null) repozitorijum otvara svoju.</summary>
        Task<int> CreateAsync(Ira ira, IDbConnection con = null);
        Task<IEnumerable<Ira>> GetByFilter(PdvFilterInput filter);
        Task<int> NextRedBroj(int tip);
        Task UpdateExtDokument(int id, string extDokumentId);
    }
}
