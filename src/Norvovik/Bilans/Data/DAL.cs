/*
 * Sets up and queries the balance-sheet archive through the static helpers of the shared base DAL.
 * ProveriBazu prepares a database that may lack the archive tables or the newer header columns: it
 * runs a creation script kept on disk, writes that script from embedded resources when the file is
 * absent, then adds and backfills the columns. GetBilansData loads computed figures for a date
 * range, either from Access script text or through the fk_bilansSel stored procedure, which it
 * creates on first use. GetBilans and GetBilansi clear the caller's DataSet and refill it.
 * UpdateBilans replaces each archived header and its items by deleting them and inserting them
 * again.
 */
using System.Data;
using System.IO;
using Norvovik.Bilans.Properties;
using Norvovik.Util;
using Norvovik.Util.Data;

namespace Norvovik.Bilans.Data
{
    public class DAL : Util.Data.DAL
    {
        /// <summary>
        /// The private constructor keeps the class from being created, so every member is called
        /// statically.
        /// </summary>
        private DAL()
        {
        }

        public static void ProveriBazu()
        {
            var skripta = ".\\sql\\bilans_arh.sql";
            if (!NorvovikKonekcija.TabelaPostoji("bilans_arh", ConnStr))
            {
                if (NorvovikKonekcija.ConTip == TipKonekcije.Access) skripta = ".\\sql\\bilans_arhAccess.sql";
                var f = new FileInfo(skripta);
                // The sql folder is created first so that StreamWriter can write the script file
                // into it.
                if (f.Directory!=null) if (!f.Directory.Exists) f.Directory.Create();
                // A script that already exists on disk is reused as it is and never overwritten
                // from the resources.
                if (!f.Exists)
                {
                    var bilans_arh = NorvovikKonekcija.ConTip == TipKonekcije.SqlServer
                        ? Resources.bilans_arh
                        : Resources.bilans_arhAcc;
                    skripta = f.FullName;
                    using (var w = new StreamWriter(skripta))
                    {
                        w.Write(bilans_arh);
                        w.Flush();
                        w.Close();
                    }
                }

                NorvovikKonekcija.ExecuteSQLFile(skripta, ConnStr);
            }

            // The Godina column stands for the whole group of newer columns: all of them are added
            // in one statement when it is missing.
            if (!NorvovikKonekcija.PoljePostoji("Godina", "bilans_arh", ConnStr))
            {
                var s = "ALTER TABLE dbo.bilans_arh " +
                        "ADD Godina nvarchar(4) NULL, " +
                        "Datum datetime, " +
                        "LiceKojeSastavljaIskazEmail nvarchar(50), " +
                        "LiceKojeSastavljaIskazJmbg nvarchar(13), " +
                        "LiceKojeSastavljaIskazNaziv nvarchar(50), " +
                        "Konsolidovani bit, " +
                        "MetodaZaIskazOTokovimaGotovine int, " +
                        "OdgovornoLiceIme nvarchar(50), " +
                        "OdgovornoLiceJmbg nvarchar(13), " +
                        "OdgovornoLicePrezime nvarchar(50), " +
                        "TipPromene int";
                // A connection string that names an .mdb file drops the dbo. schema prefix from
                // the statement.
                if (ConnStr.ToLower().Contains(".mdb")) s = s.Replace("dbo.", "");
                NorvovikKonekcija.ExecuteNonQuery(s, ConnStr);
                // Existing rows are backfilled. Godina takes the year of datum_od and Datum copies
                // datum_do, so a row with datum_od 2019-01-01 gets Godina 2019.
                NorvovikKonekcija.ExecuteNonQuery("UPDATE bilans_arh set Godina = Year(datum_od), " +
                                             "Konsolidovani = 0, " +
                                             "Datum = datum_do, " +
                                             "MetodaZaIskazOTokovimaGotovine = 1", ConnStr);
            }
        }

        public static void GetBilans(int bilans_id, DataSet ds)
        {
            var strSql =
                "SELECT * " +
                "FROM bilans_arh " +
                " WHERE bilans_arh_id = ? ";
            var strSql2 =
                "SELECT * " +
                "FROM bilans_arh_stavka " +
                " WHERE bilans_arh_id = ? " +
                "Order by bilans_arh_stavka_id";
            // Clear empties every table in the DataSet, so rows from an earlier call are not mixed
            // with the new ones.
            ds.Clear();
            GetTable(strSql, new object[] { bilans_id }, ds.Tables["bilans_arh"]);
            GetTable(strSql2, new object[] { bilans_id }, ds.Tables["bilans_arh_stavka"]);
        }

