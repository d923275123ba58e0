// SQL Server stand-in: rewrites one parsed T-SQL statement into SQLite text, token by token, guided by the
// parse tree (dbo./brackets, TOP -> LIMIT, ISNULL/LEFT/RIGHT, CAST/CONVERT, string '+', identity functions,
// DELETE without FROM, catalogue names, nested joins ...), and infers the SQL Server type of result columns.
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.Engine;

/// <summary>Token-level edits over a range of the parser's token stream.</summary>
public sealed class Rewriter
{
    readonly IList<TSqlParserToken> toks;
    readonly string[] repl;
    readonly bool[] moved;
    readonly Dictionary<int, List<Func<string>>> before = new(), after = new();

    public Rewriter(IList<TSqlParserToken> toks)
    {
        this.toks = toks;
        repl = new string[toks.Count];
        moved = new bool[toks.Count];
    }

    public IList<TSqlParserToken> Tokens => toks;
    public string Text(int i) => toks[i].Text;
    public TSqlTokenType Type(int i) => toks[i].TokenType;
    public void Replace(int i, string s) => repl[i] = s;
    public void Remove(int a, int b) { for (int i = a; i <= b; i++) repl[i] = ""; }
    public void Move(int a, int b) { for (int i = a; i <= b; i++) moved[i] = true; }
    public void Before(int i, string s) => Before(i, () => s);
    public void Before(int i, Func<string> f) { if (!before.TryGetValue(i, out var l)) before[i] = l = new(); l.Add(f); }
    public void After(int i, string s) => After(i, () => s);
    public void After(int i, Func<string> f) { if (!after.TryGetValue(i, out var l)) after[i] = l = new(); l.Insert(0, f); }
    public bool IsRemoved(int i) => repl[i] == "";

    public int Next(int i, int limit)
    {
        for (int j = i + 1; j <= limit && j < toks.Count; j++)
            if (!IsTrivia(toks[j].TokenType)) return j;
        return -1;
    }

    public int Prev(int i, int limit)
    {
        for (int j = i - 1; j >= limit && j >= 0; j--)
            if (!IsTrivia(toks[j].TokenType)) return j;
        return -1;
    }

    public static bool IsTrivia(TSqlTokenType t) =>
        t is TSqlTokenType.WhiteSpace or TSqlTokenType.SingleLineComment or TSqlTokenType.MultilineComment;

    public string Emit(int first, int last, bool includeMoved = false)
    {
        var sb = new StringBuilder();
        for (int i = first; i <= last && i < toks.Count; i++)
        {
            if (before.TryGetValue(i, out var bl)) foreach (var f in bl) sb.Append(f());
            if (!moved[i] || includeMoved)
            {
                var t = toks[i];
                if (repl[i] != null) sb.Append(repl[i]);
                else if (t.TokenType is TSqlTokenType.SingleLineComment or TSqlTokenType.MultilineComment) sb.Append(' ');
                else if (t.TokenType == TSqlTokenType.EndOfFile) { }
                else sb.Append(t.Text);
            }
            if (after.TryGetValue(i, out var al)) foreach (var f in al) sb.Append(f());
        }
        return sb.ToString();
    }

    /// <summary>The original text of a range, without comments (for type names etc.).</summary>
    public string Original(int first, int last)
    {
        var sb = new StringBuilder();
        for (int i = first; i <= last; i++)
            if (!IsTrivia(toks[i].TokenType)) sb.Append(toks[i].Text).Append(' ');
        return sb.ToString().Trim();
    }
}

/// <summary>Where the translator looks up table columns and variables.</summary>
public interface ICatalog
{
    List<(string name, SqlType type)> TableColumns(string table);
    SqlType VariableType(string name);
    string CurrentDatabase { get; }
    string AttachDatabase(string name);
}

public sealed class Translator : TSqlFragmentVisitor
{
    readonly Rewriter rw;
    readonly ICatalog cat;
    readonly TSqlFragment root;
    readonly Dictionary<string, string> aliases = new(StringComparer.OrdinalIgnoreCase);
    readonly List<string> tables = new();
    readonly Dictionary<string, QueryExpression> derived = new(StringComparer.OrdinalIgnoreCase);

    public Translator(TSqlFragment root, ICatalog cat)
    {
        this.root = root; this.cat = cat;
        rw = new Rewriter(root.ScriptTokenStream);
        CollectTables(root);
    }

    public Rewriter Rw => rw;

    /// <summary>Rewrites the statement (or any fragment) and returns the SQLite text.</summary>
    public string Translate() => Translate(root);

    public string Translate(TSqlFragment f)
    {
        TokenPass(f.FirstTokenIndex, f.LastTokenIndex);
        f.Accept(this);
        return rw.Emit(f.FirstTokenIndex, f.LastTokenIndex);
    }

    /// <summary>Rewrites a fragment but emits an explicit token range (a predicate whose first keyword lies outside its fragment).</summary>
    public string Translate(TSqlFragment f, int first, int last)
    {
        TokenPass(first, last);
        f.Accept(this);
        return rw.Emit(first, last);
    }

    /// <summary>Rewrites a fragment's tokens without emitting (for DDL pieces emitted later).</summary>
    public void Prepare(TSqlFragment f)
    {
        TokenPass(f.FirstTokenIndex, f.LastTokenIndex);
        f.Accept(this);
    }

    public string Emit(TSqlFragment f) => rw.Emit(f.FirstTokenIndex, f.LastTokenIndex);

    // ---------------- table/alias scope ----------------

    void CollectTables(TSqlFragment f)
    {
        var v = new TableCollector();
        f.Accept(v);
        foreach (var (name, alias) in v.Named)
        {
            if (!tables.Contains(name, StringComparer.OrdinalIgnoreCase)) tables.Add(name);
            if (alias != null) aliases[alias] = name;
            aliases.TryAdd(name, name);
        }
        foreach (var (alias, q) in v.Derived) derived[alias] = q;
    }

