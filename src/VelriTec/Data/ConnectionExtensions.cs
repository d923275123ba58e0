/*
 * Builds SQL literal text from .NET values, runs multi-batch SQL script files, and checks whether
 * tables, procedures or columns exist. The two FormatDatum overloads route to FormatDbAcc for
 * Access or to FormatDatuma otherwise, and FormatDb/FormatDbAcc differ only in how they delimit
 * dates and strings. The execution and lookup methods take any IDbConnection but cast it to
 * SqlConnection, so they need a SQL Server connection. The three existence checks leave the
 * connection as they found it: they open it only if needed and close it only if it came in closed.
 */
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using VelriTec;
using System.Data.SqlClient;

namespace VelriTec.Data
{
    public static class ConnectionExtensions
    {
        /// <summary>
        /// Null gives the bare keyword NULL. Otherwise the value is passed to the non-nullable
        /// overload's helpers, so both overloads produce the same text for a present value.
        /// </summary>
        public static string FormatDatum(this DateTime? datum, bool? ceoDan = false, bool isAccess = false)
        {
            if (datum == null)
                return "NULL";
            if (isAccess)
                return FormatDbAcc(datum.Value);

            return FormatDatuma(datum.Value, ceoDan);
        }

        /// <summary>
        /// For Access, ceoDan is ignored, because FormatDbAcc writes only the date part.
        /// </summary>
        public static string FormatDatum(this DateTime datum, bool? ceoDan = false, bool isAccess = false)
        {
            if (isAccess)
                return FormatDbAcc(datum);

            return FormatDatuma(datum, ceoDan);
        }

        /// <summary>
        /// The connection must come in closed: it is opened here, and opening an already open
        /// SqlConnection throws. A connection that is not a SqlConnection fails at the cast.
        /// </summary>
        public static void ExecuteSqlFile(this IDbConnection con, string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException($"Ne postoji fajl {fileName}");
            string script = File.ReadAllText(fileName);
            // The pattern matches lines that hold only GO, in any case, with optional surrounding
            // whitespace. The GO lines are removed, and the text between them becomes separate
            // batches.
            string[] batches = Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            SqlConnection sqlCon = (SqlConnection)con;
            sqlCon.Open();
            try
            {
                foreach (string command in batches)
                {
                    // Blank pieces are skipped. For example, a script that ends with GO leaves an
                    // empty trailing piece, which is not sent.
                    if (command.Trim() != "")
                        using (SqlCommand cmd = new SqlCommand(command, sqlCon))
                        {
                            cmd.ExecuteNonQuery();
                        }
                }
            }
            finally
            {
                // This is in a finally block, so if a batch throws, the connection is still closed,
                // though later batches do not run.
                sqlCon.Close();
            }

        }

        /// <summary>
        /// Builds a quoted year-month-day literal with two-digit month and day: month 3 becomes 03,
        /// and month 11 stays 11. When ceoDan is true, the fixed time 21:59:59 is appended inside
        /// the quotes. False and null both leave the date alone.
        /// </summary>
        static string FormatDatuma(DateTime datum, bool? ceoDan = false)
        {
            return "'" + datum.Year + "-" + (datum.Month >= 10 ? datum.Month.ToString() : "0" + datum.Month) + "-" +
                   (datum.Day >= 10 ? datum.Day.ToString() : "0" + datum.Day) + (ceoDan == true ? " 21:59:59" : "") + "'";
        }

        /// <summary>
        /// Types are matched by exact runtime type name. Anything other than DateTime, String or
        /// Boolean falls through to ToString. Only the date part of a DateTime is written, with no
        /// time.
        /// </summary>
        public static string FormatDb(object o)
        {
            if (o == DBNull.Value || o == null)
                return "NULL";
            if (o.GetType().ToString() == "System.DateTime")
                return "'" + ((DateTime)o).Year + "-" + (((DateTime)o).Month < 10 ? "0" + ((DateTime)o).Month : ((DateTime)o).Month + "") + "-" + (((DateTime)o).Day < 10 ? "0" + ((DateTime)o).Day : ((DateTime)o).Day + "") + "'";
            else if (o.GetType().ToString() == "System.String")
            {
                // Strings are trimmed and single quotes are doubled, so O'Neil becomes O''Neil.
                // Every question mark is replaced by a caret before the value is wrapped as an
                // N'...' Unicode literal.
                string s = o.ToString().Trim().Replace("'", "''").Replace("?", "^");
                return "N'" + s + "'";
            }
            else if (o.GetType().ToString() == "System.Boolean")
            {
                if ((bool)o == false)
                    return "0";
                return "1";
            }
            // The comma-to-dot swap turns a decimal written with a comma separator, such as 1,5,
            // into 1.5. It applies to every value that reaches this line.
            return o.ToString().Replace(",", ".");
        }

