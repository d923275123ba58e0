/*
 * Declares access to KontoTroskaNeodbitni records: one by konto, all as a list, and saving one,
 * plus a connection that ProveraStrukture takes.
 */
using VelriTec.Models;
using System.Collections.Generic;
using System.Data;

namespace VelriTec.Repositories
{
    public interface IKontoTroskaNeodbitniRepository
    {
        KontoTroskaNeodbitni Get(string konto);
        IEnumerable<KontoTroskaNeodbitni> GetAll();
        IDbConnection GetConnection();
        void ProveraStrukture(IDbConnection conn);
        void Save(KontoTroskaNeodbitni kontoTroskaNeodbitni);
    }
}
