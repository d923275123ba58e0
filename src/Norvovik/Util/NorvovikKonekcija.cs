/*
 * Static data-access helper that sends each call to SQL Server through SqlClient or to OLE DB by
 * looking at the connection string. A string containing ".MDB" goes to OleDb. One containing
 * "SQLOLEDB" is either rewritten through NorvovikSys.ParsirajKonString or handed to OleDb, and
 * anything else goes to SqlClient. The default connection string, server, database name and
 * connection type are cached in static fields, filled from NorvovikSys when ConString is first
 * read empty or whenever GetConString runs. Callers run statements or GO-separated script files,
 * load query results into DataTables, and check whether tables, columns, views or procedures
 * exist; SqlClient failures in the statement and query helpers are appended to the log file named
 * by FajlErrLog. It also turns typed lists into DataTables and writes and starts a batch script
 * that shrinks and backs up the configured SQL Server database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Norvovik.Util
{
    /// <summary>
    /// Every member is static, so the cached connection data is shared by all callers in the
    /// process, and none of the fields is guarded by a lock.
    /// </summary>
    public static class NorvovikKonekcija
    {
        /// <summary>
        /// Empty means the default connection string has not been loaded yet; the ConString getter
        /// and IzvrsiSQLKomandu both reload it from NorvovikSys when they find it empty.
        /// </summary>
        private static string _conString = string.Empty;
        /// <summary>
        /// Holds its initial value only until GetConString copies the server name from NorvovikSys.
        /// </summary>
        private static string _velriTecServer = "local";
        /// <summary>
        /// Starts empty and is replaced by the database name from NorvovikSys whenever GetConString
        /// runs.
        /// </summary>
        private static string _velriTecBaza = "";
        /// <summary>
        /// Every LogujSqlGresku overload reads this path at the moment it writes, so a new value
        /// set through FajlErrLog applies to the next logged error.
        /// </summary>
        private static string _fajlErrLog = @"c:\velritec\sqlGreske.log";
        /// <summary>
        /// Starts as SqlServer but is overwritten from NorvovikSys.conTip by the ConString getter,
        /// GetConString and both GetOLEDbConString overloads, so a value assigned through ConTip
        /// lasts only until one of those runs.
        /// </summary>
        private static TipKonekcije _conTip = TipKonekcije.SqlServer;
        
        
        public static string ConString
        {
            get
            {
                // The connection string is loaded on first use and cached. The connection type is
                // re-read from NorvovikSys on every access, even when the string is cached.
                if (_conString == null || _conString.Equals(string.Empty))
                {
                    // GetConString fills the server and database fields as well, so the first read
                    // of ConString also initialises VelriTecServer and VelriTecBaza.
                    GetConString();
                    _conTip = NorvovikSys.conTip;
                }
                else _conTip = NorvovikSys.conTip;
                return _conString;
            }
            // Stores the string exactly as given and leaves the connection type, server and
            // database untouched; assigning null or an empty string makes the next read reload
            // everything from NorvovikSys.
            set { _conString = value; }
        }
        /// <summary>
        /// Chooses the provider from the cached default string: if it contains ".MDB" in any letter
        /// case, the method returns an open OleDbConnection, and otherwise an open SqlConnection.
        /// The caller owns the returned connection and must close or dispose it. SqlConnection.Open
        /// failures propagate unchanged.
        /// </summary>
        public static IDbConnection GetOpenConnection()
        {
            if (ConString.ToUpper().Contains(".MDB"))
            {
                OleDbConnection Connection = new OleDbConnection(ConString);
                try
                {
                    Connection.Open();
                }
                catch
                {
                    // Under Mono OleDb is not implemented and even the finalizer's Dispose throws,
                    // which would end the process; the unopened connection is not finalized.
                    GC.SuppressFinalize(Connection);
                    throw;
                }
                return Connection;
            }

            // Anything without ".MDB", including a string that names an OLE DB provider, is opened
            // as a SqlClient connection here.
            SqlConnection con = new SqlConnection(ConString);
            con.Open();
            return con;
        }
        /// <summary>
        /// Same routing as the parameterless overload, but a null, empty or whitespace argument is
        /// replaced by GetConString, which also reloads the cached server, database and type
        /// fields.
        /// </summary>
        public static IDbConnection GetOpenConnection(string constring)
        {
            if (string.IsNullOrWhiteSpace(constring))
                constring = GetConString();
            if (constring.ToUpper().Contains(".MDB"))
            {
                OleDbConnection Connection = new OleDbConnection(constring);
                try
                {
                    Connection.Open();
                }
                catch
                {
                    // Under Mono OleDb is not implemented and even the finalizer's Dispose throws,
                    // which would end the process; the unopened connection is not finalized.
                    GC.SuppressFinalize(Connection);
                    throw;
                }
                return Connection;
            }
            SqlConnection con = new SqlConnection(constring);
            con.Open();
            return con;
        }
        /// <summary>
        /// No provider check is made: the string is always opened as OleDb, so it must be a valid
        /// OLE DB string. A blank argument falls back to the default string from GetConString,
        /// which is then used as an OLE DB string as well.
        /// </summary>
        public static IDbConnection GetOpenDbfConnection(string constring)
        {
            if (string.IsNullOrWhiteSpace(constring))
                constring = GetConString();
            OleDbConnection Connection = new OleDbConnection(constring);
            Connection.Open();
            return Connection;

        }
        /// <summary>
        /// Server name cached by GetConString; the setter changes only this field and has no effect
        /// on ConString.
        /// </summary>
        public static string VelriTecServer
        {
            get { return _velriTecServer; }
            set { _velriTecServer = value; }
        }
        /// <summary>
        /// Database name cached by GetConString; assigning it does not alter the connection string
        /// in use.
        /// </summary>
        public static string VelriTecBaza
        {
            get { return _velriTecBaza; }
            set { _velriTecBaza = value; }
        }
        /// <summary>
        /// Reloads all four cached values from NorvovikSys on every call, replacing any string
        /// assigned through the ConString setter, and returns the reloaded connection string.
        /// </summary>
        public static string GetConString()
        {
            _conString = NorvovikSys.GetconString();
            _velriTecBaza = NorvovikSys.VelriTecBaza;
            _velriTecServer = NorvovikSys.VelriTecServer;
            _conTip = NorvovikSys.conTip;

            return _conString;
        }
        /// <summary>
        /// Returns the OLE DB form supplied by NorvovikSys without caching it; as a side effect the
        /// shared connection type is refreshed from NorvovikSys.
        /// </summary>
        public static string GetOLEDbConString()
        {
            string konekcija = NorvovikSys.GetOLEDbconString();
            _conTip = NorvovikSys.conTip;
            return konekcija;
        }
        /// <summary>
        /// Converts the given string through NorvovikSys and refreshes the shared connection type
        /// the same way, so calling it changes ConTip for every other caller.
        /// </summary>
        public static string GetOLEDbConString(string sqlkonekcija)
        {
            string konekcija = NorvovikSys.GetOLEDbconString(sqlkonekcija);
            _conTip = NorvovikSys.conTip;
            return konekcija;
        }

        
        /// <summary>
        /// Path of the append-only error log; the directory must already exist, since the logging
        /// methods swallow the exception thrown when it does not.
        /// </summary>
        public static string FajlErrLog
        {
            get { return _fajlErrLog; }
            set { _fajlErrLog = value; }
        }

        /// <summary>
        /// Plain accessor over the shared connection-type field; see the field for when its value
        /// is overwritten.
        /// </summary>
        public static TipKonekcije ConTip { get => _conTip; set => _conTip = value; }


        /// <summary>
        /// Runs a SQL script against the default SQL Server connection, one GO-separated batch at a
        /// time. A batch that fails is logged and the rest still run, so the method never reports
        /// failure to its caller.
        /// </summary>
        public static void ExecuteSQLFile(string sFajl)
        {
            string connectionString = ConString;
            FileInfo f = new FileInfo(sFajl);
            // A missing file returns quietly with nothing executed.
            if (!f.Exists) return;

            string sqlFileFull = File.ReadAllText(f.FullName);

            SqlConnection con = new SqlConnection(connectionString);
            // GO must stand alone on a line with CRLF on both sides. For example
            // "A\r\nGO\r\nB\r\nGO\r\n" yields the two batches "A" and "B", because the empty piece
            // after the last separator is dropped; a lowercase "go" or a file with LF-only line
            // endings stays as one batch.
            string[] sqlBatch = sqlFileFull.Split(new string[] { "\r\nGO\r\n" },
                                                StringSplitOptions.RemoveEmptyEntries);
            int br = 0;
            foreach (string sqlTxt in sqlBatch)
            {
                // The finally block closes the connection after every batch, so it has to be
                // reopened before each one.
                if (con.State== ConnectionState.Closed) con.Open();
                br++;
                using (SqlCommand cmd = new SqlCommand(sqlTxt, con))
                {
                    try
                    {
                        // Writes a running batch counter to the console, for example "1-2-3-", to
                        // show progress.
                        Console.Write(br.ToString() + "-");
                        // Zero removes the command timeout, so a long batch is never cut off by
                        // the client.
                        cmd.CommandTimeout = 0;
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        // The SqlException overload also records the server error number; the loop
                        // then moves on to the next batch.
                        LogujSqlGresku(ex);
                    }
                    catch (Exception ex)
                    {
                        LogujSqlGresku(ex);
                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
        }
        /// <summary>
        /// conString1 must not be null because it is upper-cased for routing. A string containing
        /// ".MDB" runs through OleDb, and one containing "SQLOLEDB" is rewritten by
        /// NorvovikSys.ParsirajKonString before it is used with SqlClient. It splits, runs and logs
        /// batches like the single-argument overload but prints no counter.
        /// </summary>
        public static void ExecuteSQLFile(string sFajl, string conString1)
        {
            if (conString1.ToUpper().Contains(".MDB"))
            {
                ExecuteSQLFileAccess(sFajl, conString1);
                return;
            }

            // The SQLOLEDB form is converted here because SqlConnection would not accept it as it
            // stands.
            if (conString1.ToUpper().Contains("SQLOLEDB")) conString1 = NorvovikSys.ParsirajKonString(conString1).ToString();

            string connectionString = conString1;
            FileInfo f = new FileInfo(sFajl);
            if (!f.Exists) return;

            string sqlFileFull = File.ReadAllText(f.FullName);

            SqlConnection con = new SqlConnection(connectionString);
       
            string[] sqlBatch = sqlFileFull.Split(new string[] { "\r\nGO\r\n" },
                                                StringSplitOptions.RemoveEmptyEntries);
            int br = 0;
            foreach (string sqlTxt in sqlBatch)
            {
                // The connection is closed in finally after every batch, so it is reopened at the
                // top of each pass.
                if (con.State == ConnectionState.Closed) con.Open();
                br++;
                using (SqlCommand cmd = new SqlCommand(sqlTxt, con))
                {
                    try
                    {
                        cmd.CommandTimeout = 0;
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        LogujSqlGresku(ex);
                    }
                    catch (Exception ex)
                    {
                        LogujSqlGresku(ex);
                        
                    }
                    finally
                    {
                        con.Close();

                    }
                    
                }
            }
        }
        /// <summary>
        /// Runs the same CRLF GO splitting against an OleDb connection; each batch is opened, run
        /// without a timeout and closed, and failures are logged without stopping the loop.
        /// </summary>
        public static void ExecuteSQLFileAccess(string sFajl, string conString1)
        {
            
            string connectionString = conString1;
            FileInfo f = new FileInfo(sFajl);
            if (!f.Exists) return;

            string sqlFileFull = File.ReadAllText(f.FullName);

            OleDbConnection con = new OleDbConnection(connectionString);

            string[] sqlBatch = sqlFileFull.Split(new string[] { "\r\nGO\r\n" },
                                                StringSplitOptions.RemoveEmptyEntries);
            int br = 0;
            foreach (string sqlTxt in sqlBatch)
            {
                if (con.State == ConnectionState.Closed) con.Open();
                br++;
                using (OleDbCommand cmd = new OleDbCommand(sqlTxt, con))
                {
                    try
                    {
                        cmd.CommandTimeout = 0;
                        cmd.ExecuteNonQuery();
                    }
                    catch (OleDbException ex)
                    {
                        // This overload writes the OLE DB ErrorCode next to the message.
                        LogujSqlGresku(ex);
                    }
                    catch (Exception ex)
                    {
                        LogujSqlGresku(ex);

                    }
                    finally
                    {
                        con.Close();

                    }

                }
            }
        }
        /// <summary>
        /// Runs one statement on a fresh connection built from the default string and returns the
        /// affected-row count. Any failure is logged and gives -1. For statements that do not
        /// change rows SqlClient also returns -1, so -1 alone does not show that an error happened.
        /// </summary>
        public static int ExecuteNonQuery(string sqlStr)
        {
            string connectionString = ConString;
            int retVal = -1;
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand(sqlStr, con))
                {
                    try
                    {
                        con.Open();
                        retVal = cmd.ExecuteNonQuery();

                    }
                    catch (SqlException ex)
                    {
                        LogujSqlGresku(ex);
                        // Errors are turned into a return value, and nothing is thrown to the
                        // caller.
                        retVal = -1;

                    }
                    catch (Exception ex)
                    {
                        LogujSqlGresku(ex);
                        retVal = -1;

                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Routes by the given string: ".MDB" goes to the OleDb variant, "SQLOLEDB" is rewritten
        /// for SqlClient, and anything else is used directly. The rest matches the single-argument
        /// overload, including -1 on any failure.
        /// </summary>
        public static int ExecuteNonQuery(string sqlStr, string konekcija)
        {
            if (konekcija.ToUpper().Contains(".MDB"))
            {
                return ExecuteNonQueryAccess(sqlStr, konekcija);
            }
            if (konekcija.ToUpper().Contains("SQLOLEDB")) konekcija = NorvovikSys.ParsirajKonString(konekcija).ToString() ;
            
            string connectionString = konekcija;
            int retVal = -1;
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand(sqlStr, con))
                {
                    try
                    {
                        con.Open();
                        retVal = cmd.ExecuteNonQuery();

                    }
                    catch (SqlException ex)
                    {
                        LogujSqlGresku(ex);
                        retVal = -1;

                    }
                    catch (Exception ex)
                    {
                        LogujSqlGresku(ex);
                        retVal = -1;

                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// OleDb version of ExecuteNonQuery: it opens its own connection, returns ExecuteNonQuery's
        /// count, and logs any exception and returns -1 in its place.
        /// </summary>
        public static int ExecuteNonQueryAccess(string sqlStr, string konekcija)
        {
            
            string connectionString = konekcija;
            int retVal = -1;
            using (OleDbConnection con = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand(sqlStr, con))
                {
                    try
                    {
                        con.Open();
                        retVal = cmd.ExecuteNonQuery();

                    }
                    catch (SqlException ex)
                    {
                        LogujSqlGresku(ex);
                        retVal = -1;

                    }
                    catch (Exception ex)
                    {
                        LogujSqlGresku(ex);
                        retVal = -1;

                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reloads the default string with GetConString on every call, so the shared server,
        /// database and type fields are refreshed before each query.
        /// </summary>
        public static DataTable GetDataTable(string sql)
        {
            var konekcija = GetConString();
            return GetDataTable(sql, konekcija);
        }
        /// <summary>
        /// Uses "dt" as the table name when none is given.
        /// </summary>
        public static DataTable GetDataTable(string sql, string konekcija)
        {
            string ime = "dt";
            return GetDataTable(sql, konekcija, ime);

        }
        /// <summary>
        /// Same default name; the caller's connection is left in the state it was found.
        /// </summary>
        public static DataTable GetDataTable(string sql, IDbConnection konekcija)
        {
            string ime = "dt";
            return GetDataTable(sql, konekcija, ime);

        }
        /// <summary>
        /// konekcija must not be null. A string with ".MDB" or "SQLOLEDB" is read through OleDb,
        /// and anything else through SqlClient on a connection opened and disposed here. SqlClient
        /// errors from open or execution are logged and rethrown; other exceptions are rethrown
        /// without logging.
        /// </summary>
        public static DataTable GetDataTable(string sql, string konekcija, string ime)
        {
            if (konekcija.ToUpper().Contains(".MDB"))
            {
                return GetDataTableAccess(sql, konekcija, ime);
            }
            // Unlike ExecuteNonQuery, a SQLOLEDB string is not rewritten here; it is used as an
            // OLE DB string.
            if (konekcija.ToUpper().Contains("SQLOLEDB")) return GetDataTableAccess(sql, konekcija, ime);




            using (SqlConnection sqlConnection = new SqlConnection(konekcija))
            {
                using (SqlCommand cmd = new SqlCommand(sql, sqlConnection))
                {
                    try { sqlConnection.Open(); }
                    catch (SqlException ex)
                    {
                        LogujSqlGresku(ex);
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    cmd.CommandType = CommandType.Text;
                    try
                    {
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                           
                            DataTable dt = new DataTable(ime);

                             // BeginLoadData suspends notifications, index upkeep and constraint
                             // checks while the reader's rows are copied in, and EndLoadData turns
                             // them back on.
                             dt.BeginLoadData(); dt.Load(reader); dt.EndLoadData() ;
                            sqlConnection.Close();
                            return dt;
                        }
                      
                    }
                    catch (SqlException ex)
                    {
                        LogujSqlGresku(ex);
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        throw ex;

                    }

                }
            }

        }
        /// <summary>
        /// Runs the query on the caller's connection. It is opened only if it is not already open,
        /// and in that case it is closed again afterwards. A connection whose string has neither
        /// ".MDB" nor "SQLOLEDB" must be a SqlConnection, or the cast below throws.
        /// </summary>
        public static DataTable GetDataTable(string sql, IDbConnection konekcija, string ime)
        {
        

            if (konekcija.ConnectionString.ToUpper().Contains(".MDB"))
            {
                return GetDataTableAccess(sql, konekcija, ime);
            }
            if (konekcija.ConnectionString.ToUpper().Contains("SQLOLEDB")) return GetDataTableAccess(sql, konekcija, ime);
            SqlConnection con = (SqlConnection)konekcija;


            using (SqlCommand cmd = new SqlCommand(sql, con))  
            {
                // Records whether this method opened the connection, so that only a connection
                // opened here is closed and a caller's open connection stays open.
                bool close = false;
                try {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                        close = true;
                    }
                  }
                catch (SqlException ex)
                {
                    LogujSqlGresku(ex);
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                cmd.CommandType = CommandType.Text;
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {

                        DataTable dt = new DataTable(ime);

                        dt.BeginLoadData(); dt.Load(reader); dt.EndLoadData();
                        // The finally block repeats this close; closing an already closed
                        // SqlConnection has no further effect.
                        if (close) con.Close();
                        return dt;
                    }

                }
                catch (SqlException ex)
                {
                    LogujSqlGresku(ex);
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw ex;

                }
                finally
                {
                    if (close) con.Close();
                }

            }
            

        }
        /// <summary>
        /// OleDb query into a table named "dt" on a connection opened and disposed here.
        /// </summary>
        public static DataTable GetDataTableAccess(string sql, string konekcija)
        {
            string ime = "dt";
            return GetDataTableAccess(sql, konekcija, ime);

        }
        /// <summary>
        /// OleDb query on the caller's connection, which must be an OleDbConnection; its open or
        /// closed state is restored afterwards.
        /// </summary>
        public static DataTable GetDataTableAccess(string sql, IDbConnection konekcija)
        {
            string ime = "dt";
            return GetDataTableAccess(sql, konekcija, ime);

        }
        /// <summary>
        /// Opens a new OleDbConnection from the string, loads all rows into a table named by ime,
        /// and rethrows every exception without logging it.
        /// </summary>
        static DataTable GetDataTableAccess(string sql, string konekcija, string ime)
        {
            using (OleDbConnection sqlConnection = new OleDbConnection(konekcija))
            {
                using (OleDbCommand cmd = new OleDbCommand(sql, sqlConnection))
                {
                    try { sqlConnection.Open(); }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    cmd.CommandType = CommandType.Text;
                    try
                    {
                        using (OleDbDataReader reader = cmd.ExecuteReader())
                        {
                            DataTable dt = new DataTable(ime);
                            dt.BeginLoadData();
                            // When the reader is null, an empty table with no columns is returned
                            // instead.
                            if (reader!=null)
                                dt.Load(reader);
                            dt.EndLoadData();
                            sqlConnection.Close();
                            return dt;
                        }

                    }
                    catch (Exception ex)
                    {
                        throw ex;

                    }

                }
            }

        }
        /// <summary>
        /// Uses the caller's connection, which must be an OleDbConnection because of the cast
        /// below. It opens the connection only when it is not open and closes it only in that case.
        /// </summary>
        private static DataTable GetDataTableAccess(string sql, IDbConnection konekcija, string ime)
        {
            




            OleDbConnection con = (OleDbConnection)konekcija;


            using (OleDbCommand cmd = new OleDbCommand(sql, con))
            {
                bool close = false;
                try
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                        close = true;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                cmd.CommandType = CommandType.Text;
                try
                {
                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable(ime);
                        dt.BeginLoadData();
                        if (reader != null)
                            dt.Load(reader);
                        dt.EndLoadData();
                        if (close) con.Close();
                        return dt;
                    }

                }
                catch (Exception ex)
                {
                    throw ex;

                }
                finally
                {
                    if (close) con.Close();
                }

            }


        }
        /// <summary>
        /// Runs a command on the default SQL Server connection and throws on any failure. The
        /// command text is either SQL or a procedure name starting with "dbo.". Parameters come in
        /// as alternating name and value pairs; the names must be strings.
        /// </summary>
        public static void IzvrsiSQLKomandu(string strTekstKomande, params object[] parLista)
        {
            // This reads the backing field directly, so an empty cache is filled from NorvovikSys
            // before the connection is built.
            if (string.IsNullOrEmpty(_conString)) GetConString();

            using (SqlConnection sqlConnection = new SqlConnection(_conString))
            {
                try
                {
                    sqlConnection.Open();
                    using (SqlCommand cmd = sqlConnection.CreateCommand())
                    {
                        // The check is case-insensitive, so "dbo.X" and "DBO.X" both run as stored
                        // procedures; any other text runs as plain SQL.
                        if (strTekstKomande.ToUpper().StartsWith("DBO."))
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                        }

                        cmd.CommandText = strTekstKomande;
                        // Only 2, 4, 6 or 8 items are read as up to four name and value pairs. For
                        // example ("@id", 5) adds @id = 5, while 3 or 10 items add no parameters,
                        // and the command then runs without any.
                        if (parLista != null && parLista.Length == 2) cmd.Parameters.Add(new SqlParameter((string)parLista[0], parLista[1]));
                        if (parLista != null && parLista.Length == 4)
                        {
                            cmd.Parameters.Add(new SqlParameter((string)parLista[0], parLista[1]));
                            cmd.Parameters.Add(new SqlParameter((string)parLista[2], parLista[3]));
                        }
                        if (parLista != null && parLista.Length == 6)
                        {
                            cmd.Parameters.Add(new SqlParameter((string)parLista[0], parLista[1]));
                            cmd.Parameters.Add(new SqlParameter((string)parLista[2], parLista[3]));
                            cmd.Parameters.Add(new SqlParameter((string)parLista[4], parLista[5]));
                        }
                        if (parLista != null && parLista.Length == 8)
                        {
                            cmd.Parameters.Add(new SqlParameter((string)parLista[0], parLista[1]));
                            cmd.Parameters.Add(new SqlParameter((string)parLista[2], parLista[3]));
                            cmd.Parameters.Add(new SqlParameter((string)parLista[4], parLista[5]));
                            cmd.Parameters.Add(new SqlParameter((string)parLista[6], parLista[7]));
                        }
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (sqlConnection.State == ConnectionState.Open) sqlConnection.Close();
                }

            }
        }
        /// <summary>
        /// Runs a command or "dbo." procedure on a new connection from the default string and
        /// returns its results. paramlist must not be null; its GetSqlParameters method receives
        /// the command before execution. Exceptions are rethrown after the connection is closed.
        /// </summary>
        public static DataTable IzvrsiSQLKomanduGetTable(string strTekstKomande, ParametriLista paramlist)
        {


            using (SqlConnection sqlConnection = new SqlConnection(ConString))
            {
                try
                {
                    sqlConnection.Open();
                    using (SqlCommand cmd = sqlConnection.CreateCommand())
                    {
                        if (strTekstKomande.ToUpper().StartsWith("DBO."))
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                        }

                        cmd.CommandText = strTekstKomande;
                        paramlist.GetSqlParameters(cmd);
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            // Unlike GetDataTable, the result table has no name.
                            DataTable dt = new DataTable();
                            dt.BeginLoadData(); dt.Load(reader); dt.EndLoadData();
                            sqlConnection.Close();
                            return dt;
                        }

                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (sqlConnection.State == ConnectionState.Open) sqlConnection.Close();
                }

            }
        }
        /// <summary>
        /// Same as IzvrsiSQLKomandu, but the result set is returned as an unnamed DataTable; pairs
        /// are read only for 2, 4, 6 or 8 items.
        /// </summary>
        public static DataTable IzvrsiSQLKomanduGetTable(string strTekstKomande, params object[] parLista)
        {
            
    
            using (SqlConnection sqlConnection = new SqlConnection(ConString))
            {
                try
                {
                    sqlConnection.Open();
                    using (SqlCommand cmd = sqlConnection.CreateCommand())
                    {
                        if (strTekstKomande.ToUpper().StartsWith("DBO."))
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                        }

                        cmd.CommandText = strTekstKomande;
                        if (parLista != null && parLista.Length == 2) cmd.Parameters.Add(new SqlParameter((string)parLista[0], parLista[1]));
                        if (parLista != null && parLista.Length == 4)
                        {
                            cmd.Parameters.Add(new SqlParameter((string)parLista[0], parLista[1]));
                            cmd.Parameters.Add(new SqlParameter((string)parLista[2], parLista[3]));
                        }
                        if (parLista != null && parLista.Length == 6)
                        {
                            cmd.Parameters.Add(new SqlParameter((string)parLista[0], parLista[1]));
                            cmd.Parameters.Add(new SqlParameter((string)parLista[2], parLista[3]));
                            cmd.Parameters.Add(new SqlParameter((string)parLista[4], parLista[5]));
                        }
                        if (parLista != null && parLista.Length == 8)
                        {
                            cmd.Parameters.Add(new SqlParameter((string)parLista[0], parLista[1]));
                            cmd.Parameters.Add(new SqlParameter((string)parLista[2], parLista[3]));
                            cmd.Parameters.Add(new SqlParameter((string)parLista[4], parLista[5]));
                            cmd.Parameters.Add(new SqlParameter((string)parLista[6], parLista[7]));
                        }

                        using(SqlDataReader reader = cmd.ExecuteReader())
                        {
                            DataTable dt = new DataTable();
                            dt.BeginLoadData(); dt.Load(reader); dt.EndLoadData();
                            sqlConnection.Close();
                            return dt;
                        }

                     }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (sqlConnection.State == ConnectionState.Open) sqlConnection.Close();
                }

            }
        }
        /// <summary>
        /// Fills the command from an existing parameter collection and returns the result set as an
        /// unnamed DataTable; the collection must not be null.
        /// </summary>
        public static DataTable IzvrsiSQLKomanduGetTable(string strTekstKomande, SqlParameterCollection sqlParameri)
        {
            
            using (SqlConnection sqlConnection = new SqlConnection(ConString))
            {
                try
                {
                    sqlConnection.Open();
                    using (SqlCommand cmd = sqlConnection.CreateCommand())
                    {
                        if (strTekstKomande.ToUpper().StartsWith("DBO."))
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                        }

                        cmd.CommandText = strTekstKomande;
                        foreach (SqlParameter pr in sqlParameri)
                        {
                            // Each parameter is cloned because a SqlParameter already held by
                            // another collection cannot be added to a second one; the caller's
                            // collection is left as it was.
                            cmd.Parameters.Add((SqlParameter)((ICloneable)pr).Clone());
                        }
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            DataTable dt = new DataTable();
                            dt.BeginLoadData(); dt.Load(reader); dt.EndLoadData();
                            sqlConnection.Close();
                            return dt;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (sqlConnection.State == ConnectionState.Open) sqlConnection.Close();
                }

            }
        }

        /// <summary>
        /// Checks the column against the default connection string.
        /// </summary>
        public static bool PoljePostoji(string polje, string tabela)
        {
            return PoljePostoji(polje, tabela, ConString);
        }
        /// <summary>
        /// Returns true when table or view tabela, matched by name in any schema, has a column
        /// named polje. A ".MDB" string goes to the OleDb check and a SQLOLEDB string is rewritten
        /// first. Connection and query errors propagate, unlike in the Access variant.
        /// </summary>
        public static bool PoljePostoji(string polje, string tabela, string conStr)
        {
            bool retval = false;
            if (conStr.ToUpper().Contains(".MDB")) return PoljePostojiAccess(polje, tabela, conStr);
            if (conStr.ToUpper().Contains("SQLOLEDB")) conStr = NorvovikSys.ParsirajKonString(conStr).ToString();
            using (SqlConnection con = new SqlConnection(conStr))
            {
                // The count query always returns exactly one row, so Rows[0] below exists even
                // when nothing matches; a null name becomes DBNull, matches nothing and gives a
                // count of 0.
                using (SqlCommand cmd = new SqlCommand("select count(dbo.syscolumns.[Name]) as Br from dbo.sysobjects inner join dbo.syscolumns on dbo.sysobjects.[id] = dbo.syscolumns.[id] where (dbo.sysobjects.[type] = 'U' or dbo.sysobjects.[type] = 'V') and dbo.sysobjects.[Name] = @tabela and dbo.syscolumns.[Name] = @polje", con))
                {
                    cmd.Parameters.AddWithValue("@tabela", (object)tabela ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@polje", (object)polje ?? DBNull.Value);
                    con.Open();
                    cmd.CommandType = CommandType.Text;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        dt.Load(reader);
                        con.Close();
                        // The count is read back through its text form, so "1" gives true and "0"
                        // gives false.
                        object o = dt.Rows[0][0];
                        if (o == null) retval = false;
                        else if (int.Parse(o.ToString()) > 0) retval = true;
                        else retval = false;
                    }
                }
            }
            return retval;
        }
        /// <summary>
        /// Uses the caller's connection when it is a SqlConnection. Any other non-".MDB" connection
        /// falls back to the string overload, which opens its own SqlClient connection from the
        /// possibly rewritten string.
        /// </summary>
        public static bool PoljePostoji(string polje, string tabela, IDbConnection connection)
        {
            bool retval = false;
            string conStr = connection.ConnectionString;
            if (conStr.ToUpper().Contains(".MDB")) return PoljePostojiAccess(polje, tabela, connection);
            if (conStr.ToUpper().Contains("SQLOLEDB")) conStr = NorvovikSys.ParsirajKonString(conStr).ToString();
            // The caller's connection is closed after the check only if it arrived closed.
            SqlConnection con = connection as SqlConnection;
            if (con == null) return PoljePostoji(polje, tabela, conStr);
                using (SqlCommand cmd = new SqlCommand("select count(dbo.syscolumns.[Name]) as Br from dbo.sysobjects inner join dbo.syscolumns on dbo.sysobjects.[id] = dbo.syscolumns.[id] where (dbo.sysobjects.[type] = 'U' or dbo.sysobjects.[type] = 'V') and dbo.sysobjects.[Name] = @tabela and dbo.syscolumns.[Name] = @polje", con))
                {
                cmd.Parameters.AddWithValue("@tabela", (object)tabela ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@polje", (object)polje ?? DBNull.Value);
                // Saves the incoming state so that a connection opened here is closed again and an
                // already open one stays open.
                bool zatvorena = con.State == ConnectionState.Closed;
                if (zatvorena) con.Open();
                    cmd.CommandType = CommandType.Text;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        dt.Load(reader);
                        // This closes the caller's connection only if it was closed before.
                        if (zatvorena) con.Close();
                        object o = dt.Rows[0][0];
                        if (o == null) retval = false;
                        else if (int.Parse(o.ToString()) > 0) retval = true;
                        else retval = false;
                    }
                }
            
            return retval;
        }

        /// <summary>
        /// Checks an OleDb table for a column by selecting its first row and looking at the
        /// result's columns. Any exception, such as an unknown table, gives false. A string without
        /// ".MDB" is passed to PoljePostoji, which does not route back here.
        /// </summary>
        public static bool PoljePostojiAccess(string polje, string tabela, string  konekcija)
        {
            try
            {
                // A closing bracket in the name is doubled so it stays inside the brackets: "a]b"
                // becomes "[a]]b]".
                string sql = string.Format("Select top 1 * From [{0}]",tabela.Replace("]", "]]"));
                DataTable dt = null;
                if (konekcija.ToUpper().Contains(".MDB"))
                {
                    dt = GetDataTableAccess(sql, konekcija);
                }
                else
                    return PoljePostoji(polje, tabela, konekcija);
                if(dt!=null)
                {
                    // Only the column names of the result are checked, so a table with no rows
                    // still reports its columns.
                    if (dt.Columns.Contains(polje)) return true;
                    else return false;
                }
                return false;
           }
            catch (Exception)
            {
                // Errors are not logged; a table that cannot be read looks the same as a missing
                // column.
                return false;
            }
        }
        /// <summary>
        /// Same check on the caller's connection through GetDataTableAccess, whose state is
        /// restored afterwards. A ".MDB" connection that is not an OleDbConnection fails the cast
        /// there, and the exception yields false.
        /// </summary>
        public static bool PoljePostojiAccess(string polje, string tabela, IDbConnection connection)
        {
            try
            {
                string sql = string.Format("Select top 1 * From [{0}]", tabela.Replace("]", "]]"));
                DataTable dt = null;
                if (connection.ConnectionString.ToUpper().Contains(".MDB"))
                {
                    dt = GetDataTableAccess(sql, connection);
                }
                else
                    return PoljePostoji(polje, tabela, connection);
                if (dt != null)
                {
                    if (dt.Columns.Contains(polje)) return true;
                    else return false;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Provera da li tabela postoji u bazi
        /// </summary>
        /// <param name="tabela"></param>
        /// <returns></returns>
        public static bool TabelaPostoji(string tabela, IDbConnection con)
        {
            // The type is read from the string alone: ".MDB" means Access and anything else,
            // including SQLOLEDB, is treated as SQL Server.
            TipKonekcije tip = TipKonekcije.SqlServer;
            if (con.ConnectionString.ToUpper().Contains(".MDB")) tip = TipKonekcije.Access;
            return TabelaPostoji(tabela, con, tip);
          }
        /// <summary>
        /// tabela is looked up in the dbo schema only, through object_id('dbo.' + tabela). The
        /// caller's SqlConnection is used when there is one, and its original state is restored.
        /// Query errors propagate.
        /// </summary>
        public static bool TabelaPostoji(string tabela, IDbConnection con,TipKonekcije tip)
        {
            // The Access path opens its own connection from the string and leaves the caller's
            // connection alone.
            if (tip == TipKonekcije.Access) return TabelaPostojiAccess(tabela, con.ConnectionString);
            // A non-SqlClient connection is handled by the string overload, which opens a new
            // connection and rewrites a SQLOLEDB string first.
            if (!(con is SqlConnection)) return TabelaPostoji(tabela, con.ConnectionString);
            bool retval = false;
            // Saved before any Open so that only a connection that arrived closed is closed again
            // after the query.
            ConnectionState oldState = con.State ;
            SqlConnection connection = (SqlConnection)con ;
            // A row is found only when the dbo object exists and the low four bits of its sysstat
            // equal 3.
            using (SqlCommand cmd = new SqlCommand("Select * from dbo.sysobjects where id = object_id('dbo.' + @tabela) and sysstat & 0xf = 3", connection))
            {
                cmd.Parameters.AddWithValue("@tabela", (object)tabela ?? DBNull.Value);
                if (connection.State != ConnectionState.Open) connection.Open();
                cmd.CommandType = CommandType.Text;
                using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        dt.Load(reader);
                    if (oldState == ConnectionState.Closed) connection.Close();
                    retval = dt.Rows.Count > 0;
                    }
                }
            
            return retval;

        }

        /// <summary>
        /// Same dbo lookup and sysstat filter as the connection overload, but on a connection
        /// opened and disposed here; a ".MDB" string is checked through the OleDb schema, and a
        /// SQLOLEDB string is rewritten first.
        /// </summary>
        public static bool TabelaPostoji(string tabela, string conStr)
        {
          
            if (conStr.ToUpper().Contains(".MDB")) return TabelaPostojiAccess(tabela, conStr); 
            if (conStr.ToUpper().Contains("SQLOLEDB")) conStr = NorvovikSys.ParsirajKonString(conStr).ToString();
            
            
            bool retval = false;
            using (SqlConnection con = new SqlConnection(conStr))
            {
                using (SqlCommand cmd = new SqlCommand("Select * from dbo.sysobjects where id = object_id('dbo.' + @tabela) and sysstat & 0xf = 3", con))
                {
                    cmd.Parameters.AddWithValue("@tabela", (object)tabela ?? DBNull.Value);
                    con.Open();
                    cmd.CommandType = CommandType.Text;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        dt.Load(reader);
                        con.Close();
                        retval = dt.Rows.Count > 0;
                    }
                }
            }
            return retval;

        }
        /// <summary>
        /// Vraca listu sa svim tabelama u bazi koja je navedena u konekcionom stringu
        /// </summary>
        /// <param name="conStr"></param>
        /// <returns></returns>
        public static List<string> TabeleBaze(string conStr )
        {
          
                // A ".MDB" string is answered from the OleDb schema and a SQLOLEDB string is
                // rewritten. Errors on the SqlClient path propagate, while the Access variant
                // returns an empty list.
                if (conStr.ToUpper().Contains(".MDB")) return TabelaBazeAccess(conStr);
                if (conStr.ToUpper().Contains("SQLOLEDB")) conStr = NorvovikSys.ParsirajKonString(conStr).ToString();
                List<string> Tabele = new List<string>();


            using (SqlConnection con = new SqlConnection(conStr))
            {
                // Returns the names sorted by name, with no schema prefix, for every sysobjects
                // row whose low four sysstat bits equal 3.
                using (SqlCommand cmd = new SqlCommand("Select * from dbo.sysobjects where sysstat & 0xf = 3 ORDER BY name", con))
                {
                    con.Open();
                    cmd.CommandType = CommandType.Text;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        dt.Load(reader);
                        con.Close();
                        foreach (DataRow dr in dt.Rows)
                        {
                            Tabele.Add(dr["name"].ToString());
                        }
                    }
                }
            }
            return Tabele;

        }
        /// <summary>
        /// Ovo vraca listu sa imenima svih tabela u MDB bazi
        /// </summary>
        /// <param name="konekcija"></param>
        /// <returns></returns>
        public static List<string> TabelaBazeAccess(string konekcija)
        {
            // Lists tables through the OleDb schema for ".MDB" strings and through TabeleBaze for
            // SQLOLEDB strings. Any other string, or any exception, gives an empty list.
            try
            {
                DataTable dt=null;
                if (konekcija.ToUpper().Contains(".MDB"))
                {
                    using (OleDbConnection con = new OleDbConnection(konekcija))
                    {
                        // The fourth restriction is the table type, so only entries of type TABLE
                        // are returned; views and entries of other types are left out.
                        string[] restrict = { null, null, null, "TABLE" };
                        con.Open();
                        dt = con.GetSchema("tables", restrict);
                    }
                }
                else if (konekcija.ToUpper().Contains("SQLOLEDB"))//msSql
                {
                   // A SQLOLEDB string is rewritten into a SqlClient form and the SQL Server
                   // lookup is used with it.
                   konekcija= NorvovikSys.ParsirajKonString(konekcija).ToString();
                    return TabeleBaze(konekcija);
                }
                List<string> Tabele = new List<string>();
                // No rows, or a string of neither kind, gives an empty list rather than null.
                if (dt != null && dt.Rows.Count > 0)

                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        Tabele.Add(dr[2].ToString()); //TABLE_NAME
                    }
                }


                return Tabele;
            }
            catch (Exception)
            {
                return new List<string>();
            }
          
        }

        /// <summary>
        /// Checks a table through the OleDb schema for ".MDB" strings and through TabelaPostoji for
        /// any other string. It must not be null, since it is upper-cased for routing.
        /// </summary>
        public static bool TabelaPostojiAccess(string tabela, string konekcija)
        {
            
            try
            {
                DataTable dt=null;
                if (konekcija.ToUpper().Contains(".MDB"))
                {
                    using (OleDbConnection con = new OleDbConnection(konekcija))
                    {
                        // open the connection
                        con.Open();
                        // set up the restriction array to only return the given table
                        string[] restrict = new string[4];
                        // Index 2 of the Tables restrictions is the table name, so the schema
                        // query returns at most the rows for that one name.
                        restrict[2] = tabela;
                        dt =  con.GetSchema("Tables", restrict);
                        con.Close();
                    }
                    if (dt != null && dt.Rows.Count > 0) return true;
                    else return false;
                }
                else if (konekcija.ToUpper().Contains("SQLOLEDB"))//msSql
                {
                    // GetOLEDbConString also overwrites the shared connection type, so this check
                    // can change ConTip for the rest of the program.
                    konekcija = GetOLEDbConString(konekcija);
                }
                return TabelaPostoji(tabela, konekcija);

                
            }
            catch (Exception ex)
            {
                // The error is shown in a modal message box, which blocks the calling thread until
                // it is dismissed, and then false is returned.
                MessageBox.Show("Greška u pristupu bazi :" + ex.Message);
                return false;
            }

                    
        }
        /// <summary>
        /// Reads the schema through a separate OleDb connection built from the caller's string, so
        /// the caller's connection is never opened or closed here. Other strings go to the SQL
        /// Server path. Any failure gives false without a message.
        /// </summary>
        public static bool TabelaPostojiAccess(string tabela, IDbConnection konekcija)
        {
            try
            {
                DataTable dt = null;
                if (konekcija.ConnectionString.ToUpper().Contains(".MDB"))
                {
                    using (OleDbConnection con = new OleDbConnection(konekcija.ConnectionString))
                    {
                        // open the connection
                        con.Open();
                        // set up the restriction array to only return the given table
                        string[] restrict = new string[4];
                        restrict[2] = tabela;
                        dt = con.GetSchema("Tables", restrict);
                        con.Close();
                    }
                    if (dt != null && dt.Rows.Count > 0) return true;
                    else return false;
                }
                else
                    return TabelaPostoji(tabela, konekcija, TipKonekcije.SqlServer);
            }
            catch (Exception)
            {
                return false;
            }


        }

        /// <summary>
        /// Appends one line of local time, a tab and the message. Any failure to write is swallowed
        /// so that logging never replaces the error being handled.
        /// </summary>
        private static void LogujSqlGresku(Exception exception)
        {
            try
            {
                FileInfo f = new FileInfo(_fajlErrLog );
                
                // AppendText creates the file when it is missing but throws when its directory
                // does not exist; that case is swallowed by the catch, and nothing is written.
                StreamWriter sw = f.AppendText();
                sw.WriteLine(DateTime.Now.ToString() + "\t" + exception.Message);
                sw.Flush();
                sw.Close();
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Chosen by overload resolution for SqlException arguments; the line also carries the SQL
        /// Server error number.
        /// </summary>
        private static void LogujSqlGresku(SqlException exception)
        {
            try
            {
                FileInfo f = new FileInfo(_fajlErrLog );

                StreamWriter sw = f.AppendText();
                sw.WriteLine(DateTime.Now.ToString()+"\t"  + exception.Message +"\t Err br: "+ exception.Number.ToString ());
                sw.Flush();
                sw.Close();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Chosen for OleDbException arguments; the provider's ErrorCode comes before the message.
        /// </summary>
        private static void LogujSqlGresku(OleDbException sqlexception)
        {
            try
            {
                FileInfo f = new FileInfo(_fajlErrLog);

                StreamWriter sw = f.AppendText();
                sw.WriteLine(DateTime.Now.ToString() + "\t Err:" + sqlexception.ErrorCode.ToString()  + "\t" + sqlexception.Message );
                sw.Flush();
                sw.Close();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Casting the list to IEnumerable&lt;T&gt; selects the other overload rather than this one
        /// again.
        /// </summary>
        public static DataTable ListToDataTable<T>(List<T> list) { return ListToDataTable((IEnumerable<T>)list); }
        /// <summary>
        /// Builds a table named after T with one column per public instance property. For example,
        /// properties int? Age and string Name give columns Age of type int and Name of type
        /// string. An empty sequence gives the columns and no rows.
        /// </summary>
        public static DataTable ListToDataTable<T>(IEnumerable<T> items)
        {
            DataTable dataTable = new DataTable(typeof(T).Name);

            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var prop in props)
            {
                // Nullable<T> properties are reduced to T because a DataColumn cannot have a
                // Nullable type.
                Type t = GetCoreType(prop.PropertyType);
                dataTable.Columns.Add(prop.Name, t);
            }
            foreach (T item in items)
            {
                var values = new object[props.Length];
                for (int i = 0; i < props.Length; i++)
                {
                    values[i] = props[i].GetValue(item, null);
                }

                // Values are added in the same order as props, which is also the column order, so
                // each value goes into the column of its own property.
                dataTable.Rows.Add(values);
            }

            return dataTable;
        }

        /// <summary>
        /// True for every reference type and for Nullable&lt;T&gt;: string and int? give true, int
        /// gives false.
        /// </summary>
        public static bool IsNullable(Type t)
        { return !t.IsValueType || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>)); }


        /// <summary>
        /// int? gives int, while int, string and null come back unchanged.
        /// </summary>
        public static Type GetCoreType(Type t)
        {
            if (t != null && IsNullable(t))
            {
                if (!t.IsValueType) return t;
                else return Nullable.GetUnderlyingType(t);
            }
            else return t;
        }
        /// <summary>
        /// Backs up the database named in ConString by writing two script files to the current
        /// directory and running the batch file through OSQL. With waitForExit the call blocks
        /// until the script ends; without it, it returns once the process has started. Connection
        /// and folder errors are rethrown.
        /// </summary>
        public static void BackupBaze(string arhiva, bool waitForExit)
        {
            // The catalog name is taken from the connection string as written and is used in every
            // SQL line of the backup script.
            SqlConnectionStringBuilder conStr = new SqlConnectionStringBuilder(ConString);
            string instanca = conStr.DataSource;
            string nazivBaze = conStr.InitialCatalog;
           

            try
            {
                SqlConnection con = new SqlConnection(ConString);
                con.Open();
                // Opening the connection checks that the server can be reached before any file is
                // written; a failure is rethrown from here.
                instanca = con.DataSource;
                con.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // An empty data source is written as "(local)" so the OSQL -S switch always has a
            // value.
            if (instanca.Length == 0) instanca = "(local)";

            string BatchBackUP = "BackupSQL.cmd";

            // The batch file is written only when it does not exist yet, so a file left by an
            // earlier run keeps its old server and database even if ConString has changed since.
            if (!File.Exists(BatchBackUP ))
            {
                StreamWriter f3 = File.CreateText(BatchBackUP);
                f3.WriteLine("");
                f3.WriteLine("@echo off");
                f3.WriteLine("@echo Sacekajte kompresiju baze i Snimanje podataka ...");
                f3.WriteLine("@REM Komandni fajl za backup kase. kreiran: "+DateTime .Now.ToString ("d"));
                f3.WriteLine("");
                // -E makes OSQL log in with the current Windows account, so a user name or
                // password in ConString is not used for the backup.
                f3.WriteLine(string.Format("@OSQL -E -n -S {0} -d{1} -i BackUP.sql", instanca, conStr.InitialCatalog));

                f3.Flush();
                f3.Close();
                f3.Dispose();
            }

            // The SQL script is rebuilt on every call so it always names the current database and
            // archive folder.
            if (File.Exists ("BackUP.sql")) File.Delete ("BackUP.sql");

            // The folder is joined to the file name with nothing in between, so it must end with a
            // path separator. For example a folder "D:\bk" and database "Db" on a Monday give
            // "D:\bkDb_Monday.bak".
            if (arhiva == null || arhiva.Length == 0)
            {
                arhiva = @"c:\Arhiva\";
                
            }
             // If the requested folder cannot be created, the default folder is tried instead, and
             // only a failure there is rethrown.
             if (!Directory.Exists(arhiva))
             {
                 try
                 {
                     Directory.CreateDirectory(arhiva);
                 }
                 catch (Exception)
                 {
                     arhiva= @"c:\Arhiva\";
                 }
                 if (!Directory.Exists(arhiva))
                     try
                    {
                        Directory.CreateDirectory(arhiva);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
             }


             // The file name uses the weekday name, so there are at most seven files per database.
             // WITH INIT overwrites the file of the same weekday, and STATS = 10 reports progress
             // every ten percent; single quotes in the folder are doubled for the SQL literal.
             string naredba = "BACKUP DATABASE [" + nazivBaze + "] To DISK = '" + arhiva.Replace("'", "''") + nazivBaze + "_" + DateTime.Now.DayOfWeek.ToString() + ".bak' WITH INIT, STATS = 10";

             StreamWriter f4 = File.CreateText("BackUP.sql");
            f4.WriteLine("");
            f4.WriteLine("USE " + nazivBaze);
            f4.WriteLine("GO");
            // Shrinks the database with a 5 percent free-space target before the backup runs.
            f4.WriteLine("DBCC SHRINKDATABASE(N'" + nazivBaze+"', 5)");
            f4.WriteLine("GO");
            f4.WriteLine(naredba);
            f4.WriteLine("GO");
            f4.Flush();
            f4.Close();
            f4.Dispose();

            try
            {
                FileInfo f = new FileInfo(BatchBackUP);
                System.Diagnostics.ProcessStartInfo pr = new System.Diagnostics.ProcessStartInfo();
                pr.FileName = f.FullName;
                // The working directory is the batch file's folder so that the -i BackUP.sql
                // switch finds the script written next to it.
                pr.WorkingDirectory = f.Directory.FullName;
                if (waitForExit) pr.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                else pr.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;
                System.Diagnostics.Process proces = new System.Diagnostics.Process();
                proces.StartInfo = pr;
                proces.Start();
                // Without waitForExit the backup keeps running after this method returns, so its
                // success is not known here.
                if (!waitForExit) return;
                proces.WaitForExit();

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Checks the procedure against the default connection string.
        /// </summary>
        public static bool ProceduraPostoji(string proc)
        {
            return ProceduraPostoji(proc, ConString);
        }
        /// <summary>
        /// Procedures are never reported for ".MDB" strings. Otherwise the name is looked up in the
        /// dbo schema only, and a SQLOLEDB string is rewritten first. Connection and query errors
        /// propagate.
        /// </summary>
        public static bool ProceduraPostoji(string proc, string conStr)
        {
            if (conStr.ToUpper().Contains(".MDB")) return false; // access ne moze
            if (conStr.ToUpper().Contains("SQLOLEDB")) conStr = NorvovikSys.ParsirajKonString(conStr).ToString();
            
            // Only a lowercase "dbo." prefix is removed: "dbo.P" becomes "P", while "DBO.P" is
            // kept and then looked up as 'dbo.DBO.P'.
            if (proc.StartsWith("dbo."))
                proc = proc.Substring(4, proc.Length - 4);
            bool retval = false;
            using (SqlConnection con = new SqlConnection(conStr))
            {
                // Finds the object only when the low four sysstat bits equal 4.
                using (SqlCommand cmd = new SqlCommand("Select * from dbo.sysobjects where id = object_id('dbo.' + @proc) and sysstat & 0xf = 4", con))
                {
                    cmd.Parameters.AddWithValue("@proc", (object)proc ?? DBNull.Value);
                    con.Open();
                    cmd.CommandType = CommandType.Text;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        dt.Load(reader);
                        con.Close();
                        retval = dt.Rows.Count > 0;
                    }
                }
            }
            return retval;
        }
        /// <summary>
        /// For ".MDB" strings the name is searched in the OleDb Views schema, which also lists
        /// saved queries; other strings use the same dbo lookup as ProceduraPostoji with a sysstat
        /// value of 2. Errors propagate on both paths.
        /// </summary>
        public static bool PogledPostoji(string proc, string conStr)
        {
            if (conStr.ToUpper().Contains(".MDB"))
            {
                DataTable dt;
                using (OleDbConnection con = new OleDbConnection(conStr))
                {
                con.Open();
                // Index 2 carries the view name, so only rows for that name are returned.
                string[] restrict = new string[3];
                restrict[2] = proc; //ime pogleda ili query-ja
                dt = con.GetSchema("Views", restrict);
                }
                if (dt.Rows.Count == 0) return false;
                return true;

            }
            if (conStr.ToUpper().Contains("SQLOLEDB")) conStr = NorvovikSys.ParsirajKonString(conStr).ToString();

            // As in ProceduraPostoji, only a lowercase "dbo." prefix is removed before 'dbo.' is
            // added back in the query.
            if (proc.StartsWith("dbo."))
                proc = proc.Substring(4, proc.Length - 4);
            bool retval = false ;
            using (SqlConnection con = new SqlConnection(conStr))
            {
                using (SqlCommand cmd = new SqlCommand("Select * from dbo.sysobjects where id = object_id('dbo.' + @proc) and sysstat & 0xf = 2", con)) //view 2 procedura 4
                {
                    cmd.Parameters.AddWithValue("@proc", (object)proc ?? DBNull.Value);
                    con.Open();
                    cmd.CommandType = CommandType.Text;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        dt.Load(reader);
                        con.Close();
                        retval = dt.Rows.Count > 0;
                    }
                }
            }
            return retval;
        }
    }
}
