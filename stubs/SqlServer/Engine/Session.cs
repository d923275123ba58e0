// SQL Server stand-in: one client session: the current database (one SQLite file per database in the data
// folder), transactions, and the compatibility catalogue (sysobjects, syscolumns, INFORMATION_SCHEMA, sys.*).
using Microsoft.Data.Sqlite;
using SQLitePCL;
using SqlServerStandIn.Tds;

namespace SqlServerStandIn.Engine;

public interface IResultSink
{
    void ResultSet(List<Column> cols, List<object[]> rows);
    void Done(ushort curCmd, long count, bool hasCount, bool error);
    void Message(bool error, SqlError e, int line);
    void EnvDatabase(string newDb, string oldDb);
    void EnvTransaction(byte type, long descriptor);
    void ReturnValue(int ordinal, string name, SqlType type, object value);
    void ReturnStatus(int value);
}

public sealed partial class Session
{
    readonly ServerOptions opts;
    readonly int spid;
    public string Database { get; private set; }
    string loginDb;
    public string User;
    SqliteConnection conn;
    sqlite3 db;
    public int TranCount;
    long tranId;
    static long tranSeq;
    public object LastRowCount = 0L;
    public object LastIdentity;
    public bool NoCount;
    readonly Dictionary<string, string> attached = new(StringComparer.OrdinalIgnoreCase);

    public Session(ServerOptions opts, int spid) { this.opts = opts; this.spid = spid; }

    public bool InTransaction => TranCount > 0;

    public static string DbPath(ServerOptions o, string name)
    {
        var file = name + ".sqlite";
        if (Directory.Exists(o.DataDir))
            foreach (var f in Directory.EnumerateFiles(o.DataDir, "*.sqlite"))
                if (string.Equals(Path.GetFileName(f), file, StringComparison.OrdinalIgnoreCase)) return f;
        return Path.Combine(o.DataDir, file);
    }

    public static string CanonicalName(ServerOptions o, string name)
    {
        var p = DbPath(o, name);
        return File.Exists(p) ? Path.GetFileNameWithoutExtension(p) : name;
    }

    public void Open(string name)
    {
        name = name.Trim().Trim('[', ']');
        // tempdb is opened as the master file, so both names share one database, whereas SQL
        // Server keeps tempdb as a separate database of its own.
        if (name.Equals("master", StringComparison.OrdinalIgnoreCase) || name.Equals("tempdb", StringComparison.OrdinalIgnoreCase))
            name = "master";
        var path = DbPath(opts, name);
        if (!File.Exists(path))
        {
            // With AutoCreate set, a missing database is created on open instead of failing with
            // error 4060 as SQL Server does.
            if (name == "master" || opts.AutoCreate) CreateFile(path);
            else throw new SqlError(4060, $"Cannot open database \"{name}\" requested by the login. The login failed.", 11);
        }
        var c = Connect(path);
        conn?.Dispose();
        conn = c;
        db = conn.Handle;
        attached.Clear();
        Database = Path.GetFileNameWithoutExtension(path);
        loginDb ??= Database;
        InvalidateCatalog();
    }