    sealed class TableCollector : TSqlFragmentVisitor
    {
        public List<(string, string)> Named = new();
        public List<(string, QueryExpression)> Derived = new();
        public override void ExplicitVisit(NamedTableReference node)
        {
            Named.Add((node.SchemaObject.BaseIdentifier.Value, node.Alias?.Value));
            base.ExplicitVisit(node);
        }
        public override void ExplicitVisit(QueryDerivedTable node)
        {
            if (node.Alias != null) Derived.Add((node.Alias.Value, node.QueryExpression));
            base.ExplicitVisit(node);
        }
        public override void ExplicitVisit(InsertSpecification node)
        {
            if (node.Target is NamedTableReference n) Named.Add((n.SchemaObject.BaseIdentifier.Value, null));
            base.ExplicitVisit(node);
        }
    }

    public SqlType ColumnType(string qualifier, string column)
    {
        if (qualifier != null)
        {
            if (derived.TryGetValue(qualifier, out var dq)) return DerivedColumn(dq, column);
            if (aliases.TryGetValue(qualifier, out var t)) return Lookup(t, column);
            return Lookup(qualifier, column);
        }
        foreach (var t in tables)
        {
            var r = Lookup(t, column);
            if (r != null) return r;
        }
        foreach (var dq in derived.Values)
        {
            var r = DerivedColumn(dq, column);
            if (r != null) return r;
        }
        return null;
    }

    SqlType Lookup(string table, string column)
    {
        var cols = cat.TableColumns(table);
        if (cols == null) return null;
        foreach (var (n, t) in cols) if (string.Equals(n, column, StringComparison.OrdinalIgnoreCase)) return t;
        return null;
    }

    SqlType DerivedColumn(QueryExpression q, string column)
    {
        var qs = FirstSpec(q);
        if (qs == null) return null;
        foreach (var el in qs.SelectElements)
            if (el is SelectScalarExpression se)
            {
                var name = se.ColumnName?.Value ?? (se.Expression as ColumnReferenceExpression)?.MultiPartIdentifier?.Identifiers.LastOrDefault()?.Value;
                if (string.Equals(name, column, StringComparison.OrdinalIgnoreCase)) return Infer(se.Expression);
            }
        return null;
    }

    public static QuerySpecification FirstSpec(QueryExpression q) => q switch
    {
        QuerySpecification s => s,
        BinaryQueryExpression b => FirstSpec(b.FirstQueryExpression),
        QueryParenthesisExpression p => FirstSpec(p.QueryExpression),
        _ => null
    };

    // ---------------- result column hints ----------------

    public sealed class ColHint { public string Name; public bool NoName; public SqlType Type; }

    /// <summary>Names and types of the select list in order (null when they cannot be lined up).</summary>
    public List<ColHint> SelectHints(QueryExpression q)
    {
        var qs = FirstSpec(q);
        if (qs == null) return null;
        var list = new List<ColHint>();
        foreach (var el in qs.SelectElements)
        {
            switch (el)
            {
                case SelectScalarExpression se:
                    {
                        var h = new ColHint { Type = Infer(se.Expression) };
                        if (se.ColumnName != null) h.Name = se.ColumnName.Value;
                        else if (se.Expression is ColumnReferenceExpression cr && cr.MultiPartIdentifier != null) h.Name = cr.MultiPartIdentifier.Identifiers.Last().Value;
                        else h.NoName = true;
                        list.Add(h);
                        break;
                    }
                case SelectStarExpression star:
                    {
                        IEnumerable<string> srcs;
                        if (star.Qualifier != null)
                        {
                            var q1 = star.Qualifier.Identifiers.Last().Value;
                            if (derived.ContainsKey(q1)) return null;
                            srcs = new[] { aliases.TryGetValue(q1, out var t) ? t : q1 };
                        }
                        else
                        {
                            if (qs.FromClause == null) return null;
                            var order = new List<string>();
                            foreach (var tr in qs.FromClause.TableReferences) if (!FromOrder(tr, order)) return null;
                            srcs = order;
                        }
                        foreach (var t in srcs)
                        {
                            var cols = cat.TableColumns(t);
                            if (cols == null) return null;
                            foreach (var (n, ty) in cols) list.Add(new ColHint { Name = n, Type = ty });
                        }
                        break;
                    }
                default: return null;
            }
        }
        return list;
    }

    bool FromOrder(TableReference tr, List<string> order)
    {
        switch (tr)
        {
            case NamedTableReference n: order.Add(n.SchemaObject.BaseIdentifier.Value); return true;
            case QualifiedJoin j: return FromOrder(j.FirstTableReference, order) && FromOrder(j.SecondTableReference, order);
            case UnqualifiedJoin u: return FromOrder(u.FirstTableReference, order) && FromOrder(u.SecondTableReference, order);
            case JoinParenthesisTableReference p: return FromOrder(p.Join, order);
            default: return false;
        }
    }

    // ---------------- type inference ----------------

