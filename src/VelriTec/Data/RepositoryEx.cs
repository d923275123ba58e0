/*
 * Base of the repositories that read and write one table through SimpleCrud (Virman, Ira, Ura and
 * the Braverio tables). Each call opens its own connection from the factory and disposes it.
 * FirmaSifra and Godina are those of the factory.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Dapper;
using VelriTec.DapperEx;

namespace VelriTec.Data
{
    public class RepositoryEx<TEntity> : IRepositoryBaseDapperEx<TEntity> where TEntity : class
    {
        private readonly VelriTec.IConnectionFactory _connectionFactory;

        public RepositoryEx(VelriTec.IConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// Kept only on this object. Unlike FirmaSifra and Godina, it is not passed to the
        /// connection factory.
        /// </summary>
        public int? FirmaId { get; set; }

        public string FirmaSifra
        {
            get { return _connectionFactory.FirmaSifra; }
            // Writes through to the factory, so the change is seen by every other user of the same
            // factory instance and by all later connections it opens.
            set { _connectionFactory.FirmaSifra = value; }
        }

        public short? Godina
        {
            get { return _connectionFactory.Godina; }
            set { _connectionFactory.Godina = value; }
        }

        public int Delete(TEntity entity)
        {
            // Deletes by the entity's key columns. SimpleCrud throws DataException when the type
            // has neither [Key] nor an Id property.
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
                return SimpleCrud.Delete(conn, entity);
        }

        /// <summary>
        /// Vraća novi ključ reda (identity), ili null kad ključ nije broj.
        /// </summary>
        public int? Insert(TEntity entity)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
            {
                object kljuc = SimpleCrud.Insert<object>(conn, entity);
                // Numeric keys of type int, long, short or decimal are converted to int; for
                // example, long 42 becomes 42. Any other key, such as a text code, gives null. A
                // value outside the int range makes Convert.ToInt32 throw OverflowException.
                return kljuc is int || kljuc is long || kljuc is short || kljuc is decimal ? System.Convert.ToInt32(kljuc) : (int?)null;
            }
        }

        public int Update(TEntity entity)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
                return SimpleCrud.Update(conn, entity);
        }

        public IEnumerable<TEntity> GetAll(object whereCondition = null)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
                return SimpleCrud.GetList<TEntity>(conn, whereCondition);
        }

        public TEntity GetById(object id)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
                return SimpleCrud.Get<TEntity>(conn, id);
        }

        public async Task<int> InsertAsync(TEntity entity)
        {
            // Unlike Insert, the returned key goes through SimpleCrud's conversion to int. A
            // missing key comes back as 0 rather than null.
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
                return await conn.InsertAsync<int>(entity);
        }

        public async Task<int> UpdateAsync(TEntity entity)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
                return await conn.UpdateAsync(entity);
        }

        public async Task<IEnumerable<TEntity>> GetAllAsync(object whereContition = null)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
                return await conn.QueryAsync<TEntity>(SimpleCrud.ListaSql(typeof(TEntity), whereContition), whereContition);
        }

        public async Task<TEntity> GetByIdAsync(object id)
        {
            using (IDbConnection conn = _connectionFactory.GetOpenConnection())
                return await conn.GetAsync<TEntity>(id);
        }
    }
}
