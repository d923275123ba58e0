/*
 * Runs SQL against SQL Server, or through OleDb when NorvovikKonekcija.ConTip is Access, for
 * static callers that pass SQL text with '?' placeholders and an object array of values.
 * PrepareSQL and its Access and DataRow variants splice each value into the text as a literal
 * through CSdb or CSdbAcc, and record the result in LastSql, which Errors.DisplayError shows next
 * to a SqlException. Most methods open a fresh connection from ConnStr and close it before
 * returning. Overloads that take a connection or a transaction use the caller's and leave it open.
 * The timestamp checks and the UpdateTable methods work on the changed DataRows of a DataTable,
 * chosen by RowState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;

using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.Domain;


namespace Norvovik.Util.Data
{
	/// <summary>
	///  DAL = Data Access Layer
	/// </summary>
  public class DAL {
    #region Fields

    /// <summary>
    /// Seconds given to each command built here as CommandTimeout, and ADO.NET treats 0 as no
    /// limit. ExecScalar(SqlCommand, SqlConnection) does not apply it.
    /// </summary>
    private static int _timeout = 60;

    /// <summary>
    /// Stays empty until it is set or until ConnStr is first read.
    /// </summary>
    private static string _constr = string.Empty;

    /// <summary>
    /// Process-wide text of the last SQL built by a Prepare method. Each call overwrites it, and
    /// several command overloads clear it.
    /// </summary>
    private static  string _lastSql = "";

    #endregion Fields

    #region Properties

    public static int CommandTimeout {
      get {
        return DAL._timeout;
      }

      set {
        DAL._timeout = value;
      }
    }

    /// <summary>
    /// Connection string to use for connection to the database.
    /// </summary>
    public static string ConnStr {
      get {
        // An empty value, including one set explicitly, falls back to NorvovikKonekcija.ConString
        // on every read until a non-empty value is stored.
        if (String.IsNullOrEmpty(_constr))
          _constr = NorvovikKonekcija.ConString;
        return _constr;
      }

      set { _constr = value; }
    }

		/// <summary>
		/// Poslednji pripremljeni SQL upit, prikazuje se uz grešku.
		/// </summary>
	  public static string LastSql {
		  get { return _lastSql; }
		  // Only this class writes it, in the Prepare methods and in the overloads that clear it;
		  // Errors reads it.
		  private set { _lastSql = value; } 
	  }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Returns the changed rows of dt whose original timestamp no longer matches exactly one row of
    /// table tn. A count of zero and a count above one both count as conflicts. It walks dt.Rows
    /// itself rather than a GetChanges copy, so the returned DataRows belong to dt. The list is
    /// empty when dt is null or has no changes. One shared command runs one count query per Deleted
    /// or Modified row.
    /// </summary>
    public static ArrayList ConcurrencyTestMultipleRows(string tn, DataTable dt) {
      ArrayList Konfliktni = new ArrayList();
      if (dt != null && dt.GetChanges() != null) {
        using (SqlConnection DbConn = new SqlConnection(ConnStr)) {
          DbConn.Open();
          SqlCommand DbCommand = new SqlCommand();
          DbCommand.CommandTimeout = CommandTimeout;
          DbCommand.Connection = DbConn;
          DbCommand.CommandType = CommandType.Text;
          foreach (DataRow dr in dt.Rows) {
            switch (dr.RowState) {
              case DataRowState.Deleted:
              case DataRowState.Modified:
                // Rows with a DBNull original timestamp are not checked and are never reported.
                if (dr["timestamp", DataRowVersion.Original] != DBNull.Value) {
                  // The Original version is read because a Deleted row throws when its current
                  // version is accessed. TimeStampCode turns the bytes into a hex literal for the
                  // WHERE clause.
                  DbCommand.CommandText = "SELECT count(*) FROM " + tn + " WHERE timestamp = " + TimeStampCode((byte[])dr["timestamp", DataRowVersion.Original]);
                  if ((int)DbCommand.ExecuteScalar() != 1) {
                    Konfliktni.Add(dr);
                  }
                }
                break;
              default:
                continue;
            }
          }
        }
      }
      return Konfliktni;
    }

    /// <summary>
    /// Same check as ConcurrencyTestMultipleRows, but on a GetChanges copy and stopping at the
    /// first conflict. It returns false there, and true when every Deleted or Modified row matches
    /// or nothing changed. dt must not be null. Each such row needs a non-null original timestamp,
    /// since DBNull fails the byte[] cast.
    /// </summary>
    public static bool ConcurrencyTestSingleRow(string tn, DataTable dt) {
      DataTable dtt = dt.GetChanges();
      if (dtt != null) {
        using (SqlConnection DbConn = new SqlConnection(ConnStr)) {
          DbConn.Open();
          SqlCommand DbCommand = new SqlCommand();
          DbCommand.CommandTimeout = CommandTimeout;
          DbCommand.Connection = DbConn;
          DbCommand.CommandType = CommandType.Text;
          foreach (DataRow dr in dtt.Rows) {
            switch (dr.RowState) {
              case DataRowState.Deleted:
              case DataRowState.Modified:
                DbCommand.CommandText = "SELECT count(*) FROM " + tn + " WHERE timestamp = " + TimeStampCode((byte[])dr["timestamp", DataRowVersion.Original]);
                if ((int)DbCommand.ExecuteScalar() != 1) {
                  return false;
                }
                break;
              default:
                continue;
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Returns an already opened connection, which the caller owns and disposes.
    /// </summary>
    public static SqlConnection CreateConnection() {
      var conn = new SqlConnection(ConnStr);
      conn.Open();
      return conn;
    }

    /// <summary>
    /// conn must be open. Commands run through ExecT or ExecScalarT with this transaction must use
    /// the same connection.
    /// </summary>
    public static SqlTransaction CreateTransaction(SqlConnection conn) {
      return conn.BeginTransaction();
    }

    /// <summary>
    /// Formats one value as a T-SQL literal for PrepareSQL and PrepareSQLR. Null or DBNull gives
    /// NULL. A DateTime keeps only its date, quoted and zero-padded, so month 3 and day 5 become
    /// -03-05. A string is trimmed, its single quotes are doubled and it gets the N prefix. A bool
    /// becomes 1 or 0. Any other type uses ToString with commas turned into dots, so 1,5 from a
    /// comma-decimal culture becomes 1.5.
    /// </summary>
    private static string CSdb(object o) {
      if (o == null || o == DBNull.Value) return "NULL";

      if (o.GetType().ToString() == "System.DateTime") {
        return "'" + ((DateTime)o).Year + "-" +
               (((DateTime)o).Month < 10
                  ? "0" + ((DateTime)o).Month
                  : ((DateTime)o).Month.ToString()) + "-" +
               (((DateTime)o).Day < 10
                  ? "0" + ((DateTime)o).Day
                  : ((DateTime)o).Day.ToString()) +
               "'";
      }
      if (o.GetType().ToString() == "System.String") {
        // '?' becomes '^' because PrepareSQL searches for the next '?' from the start of the whole
        // text, and a '?' left in a spliced string would be taken as the next placeholder. For
        // example, it's ok? becomes N'it''s ok^'.
        return "N'" + o.ToString().Trim().Replace("'", "''").Replace("?", "^") + "'";
      }
      if (o.GetType().ToString() == "System.Boolean") {
        return (bool)o ? "1" : "0";
      }
      return o.ToString().Replace(",", ".");
    }

    /// <summary>
    /// Same formatting for Access SQL sent through OleDb, except that dates are wrapped in #
    /// instead of quotes and strings carry no N prefix.
    /// </summary>
    private static string CSdbAcc(object o) {
      if (o == null || o == DBNull.Value) return "NULL";

      if (o.GetType().ToString() == "System.DateTime") {
        return "#" + ((DateTime)o).Year + "-" +
               (((DateTime)o).Month < 10
                  ? "0" + ((DateTime)o).Month
                  : ((DateTime)o).Month.ToString()) + "-" +
               (((DateTime)o).Day < 10
                  ? "0" + ((DateTime)o).Day
                  : ((DateTime)o).Day.ToString()) +
               "#";
      }
      if (o.GetType().ToString() == "System.String") {
        return "'" + o.ToString().Trim().Replace("'", "''").Replace("?", "^") + "'";
      }
      if (o.GetType().ToString() == "System.Boolean") {
        return (bool)o ? "1" : "0";
      }
      return o.ToString().Replace(",", ".");
    }

    /// <summary>
    /// Shows one message box per SqlError in the exception, with its server, procedure and line
    /// details.
    /// </summary>
    private static void DisplaySqlErrors(SqlException myException) {
      for (int i = 0; i < myException.Errors.Count; i++) {
        MessageBox.Show("Index #" + i + "\n" +
                        "Source: " + myException.Errors[i].Source + "\n" +
                        "Number: " + myException.Errors[i].Number + "\n" +
                        "State: " + myException.Errors[i].State + "\n" +
                        "Class: " + myException.Errors[i].Class + "\n" +
                        "Server: " + myException.Errors[i].Server + "\n" +
                        "Message: " + myException.Errors[i].Message + "\n" +
                        "Procedure: " + myException.Errors[i].Procedure + "\n" +
                        "LineNumber: " + myException.Errors[i].LineNumber);
      }
    }

    /// <summary>
    /// Runs cmd on a fresh connection that is closed on return, overwriting cmd's connection and
    /// timeout. Returns the affected row count and leaves LastSql as it was.
    /// </summary>
    public static int Exec(SqlCommand cmd) {
      using (SqlConnection conn = new SqlConnection(ConnStr)) {
        conn.Open();
        cmd.Connection = conn;
        cmd.CommandTimeout = CommandTimeout;
        return cmd.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// con must already be open, because unlike ExecScalar(SqlCommand, SqlConnection) this overload
    /// does not open it.
    /// </summary>
    public static int Exec(SqlCommand cmd, SqlConnection con) {
      cmd.Connection = con;
      cmd.CommandTimeout = CommandTimeout;
      return cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Fills the '?' placeholders from ps and runs the text; under an Access connection type it
    /// goes to ExecAcc instead. PrepareSQL records the final text in LastSql.
    /// </summary>
    public static void Exec(string sqlss, object[] ps) {
      if (NorvovikKonekcija.ConTip == TipKonekcije.Access) {
        ExecAcc(sqlss, ps);
        return;
      }
      string sql1 = PrepareSQL(sqlss, ps);
      using (SqlConnection conn2 = new SqlConnection(ConnStr)) {
        conn2.Open();
        SqlCommand komanda2 = new SqlCommand {
          Connection = conn2,
          CommandTimeout = CommandTimeout,
          CommandType = CommandType.Text,
          CommandText = sql1
        };
        komanda2.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Returns an open OleDb or SQL Server connection matching NorvovikKonekcija.ConTip, for the
    /// overloads that take an IDbConnection. The caller disposes it.
    /// </summary>
    public static IDbConnection GetOpenConnection() {
      if (NorvovikKonekcija.ConTip == TipKonekcije.Access) {
        var conn = new System.Data.OleDb.OleDbConnection(ConnStr);
        conn.Open();
        return conn;
      }  else {
        var conn = new SqlConnection(ConnStr);
        conn.Open();
        return conn;
      }
    }

    /// <summary>
    /// Uses the caller's connection and leaves it open. On the SQL Server path the statement runs
    /// only when connection1 is a SqlConnection, and a closed one is opened first.
    /// </summary>
    public static void Exec(string sqlss, IDbConnection connection1, object[] ps) {
      if (NorvovikKonekcija.ConTip == TipKonekcije.Access) {
        ExecAcc(sqlss, connection1, ps);
        return;
      }
      string sql1 = PrepareSQL(sqlss, ps);
      var conn2 = connection1 as SqlConnection;
      if (conn2 != null) {
        if (conn2.State != ConnectionState.Open) {
          conn2.Open();
        }
        SqlCommand komanda2 = new SqlCommand {
                                               Connection = conn2, CommandTimeout = CommandTimeout,
                                               CommandType = CommandType.Text, CommandText = sql1
                                             };
        komanda2.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Access counterpart of Exec(string, object[]): literals come from CSdbAcc and the statement
    /// runs on a fresh OleDb connection.
    /// </summary>
    public static void ExecAcc(string sqlss, object[] ps) {
      string sql1 = PrepareSQLAcc(sqlss, ps);
      using (System.Data.OleDb.OleDbConnection conn2 = new System.Data.OleDb.OleDbConnection(ConnStr)) {
        conn2.Open();
        System.Data.OleDb.OleDbCommand komanda2 = new System.Data.OleDb.OleDbCommand {
          Connection = conn2,
          CommandTimeout = CommandTimeout,
          CommandType = CommandType.Text,
          CommandText = sql1
        };
        komanda2.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Runs only when connection1 is an OleDbConnection, opening it if needed and leaving it open.
    /// </summary>
    public static void ExecAcc(string sqlss, IDbConnection connection1, object[] ps) {
      string sql1 = PrepareSQLAcc(sqlss, ps);
      System.Data.OleDb.OleDbConnection conn2 = connection1 as System.Data.OleDb.OleDbConnection;
      if (conn2 != null) {
        if (conn2.State != ConnectionState.Open) {
          conn2.Open();
        }
        System.Data.OleDb.OleDbCommand komanda2 = new System.Data.OleDb.OleDbCommand {
          Connection = conn2,
          CommandTimeout = CommandTimeout,
          CommandType = CommandType.Text,
          CommandText = sql1
        };
        komanda2.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Takes an explicit timeout in seconds and always targets SQL Server, with no check of ConTip.
    /// </summary>
    public static void Exec(string sqlss, object[] ps, int timeout) {
      string sql1 = PrepareSQL(sqlss, ps);
      using (SqlConnection conn2 = new SqlConnection(ConnStr)) {
        conn2.Open();
        SqlCommand komanda2 = new SqlCommand {
          Connection = conn2,
          CommandType = CommandType.Text,
          CommandText = sql1,
          CommandTimeout = timeout
        };
        komanda2.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Returns the first column of the first row, or null when the query yields no rows. The
    /// connection is handled as in Exec(SqlCommand).
    /// </summary>
    public static object ExecScalar(SqlCommand cmd) {
      using (SqlConnection conn = new SqlConnection(ConnStr)) {
        conn.Open();
        cmd.Connection = conn;
        cmd.CommandTimeout = CommandTimeout;
        return cmd.ExecuteScalar();
      }
    }

    /// <summary>
    /// LastSql is cleared so that a failure here is not shown with an earlier statement. konekcija
    /// is opened if needed and left open, and the command keeps its own timeout rather than
    /// CommandTimeout.
    /// </summary>
    public static object ExecScalar(SqlCommand komanda, SqlConnection konekcija) {
			LastSql = "";
			if (konekcija.State != ConnectionState.Open) {
				konekcija.Open();
			}
      komanda.Connection = konekcija;
      return komanda.ExecuteScalar();
    }

    /// <summary>
    /// Placeholder form of ExecScalar, sent to ExecScalarAcc under Access in the same way as Exec.
    /// </summary>
    public static object ExecScalar(string sqlss, object[] ps) {
      if (NorvovikKonekcija.ConTip == TipKonekcije.Access) {
        return ExecScalarAcc(sqlss, ps);
      }
      string sql1 = PrepareSQL(sqlss, ps);
      using (SqlConnection conn2 = new SqlConnection(ConnStr)) {
        conn2.Open();
        SqlCommand komanda2 = new SqlCommand {
          Connection = conn2,
          CommandTimeout = CommandTimeout,
          CommandType =
            CommandType.Text,
          CommandText = sql1
        };
        return komanda2.ExecuteScalar();
      }
    }

    public static object ExecScalarAcc(string sqlss, object[] ps) {
      string sql1 = PrepareSQLAcc(sqlss, ps);
      using (System.Data.OleDb.OleDbConnection conn2 = new System.Data.OleDb.OleDbConnection(ConnStr)) {
        conn2.Open();
        System.Data.OleDb.OleDbCommand komanda2 = new System.Data.OleDb.OleDbCommand {
          Connection = conn2,
          CommandTimeout = CommandTimeout,
          CommandType = CommandType.Text,
          CommandText = sql1
        };
        return komanda2.ExecuteScalar();
      }
    }

    /// <summary>
    /// Like ExecScalar(string, object[]) with an explicit timeout in seconds, always on SQL Server.
    /// </summary>
    public static object ExecScalar(string sqlss, object[] ps, int timeout) {
      string sql1 = PrepareSQL(sqlss, ps);
      using (SqlConnection conn2 = new SqlConnection(ConnStr)) {
        conn2.Open();
        SqlCommand komanda2 = new SqlCommand {
          Connection = conn2,
          CommandTimeout = timeout,
          CommandType = CommandType.Text,
          CommandText = sql1
        };
        return komanda2.ExecuteScalar();
      }
    }

    /// <summary>
    /// Runs cmd inside trans on conn, which must be the transaction's connection. CommandType is
    /// forced to Text.
    /// </summary>
    public static object ExecScalarT(SqlConnection conn, SqlTransaction trans, SqlCommand cmd) {
			LastSql = "";
			cmd.Connection = conn;
      cmd.Transaction = trans;
      cmd.CommandTimeout = CommandTimeout;
      cmd.CommandType = CommandType.Text;
      return cmd.ExecuteScalar();
    }

    /// <summary>
    /// Placeholder form run inside trans. conn stays open, and committing or rolling back is left
    /// to the caller.
    /// </summary>
    public static object ExecScalarT(SqlConnection conn, SqlTransaction trans, string sqlss, object[] ps) {
      string sql1 = PrepareSQL(sqlss, ps);
      SqlCommand komanda2 = new SqlCommand {
                                             Connection = conn, CommandTimeout = CommandTimeout,
                                             Transaction = trans, CommandType = CommandType.Text,
                                             CommandText = sql1
                                           };
      return komanda2.ExecuteScalar();
    }

    /// <summary>
    /// Returns the affected row count inside trans and keeps cmd's own CommandType.
    /// </summary>
    public static int ExecT(SqlConnection conn, SqlTransaction trans, SqlCommand cmd) {
      LastSql = "";
      cmd.Connection = conn;
      cmd.CommandTimeout = CommandTimeout;
      cmd.Transaction = trans;
      return cmd.ExecuteNonQuery();
    }

    public static void ExecT(SqlConnection conn, SqlTransaction trans, string sqlss, object[] ps) {
      string sql1 = PrepareSQL(sqlss, ps);
      SqlCommand komanda2 = new SqlCommand {
                                             Connection = conn, CommandTimeout = CommandTimeout,
                                             Transaction = trans, CommandType = CommandType.Text,
                                             CommandText = sql1
                                           };
      komanda2.ExecuteNonQuery();
    }

    /// <summary>
    /// The SqlDataAdapter opens the closed connection for the fill and closes it afterwards, and
    /// AcceptChangesDuringFill leaves the loaded rows Unchanged. On failure the message is shown
    /// and the exception is rethrown; the connection is disposed in every case.
    /// </summary>
    public static void GetDataSet(SqlCommand komanda, DataSet ds) {
      LastSql = "";
      SqlConnection conn = new SqlConnection(ConnStr);
      try {
        komanda.Connection = conn;
        komanda.CommandTimeout = CommandTimeout;
        var da = new SqlDataAdapter {
            SelectCommand = komanda,
            AcceptChangesDuringFill = true
          };
        da.Fill(ds);
      } catch (Exception ex) {
        MessageBox.Show("Unos podataka nije uspeo\nSQL Error: " + ex.Message);
        throw;
      } finally {
        if (conn != null) {
          conn.Dispose();
        }
      }
    }

    /// <summary>
    /// Adds the command's rows to dt, and Fill opens and closes the connection itself.
    /// BeginLoadData suspends notifications, index upkeep and constraints during the load.
    /// EndLoadData restores them and throws if the loaded rows break a constraint.
    /// </summary>
    public static void GetTable(SqlCommand komanda, DataTable dt) {
      LastSql = "";
      using (SqlConnection konekcija = new SqlConnection(ConnStr)) {
        komanda.Connection = konekcija;
        komanda.CommandTimeout = CommandTimeout;
        SqlDataAdapter adapter = new SqlDataAdapter();
        adapter.SelectCommand = komanda;
        dt.BeginLoadData();
        adapter.Fill(dt);
        dt.EndLoadData();
      }
    }

    private static void GetTable(SqlCommand komanda, DataTable dt, SqlConnection conn) {
      SqlDataAdapter adapter = new SqlDataAdapter();
      adapter.SelectCommand = komanda;
      dt.BeginLoadData();
      adapter.Fill(dt);
      dt.EndLoadData();
    }

    /// <summary>
    /// Placeholder form of GetTable, sent to GetTableAcc under Access. The timeout is set on the
    /// SelectCommand that Fill actually uses.
    /// </summary>
    public static void GetTable(string sqlss, object[] ps, DataTable dt) {
      if (NorvovikKonekcija.ConTip == TipKonekcije.Access) {
        GetTableAcc(sqlss, ps, dt);
        return;
      }
      string sql1 = PrepareSQL(sqlss, ps);
      using (SqlConnection conn2 = new SqlConnection(ConnStr)) {
        var da = new SqlDataAdapter(sql1, conn2) {
          SelectCommand = new SqlCommand(sql1, conn2)
        };
        da.SelectCommand.CommandTimeout = CommandTimeout;
        dt.BeginLoadData();
        da.Fill(dt);
        dt.EndLoadData();
      }
    }

    public static void GetTableAcc(string sqlss, object[] ps, DataTable dt) {
      string sql1 = PrepareSQLAcc(sqlss, ps);
      using (System.Data.OleDb.OleDbConnection conn2 = new System.Data.OleDb.OleDbConnection(ConnStr)) {
        var da = new System.Data.OleDb.OleDbDataAdapter(sql1, conn2) {
          SelectCommand = new System.Data.OleDb.OleDbCommand(sql1, conn2)
        };
        da.SelectCommand.CommandTimeout = CommandTimeout;
        dt.BeginLoadData();
        da.Fill(dt);
        dt.EndLoadData();
      }
    }

    /// <summary>
    /// Replaces each '?' from left to right with the next value of ps formatted by CSdb. For
    /// example, "select * from T where a = ? and b = ?" with {5, "x"} gives "... a = 5 and b =
    /// N'x'". Surplus '?' marks stay in the text. When ps holds more values than there are
    /// placeholders, the text is returned at the first missing one and LastSql stays empty. ps must
    /// not be null.
    /// </summary>
    protected static string PrepareSQL(string sqls, object[] ps) {
      LastSql = "";
      string sql = sqls;
      foreach (object param in ps) {
        int paramIdx = sql.IndexOf('?');
        if (paramIdx == -1)
          return sql;
        sql = sql.Remove(paramIdx, 1).Insert(paramIdx, CSdb(param));
      }
			LastSql = sql;
			return sql;
    }

    protected static string PrepareSQLAcc(string sqls, object[] ps) {
      LastSql = "";
      string sql = sqls;
      foreach (object param in ps) {
        int paramIdx = sql.IndexOf('?');
        if (paramIdx == -1)
          return sql;
        sql = sql.Remove(paramIdx, 1).Insert(paramIdx, CSdbAcc(param));
      }
      LastSql = sql;
      return sql;
    }

    /// <summary>
    /// Each element of ps is a string naming where a value comes from. "%text" inserts text
    /// verbatim, "^Col" inserts the Original version of column Col from r, and a plain "Col"
    /// inserts its current version. Deleted rows only have an Original version, so delete templates
    /// must use ^ names, as in "delete from T where Id = ?" with {"^Id"}.
    /// </summary>
    protected static string PrepareSQLR(string sqls, object[] ps, DataRow r) {
      LastSql = "";
      string sql = sqls;
      foreach (object param in ps) {
        int paramIdx = sql.IndexOf('?');
        if (paramIdx == -1)
          return sql;
        sql = sql.Remove(paramIdx, 1);
        if (((string)param).StartsWith("%"))
          sql = sql.Insert(paramIdx, ((string)param).Substring(1));
        else
          if (((string)param).StartsWith("^"))
            sql = sql.Insert(paramIdx, CSdb(r[((string)param).Substring(1), DataRowVersion.Original]));
          else
            sql = sql.Insert(paramIdx, CSdb(r[(string)param]));
      }
			LastSql = sql;
			return sql;
    }

    /// <summary>
    /// Konvertuje bajt niz u tekst binarne vrednosti timestamp polja
    /// </summary>
    /// <returns>Tekst sql upita saratom 0x00000000 </returns>
    private static string TimeStampCode(byte[] ts) {
      // Reads exactly the first 8 bytes, so ts needs at least 8. Each byte becomes two lowercase
      // hex digits, so the bytes 00 00 00 00 00 00 07 D1 give 0x00000000000007d1.
      string timestampString = "";
      for (int ii = 0; ii < 8; ii++)
        timestampString += ts[ii].ToString("x2");
      return "0x" + timestampString;
    }

    /// <summary>
    /// Runs one insert, delete or update per row according to its RowState, using PrepareSQLR with
    /// the matching template and names over one connection and command. Unchanged and Detached rows
    /// are skipped. A SqlException is listed through DisplaySqlErrors and rethrown, while any other
    /// error is shown and ends the loop. Statements run without a transaction, so rows sent before
    /// an error stay written, and row states are not accepted.
    /// </summary>
    [Obsolete] // ispravno
    public static void UpdateTable(string sqlsi, object[] psi, string sqlsd, object[] psd, string sqlsu, object[] psu,
                                   ArrayList dt) {
      // An empty list returns before any connection is opened.
      if (dt.Count == 0)
        return;
      using (SqlConnection konekcija = new SqlConnection(ConnStr)) {
        konekcija.Open();
        SqlCommand komanda = new SqlCommand();
        komanda.CommandTimeout = CommandTimeout;
        komanda.Connection = konekcija;
        komanda.CommandType = CommandType.Text;
        foreach (DataRow dr in dt) {
          try {
            string sql = "";
            switch (dr.RowState) {
              case DataRowState.Unchanged:
                continue;
              case DataRowState.Added:
                sql = PrepareSQLR(sqlsi, psi, dr);
                break;
              case DataRowState.Deleted:
                sql = PrepareSQLR(sqlsd, psd, dr);
                break;
              case DataRowState.Modified:
                sql = PrepareSQLR(sqlsu, psu, dr);
                break;
            }
            if (sql != "") {
              komanda.CommandText = sql;
              komanda.ExecuteNonQuery();
            }
          }
          catch (SqlException a) {
            DisplaySqlErrors(a);
            throw;
          }
          catch (Exception ax) {
            MessageBox.Show("Unos podataka nije uspeo\nError: " + ax.Message);
            return;
          }
        }
      }
    }

    /// <summary>
    /// Same per-row dispatch over dt.GetChanges(), which is a copy, so dt's own rows keep their
    /// states. Nothing runs when dt has no changes.
    /// </summary>
    [Obsolete] // ispravno
    public static void UpdateTable(string sqlsi, object[] psi, string sqlsd, object[] psd, string sqlsu, object[] psu, DataTable dt) {
      DataTable d = dt.GetChanges();
      if (d != null) {
        using (SqlConnection konekcija = new SqlConnection(ConnStr)) {
          konekcija.Open();
          SqlCommand komanda = new SqlCommand {
            CommandTimeout = CommandTimeout,
            Connection = konekcija,
            CommandType = CommandType.Text
          };
          foreach (DataRow dr in d.Rows) {
            try {
              string sql = "";
              switch (dr.RowState) {
                case DataRowState.Added:
                  sql = PrepareSQLR(sqlsi, psi, dr);
                  break;
                case DataRowState.Deleted:
                  sql = PrepareSQLR(sqlsd, psd, dr);
                  break;
                case DataRowState.Modified:
                  sql = PrepareSQLR(sqlsu, psu, dr);
                  break;
              }
              if (sql != "") {
                komanda.CommandText = sql;
                komanda.ExecuteNonQuery();
              }
            }
            catch (SqlException a) {
              DisplaySqlErrors(a);
              throw;
            }
            catch (Exception ax) {
              MessageBox.Show("Unos podataka nije uspeo\nError: " + ax.Message);
              return;
            }
          }
        }
      }
    }

    #endregion Methods
  }
}

/// <summary>
/// Inserts entityToInsert into tableName from prebuilt column and parameter lists and its key
/// properties, on the given connection and transaction. The returned int is defined by each
/// implementation.
/// </summary>
public interface ISqlAdapter
{
  int Insert(IDbConnection connection, IDbTransaction transaction, int? commandTimeout, string tableName,
    string columnList, string parameterList, IEnumerable<PropertyInfo> keyProperties, object entityToInsert);
}