    public static void CreateFile(string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        using var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadWriteCreate, Pooling = false }.ToString());
        c.Open();
        using var cmd = c.CreateCommand();
        cmd.CommandText = "PRAGMA journal_mode=WAL; CREATE TABLE IF NOT EXISTS __tsql_modules(name TEXT PRIMARY KEY COLLATE NOCASE, type TEXT, definition TEXT, coltypes TEXT)";
        cmd.ExecuteNonQuery();
    }

    SqliteConnection Connect(string path)
    {
        var c = new SqliteConnection(new SqliteConnectionStringBuilder
        {
            DataSource = path, Mode = SqliteOpenMode.ReadWrite, Pooling = false, DefaultTimeout = 60
        }.ToString());
        c.Open();
        Functions.Register(c, this);
        // Lock waits end after 30 seconds and then map to error 1222, whereas SQL Server by
        // default waits with no limit.
        raw.sqlite3_busy_timeout(c.Handle, 30000);
        Exec(c.Handle, "PRAGMA foreign_keys=ON");
        Exec(c.Handle, "PRAGMA recursive_triggers=ON");
        Exec(c.Handle, "CREATE TABLE IF NOT EXISTS __tsql_modules(name TEXT PRIMARY KEY COLLATE NOCASE, type TEXT, definition TEXT, coltypes TEXT)");
        foreach (var v in CatalogViews) Exec(c.Handle, v);
        FillDatabases(c.Handle);
        return c;
    }

    /// <summary>
    /// In these views every object's crdate is the fixed '2000-01-01 00:00:00.000', is_identity is
    /// always 0, the only schema is dbo, and every index reports type 2, whereas SQL Server gives
    /// real creation dates, flags identity columns, lists its system schemas and reports clustered
    /// indexes as type 1.
    /// </summary>
    static readonly string[] CatalogViews =
    {
        @"CREATE TEMP VIEW sysobjects AS
            SELECT m.rowid AS id, m.name COLLATE TSQL_CI AS name, CASE m.type WHEN 'table' THEN 'U' ELSE 'V' END COLLATE TSQL_CI AS type,
                   CASE m.type WHEN 'table' THEN 'U' ELSE 'V' END COLLATE TSQL_CI AS xtype, 1 AS uid, 0 AS parent_obj,
                   CASE m.type WHEN 'table' THEN 3 ELSE 2 END AS sysstat, '2000-01-01 00:00:00.000' AS crdate
            FROM main.sqlite_master m WHERE m.type IN ('table','view') AND substr(m.name,1,7) <> 'sqlite_' AND substr(m.name,1,7) <> '__tsql_'
            UNION ALL
            SELECT 1000000 + p.rowid, p.name COLLATE TSQL_CI, 'P', 'P', 1, 0, 4, '2000-01-01 00:00:00.000' FROM main.__tsql_modules p WHERE p.type = 'P'",
        @"CREATE TEMP VIEW syscolumns AS
            SELECT m.rowid AS id, c.name COLLATE TSQL_CI AS name, c.cid + 1 AS colid, c.cid + 1 AS colorder, tsql_bytelen(c.type) AS length,
                   tsql_typename(c.type) AS typename, tsql_precision(c.type) AS prec, tsql_scale(c.type) AS scale,
                   CASE c.""notnull"" WHEN 0 THEN 1 ELSE 0 END AS isnullable
            FROM main.sqlite_master m JOIN pragma_table_info(m.name, 'main') c
            WHERE m.type IN ('table','view') AND substr(m.name,1,7) <> 'sqlite_' AND substr(m.name,1,7) <> '__tsql_'",
        @"CREATE TEMP VIEW information_schema_tables AS
            SELECT db_name() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, m.name COLLATE TSQL_CI AS TABLE_NAME,
                   CASE m.type WHEN 'table' THEN 'BASE TABLE' ELSE 'VIEW' END AS TABLE_TYPE
            FROM main.sqlite_master m WHERE m.type IN ('table','view') AND substr(m.name,1,7) <> 'sqlite_' AND substr(m.name,1,7) <> '__tsql_'",
        @"CREATE TEMP VIEW information_schema_columns AS
            SELECT db_name() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, m.name COLLATE TSQL_CI AS TABLE_NAME, c.name COLLATE TSQL_CI AS COLUMN_NAME,
                   c.cid + 1 AS ORDINAL_POSITION, c.dflt_value AS COLUMN_DEFAULT, CASE c.""notnull"" WHEN 0 THEN 'YES' ELSE 'NO' END AS IS_NULLABLE,
                   tsql_typename(c.type) AS DATA_TYPE, tsql_charlen(c.type) AS CHARACTER_MAXIMUM_LENGTH,
                   tsql_precision(c.type) AS NUMERIC_PRECISION, tsql_scale(c.type) AS NUMERIC_SCALE
            FROM main.sqlite_master m JOIN pragma_table_info(m.name, 'main') c
            WHERE m.type IN ('table','view') AND substr(m.name,1,7) <> 'sqlite_' AND substr(m.name,1,7) <> '__tsql_'",
        @"CREATE TEMP VIEW information_schema_views AS
            SELECT db_name() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, m.name COLLATE TSQL_CI AS TABLE_NAME, m.sql AS VIEW_DEFINITION
            FROM main.sqlite_master m WHERE m.type = 'view'",
        @"CREATE TEMP VIEW information_schema_routines AS
            SELECT db_name() AS ROUTINE_CATALOG, 'dbo' AS ROUTINE_SCHEMA, p.name COLLATE TSQL_CI AS ROUTINE_NAME, 'PROCEDURE' AS ROUTINE_TYPE, p.definition AS ROUTINE_DEFINITION
            FROM main.__tsql_modules p WHERE p.type = 'P'",
        @"CREATE TEMP VIEW sys_objects AS
            SELECT name, id AS object_id, type, CASE type WHEN 'U' THEN 'USER_TABLE' WHEN 'V' THEN 'VIEW' ELSE 'SQL_STORED_PROCEDURE' END AS type_desc,
                   1 AS schema_id, 0 AS parent_object_id, crdate AS create_date, crdate AS modify_date, 0 AS is_ms_shipped FROM sysobjects",
        @"CREATE TEMP VIEW sys_tables AS SELECT * FROM sys_objects WHERE type = 'U'",
        @"CREATE TEMP VIEW sys_views AS SELECT * FROM sys_objects WHERE type = 'V'",
        @"CREATE TEMP VIEW sys_procedures AS SELECT * FROM sys_objects WHERE type = 'P'",
        @"CREATE TEMP VIEW sys_columns AS SELECT id AS object_id, name, colid AS column_id, length AS max_length, prec AS precision, scale, isnullable AS is_nullable, 0 AS is_identity FROM syscolumns",
        @"CREATE TEMP VIEW sys_schemas AS SELECT 'dbo' AS name, 1 AS schema_id",
        @"CREATE TEMP VIEW sys_indexes AS
            SELECT t.rowid AS object_id, i.name COLLATE TSQL_CI AS name, 2 AS type, i.""unique"" AS is_unique, CASE i.origin WHEN 'pk' THEN 1 ELSE 0 END AS is_primary_key
            FROM main.sqlite_master t JOIN pragma_index_list(t.name, 'main') i WHERE t.type = 'table'",
        @"CREATE TEMP TABLE sys_databases(name TEXT COLLATE TSQL_CI, database_id INTEGER)",
        @"CREATE TEMP VIEW sysdatabases AS SELECT name, database_id AS dbid FROM sys_databases",
    };

    void FillDatabases(sqlite3 h)
    {
        Exec(h, "DELETE FROM temp.sys_databases");
        int id = 1;
        // Of the system databases only master is listed, whereas SQL Server also lists tempdb,
        // model and msdb. User databases get ids from 5 upward in file-name order: the first gets
        // ++id = 2, plus 3, which leaves 2 to 4 unused.
        Exec(h, "INSERT INTO temp.sys_databases VALUES('master', 1)");
        if (!Directory.Exists(opts.DataDir)) return;
        foreach (var f in Directory.EnumerateFiles(opts.DataDir, "*.sqlite").OrderBy(x => x))
        {
            var n = Path.GetFileNameWithoutExtension(f);
            if (n.Equals("master", StringComparison.OrdinalIgnoreCase)) continue;
            Exec(h, $"INSERT INTO temp.sys_databases VALUES('{n.Replace("'", "''")}', {++id + 3})");
        }
    }

    public static void Exec(sqlite3 h, string sql)
    {
        int rc = raw.sqlite3_exec(h, sql, null, null, out var err);
        if (rc != raw.SQLITE_OK) throw MapError(h, rc, err);
    }

    void Exec(string sql) => Exec(db, sql);

    public void Reset(bool keepTran)
    {
        if (!keepTran && TranCount > 0) { try { Exec("ROLLBACK"); } catch { } TranCount = 0; }
        NoCount = false;
        if (!string.Equals(Database, loginDb, StringComparison.OrdinalIgnoreCase)) Open(loginDb);
    }

    public void Close()
    {
        if (TranCount > 0) { try { Exec("ROLLBACK"); } catch { } }
        conn?.Dispose();
        conn = null;
    }

    // ---- transactions ----

    public void BeginTran(IResultSink sink)
    {
        if (TranCount == 0)
        {
            // BEGIN IMMEDIATE takes SQLite's write lock at once, so an outer BEGIN TRAN blocks
            // other writers from its start, whereas SQL Server takes locks only as statements
            // touch data.
            Exec("BEGIN IMMEDIATE");
            tranId = Interlocked.Increment(ref tranSeq);
            TranCount = 1;
            sink?.EnvTransaction(8, tranId);
        }
        else TranCount++;
    }

    public void Commit(IResultSink sink)
    {
        if (TranCount == 0)
            throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        if (--TranCount == 0)
        {
            Exec("COMMIT");
            sink?.EnvTransaction(9, tranId);
        }
    }

    public void Rollback(IResultSink sink)
    {
        if (TranCount == 0)
            throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        TranCount = 0;
        if (raw.sqlite3_get_autocommit(db) == 0) Exec("ROLLBACK");
        sink?.EnvTransaction(10, tranId);
    }

    /// <summary>After an error SQLite may have ended the transaction by itself; keep the count in step.</summary>
    void SyncTran(IResultSink sink)
    {
        if (TranCount > 0 && raw.sqlite3_get_autocommit(db) != 0)
        {
            TranCount = 0;
            sink?.EnvTransaction(10, tranId);
        }
    }

    // ---- databases ----

    public void UseDatabase(string name, IResultSink sink)
    {
        var old = Database;
        Open(name);
        sink?.EnvDatabase(Database, old);
    }

    public void CreateDatabase(string name)
    {
        var path = DbPath(opts, name);
        if (File.Exists(path) || name.Equals("master", StringComparison.OrdinalIgnoreCase))
            throw new SqlError(1801, $"Database '{name}' already exists. Choose a different database name.");
        CreateFile(path);
        FillDatabases(db);
    }

    public void DropDatabase(string name)
    {
        var path = DbPath(opts, name);
        if (!File.Exists(path))
            throw new SqlError(3701, $"Cannot drop the database '{name}', because it does not exist or you do not have permission.");
        if (string.Equals(Path.GetFileNameWithoutExtension(path), Database, StringComparison.OrdinalIgnoreCase))
            throw new SqlError(3702, $"Cannot drop database \"{name}\" because it is currently in use.");
        SqliteConnection.ClearAllPools();
        File.Delete(path);
        foreach (var ext in new[] { "-wal", "-shm", "-journal" }) if (File.Exists(path + ext)) File.Delete(path + ext);
        FillDatabases(db);
    }

    /// <summary>Attaches another database for a three-part name (db.dbo.table).</summary>
    public string Attach(string name)
    {
        if (string.Equals(name, Database, StringComparison.OrdinalIgnoreCase)) return null;
        if (attached.TryGetValue(name, out var alias)) return alias;
        var path = DbPath(opts, name);
        if (!File.Exists(path)) throw new SqlError(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
        alias = "db_" + attached.Count;
        Exec($"ATTACH DATABASE '{path.Replace("'", "''")}' AS {alias}");
        attached[name] = alias;
        return alias;
    }

    // ---- errors ----

    public static SqlError MapError(sqlite3 h, int rc, string msg = null)
    {
        msg ??= raw.sqlite3_errmsg(h).utf8_to_string();
        int ext = raw.sqlite3_extended_errcode(h);
        return MapMessage(rc, ext, msg);
    }

    public static SqlError MapMessage(int rc, int ext, string msg)
    {
        string Tail(string prefix) => msg.Substring(msg.IndexOf(prefix, StringComparison.Ordinal) + prefix.Length).Trim();
        if (msg.Contains("no such table:"))
        {
            var t = Tail("no such table:"); if (t.StartsWith("main.")) t = t[5..];
            return new SqlError(208, $"Invalid object name '{t}'.");
        }
        if (msg.Contains("no such view:")) return new SqlError(3701, $"Cannot drop the view '{Tail("no such view:")}', because it does not exist or you do not have permission.");
        if (msg.Contains("no such column:"))
        {
            var c = Tail("no such column:"); var dot = c.LastIndexOf('.'); if (dot >= 0) c = c[(dot + 1)..];
            return new SqlError(207, $"Invalid column name '{c}'.");
        }
        if (msg.Contains("has no column named"))
            return new SqlError(207, $"Invalid column name '{Tail("has no column named")}'.");
        if (msg.Contains("UNIQUE constraint failed") || msg.Contains("PRIMARY KEY must be unique"))
        {
            var cols = msg.Contains(':') ? Tail(":") : "";
            var table = cols.Contains('.') ? cols[..cols.IndexOf('.')] : "";
            // The constraint name is built as PK_ plus the table name, whereas SQL Server reports
            // the constraint's real name.
            if (ext == 1555 /* SQLITE_CONSTRAINT_PRIMARYKEY */)
                return new SqlError(2627, $"Violation of PRIMARY KEY constraint 'PK_{table}'. Cannot insert duplicate key in object 'dbo.{table}'.", 14);
            return new SqlError(2601, $"Cannot insert duplicate key row in object 'dbo.{table}' with unique index on ({cols}).", 14);
        }
        if (msg.Contains("NOT NULL constraint failed"))
        {
            var tc = Tail("NOT NULL constraint failed:");
            var parts = tc.Split('.');
            var col = parts.Length > 1 ? parts[1] : tc; var tab = parts.Length > 1 ? parts[0] : "";
            return new SqlError(515, $"Cannot insert the value NULL into column '{col}', table 'dbo.{tab}'; column does not allow nulls. INSERT fails.");
        }
        if (msg.Contains("FOREIGN KEY constraint failed"))
            return new SqlError(547, "The statement conflicted with a FOREIGN KEY constraint.");
        if (msg.Contains("CHECK constraint failed"))
            return new SqlError(547, $"The statement conflicted with the CHECK constraint. ({msg})");
        if (msg.Contains("already exists"))
        {
            var m = System.Text.RegularExpressions.Regex.Match(msg, @"(?:table|view|index|trigger)\s+""?([^""\s]+)""?\s+already exists");
            var n = m.Success ? m.Groups[1].Value : msg;
            if (msg.StartsWith("index")) return new SqlError(1913, $"The operation failed because an index or statistics with name '{n}' already exists.");
            return new SqlError(2714, $"There is already an object named '{n}' in the database.");
        }
        if (msg.Contains("duplicate column name"))
            return new SqlError(2705, $"Column names in each table must be unique. Column name '{Tail("duplicate column name:")}' is specified more than once.");
        if (msg.Contains("syntax error") || msg.Contains("incomplete input") || msg.Contains("unrecognized token"))
            return new SqlError(102, $"Incorrect syntax ({msg}).", 15);
        if (msg.Contains("no such function:"))
            return new SqlError(195, $"'{Tail("no such function:")}' is not a recognized built-in function name.");
        if (msg.Contains("ambiguous column name:"))
            return new SqlError(209, $"Ambiguous column name '{Tail("ambiguous column name:")}'.");
        if (msg.Contains("Divide by zero error encountered."))
            return new SqlError(8134, "Divide by zero error encountered.");
        if (rc == raw.SQLITE_BUSY || rc == raw.SQLITE_LOCKED)
            return new SqlError(1222, "Lock request time out period exceeded.");
        if (msg.Contains("no such index:"))
            return new SqlError(3701, $"Cannot drop the index '{Tail("no such index:")}', because it does not exist or you do not have permission.");
        return new SqlError(50000, msg);
    }
}
