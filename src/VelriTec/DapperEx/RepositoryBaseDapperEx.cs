/*
 * A generic entity repository contract with synchronous and asynchronous insert, update and read
 * calls, and a synchronous delete. It also declares small interfaces an entity can implement to
 * carry a nullable firm id, a soft-delete flag or a firm id of any type. FirmaId, FirmaSifra and
 * Godina are set on the repository instance, not passed to each method.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VelriTec.DapperEx
{
    public interface IRepositoryBaseDapperEx<TEntity> where TEntity : class
    {
        #region Properties
        int? FirmaId { get; set; }
        string FirmaSifra { get; set; }
        short? Godina { get; set; }
        #endregion

        #region Sinhroni metodi
        int Delete(TEntity entity);
        /// <summary>
        /// Returns a nullable int, while InsertAsync returns a plain int.
        /// </summary>
        int? Insert(TEntity entity);
        int Update(TEntity entity);
        /// <summary>
        /// The filter is an untyped object. Null, the default, passes no condition.
        /// </summary>
        IEnumerable<TEntity> GetAll(object whereCondition = null);
        TEntity GetById(object id);
        #endregion

        #region Asinhroni metodi
        Task<int> InsertAsync(TEntity entity);
        Task<int> UpdateAsync(TEntity entity);
        Task<IEnumerable<TEntity>> GetAllAsync(object whereContition = null);
        Task<TEntity> GetByIdAsync(object id);
        #endregion
    }
    public interface IFirma
    {
        int? FirmaId{ get; set; }
    }

    public interface IDeleted
    {
        bool? IsDeleted { get; set; }
    }

    public interface IFirma<T>
    {
        T FirmaId { get; set; }
    }
}