    public SqlType Infer(ScalarExpression e)
    {
        switch (e)
        {
            case null: return null;
            case ColumnReferenceExpression c:
                {
                    if (c.MultiPartIdentifier == null) return null;
                    var ids = c.MultiPartIdentifier.Identifiers;
                    var col = ids.Last().Value;
                    var q = ids.Count >= 2 ? ids[ids.Count - 2].Value : null;
                    return ColumnType(q, col);
                }
            case IntegerLiteral il:
                // An integer literal outside the int range is always typed decimal(19,0), whatever
                // its digit count. SQL Server types it as numeric with one digit of precision per
                // digit of the literal, so 3000000000 is numeric(10,0) there.
                return long.TryParse(il.Value, out var lv) && (lv > int.MaxValue || lv < int.MinValue) ? SqlType.Dec(19, 0) : SqlType.Int;
            case NumericLiteral nl:
                {
                    var v = nl.Value.TrimStart('-', '+');
                    int dot = v.IndexOf('.');
                    int s = dot < 0 ? 0 : v.Length - dot - 1;
                    int p = Math.Max(1, v.Replace(".", "").TrimStart('0').Length);
                    return SqlType.Dec(Math.Max(p, s), s);
                }
            case RealLiteral: return SqlType.Float;
            case MoneyLiteral: return SqlType.Money;
            case StringLiteral sl: return new SqlType(sl.IsNational ? TK.NVarChar : TK.VarChar, Math.Max(1, sl.Value.Length));
            case BinaryLiteral: return new SqlType(TK.VarBinary, 8000);
            case NullLiteral: return null;
            case VariableReference vr: return cat.VariableType(vr.Name);
            case GlobalVariableExpression gv:
                return gv.Name.ToUpperInvariant() switch
                {
                    "@@IDENTITY" => SqlType.Dec(38, 0),
                    "@@VERSION" or "@@SERVERNAME" or "@@LANGUAGE" => SqlType.NVarChar(128),
                    _ => SqlType.Int
                };
            case ParenthesisExpression pe: return Infer(pe.Expression);
            case UnaryExpression ue: return Infer(ue.Expression);
            case BinaryExpression be:
                {
                    var a = Infer(be.FirstExpression); var b = Infer(be.SecondExpression);
                    char op = be.BinaryExpressionType switch
                    {
                        BinaryExpressionType.Add => '+', BinaryExpressionType.Subtract => '-', BinaryExpressionType.Multiply => '*',
                        BinaryExpressionType.Divide => '/', BinaryExpressionType.Modulo => '%', _ => '&'
                    };
                    if (op == '&') return a ?? b ?? SqlType.Int;
                    if (a != null && a.IsDate && b != null && b.IsDate && op == '-') return SqlType.DateTime;
                    return SqlType.Arith(a, b, op);
                }
            case CastCall cc: return SqlType.Parse(rw.Original(cc.DataType.FirstTokenIndex, cc.DataType.LastTokenIndex)) is { } ct ? Defaulted(ct, cc.DataType) : null;
            case ConvertCall cv: return SqlType.Parse(rw.Original(cv.DataType.FirstTokenIndex, cv.DataType.LastTokenIndex)) is { } ct2 ? Defaulted(ct2, cv.DataType) : null;
            case TryCastCall tc: return SqlType.Parse(rw.Original(tc.DataType.FirstTokenIndex, tc.DataType.LastTokenIndex));
            case TryConvertCall tv: return SqlType.Parse(rw.Original(tv.DataType.FirstTokenIndex, tv.DataType.LastTokenIndex));
            case CoalesceExpression co: return Highest(co.Expressions.Select(Infer));
            case NullIfExpression ni: return Infer(ni.FirstExpression);
            case IIfCall iif: return Highest(new[] { Infer(iif.ThenExpression), Infer(iif.ElseExpression) });
            case SearchedCaseExpression sc: return Highest(sc.WhenClauses.Select(w => Infer(w.ThenExpression)).Append(Infer(sc.ElseExpression)));
            case SimpleCaseExpression sc2: return Highest(sc2.WhenClauses.Select(w => Infer(w.ThenExpression)).Append(Infer(sc2.ElseExpression)));
            case ScalarSubquery ss:
                {
                    var qs = FirstSpec(ss.QueryExpression);
                    if (qs?.SelectElements.FirstOrDefault() is SelectScalarExpression se) return Infer(se.Expression);
                    return null;
                }
            case ParameterlessCall pc:
                return pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? SqlType.DateTime : SqlType.NVarChar(128);
            case FunctionCall fc: return InferFunction(fc);
        }
        return null;
    }

    static SqlType Defaulted(SqlType t, DataTypeReference dt)
    {
        // CAST(x AS nvarchar) without a length is nvarchar(30)
        if (t.IsString && dt is SqlDataTypeReference sd && sd.Parameters.Count == 0 && t.Kind is TK.NVarChar or TK.VarChar) t.Length = 30;
        return t;
    }

    static SqlType Highest(IEnumerable<SqlType> ts)
    {
        SqlType best = null;
        foreach (var t in ts)
        {
            if (t == null) continue;
            if (best == null) { best = t; continue; }
            if (t.Rank > best.Rank) best = t;
            else if (t.Rank == best.Rank && t.IsString && (t.Length < 0 || (best.Length >= 0 && t.Length > best.Length))) best = t;
            else if (t.Rank == best.Rank && (t.Kind is TK.Decimal or TK.Numeric)) best = SqlType.Dec(Math.Max(t.Precision, best.Precision), Math.Max(t.Scale, best.Scale));
        }
        return best;
    }

