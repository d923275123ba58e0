// SQL Server stand-in: runs T-SQL batches and procedures statement by statement on SQLite: parsing with
// ScriptDom, control of flow (DECLARE/SET/IF/WHILE/TRY/EXEC), transactions, USE, SET options, result sets
// with SQL Server types and DONE row counts.
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SQLitePCL;
using SqlServerStandIn.Tds;

namespace SqlServerStandIn.Engine;

/// <summary>
/// Runs T-SQL for a Session by parsing it with ScriptDom and walking the statements one at a time.
/// Control of flow, variables, transactions and DDL are handled here. Queries and DML go through
/// Translator into SQLite text run by ExecSqlite, whose columns are typed by BuildColumns and
/// FitToValues before rows reach the sink. Ctx holds the variables and the RETURN/BREAK/CONTINUE
/// flags of one batch or procedure call, and a nested EXEC or procedure gets a new Ctx one level
/// deeper. Procedures are kept as source text in __tsql_modules and parsed again on every call.
/// </summary>
public sealed class Var
{
    public SqlType Type;
    public object Value; // stored form: long, double, string, byte[] or null
}

sealed class Ctx
{
    public Dictionary<string, Var> Vars = new(StringComparer.OrdinalIgnoreCase);
    public IResultSink Sink;
    public bool Returned, Broke, Continued;
    public int ReturnValue;
    public int Depth;
}

sealed class AbortBatch : Exception { }

public sealed partial class Session
{
    readonly TSql160Parser parser = new(true);
    SqlError lastError;
    bool fmtOnly;

    // ---------------- entry points ----------------

    public void ExecuteBatch(string sql, Dictionary<string, Var> vars, IResultSink sink)
    {
        var ctx = new Ctx { Sink = sink };
        if (vars != null) foreach (var kv in vars) ctx.Vars[kv.Key] = kv.Value;
        RunText(sql, ctx);
    }

    void RunText(string sql, Ctx ctx)
    {
        var script = Parse(sql, ctx.Sink);
        if (script == null) return;
        try
        {
            foreach (var b in script.Batches)
            {
                foreach (var st in b.Statements)
                {
                    RunGuarded(st, ctx);
                    if (ctx.Returned) break;
                }
                ctx.Returned = false;
            }
        }
        catch (AbortBatch) { }
    }

    TSqlScript Parse(string sql, IResultSink sink)
    {
        var frag = parser.Parse(new StringReader(sql), out var errors);
        if (errors.Count > 0)
        {
            var e = errors[0];
            sink.Message(true, new SqlError(102, e.Message.StartsWith("Incorrect syntax") ? e.Message : $"Incorrect syntax near line {e.Line}: {e.Message}", 15), e.Line);
            sink.Done(0, 0, false, true);
            return null;
        }
        return (TSqlScript)frag;
    }

    void RunGuarded(TSqlStatement st, Ctx ctx)
    {
        try
        {
            Run(st, ctx);
        }
        catch (SqlError e)
        {
            SyncTran(ctx.Sink);
            if (insideTry > 0) throw;
            lastError = e;
            ctx.Sink.Message(true, e, st.StartLine);
            ctx.Sink.Done(0, 0, false, true);
            // Any error that reaches here ends the whole batch. In SQL Server, many severity 16
            // errors, such as a constraint violation, end only the statement, and the batch goes
            // on with the next one.
            throw new AbortBatch();
        }
    }

    int insideTry;

