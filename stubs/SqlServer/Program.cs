// SQL Server stand-in: a console program that listens on 127.0.0.1 for TDS clients (SqlClient) and keeps each
// database as one SQLite file in a data folder. Options (or environment settings):
//   --port N       (SQLSTANDIN_PORT, default 1433)
//   --data DIR     (SQLSTANDIN_DATA, default ./sqldata)
//   --user NAME --password PW   (SQLSTANDIN_USER / SQLSTANDIN_PASSWORD; without them any SQL login is accepted)
//   --autocreate   (a login to a missing database creates it instead of failing with 4060)
//   --culture NAME (text ordering; default sr-Latn-ME)
//   --verbose      (log every request and the SQLite text it runs)
//   --init DB=FILE[,FILE...]  (repeatable: when database DB does not exist yet, create it and run the T-SQL
//                  scripts (with their GO lines); a "{port}" in a script is replaced by the port)
using System.Net;
using System.Net.Sockets;
using SqlServerStandIn;
using SqlServerStandIn.Tds;

var opts = ServerOptions.Parse(args);
System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
SqlServerStandIn.Engine.Functions.SetCulture(opts.Culture);
Log.VerboseOn = opts.Verbose;
Directory.CreateDirectory(opts.DataDir);
SqlServerStandIn.Engine.Session.CreateFile(SqlServerStandIn.Engine.Session.DbPath(opts, "master"));
foreach (var (dbName, files) in opts.Init)
{
    if (File.Exists(SqlServerStandIn.Engine.Session.DbPath(opts, dbName))) continue;
    var s = new SqlServerStandIn.Engine.Session(opts, 0);
    s.Open("master");
    s.CreateDatabase(dbName);
    s.Open(dbName);
    var sink = new InitSink();
    foreach (var f in files)
        s.ExecuteBatch(File.ReadAllText(f).Replace("{port}", opts.Port.ToString()), null, sink);
    s.Close();
    Log.Write($"created database {dbName} from {string.Join(", ", files)}");
}

var listener = new TcpListener(IPAddress.Loopback, opts.Port);
try { listener.Start(); }
catch (SocketException e)
{
    Console.Error.WriteLine($"SQL Server stand-in: cannot listen on 127.0.0.1:{opts.Port}: {e.Message}");
    return 1;
}
Log.Write($"SQL Server stand-in listening on 127.0.0.1:{opts.Port}, data in {Path.GetFullPath(opts.DataDir)}");
int spid = 50;
while (true)
{
    var client = listener.AcceptTcpClient();
    int id = Interlocked.Increment(ref spid);
    var t = new Thread(() => new TdsSession(client, opts, id).Run()) { IsBackground = true, Name = "tds-" + id };
    t.Start();
}

namespace SqlServerStandIn
{
    public sealed class ServerOptions
    {
        public int Port = 1433;
        public string DataDir = "sqldata";
        public string User, Password;
        public bool AutoCreate, Verbose;
        public string Culture = "sr-Latn-ME";
        public string ServerName = Environment.MachineName;
        public List<(string, string[])> Init = new();

        public static ServerOptions Parse(string[] args)
        {
            var o = new ServerOptions();
            string env(string n) => Environment.GetEnvironmentVariable(n);
            if (int.TryParse(env("SQLSTANDIN_PORT"), out var p)) o.Port = p;
            if (!string.IsNullOrEmpty(env("SQLSTANDIN_DATA"))) o.DataDir = env("SQLSTANDIN_DATA");
            if (!string.IsNullOrEmpty(env("SQLSTANDIN_USER"))) o.User = env("SQLSTANDIN_USER");
            if (env("SQLSTANDIN_PASSWORD") != null) o.Password = env("SQLSTANDIN_PASSWORD");
            if (env("SQLSTANDIN_VERBOSE") == "1") o.Verbose = true;
            for (int i = 0; i < args.Length; i++)
            {
                string next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException("missing value for " + args[i]);
                switch (args[i])
                {
                    case "--port": o.Port = int.Parse(next()); break;
                    case "--data": o.DataDir = next(); break;
                    case "--user": o.User = next(); break;
                    case "--password": o.Password = next(); break;
                    case "--autocreate": o.AutoCreate = true; break;
                    case "--culture": o.Culture = next(); break;
                    case "--verbose": o.Verbose = true; break;
                    case "--init": var kv = next().Split('=', 2); o.Init.Add((kv[0], kv[1].Split(','))); break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            return o;
        }
    }

    /// <summary>Prints the errors of an --init script; its results are dropped.</summary>
    sealed class InitSink : SqlServerStandIn.Engine.IResultSink
    {
        public void ResultSet(List<SqlServerStandIn.Tds.Column> cols, List<object[]> rows) { }
        public void Done(ushort curCmd, long count, bool hasCount, bool error) { }
        public void Message(bool error, SqlServerStandIn.Engine.SqlError e, int line) { if (error) Console.Error.WriteLine($"init: error {e.Number}: {e.Message}"); }
        public void EnvDatabase(string newDb, string oldDb) { }
        public void EnvTransaction(byte type, long descriptor) { }
        public void ReturnValue(int ordinal, string name, SqlServerStandIn.Engine.SqlType type, object value) { }
        public void ReturnStatus(int value) { }
    }

    public static class Log
    {
        public static bool VerboseOn;
        static readonly object Gate = new();
        public static void Write(string s) { lock (Gate) Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {s}"); }
        public static void Verbose(string s) { if (VerboseOn) Write(s); }
    }
}