    SqlType InferFunction(FunctionCall fc)
    {
        var name = fc.FunctionName.Value.ToLowerInvariant();
        var args = fc.Parameters;
        SqlType A(int i) => i < args.Count ? Infer(args[i]) : null;
        switch (name)
        {
            case "count": return SqlType.Int;
            case "count_big": return SqlType.BigInt;
            case "sum":
                {
                    var t = A(0);
                    if (t == null) return null;
                    if (t.Kind is TK.Decimal or TK.Numeric) return SqlType.Dec(38, t.Scale);
                    if (t.Kind is TK.TinyInt or TK.SmallInt or TK.Bit) return SqlType.Int;
                    if (t.Kind == TK.SmallMoney) return SqlType.Money;
                    if (t.Kind == TK.Real) return SqlType.Float;
                    return t;
                }
            case "avg":
                {
                    var t = A(0);
                    if (t == null) return null;
                    if (t.Kind is TK.Decimal or TK.Numeric) return SqlType.Dec(38, Math.Max((int)t.Scale, 6));
                    if (t.Kind is TK.TinyInt or TK.SmallInt or TK.Bit) return SqlType.Int;
                    if (t.Kind == TK.Real) return SqlType.Float;
                    // Smallmoney falls through and stays smallmoney here, whereas SQL Server's AVG
                    // returns money for a smallmoney argument.
                    return t;
                }
            case "min": case "max": case "abs": case "floor": case "ceiling": case "round": case "sign":
                {
                    var t = A(0);
                    if (t != null && (name is "floor" or "ceiling") && t.Kind is TK.Decimal or TK.Numeric) return SqlType.Dec(t.Precision, 0);
                    return t;
                }
            // POWER is typed float here. SQL Server types its result after the first argument, so
            // POWER(2, 3) is int there. The other functions in this case do return float in SQL
            // Server.
            case "power": case "sqrt": case "exp": case "log": case "log10": case "rand": case "pi": case "square": return SqlType.Float;
            case "year": case "month": case "day": case "datepart": case "datediff": case "len": case "charindex": case "patindex":
            case "isnumeric": case "isdate": case "object_id": case "db_id": case "col_length": case "datalength": case "ident_current":
                return name == "ident_current" ? SqlType.Dec(38, 0) : SqlType.Int;
            case "scope_identity": return SqlType.Dec(38, 0);
            case "getdate": case "getutcdate": case "sysdatetime": case "eomonth": case "datefromparts": return name == "eomonth" || name == "datefromparts" ? new SqlType(TK.Date) : SqlType.DateTime;
            case "dateadd": { var t = A(2); return t != null && t.IsDate ? t : SqlType.DateTime; }
            case "isnull": return A(0) ?? A(1);
            case "left": case "right": case "substring": case "ltrim": case "rtrim": case "trim": case "upper": case "lower": case "reverse": case "stuff":
                {
                    var t = A(0);
                    bool uni = t == null || t.IsUnicode;
                    int len = t != null && t.IsString ? t.Length : 8000;
                    if ((name is "left" or "right" or "substring") && args.Count > 1 && args[^1] is IntegerLiteral il && int.TryParse(il.Value, out var n)) len = len < 0 ? n : Math.Min(Math.Max(len, 1), n);
                    return new SqlType(uni ? TK.NVarChar : TK.VarChar, len == 0 ? 1 : len);
                }
            case "replace": { var t = A(0); return new SqlType(t != null && !t.IsUnicode ? TK.VarChar : TK.NVarChar, t != null && t.IsString && t.Length < 0 ? -1 : 4000); }
            case "replicate": case "concat": case "format": case "concat_ws": case "string_agg": return new SqlType(TK.NVarChar, 4000);
            // STR is typed varchar(10) whatever length argument is passed. SQL Server uses the
            // given length and falls back to 10 only when the length is omitted.
            case "str": return new SqlType(TK.VarChar, 10);
            case "space": return new SqlType(TK.VarChar, 8000);
            case "datename": case "db_name": case "object_name": case "user_name": case "suser_sname": case "host_name": case "app_name": return SqlType.NVarChar(128);
            case "newid": return SqlType.Guid;
            case "choose": return A(1);
            case "serverproperty": return new SqlType(TK.NVarChar, 128);
        }
        return null;
    }

    // ---------------- token pass ----------------

    void TokenPass(int first, int last)
    {
        for (int i = first; i <= last; i++)
        {
            var t = rw.Tokens[i];
            switch (t.TokenType)
            {
                case TSqlTokenType.UnicodeStringLiteral:
                    rw.Replace(i, t.Text.Substring(1));
                    break;
                case TSqlTokenType.Money:
                    rw.Replace(i, t.Text.TrimStart('$'));
                    break;
                case TSqlTokenType.HexLiteral:
                    if (t.Text.Length > 10 || (t.Text.Length > 2 && (t.Text.Length % 2) == 0 && t.Text.Length > 6))
                        rw.Replace(i, "x'" + (t.Text.Length % 2 == 1 ? "0" : "") + t.Text.Substring(2) + "'");
                    break;
                case TSqlTokenType.CurrentTimestamp:
                    rw.Replace(i, "getdate()");
                    break;
                case TSqlTokenType.Variable:
                    if (t.Text.StartsWith("@@"))
                        rw.Replace(i, t.Text.ToUpperInvariant() switch
                        {
                            "@@IDENTITY" => "tsql_identity()",
                            "@@ROWCOUNT" => "tsql_rowcount()",
                            "@@TRANCOUNT" => "tsql_trancount()",
                            "@@ERROR" => "0",
                            "@@SPID" => "51",
                            "@@VERSION" => "'Microsoft SQL Server 2019 (stand-in on SQLite)'",
                            "@@SERVERNAME" => "'" + Environment.MachineName + "'",
                            "@@LANGUAGE" => "'us_english'",
                            "@@DATEFIRST" => "7",
                            "@@FETCH_STATUS" => "-1",
                            "@@MAX_PRECISION" => "38",
                            "@@OPTIONS" => "0",
                            _ => "NULL"
                        });
                    break;
                case TSqlTokenType.Left:
                case TSqlTokenType.Right:
                    {
                        int n = rw.Next(i, last);
                        if (n >= 0 && rw.Type(n) == TSqlTokenType.LeftParenthesis) rw.Replace(i, t.TokenType == TSqlTokenType.Left ? "tsql_left" : "tsql_right");
                        break;
                    }
                case TSqlTokenType.Identifier:
                case TSqlTokenType.QuotedIdentifier:
                    Identifier(i, last);
                    break;
            }
        }
    }

    static string Unquote(string s)
    {
        if (s.Length >= 2 && ((s[0] == '[' && s[^1] == ']') || (s[0] == '"' && s[^1] == '"'))) return s[1..^1].Replace("]]", "]");
        return s;
    }

