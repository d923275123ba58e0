// SQL Server stand-in: T-SQL built-in functions and collations registered on each SQLite connection.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn.Engine;

/// <summary>
/// Registers T-SQL collations, scalar functions and two aggregates on one SQLite connection, and
/// Register must run on each new connection before its queries call them. Values travel as long,
/// double, text or byte arrays; conversion and parsing go through the Values and SqlType helpers.
/// Session s supplies the database name, transaction count, row count, identity and user. Compare
/// is static and is reset by SetCulture, so a change affects every connection, as does the shared
/// LikeCache of compiled LIKE patterns.
/// </summary>
public static class Functions
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    public static CompareInfo Compare = CultureInfo.InvariantCulture.CompareInfo;
    const CompareOptions CiOpts = CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth;

    public static void SetCulture(string name)
    {
        try { Compare = CultureInfo.GetCultureInfo(name).CompareInfo; } catch { Compare = CultureInfo.InvariantCulture.CompareInfo; }
    }

    /// <summary>SQL Server's default collation: case-insensitive, trailing spaces ignored.</summary>
    public static int CompareCi(string a, string b)
    {
        a = a.TrimEnd(' '); b = b.TrimEnd(' ');
        return Compare.Compare(a, b, CiOpts);
    }

    public static int CompareCs(string a, string b) => string.CompareOrdinal(a.TrimEnd(' '), b.TrimEnd(' '));

    /// <summary>Dates kept as text compare by their value ('2024-03-05' = '2024-03-05 00:00:00.000').</summary>
    public static int CompareDate(string a, string b)
    {
        if (a.Length == 23 && b.Length == 23) return string.CompareOrdinal(a, b);
        bool da = Values.TryParseDate(a, out var x), db = Values.TryParseDate(b, out var y);
        if (da && db) return x.CompareTo(y);
        if (da) return -1;
        if (db) return 1;
        return string.CompareOrdinal(a, b);
    }

    static object N(object o) => o is DBNull ? null : o;

    static string Str(object o) => o == null || o is DBNull ? null : Values.ToText(o);

    public static void Register(SqliteConnection c, Session s)
    {
        c.CreateCollation("TSQL_CI", CompareCi);
        c.CreateCollation("TSQL_CS", CompareCs);
        c.CreateCollation("TSQL_DT", CompareDate);

        c.CreateFunction("year", (object d) => DatePart(d, "year"), true);
        c.CreateFunction("month", (object d) => DatePart(d, "month"), true);
        c.CreateFunction("day", (object d) => DatePart(d, "day"), true);
        c.CreateFunction("getdate", () => Values.FormatDate(DateTime.Now), false);
        c.CreateFunction("sysdatetime", () => Values.FormatDate(DateTime.Now), false);
        c.CreateFunction("getutcdate", () => Values.FormatDate(DateTime.UtcNow), false);
        c.CreateFunction("len", (object x) => N(x) == null ? null : (object)(long)Str(x).TrimEnd(' ').Length, true);
        // Text is always counted at two bytes per character here, as for nvarchar, while SQL
        // Server gives one byte per character for varchar under a single-byte collation.
        c.CreateFunction("datalength", (object x) => N(x) switch { null => null, byte[] b => (object)(long)b.Length, string t => (long)t.Length * 2, long => 8L, double => 8L, _ => (object)(long)Str(x).Length }, true);
        c.CreateFunction("tsql_left", (object x, object n) => N(x) == null || N(n) == null ? null : Left(Str(x), Values.ToInt64(n)), true);
        c.CreateFunction("tsql_right", (object x, object n) => N(x) == null || N(n) == null ? null : Right(Str(x), Values.ToInt64(n)), true);
        c.CreateFunction("charindex", (object a, object b) => CharIndex(a, b, null), true);
        c.CreateFunction("charindex", (object a, object b, object st) => CharIndex(a, b, st), true);
        c.CreateFunction("patindex", (object a, object b) => PatIndex(a, b), true);
        c.CreateFunction("upper", (object x) => N(x) == null ? null : Str(x).ToUpperInvariant(), true);
        c.CreateFunction("lower", (object x) => N(x) == null ? null : Str(x).ToLowerInvariant(), true);
        c.CreateFunction("replace", (object x, object a, object b) => Replace(x, a, b), true);
        c.CreateFunction("reverse", (object x) => N(x) == null ? null : new string(Str(x).Reverse().ToArray()), true);
        // A negative count gives an empty string in this stub, while SQL Server's SPACE returns
        // NULL.
        c.CreateFunction("space", (object n) => N(n) == null ? null : new string(' ', (int)Math.Max(0, Values.ToInt64(n))), true);
        // A negative count gives an empty string in this stub, while SQL Server's REPLICATE
        // returns NULL.
        c.CreateFunction("replicate", (object x, object n) => N(x) == null || N(n) == null ? null : string.Concat(Enumerable.Repeat(Str(x), (int)Math.Max(0, Values.ToInt64(n)))), true);
        c.CreateFunction("stuff", (object x, object st, object len, object ins) => Stuff(x, st, len, ins), true);
        c.CreateFunction("str", (object x) => StrFn(x, 10, 0), true);
        c.CreateFunction("str", (object x, object l) => StrFn(x, Values.ToInt64(l), 0), true);
        c.CreateFunction("str", (object x, object l, object d) => StrFn(x, Values.ToInt64(l), Values.ToInt64(d)), true);
        c.CreateFunction("round", (object x, object n) => Round(x, n, null), true);
        c.CreateFunction("round", (object x, object n, object f) => Round(x, n, f), true);
        c.CreateFunction("isnumeric", (object x) => IsNumeric(x), true);
        c.CreateFunction("isdate", (object x) => N(x) != null && Values.TryParseDate(x is string ? x : Str(x), out _) ? 1L : 0L, true);
        c.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
        c.CreateFunction("dateadd", (object part, object n, object d) => DateAdd(part, n, d), true);
        c.CreateFunction("datediff", (object part, object a, object b) => DateDiff(part, a, b), true);
        c.CreateFunction("datepart", (object part, object d) => DatePart(d, Str(part)), true);
        c.CreateFunction("datename", (object part, object d) => DateName(part, d), true);
        c.CreateFunction("eomonth", (object d) => N(d) == null ? null : EoMonth(d), true);
        c.CreateFunction("datefromparts", (object y, object m, object d) => N(y) == null ? null : Values.FormatDate(new DateTime((int)Values.ToInt64(y), (int)Values.ToInt64(m), (int)Values.ToInt64(d))), true);
        c.CreateFunction("format", (object v, object f) => Format(v, f), true);
        c.CreateFunction("tsql_convert", (object t, object v) => Convert(Str(t), v, null, false), true);
        c.CreateFunction("tsql_convert", (object t, object v, object st) => Convert(Str(t), v, st, false), true);
        c.CreateFunction("tsql_try_convert", (object t, object v) => Convert(Str(t), v, null, true), true);
        c.CreateFunction("tsql_try_convert", (object t, object v, object st) => Convert(Str(t), v, st, true), true);
        c.CreateFunction("tsql_objname", (object x) => ObjName(x), true);
        c.CreateFunction("tsql_objname", (object x, object t) => ObjName(x), true);
        c.CreateFunction("tsql_typename", (object d) => SqlType.Parse(Str(d))?.TypeName ?? Str(d), true);
        c.CreateFunction("tsql_charlen", (object d) => { var t = SqlType.Parse(Str(d)); return t != null && (t.IsString || t.IsBinary) ? (object)(long)t.Length : null; }, true);
        c.CreateFunction("tsql_bytelen", (object d) => { var t = SqlType.Parse(Str(d)); return t == null ? null : (object)ByteLen(t); }, true);
        c.CreateFunction("tsql_precision", (object d) => { var t = SqlType.Parse(Str(d)); return t != null && (t.IsNumber) ? (object)(long)t.PS.p : null; }, true);
        c.CreateFunction("tsql_scale", (object d) => { var t = SqlType.Parse(Str(d)); return t != null && (t.IsNumber) ? (object)(long)t.PS.s : null; }, true);
        c.CreateFunction("db_name", () => s.Database, false);
        // Always 5, whatever database is current, while SQL Server's DB_ID returns the id of the
        // actual database.
        c.CreateFunction("db_id", () => 5L, false);
        c.CreateFunction("tsql_trancount", () => (long)s.TranCount, false);
        c.CreateFunction("tsql_rowcount", () => s.LastRowCount, false);
        c.CreateFunction("tsql_identity", () => s.LastIdentity, false);
        // Always "dbo", while SQL Server's USER_NAME returns the name of the current database
        // user.
        c.CreateFunction("user_name", () => "dbo", true);
        c.CreateFunction("suser_sname", () => s.User ?? "sa", false);
        c.CreateFunction("host_name", () => Environment.MachineName, false);
        c.CreateFunction("app_name", () => "", false);
        c.CreateFunction("serverproperty", (object p) => ServerProperty(Str(p)), true);
        c.CreateFunction("tsql_dop", (object op, object a, object b, object scale) => DecimalOp(Str(op), a, b, scale), true);
        c.CreateAggregate("tsql_dsum", (false, 0m), ((bool any, decimal sum) acc, object x) => N(x) == null ? acc : (true, acc.sum + ExactOf(x)),
            acc => acc.Item1 ? (object)(double)acc.Item2 : null, true);
        c.CreateAggregate("tsql_davg", (0L, 0m), ((long n, decimal sum) acc, object x) => N(x) == null ? acc : (acc.n + 1, acc.sum + ExactOf(x)),
            acc => acc.Item1 == 0 ? null : (object)(double)Math.Round(acc.Item2 / acc.Item1, 6, MidpointRounding.AwayFromZero), true);
        c.CreateFunction("like", (object pat, object val) => Like(pat, val, null), true);
        c.CreateFunction("like", (object pat, object val, object esc) => Like(pat, val, esc), true);
    }

    // ---- decimal and money arithmetic ----
    // Exact values are stored as the double nearest to them; a double read back as decimal keeps 15 significant
    // digits, which gives the exact value again. Sums and results are computed in decimal and stored the same way.

    static decimal ExactOf(object x) => x is double d ? (decimal)d : Values.ToDecimal(x);

    static object DecimalOp(string op, object a, object b, object scale)
    {
        if (N(a) == null || N(b) == null) return null;
        decimal x = ExactOf(a), y = ExactOf(b), r;
        switch (op)
        {
            case "+": r = x + y; break;
            case "-": r = x - y; break;
            case "*": r = x * y; break;
            case "/": if (y == 0) throw new SqlError(8134, "Divide by zero error encountered."); r = x / y; break;
            default: if (y == 0) throw new SqlError(8134, "Divide by zero error encountered."); r = x % y; break;
        }
        int s = (int)Math.Min(28, Values.ToInt64(scale));
        return (double)Math.Round(r, s, MidpointRounding.AwayFromZero);
    }

    static long ByteLen(SqlType t) => t.Kind switch
    {
        TK.Bit or TK.TinyInt => 1, TK.SmallInt => 2, TK.Int or TK.Real or TK.SmallMoney or TK.SmallDateTime => 4,
        TK.BigInt or TK.Float or TK.Money or TK.DateTime or TK.DateTime2 => 8, TK.Date => 3, TK.Time => 5,
        TK.Decimal or TK.Numeric => t.Precision <= 9 ? 5 : t.Precision <= 19 ? 9 : t.Precision <= 28 ? 13 : 17,
        TK.UniqueIdentifier => 16,
        TK.NVarChar or TK.NChar => t.Length < 0 ? -1 : t.Length * 2,
        TK.NText or TK.Text or TK.Image or TK.Xml => 16,
        _ => t.Length
    };

    /// <summary>
    /// Version, level, edition and collation are fixed strings here, while SQL Server reports the
    /// properties of the running instance.
    /// </summary>
    static object ServerProperty(string p) => p?.ToLowerInvariant() switch
    {
        "productversion" => "15.0.2000.5",
        "productlevel" => "RTM",
        "edition" => "Express Edition (64-bit)",
        "engineedition" => 4L,
        "servername" or "machinename" => Environment.MachineName,
        "collation" => "SQL_Latin1_General_CP1_CI_AS",
        _ => null
    };

    /// <summary>
    /// A length of zero or less gives an empty string in this stub, while SQL Server's LEFT and
    /// RIGHT raise an invalid length error for a negative length.
    /// </summary>
    static string Left(string s, long n) => n <= 0 ? "" : n >= s.Length ? s : s[..(int)n];
    static string Right(string s, long n) => n <= 0 ? "" : n >= s.Length ? s : s[^(int)n..];

    static object CharIndex(object a, object b, object st)
    {
        if (N(a) == null || N(b) == null) return null;
        string sub = Str(a), s = Str(b);
        int start = N(st) == null ? 0 : (int)Math.Max(0, Values.ToInt64(st) - 1);
        if (start > s.Length) return 0L;
        int i = Compare.IndexOf(s, sub, start, CiOpts);
        return (long)(i + 1);
    }

    static object PatIndex(object pat, object val)
    {
        if (N(pat) == null || N(val) == null) return null;
        var rx = LikeRegex(Str(pat), null, anchored: false);
        var m = rx.Match(Str(val));
        return m.Success ? m.Index + 1 : 0L;
    }

    static object Replace(object x, object a, object b)
    {
        if (N(x) == null || N(a) == null || N(b) == null) return null;
        string s = Str(x), f = Str(a), r = Str(b);
        if (f.Length == 0) return s;
        return Regex.Replace(s, Regex.Escape(f), r.Replace("$", "$$"), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
    }

    static object Stuff(object x, object st, object len, object ins)
    {
        if (N(x) == null || N(st) == null || N(len) == null) return null;
        var s = Str(x); int start = (int)Values.ToInt64(st) - 1, l = (int)Values.ToInt64(len);
        if (start < 0 || start > s.Length || l < 0) return null;
        l = Math.Min(l, s.Length - start);
        return s.Remove(start, l).Insert(start, Str(ins) ?? "");
    }

    static object StrFn(object x, long len, long dec)
    {
        if (N(x) == null) return null;
        var v = Values.ToDouble(x);
        var s = Math.Round((decimal)v, (int)Math.Min(16, dec), MidpointRounding.AwayFromZero).ToString("F" + Math.Min(16, dec), Inv);
        if (s.Length > len) return new string('*', (int)len);
        return s.PadLeft((int)len);
    }

    static object Round(object x, object n, object f)
    {
        x = N(x);
        if (x == null || N(n) == null) return null;
        int digits = (int)Values.ToInt64(n);
        bool trunc = N(f) != null && Values.ToInt64(f) != 0;
        if (x is long l)
        {
            if (digits >= 0) return l;
            decimal p = 1; for (int i = 0; i < -digits; i++) p *= 10;
            decimal q = l / p;
            return (long)((trunc ? Math.Truncate(q) : Math.Round(q, MidpointRounding.AwayFromZero)) * p);
        }
        if (x is string sx && !double.TryParse(sx, NumberStyles.Float, Inv, out _)) return x;
        double d = Values.ToDouble(x);
        if (double.IsNaN(d) || double.IsInfinity(d) || Math.Abs(d) > 7e27) return d;
        decimal m = (decimal)d;
        if (digits >= 0)
        {
            digits = Math.Min(digits, 28);
            return (double)(trunc ? Math.Truncate(m * Pow10(digits)) / Pow10(digits) : Math.Round(m, digits, MidpointRounding.AwayFromZero));
        }
        decimal pw = Pow10(-digits);
        return (double)((trunc ? Math.Truncate(m / pw) : Math.Round(m / pw, MidpointRounding.AwayFromZero)) * pw);
    }

    static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }

    static object IsNumeric(object x)
    {
        x = N(x);
        if (x == null) return 0L;
        if (x is long || x is double) return 1L;
        var s = Str(x).Trim();
        if (s.Length == 0) return 0L;
        return decimal.TryParse(s, NumberStyles.Number | NumberStyles.AllowExponent | NumberStyles.AllowCurrencySymbol, Inv, out _) ? 1L : 0L;
    }

    static string PartName(object part)
    {
        var p = (Str(part) ?? "").Trim().Trim('\'').ToLowerInvariant();
        return p switch
        {
            "yy" or "yyyy" or "year" => "year",
            "qq" or "q" or "quarter" => "quarter",
            "mm" or "m" or "month" => "month",
            "dy" or "y" or "dayofyear" => "dayofyear",
            "dd" or "d" or "day" => "day",
            "wk" or "ww" or "week" => "week",
            "dw" or "w" or "weekday" => "weekday",
            "hh" or "hour" => "hour",
            "mi" or "n" or "minute" => "minute",
            "ss" or "s" or "second" => "second",
            "ms" or "millisecond" => "millisecond",
            _ => p
        };
    }

    static object DatePart(object d, string part)
    {
        if (N(d) == null) return null;
        var x = Values.ToDate(d);
        // Week and weekday always take Sunday as the first day, while SQL Server follows SET
        // DATEFIRST; for example, a Monday always gives weekday 2 here.
        return PartName(part) switch
        {
            "year" => (long)x.Year,
            "quarter" => (long)((x.Month - 1) / 3 + 1),
            "month" => (long)x.Month,
            "dayofyear" => (long)x.DayOfYear,
            "day" => (long)x.Day,
            "week" => (long)((x.DayOfYear + (int)new DateTime(x.Year, 1, 1).DayOfWeek - 1) / 7 + 1),
            "weekday" => (long)((int)x.DayOfWeek + 1),
            "hour" => (long)x.Hour,
            "minute" => (long)x.Minute,
            "second" => (long)x.Second,
            "millisecond" => (long)x.Millisecond,
            _ => throw new SqlError(155, $"'{part}' is not a recognized datepart option.")
        };
    }

    static object DateName(object part, object d)
    {
        if (N(d) == null) return null;
        var x = Values.ToDate(d);
        // Month and weekday names are always English from the invariant culture, while SQL Server
        // follows SET LANGUAGE.
        return PartName(part) switch
        {
            "month" => x.ToString("MMMM", Inv),
            "weekday" => x.ToString("dddd", Inv),
            _ => Values.ToText(DatePart(d, Str(part)))
        };
    }

    static object DateAdd(object part, object n, object d)
    {
        if (N(d) == null || N(n) == null) return null;
        var x = Values.ToDate(d);
        var k = Values.ToInt64(n);
        var r = PartName(part) switch
        {
            "year" => x.AddYears((int)k),
            "quarter" => x.AddMonths((int)k * 3),
            "month" => x.AddMonths((int)k),
            "dayofyear" or "day" or "weekday" => x.AddDays(k),
            "week" => x.AddDays(k * 7),
            "hour" => x.AddHours(k),
            "minute" => x.AddMinutes(k),
            "second" => x.AddSeconds(k),
            "millisecond" => x.AddMilliseconds(k),
            _ => throw new SqlError(155, $"'{Str(part)}' is not a recognized dateadd option.")
        };
        return Values.FormatDate(r);
    }

    static object DateDiff(object part, object a, object b)
    {
        if (N(a) == null || N(b) == null) return null;
        var x = Values.ToDate(a); var y = Values.ToDate(b);
        return PartName(part) switch
        {
            "year" => (long)(y.Year - x.Year),
            "quarter" => (long)((y.Year - x.Year) * 4 + (y.Month - 1) / 3 - (x.Month - 1) / 3),
            "month" => (long)((y.Year - x.Year) * 12 + y.Month - x.Month),
            "dayofyear" or "day" or "weekday" => (long)(y.Date - x.Date).TotalDays,
            "week" => (long)((y.Date.AddDays(-(int)y.DayOfWeek) - x.Date.AddDays(-(int)x.DayOfWeek)).TotalDays / 7),
            "hour" => (long)((y.Date - x.Date).TotalHours + y.Hour - x.Hour),
            "minute" => (long)Math.Floor((new DateTime(y.Year, y.Month, y.Day, y.Hour, y.Minute, 0) - new DateTime(x.Year, x.Month, x.Day, x.Hour, x.Minute, 0)).TotalMinutes),
            "second" => (long)Math.Floor((y.AddTicks(-(y.Ticks % TimeSpan.TicksPerSecond)) - x.AddTicks(-(x.Ticks % TimeSpan.TicksPerSecond))).TotalSeconds),
            "millisecond" => (long)(y - x).TotalMilliseconds,
            _ => throw new SqlError(155, $"'{Str(part)}' is not a recognized datediff option.")
        };
    }

    static object EoMonth(object d)
    {
        var x = Values.ToDate(d);
        return Values.FormatDate(new DateTime(x.Year, x.Month, DateTime.DaysInMonth(x.Year, x.Month)));
    }

    static object Format(object v, object f)
    {
        if (N(v) == null || N(f) == null) return null;
        var fmt = Str(f);
        if (v is string s && Values.TryParseDate(s, out var d)) return d.ToString(fmt, Inv);
        if (v is long l) return l.ToString(fmt, Inv);
        return ((decimal)Values.ToDouble(v)).ToString(fmt, Inv);
    }

    static object ObjName(object x)
    {
        var s = Str(x);
        if (s == null) return null;
        var parts = s.Split('.');
        var last = parts[^1].Trim();
        if (last.StartsWith("[") && last.EndsWith("]")) last = last[1..^1];
        if (last.StartsWith("\"") && last.EndsWith("\"")) last = last[1..^1];
        return last;
    }

    // ---- CAST / CONVERT ----

    public static object Convert(string type, object v, object style, bool tryOnly)
    {
        v = N(v);
        if (v == null) return null;
        var t = SqlType.Parse(type);
        if (t == null) throw new SqlError(243, $"Type {type} is not a defined system type.");
        int st = N(style) == null ? -1 : (int)Values.ToInt64(style);
        try
        {
            // The value is not checked against the range of the target integer type, so 300
            // converted to tinyint comes back as 300, while SQL Server raises an arithmetic
            // overflow error.
            if (t.IsInteger)
            {
                if (t.Kind == TK.Bit) return Values.ToDouble(v is string sb && sb.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) ? 1L : v is string sf && sf.Trim().Equals("false", StringComparison.OrdinalIgnoreCase) ? 0L : v) != 0 ? 1L : 0L;
                if (v is string s)
                {
                    s = s.Trim();
                    if (long.TryParse(s, NumberStyles.AllowLeadingSign, Inv, out var l)) return l;
                    throw new SqlError(245, $"Conversion failed when converting the varchar value '{s}' to data type {t.TypeName}.");
                }
                if (v is double dd) return (long)Math.Truncate(dd);
                return Values.ToInt64(v);
            }
            if (t.IsExact)
            {
                var m = Values.ToDecimal(v);
                return (double)Math.Round(m, t.PS.s, MidpointRounding.AwayFromZero);
            }
            if (t.IsApprox) return Values.ToDouble(v);
            if (t.IsDate)
            {
                DateTime d;
                if (v is string s && st > 0 && TryParseStyle(s, st, out var ds)) d = ds;
                else d = Values.ToDate(v);
                if (t.Kind == TK.Date) d = d.Date;
                if (t.Kind == TK.SmallDateTime) d = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0);
                if (t.Kind == TK.Time) return d.ToString("HH:mm:ss.fffffff", Inv);
                return Values.FormatDate(d);
            }
            if (t.Kind == TK.UniqueIdentifier) return Values.ToGuid(v).ToString().ToUpperInvariant();
            if (t.IsString)
            {
                string s;
                if (v is string sv && st >= 0 && Values.TryParseDate(sv, out var dv) && LooksLikeDate(sv)) s = FormatStyle(dv, st);
                else if (v is double dx && st < 0) s = FormatFloat(dx);
                else s = Values.ToText(v);
                if (t.Length > 0 && s.Length > t.Length)
                {
                    if (v is long || v is double) throw new SqlError(8115, $"Arithmetic overflow error converting expression to data type {t.TypeName}.");
                    s = s[..t.Length];
                }
                return s;
            }
            if (t.IsBinary)
            {
                if (v is byte[]) return v;
                // Text is always encoded as UTF-16 here, while SQL Server converts varchar to
                // binary at one byte per character under a single-byte code page.
                if (v is string s) return t.IsBinary ? Encoding.Unicode.GetBytes(s) : v;
                if (v is long l) { var b = BitConverter.GetBytes(l); Array.Reverse(b); return t.Length > 0 && t.Length < 8 ? b[^t.Length..] : b; }
            }
            return v;
        }
        catch (SqlError) when (tryOnly) { return null; }
        catch (Exception) when (tryOnly) { return null; }
    }

    static string FormatFloat(double d)
    {
        if (d == Math.Floor(d) && Math.Abs(d) < 1e15) return ((long)d).ToString(Inv);
        return ((decimal)d).ToString(Inv);
    }

    static bool LooksLikeDate(string s) => s.Length >= 10 && s[4] == '-' && s[7] == '-';

    static readonly Dictionary<int, string> StyleFormats = new()
    {
        [1] = "MM/dd/yy", [101] = "MM/dd/yyyy", [2] = "yy.MM.dd", [102] = "yyyy.MM.dd", [3] = "dd/MM/yy", [103] = "dd/MM/yyyy",
        [4] = "dd.MM.yy", [104] = "dd.MM.yyyy", [5] = "dd-MM-yy", [105] = "dd-MM-yyyy", [6] = "dd MMM yy", [106] = "dd MMM yyyy",
        [7] = "MMM dd, yy", [107] = "MMM dd, yyyy", [8] = "HH:mm:ss", [108] = "HH:mm:ss", [10] = "MM-dd-yy", [110] = "MM-dd-yyyy",
        [11] = "yy/MM/dd", [111] = "yyyy/MM/dd", [12] = "yyMMdd", [112] = "yyyyMMdd", [20] = "yyyy-MM-dd HH:mm:ss", [120] = "yyyy-MM-dd HH:mm:ss",
        [21] = "yyyy-MM-dd HH:mm:ss.fff", [121] = "yyyy-MM-dd HH:mm:ss.fff", [23] = "yyyy-MM-dd", [126] = "yyyy-MM-ddTHH:mm:ss.fff",
        [127] = "yyyy-MM-ddTHH:mm:ss.fff", [14] = "HH:mm:ss:fff", [114] = "HH:mm:ss:fff", [9] = "MMM d yyyy h:mm:ss:ffftt", [109] = "MMM d yyyy h:mm:ss:ffftt",
        [13] = "dd MMM yyyy HH:mm:ss:fff", [113] = "dd MMM yyyy HH:mm:ss:fff",
    };

    static string FormatStyle(DateTime d, int st)
    {
        if (st == 0 || st == 100 || st < 0)
        {
            return d.ToString("MMM", Inv) + " " + d.Day.ToString(Inv).PadLeft(2) + " " + d.Year + " " + (d.Hour % 12 == 0 ? 12 : d.Hour % 12).ToString(Inv).PadLeft(2) + ":" + d.Minute.ToString("00") + (d.Hour < 12 ? "AM" : "PM");
        }
        return StyleFormats.TryGetValue(st, out var f) ? d.ToString(f, Inv) : Values.FormatDate(d);
    }

    static bool TryParseStyle(string s, int st, out DateTime d)
    {
        d = default;
        return StyleFormats.TryGetValue(st, out var f) && DateTime.TryParseExact(s.Trim(), f, Inv, DateTimeStyles.AllowWhiteSpaces, out d);
    }

    // ---- LIKE with T-SQL patterns, case-insensitive ----

    static readonly ConcurrentDictionary<(string, string), Regex> LikeCache = new();

    static object Like(object pat, object val, object esc)
    {
        if (N(pat) == null || N(val) == null) return null;
        var rx = LikeCache.GetOrAdd((Str(pat), Str(esc)), k => LikeRegex(k.Item1, k.Item2, true));
        return rx.IsMatch(Str(val)) ? 1L : 0L;
    }

    static Regex LikeRegex(string p, string esc, bool anchored)
    {
        var sb = new StringBuilder(anchored ? "^" : "");
        char e = string.IsNullOrEmpty(esc) ? '\0' : esc[0];
        for (int i = 0; i < p.Length; i++)
        {
            char ch = p[i];
            if (e != '\0' && ch == e && i + 1 < p.Length) { sb.Append(Regex.Escape(p[++i].ToString())); continue; }
            switch (ch)
            {
                case '%': sb.Append(".*"); break;
                case '_': sb.Append('.'); break;
                case '[':
                    int close = p.IndexOf(']', i + 1);
                    if (close < 0) { sb.Append("\\["); break; }
                    var body = p.Substring(i + 1, close - i - 1);
                    if (body.Length == 0) { sb.Append("\\[\\]"); i = close; break; }
                    bool neg = body[0] == '^';
                    if (neg) body = body[1..];
                    sb.Append('[').Append(neg ? "^" : "");
                    foreach (var bc in body) sb.Append(bc == '-' ? "-" : Regex.Escape(bc.ToString()).Replace("]", "\\]"));
                    sb.Append(']');
                    i = close;
                    break;
                default: sb.Append(Regex.Escape(ch.ToString())); break;
            }
        }
        if (anchored)
        {
            // trailing spaces of the pattern are not significant against shorter values
            sb.Append(" *$");
        }
        return new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline);
    }
}
