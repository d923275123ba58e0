/*
 * Salda konta za period: tabela bilans je rezultat procedure fk_bilansSel (ili Access upita
 * fk_bilansAcc), jedan red po kontu sa dugovnim i potražnim prometom i saldom.
 */
namespace Norvovik.Bilans {
    using System.Data;

    public class BilansData : DataSet {

        public BilansData() {
            this.DataSetName = "BilansData";
            DataTable t = this.Tables.Add("bilans");
            t.Columns.Add("konto", typeof(string));
            t.Columns.Add("duguje", typeof(decimal));
            t.Columns.Add("potrazuje", typeof(decimal));
            t.Columns.Add("saldo", typeof(decimal));
        }

        public DataTable bilans {
            get { return this.Tables["bilans"]; }
        }
    }
}