    void Identifier(int i, int last)
    {
        var text = Unquote(rw.Text(i));
        var lower = text.ToLowerInvariant();
        int n = i + 1 <= last ? i + 1 : -1;
        bool dotNext = n > 0 && rw.Type(n) == TSqlTokenType.Dot;
        int p = i - 1;
        bool dotBefore = p >= 0 && rw.Type(p) == TSqlTokenType.Dot;

        if (text.StartsWith("#")) { rw.Replace(i, "\"" + text + "\""); return; }

        if (!dotNext)
        {
            if (lower == "isnull" && rw.Next(i, last) is int k && k > 0 && rw.Type(k) == TSqlTokenType.LeftParenthesis && !dotBefore)
                rw.Replace(i, "ifnull");
            else if (lower == "scope_identity" && !dotBefore)
                rw.Replace(i, "tsql_identity");
            return;
        }
        if (dotBefore) return; // middle/last part handled with the first part
        // parts: a.b[.c[.d]] (empty parts for a..b)
        var parts = new List<int> { i };
        int j = i;
        while (j + 1 <= last && rw.Type(j + 1) == TSqlTokenType.Dot)
        {
            if (j + 2 <= last && (rw.Type(j + 2) is TSqlTokenType.Identifier or TSqlTokenType.QuotedIdentifier)) { parts.Add(j + 2); j += 2; }
            else if (j + 2 <= last && rw.Type(j + 2) == TSqlTokenType.Dot) { parts.Add(-1); j += 1; }
            else if (j + 2 <= last && rw.Type(j + 2) == TSqlTokenType.Star) { parts.Add(j + 2); j += 2; break; }
            else break;
        }
        string P(int k) => parts[k] < 0 ? "" : Unquote(rw.Text(parts[k]));
        int endTok = parts[^1] < 0 ? j : parts[^1];

        // schema-qualified catalogue names
        if (parts.Count >= 2 && (P(parts.Count - 2).Equals("sys", StringComparison.OrdinalIgnoreCase) || P(parts.Count - 2).Equals("information_schema", StringComparison.OrdinalIgnoreCase)))
        {
            var schema = P(parts.Count - 2).ToLowerInvariant();
            var obj = P(parts.Count - 1).ToLowerInvariant();
            string name = schema == "sys" ? (obj is "sysobjects" or "syscolumns" or "sysdatabases" ? obj : "sys_" + obj) : "information_schema_" + obj;
            rw.Remove(i, endTok - 1);
            rw.Replace(endTok, name);
            return;
        }
        // db.schema.object or db..object: drop the current database (or master for catalogue names); attach others
        if (parts.Count >= 3)
        {
            var dbName = P(0);
            var schemaName = P(1);
            var obj = P(parts.Count - 1);
            bool isColumnRef = parts.Count == 4;
            if (!isColumnRef && (schemaName.Length == 0 || schemaName.Equals("dbo", StringComparison.OrdinalIgnoreCase)))
            {
                if (dbName.Equals(cat.CurrentDatabase, StringComparison.OrdinalIgnoreCase) || dbName.Equals("master", StringComparison.OrdinalIgnoreCase) || dbName.Equals("tempdb", StringComparison.OrdinalIgnoreCase))
                    rw.Remove(i, parts[^1] - 1);
                else
                {
                    var alias = cat.AttachDatabase(dbName);
                    rw.Replace(i, alias == null ? "" : alias);
                    // keep one dot after the alias, remove the schema part
                    if (alias == null) rw.Remove(i, parts[^1] - 1);
                    else rw.Remove(i + 2, parts[^1] - 1);
                }
                return;
            }
        }
        // dbo.object / dbo.table.column
        if (P(0).Equals("dbo", StringComparison.OrdinalIgnoreCase) && parts.Count >= 2)
            rw.Remove(i, i + 1);
    }

    // ---------------- AST edits ----------------

    public override void ExplicitVisit(QuerySpecification node)
    {
        if (node.TopRowFilter != null)
        {
            var top = node.TopRowFilter;
            var expr = top.Expression;
            rw.Remove(top.FirstTokenIndex, expr.FirstTokenIndex - 1);
            rw.Move(expr.FirstTokenIndex, expr.LastTokenIndex);
            if (top.LastTokenIndex > expr.LastTokenIndex) rw.Remove(expr.LastTokenIndex + 1, top.LastTokenIndex);
            int lastTok = node.LastTokenIndex;
            bool percent = top.Percent;
            // With TOP n PERCENT, the deferred text adds no LIMIT, and the TOP tokens are already
            // removed, so every row comes back. SQL Server returns only that percentage of the
            // rows.
            rw.After(lastTok, () => percent ? "" : " LIMIT " + rw.Emit(expr.FirstTokenIndex, expr.LastTokenIndex, true));
        }
        if (node.OffsetClause != null)
        {
            var oc = node.OffsetClause;
            for (int k = oc.FirstTokenIndex; k <= oc.LastTokenIndex; k++)
                if (!(k >= oc.OffsetExpression.FirstTokenIndex && k <= oc.OffsetExpression.LastTokenIndex)
                    && !(oc.FetchExpression != null && k >= oc.FetchExpression.FirstTokenIndex && k <= oc.FetchExpression.LastTokenIndex))
                    rw.Replace(k, "");
            rw.After(oc.LastTokenIndex, () => " LIMIT " + (oc.FetchExpression != null ? rw.Emit(oc.FetchExpression.FirstTokenIndex, oc.FetchExpression.LastTokenIndex, true) : "-1")
                + " OFFSET " + rw.Emit(oc.OffsetExpression.FirstTokenIndex, oc.OffsetExpression.LastTokenIndex, true));
            if (oc.FetchExpression != null) rw.Move(oc.FetchExpression.FirstTokenIndex, oc.FetchExpression.LastTokenIndex);
            rw.Move(oc.OffsetExpression.FirstTokenIndex, oc.OffsetExpression.LastTokenIndex);
        }
        // SELECT alias = expr
        foreach (var el in node.SelectElements)
            if (el is SelectScalarExpression se && se.ColumnName != null && se.ColumnName.FirstTokenIndex >= 0 && se.ColumnName.FirstTokenIndex < se.Expression.FirstTokenIndex)
            {
                int eq = rw.Next(se.ColumnName.LastTokenIndex, se.Expression.FirstTokenIndex);
                if (eq >= 0 && rw.Type(eq) == TSqlTokenType.EqualsSign)
                {
                    var alias = rw.Original(se.ColumnName.FirstTokenIndex, se.ColumnName.LastTokenIndex);
                    rw.Remove(se.ColumnName.FirstTokenIndex, eq);
                    rw.After(se.Expression.LastTokenIndex, " AS " + alias);
                }
            }
        base.ExplicitVisit(node);
    }