        public static void GetBilansData(System.DateTime d1, System.DateTime d2, int uzpk, DataSet ds)
        {
            // The three placeholders are bound by position to d1, d2 and uzpk.
            var strSql2 = "EXEC fk_bilansSel ?, ?, ?";
            ds.Clear();
            if (NorvovikKonekcija.ConTip == TipKonekcije.Access)
            {
                var f = new FileInfo(".\\sql\\fk_bilansAcc.sql");
                if (f.Directory!=null) if (!f.Directory.Exists) f.Directory.Create();
                // A copy of the Access script on disk takes precedence over the embedded resource,
                // so edits to the file take effect.
                if (f.Exists)
                {
                    using (TextReader reader = new StreamReader(".\\sql\\fk_bilansAcc.sql"))
                    {
                        strSql2 = reader.ReadToEnd();
                    }
                }
                else
                {
                    strSql2 = Resources.fk_bilansAcc;
                    using (TextWriter writer = new StreamWriter(".\\sql\\fk_bilansAcc.sql"))
                    {
                        writer.Write(strSql2);
                        writer.Flush();
                        writer.Close();
                    }
                }

                // The Access path returns here and never reaches the stored-procedure check below.
                GetTableAcc(strSql2, new object[] { d1, d2, uzpk }, ds.Tables["bilans"]);
                return;
            }

            // On other servers the procedure is created once, from the resource script, before the
            // first call.
            if (!NorvovikKonekcija.ProceduraPostoji("fk_bilansSel", ConnStr))
                NorvovikKonekcija.ExecuteNonQuery(Resources.fk_bilans, ConnStr);
            GetTable(strSql2, new object[] { d1, d2, uzpk }, ds.Tables["bilans"]);
        }

        public static void GetBilansi(DataSet ds)
        {
            var strSql1 =
                "SELECT *  " +
                "FROM bilans_arh " +
                " WHERE cp_preduzece_id = ? ";
            ds.Clear();
            // Only archive rows whose cp_preduzece_id is 0 are listed.
            GetTable(strSql1, new object[] { 0 }, ds.Tables["bilans_arh"]);
        }

        public static void UpdateBilans(DataSet ds)
        {
            const string strSql1 =
                "INSERT INTO bilans_arh " +
                "(bilans_arh_id, cp_preduzece_id, fk_kp_kontni_plan_id, datum_od, datum_do, " +
                "name, naslov, maticni_broj, sifra_delatnosti, pib, vrsta_posla, naziv, sediste, datum, " +
                "godina)" +
                "  VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)  ";
            const string strSql2 =
                "INSERT INTO bilans_arh_stavka " +
                "(bilans_arh_id, opis, AOP, grupa_racuna, napomena, pozicija, nivo, " +
                "col1, col2, col3, col4, v1, v2, v3, v4, name, naslov)" +
                "  VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
            var t = ds.Tables["bilans_arh"];
            foreach (DataRow r in t.Rows)
            {
                var i = 0;
                i = (int) r["bilans_arh_id"];
                // Items are deleted before their header. The header is then inserted again with
                // the same id, i, so the archive keeps its identifier.
                var stavke = ds.Tables["bilans_arh_stavka"].Select("bilans_arh_id = " + i);
                if (stavke.Length > 0)
                    ExecScalar("delete from bilans_arh_stavka where bilans_arh_id = ?", new object[] {i});
                ExecScalar("delete from bilans_arh where bilans_arh_id = ?", new object[] {i});
                var id = System.Convert.ToInt32(ExecScalar(strSql1, new object[]
                {
                    i,
                    r["cp_preduzece_id"], r["fk_kp_kontni_plan_id"], r["datum_od"], r["datum_do"],
                    r["name"], r["naslov"], r["maticni_broj"], r["sifra_delatnosti"], r["pib"],
                    r["vrsta_posla"], r["naziv"], r["sediste"], r["Datum"], r["Godina"]
                }));
                // A single open connection is shared by all the item inserts for this header.
                using (var conn = GetOpenConnection())
                {
                    // Only the rows of bilans_arh_stavka that carry this header's id are inserted
                    // under it.
                    foreach (DataRow r1 in stavke)
                        Exec(strSql2, conn, new object[]
                        {
                            i, r1["opis"], r1["AOP"], r1["grupa_racuna"], r1["napomena"],
                            r1["pozicija"], r1["nivo"], r1["col1"], r1["col2"], r1["col3"], r1["col4"],
                            r1["v1"], r1["v2"], r1["v3"], r1["v4"], r1["name"], r1["naslov"]
                        });
                }
            }
        }
    }
}
