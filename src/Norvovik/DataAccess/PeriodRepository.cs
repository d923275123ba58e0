/*
 * Reads and writes rows of the Period table, keyed by Godina, through Dapper. Each method takes a
 * fresh open connection from the factory and disposes it before returning, so no connection or
 * transaction is shared between calls. A delete followed by an insert for the same Godina
 * therefore runs as two separate statements.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using VelriTec.Data;
using VelriTec.Models;
using VelriTec.Repositories;

namespace Norvovik.DataAccess;

public class PeriodRepository:IPeriodRepository
{
    private readonly IConnectionFactoryNorvovik _connectionFactory;
    
    public PeriodRepository(IConnectionFactoryNorvovik connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }
    
    public void DeletePeriod(int godina)
    {
        using (IDbConnection conn = _connectionFactory.GetOpenConnection())
        {
            conn.Execute("DELETE FROM Period WHERE Godina = @Godina", new {Godina = godina});
        }
    }

    public Period GetPeriod(int godina)
    {
        using (IDbConnection conn = _connectionFactory.GetOpenConnection())
        {
            // Returns the first row for the given Godina, or the default of Period when none
            // exists. Duplicate Godina rows are not rejected here.
            return conn.Query<Period>("SELECT * FROM Period WHERE Godina = @Godina", new{Godina = godina}).FirstOrDefault();
        }
    }

    public List<Period> GetPeriods()
    {
        using (IDbConnection conn = _connectionFactory.GetOpenConnection())
        {
            return conn.Query<Period>("SELECT * FROM Period").ToList();
        }
    }

    public void InsertPeriod(Period period)
    {
        using (IDbConnection conn = _connectionFactory.GetOpenConnection())
        {
            conn.Execute(
                "INSERT INTO Period (Godina, DatumOd, DatumDo, PocetakGodine, PdvDatumDo, RokZaPorez) VALUES (@Godina, @DatumOd, @DatumDo, @PocetakGodine, @PdvDatumDo, @RokZaPorez)",
                period);
        }
    }

    public void UpdatePeriod(Period period)
    {
        using (IDbConnection conn = _connectionFactory.GetOpenConnection())
        {
            // Godina is only used to find the row and is never changed. An update for a missing
            // Godina affects no rows and raises no error.
            conn.Execute("UPDATE Period SET DatumOd = @DatumOd, DatumDo = @DatumDo, PocetakGodine = @PocetakGodine, PdvDatumDo = @PdvDatumDo, RokZaPorez = @RokZaPorez WHERE Godina = @Godina", period);
        }
    }
}