    public override void ExplicitVisit(BinaryExpression node)
    {
        if (ExactArithmetic(node)) { base.ExplicitVisit(node); return; }
        if (node.BinaryExpressionType is BinaryExpressionType.Add or BinaryExpressionType.Subtract)
        {
            var a = Infer(node.FirstExpression);
            var b = Infer(node.SecondExpression);
            int op = -1;
            for (int k = node.FirstExpression.LastTokenIndex + 1; k < node.SecondExpression.FirstTokenIndex; k++)
                if (rw.Type(k) is TSqlTokenType.Plus or TSqlTokenType.Minus) { op = k; break; }
            if (op >= 0)
            {
                bool aStr = a != null && a.IsString || IsStringish(node.FirstExpression);
                bool bStr = b != null && b.IsString || IsStringish(node.SecondExpression);
                bool aNum = a != null && a.IsNumber && !aStr, bNum = b != null && b.IsNumber && !bStr;
                if (node.BinaryExpressionType == BinaryExpressionType.Add && (aStr || bStr) && !aNum && !bNum)
                    rw.Replace(op, "||");
                else if (a != null && a.IsDate && (b == null || b.IsNumber))
                {
                    // datetime +/- days
                    rw.Before(node.FirstExpression.FirstTokenIndex, "dateadd('day', ");
                    rw.Replace(op, node.BinaryExpressionType == BinaryExpressionType.Add ? ", " : ", -(");
                    rw.After(node.SecondExpression.LastTokenIndex, node.BinaryExpressionType == BinaryExpressionType.Add ? ")" : "))");
                }
                else if (b != null && b.IsDate && a != null && a.IsNumber && node.BinaryExpressionType == BinaryExpressionType.Add)
                {
                    rw.Before(node.FirstExpression.FirstTokenIndex, "dateadd('day', ");
                    rw.Replace(op, ", ");
                    rw.After(node.SecondExpression.LastTokenIndex, ")");
                }
            }
        }
        base.ExplicitVisit(node);
    }

    /// <summary>
    /// Text compared without a column on either side gets the column collation too (SQLite would compare the
    /// result of RTRIM(x), UPPER(x) or x + '' case- and trailing-space-sensitively).
    /// </summary>
    void CollateText(ScalarExpression first, ScalarExpression second)
    {
        if (first is ColumnReferenceExpression || second is ColumnReferenceExpression) return;
        var a = Infer(first); var b = second == null ? null : Infer(second);
        bool text = a != null && a.IsString || b != null && b.IsString || IsStringish(first) || IsStringish(second);
        if (!text || a != null && !a.IsString || b != null && !b.IsString) return;
        rw.Before(first.FirstTokenIndex, "(");
        rw.After(first.LastTokenIndex, ") COLLATE TSQL_CI");
    }

    /// <summary>
    /// Text compared with a number is converted to the number, as SQL Server does ('03' = 3); SQLite would
    /// compare the number as text instead.
    /// </summary>
    void TextToNumber(ScalarExpression first, ScalarExpression second)
    {
        var a = Infer(first); var b = Infer(second);
        if (a == null || b == null) return;
        var text = a.IsString && b.IsNumber ? first : b.IsString && a.IsNumber ? second : null;
        if (text == null) return;
        rw.Before(text.FirstTokenIndex, "CAST((");
        rw.After(text.LastTokenIndex, ") AS NUMERIC)");
    }

    public override void ExplicitVisit(BooleanComparisonExpression node)
    {
        CollateText(node.FirstExpression, node.SecondExpression);
        TextToNumber(node.FirstExpression, node.SecondExpression);
        base.ExplicitVisit(node);
    }

    public override void ExplicitVisit(InPredicate node)
    {
        if (node.Subquery == null) CollateText(node.Expression, node.Values.FirstOrDefault());
        base.ExplicitVisit(node);
    }

    /// <summary>
    /// Arithmetic whose SQL Server result is decimal or money runs in decimal (tsql_dop) and is rounded to the
    /// result's scale, so exact values stay exact inside SQL too (0.1 + 0.2 = 0.3 in a WHERE or HAVING).
    /// </summary>
    bool ExactArithmetic(BinaryExpression node)
    {
        char op = node.BinaryExpressionType switch
        {
            BinaryExpressionType.Add => '+', BinaryExpressionType.Subtract => '-', BinaryExpressionType.Multiply => '*',
            BinaryExpressionType.Divide => '/', BinaryExpressionType.Modulo => '%', _ => '\0'
        };
        if (op == '\0') return false;
        var a = Infer(node.FirstExpression);
        var b = Infer(node.SecondExpression);
        if (a == null && b == null) return false;
        if (a != null && !a.IsNumber || b != null && !b.IsNumber) return false;
        if (IsStringish(node.FirstExpression) || IsStringish(node.SecondExpression)) return false;
        var t = SqlType.Arith(a, b, op);
        if (t == null || !t.IsExact) return false;
        var opType = op switch
        {
            '+' => TSqlTokenType.Plus, '-' => TSqlTokenType.Minus, '*' => TSqlTokenType.Star,
            '/' => TSqlTokenType.Divide, _ => TSqlTokenType.PercentSign
        };
        int tok = -1;
        for (int k = node.FirstExpression.LastTokenIndex + 1; k < node.SecondExpression.FirstTokenIndex; k++)
            if (rw.Type(k) == opType) { tok = k; break; }
        if (tok < 0) return false;
        rw.Before(node.FirstExpression.FirstTokenIndex, "tsql_dop('" + op + "', ");
        rw.Replace(tok, ", ");
        rw.After(node.SecondExpression.LastTokenIndex, ", " + t.PS.s + ")");
        return true;
    }

    static bool IsStringish(ScalarExpression e) => e switch
    {
        null => false,
        StringLiteral => true,
        ParenthesisExpression p => IsStringish(p.Expression),
        BinaryExpression b when b.BinaryExpressionType == BinaryExpressionType.Add => IsStringish(b.FirstExpression) || IsStringish(b.SecondExpression),
        _ => false
    };

