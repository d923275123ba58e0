/*
 * Skup podataka bilansa: tabela bilans sa izračunatim redovima (Bilans.Compute/ComputeInit) i
 * tabele arhive bilans_arh (zaglavlje) i bilans_arh_stavka (stavke), koje pune i snimaju
 * DAL.GetBilans, GetBilansi i UpdateBilans. Kolone koje baza vrati a ovde ih nema dodaje Fill.
 */
namespace Norvovik.Bilans {
    using System;
    using System.Data;

    /// <summary>
    /// Each of the three tables is reached only by its name through the properties below. No
    /// primary key, constraint or DataRelation is declared, so rows with duplicate ids are accepted
    /// and any matching across the tables is left to the code that reads them.
    /// </summary>
    public class DataSetBilans : DataSet {

        /// <summary>
        /// The tables are added in a fixed order: bilans is Tables[0], bilans_arh is Tables[1] and
        /// bilans_arh_stavka is Tables[2]. Within each table, the column order follows the order of
        /// the Add calls, which matters to any code that reads columns by position.
        /// </summary>
        public DataSetBilans() {
            this.DataSetName = "DataSetBilans";

            // Amounts are typed decimal and dates DateTime, so values assigned to these columns
            // must convert to those types or the assignment throws.
            DataTable t = this.Tables.Add("bilans");
            t.Columns.Add("id", typeof(int));
            t.Columns.Add("name", typeof(string));
            t.Columns.Add("naslov", typeof(string));
            t.Columns.Add("grupa", typeof(string));
            t.Columns.Add("aop", typeof(string));
            t.Columns.Add("opis", typeof(string));
            t.Columns.Add("grupa_racuna", typeof(string));
            t.Columns.Add("napomena", typeof(string));
            t.Columns.Add("nivo", typeof(int));
            t.Columns.Add("di", typeof(string));
            t.Columns.Add("ob", typeof(string));
            t.Columns.Add("v1", typeof(decimal));
            t.Columns.Add("v2", typeof(decimal));
            t.Columns.Add("v3", typeof(decimal));
            t.Columns.Add("v4", typeof(decimal));
            t.Columns.Add("d1", typeof(DateTime));
            t.Columns.Add("d2", typeof(DateTime));

            // The header table and the item table share the bilans_arh_id column name, but no
            // relation ties them together.
            t = this.Tables.Add("bilans_arh");
            t.Columns.Add("bilans_arh_id", typeof(int));
            t.Columns.Add("cp_preduzece_id", typeof(int));
            t.Columns.Add("fk_kp_kontni_plan_id", typeof(int));
            t.Columns.Add("datum_od", typeof(DateTime));
            t.Columns.Add("datum_do", typeof(DateTime));
            t.Columns.Add("name", typeof(string));
            t.Columns.Add("naslov", typeof(string));
            t.Columns.Add("maticni_broj", typeof(string));
            t.Columns.Add("sifra_delatnosti", typeof(string));
            t.Columns.Add("pib", typeof(string));
            t.Columns.Add("vrsta_posla", typeof(string));
            t.Columns.Add("naziv", typeof(string));
            t.Columns.Add("sediste", typeof(string));
            // Godina is stored as a string, not a number, so comparisons on it are textual.
            t.Columns.Add("Datum", typeof(DateTime));
            t.Columns.Add("Godina", typeof(string));

            // Here col1 to col4 are strings while v1 to v4 are decimals, unlike the bilans table,
            // which has no col columns.
            t = this.Tables.Add("bilans_arh_stavka");
            t.Columns.Add("bilans_arh_stavka_id", typeof(int));
            t.Columns.Add("bilans_arh_id", typeof(int));
            t.Columns.Add("opis", typeof(string));
            // This column is spelled AOP while the bilans table uses aop. DataTable column lookup
            // ignores case when the name is unambiguous, so either spelling finds it.
            t.Columns.Add("AOP", typeof(string));
            t.Columns.Add("grupa_racuna", typeof(string));
            t.Columns.Add("napomena", typeof(string));
            t.Columns.Add("pozicija", typeof(string));
            t.Columns.Add("nivo", typeof(int));
            t.Columns.Add("col1", typeof(string));
            t.Columns.Add("col2", typeof(string));
            t.Columns.Add("col3", typeof(string));
            t.Columns.Add("col4", typeof(string));
            t.Columns.Add("v1", typeof(decimal));
            t.Columns.Add("v2", typeof(decimal));
            t.Columns.Add("v3", typeof(decimal));
            t.Columns.Add("v4", typeof(decimal));
            t.Columns.Add("name", typeof(string));
            t.Columns.Add("naslov", typeof(string));
        }

        /// <summary>
        /// The table is looked up by name on every call, and the result is null if a table with
        /// that name has been removed from the set.
        /// </summary>
        public DataTable bilans {
            get { return this.Tables["bilans"]; }
        }

        public DataTable bilans_arh {
            get { return this.Tables["bilans_arh"]; }
        }

        public DataTable bilans_arh_stavka {
            get { return this.Tables["bilans_arh_stavka"]; }
        }
    }
}