        /// <summary>
        /// Mirrors FormatDb, but dates are wrapped in # signs instead of quotes, and strings get
        /// plain single quotes with no N prefix.
        /// </summary>
        public static string FormatDbAcc(object o)
        {
            if (o == DBNull.Value || o == null)
                return "NULL";
            if (o.GetType().ToString() == "System.DateTime")
                return "#" + ((DateTime)o).Year + "-" + (((DateTime)o).Month < 10 ? "0" + ((DateTime)o).Month : ((DateTime)o).Month + "") + "-" + (((DateTime)o).Day < 10 ? "0" + ((DateTime)o).Day : ((DateTime)o).Day + "") + "#";
            else if (o.GetType().ToString() == "System.String")
            {
                string s = o.ToString().Trim().Replace("'", "''").Replace("?", "^");
                return "'" + s + "'";
            }
            else if (o.GetType().ToString() == "System.Boolean")
            {
                if ((bool)o == false)
                    return "0";
                return "1";
            }
            return o.ToString().Replace(",", ".");
        }

        /// <summary>
        /// The name is always qualified with the dbo schema. A row found in sysobjects with the
        /// matching low four sysstat bits counts as existing.
        /// </summary>
        public static bool TabelaPostoji(this IDbConnection con, string tabela)
        {
            var postoji = false;

            var pocetnoStanje = con.State;
            var sqlCon = (SqlConnection)con;
            using (var cmd = new SqlCommand("Select * from dbo.sysobjects where id = object_id(@naziv) and sysstat & 0xf = 3", sqlCon))
            {
                cmd.Parameters.AddWithValue("@naziv", "dbo." + tabela);
                if (sqlCon.State != ConnectionState.Open)
                    sqlCon.Open();
                cmd.CommandType = CommandType.Text;
                using (SqlDataReader myReader = cmd.ExecuteReader())
                {
                    var dt = new DataTable();
                    dt.Load(myReader);

                    // The rows are already loaded into the DataTable at this point, so closing
                    // here does not affect the count read on the next line.
                    if (pocetnoStanje == ConnectionState.Closed)
                        sqlCon.Close();
                    postoji = (dt.Rows.Count > 0);
                    ;
                }
            }
            return postoji;
        }

        /// <summary>
        /// Works the same way as TabelaPostoji, but it tests a different value in the low four
        /// sysstat bits.
        /// </summary>
        public static bool ProceduraPostoji(this IDbConnection con, string procedura)
        {
            var postoji = false;

            var pocetnoStanje = con.State;
            var sqlCon = (SqlConnection)con;
            using (var cmd = new SqlCommand("Select * from dbo.sysobjects where id = object_id(@naziv) and sysstat & 0xf = 4", sqlCon))
            {
                cmd.Parameters.AddWithValue("@naziv", "dbo." + procedura);
                if (sqlCon.State != ConnectionState.Open)
                    sqlCon.Open();
                cmd.CommandType = CommandType.Text;
                using (SqlDataReader myReader = cmd.ExecuteReader())
                {
                    var dt = new DataTable();
                    dt.Load(myReader);

                    if (pocetnoStanje == ConnectionState.Closed)
                        sqlCon.Close();
                    postoji = (dt.Rows.Count > 0);
                    ;
                }
            }
            return postoji;
        }

        /// <summary>
        /// Unlike the two checks above, the table is matched by bare name against objects of type
        /// U, with no schema prefix. A null table or column name is sent as an empty string.
        /// </summary>
        public static bool PoljePostoji(this IDbConnection con, string tabela, string polje)
        {
            var postoji = false;

            var pocetnoStanje = con.State;
            var sqlCon = (SqlConnection)con;
            using (var cmd = new SqlCommand("select count(dbo.syscolumns.[Name]) as Br from dbo.sysobjects inner join dbo.syscolumns on dbo.sysobjects.[id] = dbo.syscolumns.[id] where dbo.sysobjects.[type] = 'U' and dbo.sysobjects.[Name] = @tabela and dbo.syscolumns.[Name] = @polje", sqlCon))
            {
                cmd.Parameters.AddWithValue("@tabela", tabela ?? string.Empty);
                cmd.Parameters.AddWithValue("@polje", polje ?? string.Empty);
                if (sqlCon.State != ConnectionState.Open)
                    sqlCon.Open();
                cmd.CommandType = CommandType.Text;
                using (SqlDataReader myReader = cmd.ExecuteReader())
                {
                    var dt = new DataTable();
                    dt.Load(myReader);

                    // Like the two checks above, this closes the connection only if the caller
                    // passed it in closed.
                    if (pocetnoStanje == ConnectionState.Closed)
                        sqlCon.Close();
                    // An aggregate COUNT query returns one row, so Rows[0] is present. The count
                    // is parsed from its string form and compared with zero.
                    var vrednost = dt.Rows[0][0];
                    if (vrednost == null)
                    {
                        postoji = false;
                    }
                    else
                        postoji = int.Parse(vrednost.ToString()) > 0;
                    ;
                }
            }
            return postoji;
        }
    }
}