    public override void ExplicitVisit(FunctionCall node)
    {
        var name = node.FunctionName.Value.ToLowerInvariant();
        int nameTok = node.FunctionName.FirstTokenIndex;
        switch (name)
        {
            case "dateadd": case "datediff": case "datepart": case "datename":
                if (node.Parameters.Count > 0 && node.Parameters[0] is ColumnReferenceExpression or IdentifierLiteral)
                {
                    var part = node.Parameters[0];
                    rw.Remove(part.FirstTokenIndex, part.LastTokenIndex);
                    rw.Replace(part.FirstTokenIndex, "'" + rw.Original(part.FirstTokenIndex, part.LastTokenIndex) + "'");
                }
                break;
            case "object_id":
                rw.Replace(nameTok, "(SELECT id FROM sysobjects WHERE name = tsql_objname");
                rw.After(node.LastTokenIndex, ")");
                break;
            case "object_name":
                rw.Replace(nameTok, "(SELECT name FROM sysobjects WHERE id = ");
                rw.After(node.LastTokenIndex, ")");
                break;
            case "ident_current":
                rw.Replace(nameTok, "(SELECT seq FROM sqlite_sequence WHERE name = tsql_objname");
                rw.After(node.LastTokenIndex, ")");
                break;
            case "col_length":
                if (node.Parameters.Count == 2)
                {
                    var t = node.Parameters[0]; var c = node.Parameters[1];
                    rw.Remove(node.FirstTokenIndex, node.LastTokenIndex);
                    rw.Move(t.FirstTokenIndex, t.LastTokenIndex); rw.Move(c.FirstTokenIndex, c.LastTokenIndex);
                    rw.Before(node.FirstTokenIndex, () => "(SELECT length FROM syscolumns WHERE id = (SELECT id FROM sysobjects WHERE name = tsql_objname("
                        + rw.Emit(t.FirstTokenIndex, t.LastTokenIndex, true) + ")) AND name = " + rw.Emit(c.FirstTokenIndex, c.LastTokenIndex, true) + ")");
                }
                break;
            case "count_big":
                rw.Replace(nameTok, "count");
                break;
            case "sum" or "avg" when node.OverClause == null && node.Parameters.Count == 1 && Infer(node.Parameters[0]) is { IsExact: true }:
                // sums of decimal and money add up in decimal (SQLite's sum adds binary floating point)
                rw.Replace(nameTok, name == "sum" ? "tsql_dsum" : "tsql_davg");
                break;
            case "len" when node.CallTarget != null:
                break;
        }
        base.ExplicitVisit(node);
    }

    void CastLike(int keywordTok, string fn, string typeText, int typeFirst, int typeLast, int exprLast, bool styleForm)
    {
        rw.Replace(keywordTok, fn);
        var quoted = "'" + typeText.Replace("'", "''") + "'";
        if (!styleForm)
        {
            // CAST ( expr AS type ) -> fn ( 'type', expr )
            int lp = rw.Next(keywordTok, typeFirst);
            rw.After(lp, quoted + ", ");
            rw.Remove(exprLast + 1, typeLast);
        }
        else
        {
            // CONVERT ( type , expr [, style] ) -> fn ( 'type' , expr [, style] )
            rw.Remove(typeFirst, typeLast);
            rw.Replace(typeFirst, quoted);
        }
    }

    public override void ExplicitVisit(CastCall node)
    {
        CastLike(node.FirstTokenIndex, "tsql_convert", rw.Original(node.DataType.FirstTokenIndex, node.DataType.LastTokenIndex),
            node.DataType.FirstTokenIndex, node.DataType.LastTokenIndex, node.Parameter.LastTokenIndex, false);
        base.ExplicitVisit(node);
    }

    public override void ExplicitVisit(TryCastCall node)
    {
        CastLike(node.FirstTokenIndex, "tsql_try_convert", rw.Original(node.DataType.FirstTokenIndex, node.DataType.LastTokenIndex),
            node.DataType.FirstTokenIndex, node.DataType.LastTokenIndex, node.Parameter.LastTokenIndex, false);
        base.ExplicitVisit(node);
    }

    public override void ExplicitVisit(ConvertCall node)
    {
        CastLike(node.FirstTokenIndex, "tsql_convert", rw.Original(node.DataType.FirstTokenIndex, node.DataType.LastTokenIndex),
            node.DataType.FirstTokenIndex, node.DataType.LastTokenIndex, node.Parameter.LastTokenIndex, true);
        base.ExplicitVisit(node);
    }

    public override void ExplicitVisit(TryConvertCall node)
    {
        CastLike(node.FirstTokenIndex, "tsql_try_convert", rw.Original(node.DataType.FirstTokenIndex, node.DataType.LastTokenIndex),
            node.DataType.FirstTokenIndex, node.DataType.LastTokenIndex, node.Parameter.LastTokenIndex, true);
        base.ExplicitVisit(node);
    }

    public override void ExplicitVisit(ParameterlessCall node)
    {
        rw.Remove(node.FirstTokenIndex, node.LastTokenIndex);
        // Every parameterless call other than CURRENT_TIMESTAMP, such as USER, SESSION_USER or
        // SYSTEM_USER, becomes the literal 'dbo'. SQL Server returns the name of the current user
        // or login.
        rw.Replace(node.FirstTokenIndex, node.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? "getdate()" : "'dbo'");
        base.ExplicitVisit(node);
    }

    public override void ExplicitVisit(DeleteSpecification node)
    {
        int del = node.FirstTokenIndex;
        int n = rw.Next(del, node.LastTokenIndex);
        if (node.TopRowFilter != null) n = rw.Next(node.TopRowFilter.LastTokenIndex, node.LastTokenIndex);
        if (n >= 0 && rw.Type(n) != TSqlTokenType.From) rw.Before(n, "FROM ");
        if (node.FromClause != null && node.Target is NamedTableReference tgt)
        {
            // DELETE [FROM] t FROM t JOIN ... WHERE ...  ->  DELETE FROM t WHERE rowid IN (SELECT t.rowid FROM ... WHERE ...)
            var tname = tgt.SchemaObject.BaseIdentifier.Value;
            var qual = tname;
            foreach (var kv in aliases) if (string.Equals(kv.Key, tname, StringComparison.OrdinalIgnoreCase) && kv.Value != kv.Key) qual = kv.Key;
            int fromTok = node.FromClause.FirstTokenIndex;
            rw.Before(fromTok, $" WHERE rowid IN (SELECT \"{qual}\".rowid ");
            rw.After(node.WhereClause?.LastTokenIndex ?? node.FromClause.LastTokenIndex, ")");
            if (tgt.Alias == null && aliases.TryGetValue(tname, out var real) && !string.Equals(real, tname, StringComparison.OrdinalIgnoreCase))
            {
                // target named by alias: DELETE a FROM T a ...
                rw.Replace(tgt.SchemaObject.BaseIdentifier.FirstTokenIndex, "\"" + real + "\"");
            }
        }
        if (node.TopRowFilter != null) rw.Remove(node.TopRowFilter.FirstTokenIndex, node.TopRowFilter.LastTokenIndex);
        base.ExplicitVisit(node);
    }

