/*
 * Builds SQL fragments for document tables and runs one summary query over them. FilterToUslov
 * turns the set members of an IDokumentFilter into " and ..." conditions. Sum appends them to a
 * "where 1=1" total-and-count query on the named table and maps the single result row to Zbir
 * through Dapper.
 */
using VelriTec.Application;
using System;
using Dapper;
using System.Data;
using System.Threading.Tasks;

namespace VelriTec.Data
{
    public static class DokumentRepositoryUtil
    {
        /// <summary>
        /// Filter do uslova koji se dodaje zadatoj sql naredbi
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static string FilterToUslov(this IDokumentFilter filter)
        {
            // The result starts with a space and every condition begins with " and", so it must
            // follow an existing WHERE clause; an empty filter yields just the space.
            string rez = " ";
            if (filter.PromenaId != null)
                rez += $" and promena = {filter.PromenaId}";
            if (!string.IsNullOrEmpty(filter.Partner))
                rez += " and partner like '" + filter.Partner.Replace("'", "''") + "%'";
            if (!string.IsNullOrEmpty(filter.Objekat))
                rez += " and objekat = '" + filter.Objekat.Replace("'", "''") + "'";
            if (filter.OdDatuma != null)
            {
                string odDatuma = filter.OdDatuma.FormatDatum(false);
                rez += $" and datum >= {odDatuma}";
            }
            if (filter.DoDatuma != null)
            {
                string doDatuma = filter.DoDatuma.FormatDatum(true);
                rez += $" and datum <= {doDatuma}";
            }

            return rez;
        }

        public static string ArtikliZaStavkeSql(string tabela)
        {
            return $"select sifra as id, artikal as code, nazivArtikla as naziv, jm, tarifa, pakovanje, barkod from artikli where sifra in (select sifra from {tabela} where broj = @broj) ";
        }

        public static async Task<Zbir> Sum(string tabela, IConnectionFactoryNorvovik connectionFactory,
            IDokumentFilter filter)
        {
            // "where 1=1" lets the appended conditions all start with " and".
            string sql = $"select sum(iznos) as iznos, count(1) as TotalCount from {tabela} where 1=1 ";

            sql += filter.FilterToUslov();

            using IDbConnection conn = connectionFactory.GetOpenConnection();
            return await conn.QueryFirstOrDefaultAsync<Zbir>(sql);
        }

        public class Zbir
        {
            public decimal Iznos { get; set; }
            public int TotalCount { get; set; }
        }
    }
}