    public void ExecuteRpc(string name, List<RpcParam> ps, IResultSink sink)
    {
        var ctx = new Ctx { Sink = sink };
        var lname = name.Trim('[', ']').ToLowerInvariant();
        if (lname.StartsWith("dbo.")) lname = lname[4..];
        try
        {
            if (lname == "sp_executesql")
            {
                if (ps.Count == 0) throw new SqlError(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
                var stmt = Values.ToText(ps[0].Value) ?? "";
                // The second argument, the @params definition list, is never read. Each parameter
                // takes the type sent with its RPC value, whereas SQL Server types parameters from
                // that list. Output parameters of sp_executesql are not sent back, since this
                // branch returns before the return-value loop.
                foreach (var p in ps.Skip(2)) ctx.Vars[p.Name.TrimStart('@')] = new Var { Type = p.Type, Value = Values.ToStore(p.Value) };
                RunText(stmt, ctx);
                return;
            }
            if (lname == "sp_reset_connection") { Reset(false); return; }
            var args = ps.Select(p => (p.Name, Values.ToStore(p.Value), p.Type)).ToList();
            LastProcVars = null;
            var rv = CallProcedure(name, args, ctx);
            for (int i = 0; i < ps.Count; i++)
                if (ps[i].Output && LastProcVars != null && LastProcVars.TryGetValue(ps[i].Name.TrimStart('@'), out var ov))
                {
                    var t = ps[i].Type ?? ov.Type;
                    sink.ReturnValue(i, ps[i].Name, t, Values.FromStore(ov.Value, t));
                }
            sink.ReturnStatus(rv);
        }
        catch (SqlError e)
        {
            SyncTran(sink);
            sink.Message(true, e, 1);
            sink.Done(0, 0, false, true);
        }
        catch (AbortBatch) { }
    }

    // ---------------- statements ----------------

    void Run(TSqlStatement st, Ctx ctx)
    {
        switch (st)
        {
            case SelectStatement s when s.Into != null:
                SelectInto(s, ctx); return;
            case SelectStatement s when HasVarAssign(s):
                SelectAssign(s, ctx); return;
            case SelectStatement or InsertStatement or UpdateStatement or DeleteStatement:
                RunLeaf(st, ctx); return;

            case CreateTableStatement ct: CreateTable(ct, ctx); DoneNoCount(ctx); return;
            case AlterTableAddTableElementStatement at: AlterAdd(at, ctx); DoneNoCount(ctx); return;
            case AlterTableAlterColumnStatement ac: AlterColumn(ac, ctx); DoneNoCount(ctx); return;
            case AlterTableDropTableElementStatement ad: AlterDrop(ad, ctx); DoneNoCount(ctx); return;
            // These ALTER TABLE forms, including CHECK and NOCHECK CONSTRAINT, are acknowledged
            // without changing the table, whereas SQL Server applies them.
            case AlterTableConstraintModificationStatement: DoneNoCount(ctx); return;
            case AlterTableStatement: DoneNoCount(ctx); return;
            case CreateViewStatement cv: CreateView(cv.SchemaObjectName, cv.Columns, cv.SelectStatement, cv, false, ctx); DoneNoCount(ctx); return;
            case AlterViewStatement av: CreateView(av.SchemaObjectName, av.Columns, av.SelectStatement, av, true, ctx); DoneNoCount(ctx); return;
            case CreateOrAlterViewStatement cav: CreateView(cav.SchemaObjectName, cav.Columns, cav.SelectStatement, cav, true, ctx); DoneNoCount(ctx); return;
            case CreateOrAlterProcedureStatement cap: CreateProcedure(cap, true, ctx); DoneNoCount(ctx); return;
            case AlterProcedureStatement ap: CreateProcedure(ap, true, ctx); DoneNoCount(ctx); return;
            case CreateProcedureStatement cp: CreateProcedure(cp, false, ctx); DoneNoCount(ctx); return;
            case CreateIndexStatement ci: CreateIndex(ci, ctx); DoneNoCount(ctx); return;
            case DropTableStatement dt: DropObjects(dt.Objects, "TABLE", dt.IsIfExists); DoneNoCount(ctx); return;
            case DropViewStatement dv: DropObjects(dv.Objects, "VIEW", dv.IsIfExists); DoneNoCount(ctx); return;
            case DropProcedureStatement dp: DropObjects(dp.Objects, "PROCEDURE", dp.IsIfExists); DoneNoCount(ctx); return;
            case DropIndexStatement di: DropIndex(di); DoneNoCount(ctx); return;
            case TruncateTableStatement tt:
                {
                    var n = tt.TableName.BaseIdentifier.Value;
                    Exec($"DELETE FROM {Q(n)}");
                    if (TableExists("sqlite_sequence")) Exec($"UPDATE sqlite_sequence SET seq = 0 WHERE name = '{n.Replace("'", "''")}'");
                    DoneNoCount(ctx); return;
                }
            case CreateDatabaseStatement cd: CreateDatabase(cd.DatabaseName.Value); DoneNoCount(ctx); return;
            case DropDatabaseStatement dd: foreach (var d in dd.Databases) DropDatabase(d.Value); DoneNoCount(ctx); return;
            case UseStatement us: UseDatabase(us.DatabaseName.Value, ctx.Sink); DoneNoCount(ctx); return;

            case BeginTransactionStatement: BeginTran(ctx.Sink); DoneNoCount(ctx); return;
            case CommitTransactionStatement: Commit(ctx.Sink); DoneNoCount(ctx); return;
            case RollbackTransactionStatement rb:
                if (rb.Name != null && savepoints.Contains(rb.Name.Value?.ToLowerInvariant() ?? ""))
                    Exec($"ROLLBACK TO {Q(rb.Name.Value)}");
                else Rollback(ctx.Sink);
                DoneNoCount(ctx); return;
            case SaveTransactionStatement sv:
                if (sv.Name?.Value != null) { Exec($"SAVEPOINT {Q(sv.Name.Value)}"); savepoints.Add(sv.Name.Value.ToLowerInvariant()); }
                DoneNoCount(ctx); return;

            case PredicateSetStatement ps:
                if ((ps.Options & SetOptions.NoCount) != 0) NoCount = ps.IsOn;
                if ((ps.Options & SetOptions.FmtOnly) != 0) fmtOnly = ps.IsOn;
                return;
            case SetVariableStatement sv: SetVariable(sv, ctx); return;
            case DeclareVariableStatement dv:
                foreach (var d in dv.Declarations)
                {
                    var t = SqlType.Parse(OriginalText(d.DataType)) ?? SqlType.NVarChar(4000);
                    var v = new Var { Type = t };
                    ctx.Vars[d.VariableName.Value.TrimStart('@')] = v;
                    if (d.Value != null) v.Value = Coerce(Scalar(d.Value, ctx), t);
                }
                return;
            case DeclareTableVariableStatement tv:
                {
                    var name = tv.Body.VariableName.Value;
                    // SQL Server supports table variables, but this stub rejects every DECLARE of
                    // one with error 40000.
                    throw new SqlError(40000, $"Table variables ({name}) are not supported by the stand-in.");
                }
            case IfStatement ifs:
                if (Predicate(ifs.Predicate, ctx, ifs.FirstTokenIndex + 1, ifs.ThenStatement.FirstTokenIndex - 1)) Run(ifs.ThenStatement, ctx);
                else if (ifs.ElseStatement != null) Run(ifs.ElseStatement, ctx);
                return;
            case WhileStatement ws:
                {
                    int guard = 0;
                    while (Predicate(ws.Predicate, ctx, ws.FirstTokenIndex + 1, ws.Statement.FirstTokenIndex - 1))
                    {
                        Run(ws.Statement, ctx);
                        if (ctx.Broke) { ctx.Broke = false; break; }
                        ctx.Continued = false;
                        if (ctx.Returned) break;
                        // SQL Server sets no iteration limit on WHILE, but this stub raises error
                        // 40000 after ten million passes.
                        if (++guard > 10_000_000) throw new SqlError(40000, "WHILE loop limit reached.");
                    }
                    return;
                }
            case BreakStatement: ctx.Broke = true; return;
            case ContinueStatement: ctx.Continued = true; return;
            case BeginEndBlockStatement be:
                foreach (var s in be.StatementList.Statements)
                {
                    Run(s, ctx);
                    if (ctx.Returned || ctx.Broke || ctx.Continued) break;
                }
                return;
            case ReturnStatement rs:
                if (rs.Expression != null) ctx.ReturnValue = (int)Values.ToInt64(Scalar(rs.Expression, ctx) ?? 0L);
                ctx.Returned = true;
                return;
            case PrintStatement pr:
                ctx.Sink.Message(false, new SqlError(0, Values.ToText(Scalar(pr.Expression, ctx)) ?? "", 0), pr.StartLine);
                return;
            case RaiseErrorStatement re:
                {
                    var msg = Values.ToText(Scalar(re.FirstParameter, ctx)) ?? "";
                    var sev = (int)Values.ToInt64(Scalar(re.SecondParameter, ctx) ?? 16L);
                    if (re.OptionalParameters.Count > 0)
                    {
                        var args = re.OptionalParameters.Select(p => Scalar(p, ctx)).ToArray();
                        int ai = 0;
                        // Only the d, i and s conversions are filled, each with the argument's
                        // plain text, so width, precision and flags have no effect. The u, o, x
                        // and X conversions that SQL Server accepts stay as written, and the state
                        // argument is never read.
                        msg = System.Text.RegularExpressions.Regex.Replace(msg, "%[-+ 0#]*\\d*(?:\\.\\d+)?[dis]", m => ai < args.Length ? Values.ToText(args[ai++]) ?? "(null)" : m.Value);
                    }
                    if (sev >= 11) throw new SqlError(50000, msg, (byte)Math.Min(sev, 25));
                    ctx.Sink.Message(false, new SqlError(50000, msg, (byte)sev), re.StartLine);
                    return;
                }
            case ThrowStatement th:
                if (th.ErrorNumber == null) throw lastError ?? new SqlError(50000, "THROW");
                // SQL Server accepts only error numbers from 50000 upward in THROW and reports its
                // state argument. This stub takes any number and ignores the state.
                throw new SqlError((int)Values.ToInt64(Scalar(th.ErrorNumber, ctx)), Values.ToText(Scalar(th.Message, ctx)) ?? "");
            case TryCatchStatement tc:
                {
                    insideTry++;
                    try
                    {
                        foreach (var s in tc.TryStatements.Statements) { Run(s, ctx); if (ctx.Returned) break; }
                    }
                    catch (SqlError e)
                    {
                        insideTry--;
                        SyncTran(ctx.Sink);
                        lastError = e;
                        foreach (var s in tc.CatchStatements.Statements) { Run(s, ctx); if (ctx.Returned) break; }
                        return;
                    }
                    insideTry--;
                    return;
                }
            case ExecuteStatement ex: Execute(ex, ctx); return;

            // These SET statements do nothing in this stub. In SQL Server, SET ROWCOUNT limits the
            // rows a statement touches, SET IDENTITY_INSERT permits explicit identity values, and
            // the isolation level changes locking.
            case SetIdentityInsertStatement:
            case SetTransactionIsolationLevelStatement:
            case SetRowCountStatement:
            case SetTextSizeStatement:
            case SetStatisticsStatement:
            case SetErrorLevelStatement:
            case SetOffsetsStatement:
            case SetCommandStatement:
            case SetOnOffStatement:
                return;
            // These statements only report DONE. No permission, schema, user, login, statistics,
            // backup or database change is made, as SQL Server would make it.
            case DbccStatement:
            case CheckpointStatement:
            case BackupStatement:
            case GrantStatement:
            case DenyStatement:
            case RevokeStatement:
            case CreateSchemaStatement:
            case CreateUserStatement:
            case CreateLoginStatement:
            case AlterLoginStatement:
            case AlterAuthorizationStatement:
            case AlterDatabaseStatement:
            case UpdateStatisticsStatement:
            case CreateStatisticsStatement:
                DoneNoCount(ctx); return;
            // GOTO does not jump here, unlike in SQL Server. Execution falls through to the next
            // statement, and labels are skipped.
            case GoToStatement:
            case LabelStatement:
                return;
        }
        // anything else: try it on SQLite as it is
        RunLeaf(st, ctx);
    }

    readonly HashSet<string> savepoints = new();

    void DoneNoCount(Ctx ctx) => ctx.Sink.Done(0, 0, false, false);

    static string Q(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    string OriginalText(TSqlFragment f)
    {
        if (f == null) return null;
        var sb = new StringBuilder();
        for (int i = f.FirstTokenIndex; i <= f.LastTokenIndex; i++)
        {
            var t = f.ScriptTokenStream[i];
            if (!Rewriter.IsTrivia(t.TokenType)) sb.Append(t.Text).Append(' ');
        }
        return sb.ToString().Trim();
    }

    static string SourceText(TSqlFragment f)
    {
        var sb = new StringBuilder();
        for (int i = f.FirstTokenIndex; i <= f.LastTokenIndex; i++) sb.Append(f.ScriptTokenStream[i].Text);
        return sb.ToString();
    }

    // ---------------- catalogue for the translator ----------------

    readonly Dictionary<string, List<(string, SqlType)>> colCache = new(StringComparer.OrdinalIgnoreCase);

    void InvalidateCatalog() => colCache.Clear();

    sealed class Cat : ICatalog
    {
        readonly Session s; readonly Ctx ctx;
        public Cat(Session s, Ctx ctx) { this.s = s; this.ctx = ctx; }
        public List<(string name, SqlType type)> TableColumns(string table) => s.TableColumns(table);
        public SqlType VariableType(string name) => ctx != null && ctx.Vars.TryGetValue(name.TrimStart('@'), out var v) ? v.Type : null;
        public string CurrentDatabase => s.Database;
        public string AttachDatabase(string name) => s.Attach(name);
    }

    public List<(string, SqlType)> TableColumns(string table)
    {
        if (colCache.TryGetValue(table, out var l)) return l;
        var rows = Query("SELECT name, type FROM pragma_table_info(?1)", table);
        if (rows.Count == 0) { colCache[table] = null; return null; }
        Dictionary<string, SqlType> viewTypes = null;
        var mod = Query("SELECT coltypes FROM __tsql_modules WHERE name = ?1 AND type = 'V'", table);
        if (mod.Count > 0 && mod[0][0] is string ct)
        {
            viewTypes = new(StringComparer.OrdinalIgnoreCase);
            foreach (var line in ct.Split('\n', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = line.Split('\t');
                if (parts.Length == 2) viewTypes[parts[0]] = SqlType.Parse(parts[1]);
            }
        }
        l = new();
        foreach (var r in rows)
        {
            var name = (string)r[0];
            var t = SqlType.Parse(r[1] as string);
            if (t == null && viewTypes != null) viewTypes.TryGetValue(name, out t);
            l.Add((name, t));
        }
        colCache[table] = l;
        return l;
    }

    bool TableExists(string name) =>
        Query("SELECT 1 FROM sqlite_master WHERE type = 'table' AND name = ?1 COLLATE NOCASE UNION ALL SELECT 1 FROM sqlite_temp_master WHERE type = 'table' AND name = ?1 COLLATE NOCASE", name).Count > 0;

    // ---------------- raw SQLite access ----------------

    /// <summary>Runs an internal query with positional arguments and returns all rows.</summary>
    public List<object[]> Query(string sql, params object[] args)
    {
        var res = new List<object[]>();
        int rc = raw.sqlite3_prepare_v2(db, sql, out var stmt);
        if (rc != raw.SQLITE_OK) throw MapError(db, rc);
        using (stmt)
        {
            for (int i = 0; i < args.Length; i++) Bind(stmt, i + 1, args[i]);
            int n = raw.sqlite3_column_count(stmt);
            while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
            {
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = Column(stmt, i);
                res.Add(row);
            }
            if (rc != raw.SQLITE_DONE) throw MapError(db, rc);
        }
        return res;
    }

    static void Bind(sqlite3_stmt stmt, int i, object v)
    {
        switch (v)
        {
            case null: raw.sqlite3_bind_null(stmt, i); break;
            case long l: raw.sqlite3_bind_int64(stmt, i, l); break;
            case int n: raw.sqlite3_bind_int64(stmt, i, n); break;
            case double d: raw.sqlite3_bind_double(stmt, i, d); break;
            case string s: raw.sqlite3_bind_text(stmt, i, s); break;
            case byte[] b: raw.sqlite3_bind_blob(stmt, i, b); break;
            default: Bind(stmt, i, Values.ToStore(v)); break;
        }
    }

    static object Column(sqlite3_stmt stmt, int i)
    {
        switch (raw.sqlite3_column_type(stmt, i))
        {
            case raw.SQLITE_INTEGER: return raw.sqlite3_column_int64(stmt, i);
            case raw.SQLITE_FLOAT: return raw.sqlite3_column_double(stmt, i);
            case raw.SQLITE_TEXT: return raw.sqlite3_column_text(stmt, i).utf8_to_string();
            case raw.SQLITE_BLOB: return raw.sqlite3_column_blob(stmt, i).ToArray();
            default: return null;
        }
    }

    sealed class SqlResult
    {
        public List<Column> Columns;
        public List<object[]> Rows;     // stored values
        public long Changes;
    }

    /// <summary>Prepares and runs translated SQLite text (one statement) with the context's variables bound.</summary>
    SqlResult ExecSqlite(string sql, Ctx ctx, List<Translator.ColHint> hints, bool stepRows = true)
    {
        Log.Verbose($"    sqlite: {sql}");
        int rc = raw.sqlite3_prepare_v2(db, sql, out var stmt, out string tail);
        if (rc != raw.SQLITE_OK) throw MapError(db, rc);
        if (stmt == null || stmt.IsInvalid) return new SqlResult { Changes = 0 };
        using (stmt)
        {
            int pc = raw.sqlite3_bind_parameter_count(stmt);
            for (int i = 1; i <= pc; i++)
            {
                var pname = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                var key = pname?.TrimStart('@', ':', '$');
                if (key == null || ctx == null || !ctx.Vars.TryGetValue(key, out var v))
                    throw new SqlError(137, $"Must declare the scalar variable \"{pname}\".", 15);
                Bind(stmt, i, v.Value);
            }
            int n = raw.sqlite3_column_count(stmt);
            var res = new SqlResult();
            if (n > 0)
            {
                res.Rows = new List<object[]>();
                if (stepRows)
                    while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
                    {
                        var row = new object[n];
                        for (int i = 0; i < n; i++) row[i] = Column(stmt, i);
                        res.Rows.Add(row);
                    }
                else rc = raw.SQLITE_DONE;
                if (rc != raw.SQLITE_DONE) throw MapError(db, rc);
                res.Columns = BuildColumns(stmt, n, res.Rows, hints);
            }
            else
            {
                rc = raw.sqlite3_step(stmt);
                while (rc == raw.SQLITE_ROW) rc = raw.sqlite3_step(stmt);
                if (rc != raw.SQLITE_DONE) throw MapError(db, rc);
                res.Changes = raw.sqlite3_changes(db);
            }
            if (!string.IsNullOrWhiteSpace(tail) && tail.Trim().Trim(';').Trim().Length > 0)
                Log.Verbose($"    (ignored tail: {tail})");
            return res;
        }
    }

    List<Column> BuildColumns(sqlite3_stmt stmt, int n, List<object[]> rows, List<Translator.ColHint> hints)
    {
        if (hints != null && hints.Count != n) hints = null;
        var cols = new List<Column>(n);
        for (int i = 0; i < n; i++)
        {
            var name = raw.sqlite3_column_name(stmt, i).utf8_to_string() ?? "";
            var decl = raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
            SqlType t = null;
            if (!string.IsNullOrEmpty(decl)) t = SqlType.Parse(decl);
            if (t == null && hints != null) t = hints[i].Type;
            t = FitToValues(t, rows, i);
            if (hints != null && hints[i].NoName) name = "";
            cols.Add(new Column { Name = name, Type = t });
        }
        return cols;
    }

    static SqlType FitToValues(SqlType t, List<object[]> rows, int i)
    {
        bool anyText = false, anyBlob = false, anyReal = false, anyInt = false;
        int maxLen = 0, maxScale = 0; long maxAbs = 0; double maxReal = 0;
        foreach (var r in rows)
        {
            switch (r[i])
            {
                case string s: anyText = true; maxLen = Math.Max(maxLen, s.Length); break;
                case byte[] b: anyBlob = true; maxLen = Math.Max(maxLen, b.Length); break;
                case double d:
                    anyReal = true;
                    maxReal = Math.Max(maxReal, Math.Abs(d));
                    if (t == null && !double.IsNaN(d) && !double.IsInfinity(d) && Math.Abs(d) < 7e27)
                    {
                        var m = (decimal)d; int sc = (m.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.').ElementAtOrDefault(1) ?? "").Length;
                        maxScale = Math.Max(maxScale, sc);
                    }
                    break;
                case long l: anyInt = true; maxAbs = Math.Max(maxAbs, l == long.MinValue ? long.MaxValue : Math.Abs(l)); break;
            }
        }
        if (t == null)
        {
            if (anyText) return new SqlType(TK.NVarChar, maxLen > 4000 ? -1 : Math.Max(1, maxLen));
            if (anyBlob) return new SqlType(TK.VarBinary, -1);
            if (anyReal) return SqlType.Dec(38, Math.Min(10, Math.Max(2, maxScale)));
            if (anyInt && maxAbs > int.MaxValue) return SqlType.BigInt;
            return SqlType.Int;
        }
        if (t.IsString && t.Length >= 0 && maxLen > t.Length && t.Kind is not (TK.NChar or TK.Char))
            return new SqlType(t.IsUnicode ? TK.NVarChar : TK.VarChar, maxLen > 4000 ? -1 : maxLen);
        if (t.IsString && t.Length >= 0 && maxLen > t.Length)
            return new SqlType(t.Kind, maxLen > 4000 ? -1 : maxLen);
        if (t.Kind == TK.Int && maxAbs > int.MaxValue) return SqlType.BigInt;
        if (t.Kind is TK.Decimal or TK.Numeric && anyReal && maxReal >= Math.Pow(10, t.Precision - t.Scale)) return SqlType.Dec(38, t.Scale);
        if (t.Kind is TK.Decimal or TK.Numeric && anyInt && maxAbs >= Math.Pow(10, Math.Min(18, t.Precision - t.Scale))) return SqlType.Dec(38, t.Scale);
        return t;
    }

    static List<object[]> Convert(List<Column> cols, List<object[]> rows)
    {
        var res = new List<object[]>(rows.Count);
        foreach (var r in rows)
        {
            var o = new object[cols.Count];
            for (int i = 0; i < cols.Count; i++) o[i] = Values.FromStore(r[i], cols[i].Type);
            res.Add(o);
        }
        return res;
    }

    // ---------------- DML / queries ----------------

    void RunLeaf(TSqlStatement st, Ctx ctx)
    {
        var tr = new Translator(st, new Cat(this, ctx));
        var sql = tr.Translate();
        List<Translator.ColHint> hints = st is SelectStatement ss ? tr.SelectHints(ss.QueryExpression) : null;
        ushort curCmd = st switch { SelectStatement => 0xC1, InsertStatement => 0xC3, DeleteStatement => 0xC4, UpdateStatement => 0xC5, _ => 0 };
        if (fmtOnly && curCmd != 0xC1) { DoneNoCount(ctx); return; }
        var res = ExecSqlite(sql, ctx, hints, !fmtOnly);
        if (res.Columns != null)
        {
            var rows = Convert(res.Columns, res.Rows);
            ctx.Sink.ResultSet(res.Columns, rows);
            LastRowCount = (long)rows.Count;
            ctx.Sink.Done(0xC1, rows.Count, !NoCount, false);
        }
        else
        {
            LastRowCount = res.Changes;
            if (st is InsertStatement ins && res.Changes > 0 && ins.InsertSpecification.Target is NamedTableReference nt && HasIdentity(nt.SchemaObject.BaseIdentifier.Value))
                LastIdentity = raw.sqlite3_last_insert_rowid(db);
            if (curCmd != 0 || st is not (SelectStatement or InsertStatement or UpdateStatement or DeleteStatement))
                ctx.Sink.Done(curCmd, res.Changes, curCmd != 0 && !NoCount, false);
        }
        if (curCmd == 0) InvalidateCatalog();
    }

    bool HasIdentity(string table) =>
        Query("SELECT 1 FROM pragma_table_info(?1) WHERE pk = 1 AND upper(type) = 'INTEGER'", table).Count > 0;

    static bool HasVarAssign(SelectStatement s) =>
        Translator.FirstSpec(s.QueryExpression) is { } qs && qs.SelectElements.Any(e => e is SelectSetVariable);

    void SelectAssign(SelectStatement s, Ctx ctx)
    {
        var qs = Translator.FirstSpec(s.QueryExpression);
        var tr = new Translator(s, new Cat(this, ctx));
        var targets = new List<(string var, AssignmentKind kind)>();
        foreach (var el in qs.SelectElements)
            if (el is SelectSetVariable sv)
            {
                targets.Add((sv.Variable.Name.TrimStart('@'), sv.AssignmentKind));
                tr.Rw.Remove(sv.Variable.FirstTokenIndex, sv.Expression.FirstTokenIndex - 1);
            }
        var sql = tr.Translate();
        var res = ExecSqlite(sql, ctx, null);
        if (res.Rows != null && res.Rows.Count > 0)
        {
            var last = res.Rows[^1];
            for (int i = 0; i < targets.Count && i < last.Length; i++)
            {
                if (!ctx.Vars.TryGetValue(targets[i].var, out var v)) throw new SqlError(137, $"Must declare the scalar variable \"@{targets[i].var}\".", 15);
                v.Value = Coerce(last[i], v.Type);
            }
        }
        LastRowCount = (long)(res.Rows?.Count ?? 0);
    }

    void SelectInto(SelectStatement s, Ctx ctx)
    {
        // SELECT ... INTO t FROM ...  ->  CREATE TABLE t AS SELECT ...
        var target = s.Into.BaseIdentifier.Value;
        var tr = new Translator(s, new Cat(this, ctx));
        int intoKw = tr.Rw.Prev(s.Into.FirstTokenIndex, s.FirstTokenIndex);
        tr.Rw.Remove(intoKw, s.Into.LastTokenIndex);
        var sql = tr.Translate();
        bool temp = target.StartsWith("#");
        var res = ExecSqlite($"CREATE {(temp ? "TEMP " : "")}TABLE {Q(target)} AS {sql}", ctx, null);
        InvalidateCatalog();
        var cnt = Query($"SELECT count(*) FROM {Q(target)}");
        ctx.Sink.Done(0xC3, (long)cnt[0][0], !NoCount, false);
    }

    // ---------------- scalars and variables ----------------

    object Scalar(ScalarExpression e, Ctx ctx)
    {
        if (e == null) return null;
        var tr = new Translator(e, new Cat(this, ctx));
        var sql = "SELECT " + tr.Translate();
        var res = ExecSqlite(sql, ctx, null);
        return res.Rows != null && res.Rows.Count > 0 ? res.Rows[0][0] : null;
    }

    bool Predicate(BooleanExpression e, Ctx ctx, int first, int last)
    {
        var tr = new Translator(e, new Cat(this, ctx));
        var sql = "SELECT CASE WHEN " + tr.Translate(e, first, last) + " THEN 1 ELSE 0 END";
        var res = ExecSqlite(sql, ctx, null);
        return res.Rows != null && res.Rows.Count > 0 && res.Rows[0][0] is long l && l == 1;
    }

    static object Coerce(object v, SqlType t)
    {
        if (v == null || t == null) return v;
        return Functions.Convert(t.ToString(), v, null, false);
    }

    void SetVariable(SetVariableStatement sv, Ctx ctx)
    {
        var name = sv.Variable.Name.TrimStart('@');
        if (!ctx.Vars.TryGetValue(name, out var v)) throw new SqlError(137, $"Must declare the scalar variable \"@{name}\".", 15);
        var val = Scalar(sv.Expression, ctx);
        switch (sv.AssignmentKind)
        {
            case AssignmentKind.Equals: v.Value = Coerce(val, v.Type); break;
            default:
                {
                    var op = sv.AssignmentKind switch
                    {
                        AssignmentKind.AddEquals => v.Type.IsString ? "||" : "+", AssignmentKind.SubtractEquals => "-",
                        AssignmentKind.MultiplyEquals => "*", AssignmentKind.DivideEquals => "/", AssignmentKind.ModEquals => "%", _ => "+"
                    };
                    var tmp = new Ctx { Sink = ctx.Sink };
                    tmp.Vars["a"] = new Var { Value = v.Value }; tmp.Vars["b"] = new Var { Value = val };
                    var r = ExecSqlite($"SELECT @a {op} @b", tmp, null);
                    v.Value = Coerce(r.Rows[0][0], v.Type);
                    break;
                }
        }
    }

    // ---------------- EXEC and procedures ----------------

    void Execute(ExecuteStatement ex, Ctx ctx)
    {
        var spec = ex.ExecuteSpecification;
        switch (spec.ExecutableEntity)
        {
            case ExecutableStringList sl:
                {
                    var sb = new StringBuilder();
                    foreach (var s in sl.Strings) sb.Append(Values.ToText(Scalar(s, ctx)));
                    var inner = new Ctx { Sink = ctx.Sink, Depth = ctx.Depth + 1 };
                    RunText(sb.ToString(), inner);
                    return;
                }
            case ExecutableProcedureReference pr:
                {
                    var name = pr.ProcedureReference?.ProcedureReference?.Name?.BaseIdentifier?.Value
                               ?? (pr.ProcedureReference?.ProcedureVariable != null ? Values.ToText(ctx.Vars.GetValueOrDefault(pr.ProcedureReference.ProcedureVariable.Name.TrimStart('@'))?.Value) : null);
                    if (name == null) throw new SqlError(2812, "Could not find stored procedure ''.");
                    var args = new List<(string, object, SqlType)>();
                    var outputs = new List<(string param, string var)>();
                    foreach (var p in pr.Parameters)
                    {
                        var pname = p.Variable?.Name;
                        object val;
                        SqlType t = null;
                        if (p.ParameterValue is VariableReference vr && ctx.Vars.TryGetValue(vr.Name.TrimStart('@'), out var vv)) { val = vv.Value; t = vv.Type; }
                        else if (p.ParameterValue is ColumnReferenceExpression cr && cr.MultiPartIdentifier?.Identifiers.Count == 1)
                            val = cr.MultiPartIdentifier.Identifiers[0].Value; // bare word argument
                        else if (p.ParameterValue is DefaultLiteral) val = DefaultMarker;
                        else val = Scalar(p.ParameterValue, ctx);
                        args.Add((pname, val, t));
                        if (p.IsOutput && p.ParameterValue is VariableReference ov) outputs.Add((pname ?? "#" + (args.Count - 1), ov.Name.TrimStart('@')));
                    }
                    if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                    {
                        var inner = new Ctx { Sink = ctx.Sink, Depth = ctx.Depth + 1 };
                        foreach (var (n, v, t) in args.Skip(2)) if (n != null) inner.Vars[n.TrimStart('@')] = new Var { Value = v, Type = t };
                        RunText(Values.ToText(args.Count > 0 ? args[0].Item2 : "") ?? "", inner);
                        return;
                    }
                    var rv = CallProcedure(name, args, ctx, outputs);
                    if (spec.Variable != null && ctx.Vars.TryGetValue(spec.Variable.Name.TrimStart('@'), out var retVar)) retVar.Value = (long)rv;
                    return;
                }
        }
        throw new SqlError(40000, "This form of EXEC is not supported by the stand-in.");
    }

    static readonly object DefaultMarker = new();

    /// <summary>Variables of the procedure that ran last (output parameters for an RPC call).</summary>
    Dictionary<string, Var> LastProcVars;

    int CallProcedure(string name, List<(string name, object value, SqlType type)> args, Ctx ctx, List<(string param, string var)> outputs = null)
    {
        var bare = name.Trim('[', ']');
        if (bare.Contains('.')) bare = bare[(bare.LastIndexOf('.') + 1)..].Trim('[', ']');
        switch (bare.ToLowerInvariant())
        {
            case "sp_reset_connection": return 0;
            // Extended properties are not stored: these calls return 0 without any effect, so
            // nothing can read the properties back as in SQL Server.
            case "sp_addextendedproperty": case "sp_updateextendedproperty": case "sp_dropextendedproperty": return 0;
            case "sp_rename":
                {
                    var from = Values.ToText(args[0].value); var to = Values.ToText(args[1].value);
                    var kind = args.Count > 2 ? Values.ToText(args[2].value) : null;
                    if (string.Equals(kind, "COLUMN", StringComparison.OrdinalIgnoreCase))
                    {
                        var parts = from.Split('.');
                        Exec($"ALTER TABLE {Q(parts[^2].Trim('[', ']'))} RENAME COLUMN {Q(parts[^1].Trim('[', ']'))} TO {Q(to)}");
                    }
                    else Exec($"ALTER TABLE {Q(from.Split('.')[^1].Trim('[', ']'))} RENAME TO {Q(to)}");
                    InvalidateCatalog();
                    return 0;
                }
        }
        var rows = Query("SELECT definition FROM __tsql_modules WHERE name = ?1 AND type = 'P'", bare);
        if (rows.Count == 0) throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
        if (ctx.Depth > 32) throw new SqlError(217, "Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).");
        var frag = parser.Parse(new StringReader((string)rows[0][0]), out var errors);
        if (errors.Count > 0) throw new SqlError(102, $"Stored procedure '{bare}' does not parse: {errors[0].Message}");
        var proc = ((TSqlScript)frag).Batches.SelectMany(b => b.Statements).OfType<ProcedureStatementBodyBase>().FirstOrDefault()
                   ?? throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
        var inner = new Ctx { Sink = ctx.Sink, Depth = ctx.Depth + 1 };
        int pos = 0;
        var positionalNames = new List<string>();
        var named = args.Where(a => !string.IsNullOrEmpty(a.name)).ToDictionary(a => a.name.TrimStart('@'), a => a, StringComparer.OrdinalIgnoreCase);
        var positional = args.Where(a => string.IsNullOrEmpty(a.name)).ToList();
        foreach (var p in proc.Parameters)
        {
            var pn = p.VariableName.Value.TrimStart('@');
            var t = SqlType.Parse(OriginalText(p.DataType)) ?? SqlType.NVarChar(4000);
            object val;
            if (named.TryGetValue(pn, out var a)) val = a.value;
            else if (pos < positional.Count) { val = positional[pos++].value; positionalNames.Add(pn); }
            else if (p.Value != null) val = DefaultMarker;
            else if (p.Modifier == ParameterModifier.Output) val = null;
            else throw new SqlError(201, $"Procedure or function '{bare}' expects parameter '@{pn}', which was not supplied.");
            if (val == DefaultMarker) val = p.Value != null ? Scalar(p.Value, inner) : null;
            inner.Vars[pn] = new Var { Type = t, Value = Coerce(Values.ToStore(val), t) };
        }
        var body = proc.StatementList?.Statements ?? new List<TSqlStatement>();
        bool noCount = NoCount;   // SET options of a procedure end with it
        try
        {
            foreach (var s in body)
            {
                Run(s, inner);
                if (inner.Returned) break;
            }
        }
        finally { NoCount = noCount; }
        if (outputs != null)
            foreach (var (param0, var) in outputs)
            {
                var param = param0;
                if (param.StartsWith("#"))
                {
                    // positional argument: the n-th unnamed argument bound the n-th parameter left unnamed
                    int argIndex = int.Parse(param[1..]);
                    int k = args.Take(argIndex + 1).Count(a => string.IsNullOrEmpty(a.name)) - 1;
                    param = k >= 0 && k < positionalNames.Count ? positionalNames[k] : null;
                }
                if (param != null && inner.Vars.TryGetValue(param.TrimStart('@'), out var pv) && ctx.Vars.TryGetValue(var, out var target))
                    target.Value = Coerce(pv.Value, target.Type);
            }
        LastProcVars = inner.Vars;
        return inner.ReturnValue;
    }
}