    public override void ExplicitVisit(InsertSpecification node)
    {
        int n = rw.Next(node.FirstTokenIndex, node.LastTokenIndex);
        if (n >= 0 && rw.Type(n) != TSqlTokenType.Into) rw.Before(n, "INTO ");
        base.ExplicitVisit(node);
    }

    public override void ExplicitVisit(UpdateSpecification node)
    {
        foreach (var sc in node.SetClauses)
            if (sc is AssignmentSetClause asc && asc.Column?.MultiPartIdentifier?.Identifiers.Count > 1)
                rw.Remove(asc.Column.FirstTokenIndex, asc.Column.MultiPartIdentifier.Identifiers.Last().FirstTokenIndex - 1);
        if (node.FromClause != null && node.Target is NamedTableReference tgt)
        {
            // UPDATE a SET ... FROM T a JOIN ... : make the target the real table, drop it from FROM when it is only an alias
            var tname = tgt.SchemaObject.BaseIdentifier.Value;
            if (aliases.TryGetValue(tname, out var real) && !string.Equals(real, tname, StringComparison.OrdinalIgnoreCase))
            {
                rw.Replace(tgt.SchemaObject.BaseIdentifier.FirstTokenIndex, "\"" + real + "\" AS \"" + tname + "\"");
                RemoveFromJoin(node.FromClause, tname);
            }
            else RemoveFromJoin(node.FromClause, tname);
        }
        base.ExplicitVisit(node);
    }

    void RemoveFromJoin(FromClause from, string aliasOrName)
    {
        // the FROM of a T-SQL UPDATE lists the target again; SQLite must not see it twice
        if (from.TableReferences.Count == 1 && from.TableReferences[0] is QualifiedJoin qj && qj.FirstTableReference is NamedTableReference first
            && (string.Equals(first.Alias?.Value, aliasOrName, StringComparison.OrdinalIgnoreCase) || (first.Alias == null && string.Equals(first.SchemaObject.BaseIdentifier.Value, aliasOrName, StringComparison.OrdinalIgnoreCase))))
        {
            // FROM T a JOIN U b ON cond  ->  FROM U b WHERE cond AND ...
            rw.Remove(first.FirstTokenIndex, qj.SecondTableReference.FirstTokenIndex - 1);
            int onTok = qj.SearchCondition.FirstTokenIndex;
            rw.Remove(qj.SecondTableReference.LastTokenIndex + 1, onTok - 1);
            rw.Move(qj.SearchCondition.FirstTokenIndex, qj.SearchCondition.LastTokenIndex);
            pendingJoinConds.Add(qj.SearchCondition);
        }
        else if (from.TableReferences.Count == 1 && from.TableReferences[0] is NamedTableReference only
            && (string.Equals(only.Alias?.Value, aliasOrName, StringComparison.OrdinalIgnoreCase) || string.Equals(only.SchemaObject.BaseIdentifier.Value, aliasOrName, StringComparison.OrdinalIgnoreCase)))
        {
            rw.Remove(from.FirstTokenIndex, from.LastTokenIndex);
        }
    }

    readonly List<BooleanExpression> pendingJoinConds = new();

    public override void ExplicitVisit(UpdateStatement node)
    {
        base.ExplicitVisit(node);
        foreach (var cond in pendingJoinConds)
        {
            var spec = node.UpdateSpecification;
            var c = cond;
            if (spec.WhereClause != null)
            {
                rw.After(spec.WhereClause.SearchCondition.LastTokenIndex, () => " AND (" + rw.Emit(c.FirstTokenIndex, c.LastTokenIndex, true) + ")");
                rw.Before(spec.WhereClause.SearchCondition.FirstTokenIndex, "(");
                rw.After(spec.WhereClause.SearchCondition.LastTokenIndex, ")");
            }
            else
                rw.After(spec.FromClause.LastTokenIndex, () => " WHERE " + rw.Emit(c.FirstTokenIndex, c.LastTokenIndex, true));
        }
        pendingJoinConds.Clear();
    }

    public override void ExplicitVisit(QualifiedJoin node)
    {
        if (node.SecondTableReference is QualifiedJoin inner)
        {
            rw.Before(inner.FirstTokenIndex, "(");
            rw.After(inner.LastTokenIndex, ")");
        }
        base.ExplicitVisit(node);
    }

    public override void ExplicitVisit(NamedTableReference node)
    {
        if (node.TableHints.Count > 0)
        {
            int a = node.TableHints[0].FirstTokenIndex, b = node.TableHints[^1].LastTokenIndex;
            int lp = rw.Prev(a, node.FirstTokenIndex);
            if (lp >= 0 && rw.Type(lp) == TSqlTokenType.LeftParenthesis)
            {
                a = lp;
                int w = rw.Prev(lp, node.FirstTokenIndex);
                if (w >= 0 && rw.Type(w) == TSqlTokenType.With) a = w;
            }
            int rp = rw.Next(b, node.LastTokenIndex + 1);
            if (rp >= 0 && rw.Type(rp) == TSqlTokenType.RightParenthesis) b = rp;
            // Table hints, together with their WITH keyword and parentheses, are deleted and have
            // no effect here. SQL Server applies them to locking and index choice.
            rw.Remove(a, b);
        }
        base.ExplicitVisit(node);
    }
}
