// SQL Server stand-in: the SQL Server data types, as declared in T-SQL and as kept in the SQLite schema.
// SQLite keeps a column's declared type text verbatim; this stand-in writes it so that SQLite gives the
// wanted storage (e.g. "money_real": REAL storage; decimal arithmetic runs through tsql_dop/tsql_dsum) and the T-SQL type can be read back.
using System.Globalization;
using System.Text.RegularExpressions;

namespace SqlServerStandIn.Engine;

public enum TK
{
    Bit, TinyInt, SmallInt, Int, BigInt, Decimal, Numeric, Money, SmallMoney, Float, Real,
    NVarChar, VarChar, NChar, Char, NText, Text, Xml,
    DateTime, SmallDateTime, Date, DateTime2, Time,
    VarBinary, Binary, Image, Timestamp, UniqueIdentifier
}

public sealed class SqlType
{
    public TK Kind;
    public int Length;      // characters (strings) or bytes (binary); -1 = max
    public byte Precision;
    public byte Scale;

    public SqlType(TK kind, int length = 0, byte precision = 0, byte scale = 0)
    {
        Kind = kind; Length = length; Precision = precision; Scale = scale;
        if (kind == TK.Decimal || kind == TK.Numeric)
        {
            if (Precision == 0) Precision = 18;
        }
    }

    public static readonly SqlType Int = new(TK.Int);
    public static readonly SqlType BigInt = new(TK.BigInt);
    public static readonly SqlType Bit = new(TK.Bit);
    public static readonly SqlType Float = new(TK.Float);
    public static readonly SqlType Money = new(TK.Money);
    public static readonly SqlType DateTime = new(TK.DateTime);
    public static readonly SqlType Guid = new(TK.UniqueIdentifier);
    public static SqlType NVarChar(int n) => new(TK.NVarChar, n);
    public static SqlType Dec(int p, int s) => new(TK.Decimal, 0, (byte)Math.Min(38, p), (byte)Math.Min(38, s));

    public bool IsString => Kind is TK.NVarChar or TK.VarChar or TK.NChar or TK.Char or TK.NText or TK.Text or TK.Xml;
    public bool IsUnicode => Kind is TK.NVarChar or TK.NChar or TK.NText or TK.Xml;
    public bool IsInteger => Kind is TK.Bit or TK.TinyInt or TK.SmallInt or TK.Int or TK.BigInt;
    public bool IsExact => Kind is TK.Decimal or TK.Numeric or TK.Money or TK.SmallMoney;
    public bool IsApprox => Kind is TK.Float or TK.Real;
    public bool IsNumber => IsInteger || IsExact || IsApprox;
    public bool IsDate => Kind is TK.DateTime or TK.SmallDateTime or TK.Date or TK.DateTime2 or TK.Time;
    public bool IsBinary => Kind is TK.VarBinary or TK.Binary or TK.Image or TK.Timestamp;

    /// <summary>Precision/scale of an exact or integer type, as SQL Server takes it in arithmetic.</summary>
    public (int p, int s) PS => Kind switch
    {
        TK.Decimal or TK.Numeric => (Precision, Scale),
        TK.Money => (19, 4),
        TK.SmallMoney => (10, 4),
        TK.BigInt => (19, 0),
        TK.Int => (10, 0),
        TK.SmallInt => (5, 0),
        TK.TinyInt => (3, 0),
        TK.Bit => (1, 0),
        _ => (38, 10)
    };

    /// <summary>SQL Server data type precedence (higher wins in an expression).</summary>
    public int Rank => Kind switch
    {
        TK.DateTime2 => 30, TK.DateTime => 29, TK.SmallDateTime => 28, TK.Date => 27, TK.Time => 26,
        TK.Float => 25, TK.Real => 24, TK.Decimal or TK.Numeric => 23, TK.Money => 22, TK.SmallMoney => 21,
        TK.BigInt => 20, TK.Int => 19, TK.SmallInt => 18, TK.TinyInt => 17, TK.Bit => 16,
        TK.NText => 15, TK.Text => 14, TK.Image => 13, TK.Timestamp => 12, TK.UniqueIdentifier => 11,
        TK.NVarChar => 10, TK.NChar => 9, TK.VarChar => 8, TK.Char => 7, TK.VarBinary => 6, TK.Binary => 5,
        _ => 0
    };

    static readonly Regex TypeRx = new(@"^\s*\[?([a-z_0-9 ]+?)\]?\s*(?:\(\s*([a-z0-9\-]+)\s*(?:,\s*(\d+)\s*)?\))?\s*$",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

    /// <summary>Parses a T-SQL type ("nvarchar(50)", "[decimal](18, 2)") or a declared type this stand-in wrote.</summary>
    public static SqlType Parse(string text)
    {
        if (string.IsNullOrWhiteSpace(text)) return null;
        var t = text.Trim().Replace("[", "").Replace("]", "");
        var m = TypeRx.Match(t);
        if (!m.Success) return null;
        var name = m.Groups[1].Value.Trim().ToLowerInvariant();
        var a1 = m.Groups[2].Success ? m.Groups[2].Value.ToLowerInvariant() : null;
        var a2 = m.Groups[3].Success ? m.Groups[3].Value : null;
        bool max = false;
        foreach (var suf in new[] { "_real", "_text", "_blob" })
            if (name.EndsWith(suf)) name = name[..^suf.Length];
        if (name.EndsWith("_max")) { name = name[..^4]; max = true; }
        if (a1 == "max" || a1 == "-1") max = true;
        int n1 = a1 != null && !max && int.TryParse(a1, out var x1) ? x1 : 0;
        int n2 = a2 != null && int.TryParse(a2, out var x2) ? x2 : 0;
        switch (name)
        {
            case "bit": return new SqlType(TK.Bit);
            case "tinyint": return new SqlType(TK.TinyInt);
            case "smallint": return new SqlType(TK.SmallInt);
            case "int": case "integer": return new SqlType(TK.Int);
            case "bigint": return new SqlType(TK.BigInt);
            case "decimal": case "dec": return new SqlType(TK.Decimal, 0, (byte)(n1 == 0 ? 18 : n1), (byte)n2);
            case "numeric": return new SqlType(TK.Numeric, 0, (byte)(n1 == 0 ? 18 : n1), (byte)n2);
            case "money": return new SqlType(TK.Money);
            case "smallmoney": return new SqlType(TK.SmallMoney);
            case "float": case "double precision": return n1 > 0 && n1 <= 24 ? new SqlType(TK.Real) : new SqlType(TK.Float);
            case "real": return new SqlType(TK.Real);
            case "nvarchar": case "national character varying": case "national char varying":
                return new SqlType(TK.NVarChar, max ? -1 : (a1 == null ? 1 : n1));
            case "varchar": case "character varying": case "char varying":
                return new SqlType(TK.VarChar, max ? -1 : (a1 == null ? 1 : n1));
            case "nchar": case "national character": case "national char":
                return new SqlType(TK.NChar, a1 == null ? 1 : n1);
            case "char": case "character": return new SqlType(TK.Char, a1 == null ? 1 : n1);
            case "ntext": return new SqlType(TK.NText, -1);
            case "text": return new SqlType(TK.Text, -1);
            case "xml": return new SqlType(TK.Xml, -1);
            case "sysname": return new SqlType(TK.NVarChar, 128);
            case "datetime": return new SqlType(TK.DateTime);
            case "smalldatetime": return new SqlType(TK.SmallDateTime);
            case "date": return new SqlType(TK.Date);
            // datetimeoffset is read as datetime2, so its offset is not kept, whereas SQL Server
            // keeps it as a type of its own.
            case "datetime2": case "datetimeoffset": return new SqlType(TK.DateTime2);
            case "time": return new SqlType(TK.Time);
            case "varbinary": return new SqlType(TK.VarBinary, max ? -1 : (a1 == null ? 1 : n1));
            case "binary": return new SqlType(TK.Binary, a1 == null ? 1 : n1);
            case "image": return new SqlType(TK.Image, -1);
            case "timestamp": case "rowversion": return new SqlType(TK.Timestamp, 8);
            case "uniqueidentifier": return new SqlType(TK.UniqueIdentifier);
            // sql_variant becomes nvarchar(4000), and the spatial and hierarchyid types become
            // varbinary(max), whereas SQL Server keeps each as a distinct type.
            case "sql_variant": return new SqlType(TK.NVarChar, 4000);
            case "geography": case "geometry": case "hierarchyid": return new SqlType(TK.VarBinary, -1);
            // SQLite's own names (identity columns are "INTEGER PRIMARY KEY")
            case "blob": return new SqlType(TK.VarBinary, -1);
            case "double": return new SqlType(TK.Float);
            case "boolean": return new SqlType(TK.Bit);
        }
        return null;
    }

    /// <summary>The declared type written into the SQLite schema (gives the right storage class).</summary>
    public string ToSqliteDecl()
    {
        string len(int n) => n < 0 ? "_max" : $"({n})";
        return Kind switch
        {
            TK.Bit => "bit",
            TK.TinyInt => "tinyint",
            TK.SmallInt => "smallint",
            TK.Int => "int",
            TK.BigInt => "bigint",
            TK.Decimal => $"decimal_real({Precision},{Scale})",
            TK.Numeric => $"numeric_real({Precision},{Scale})",
            TK.Money => "money_real",
            TK.SmallMoney => "smallmoney_real",
            TK.Float => "float",
            TK.Real => "real",
            TK.NVarChar => "nvarchar" + len(Length),
            TK.VarChar => "varchar" + len(Length),
            TK.NChar => $"nchar({Length})",
            TK.Char => $"char({Length})",
            TK.NText => "ntext",
            TK.Text => "text",
            TK.Xml => "xml_text",
            TK.DateTime => "datetime_text",
            TK.SmallDateTime => "smalldatetime_text",
            TK.Date => "date_text",
            TK.DateTime2 => "datetime2_text",
            TK.Time => "time_text",
            TK.VarBinary => Length < 0 ? "varbinary_max_blob" : $"varbinary_blob({Length})",
            TK.Binary => $"binary_blob({Length})",
            TK.Image => "image_blob",
            TK.Timestamp => "timestamp_blob",
            TK.UniqueIdentifier => "uniqueidentifier_text",
            _ => "text"
        };
    }

    /// <summary>The collation SQLite compares this column with (text: case- and trailing-space-insensitive).</summary>
    public string SqliteCollation => IsString || Kind == TK.UniqueIdentifier ? "TSQL_CI" : IsDate ? "TSQL_DT" : null;

    public string TypeName => Kind switch
    {
        TK.NVarChar => "nvarchar", TK.VarChar => "varchar", TK.NChar => "nchar", TK.Char => "char",
        TK.UniqueIdentifier => "uniqueidentifier", TK.SmallDateTime => "smalldatetime",
        _ => Kind.ToString().ToLowerInvariant()
    };

    public override string ToString() => Kind switch
    {
        TK.Decimal or TK.Numeric => $"{TypeName}({Precision},{Scale})",
        TK.NVarChar or TK.VarChar or TK.VarBinary => $"{TypeName}({(Length < 0 ? "max" : Length.ToString(CultureInfo.InvariantCulture))})",
        TK.NChar or TK.Char or TK.Binary => $"{TypeName}({Length})",
        _ => TypeName
    };

    /// <summary>Result type of a op b, by SQL Server's precedence and decimal precision rules.</summary>
    public static SqlType Arith(SqlType a, SqlType b, char op)
    {
        if (a == null) return b;
        if (b == null) return a;
        if (op == '+' && (a.IsString || b.IsString))
        {
            var s = a.IsString ? a : b;
            var o = a.IsString && b.IsString ? b : s;
            // Every non-max result is capped at 4000 characters, the nvarchar limit, even for
            // varchar, which SQL Server caps at 8000. For example, varchar(3000) + varchar(3000)
            // gives varchar(4000) here.
            int l = a.Length < 0 || b.Length < 0 ? -1 : Math.Min(4000, Math.Max(1, a.Length) + Math.Max(1, b.Length));
            return new SqlType(s.IsUnicode || o.IsUnicode ? TK.NVarChar : TK.VarChar, l);
        }
        var hi = a.Rank >= b.Rank ? a : b;
        if (hi.IsDate) return hi;
        if (hi.IsApprox) return new SqlType(TK.Float);
        if (hi.Kind is TK.Money or TK.SmallMoney) return new SqlType(TK.Money);
        if (hi.Kind is TK.Decimal or TK.Numeric)
        {
            var (p1, s1) = a.PS; var (p2, s2) = b.PS;
            int p, s;
            switch (op)
            {
                case '*': p = p1 + p2 + 1; s = s1 + s2; break;
                case '/': s = Math.Max(6, s1 + p2 + 1); p = p1 - s1 + s2 + s; break;
                case '%': s = Math.Max(s1, s2); p = Math.Min(p1 - s1, p2 - s2) + s; break;
                default: s = Math.Max(s1, s2); p = Math.Max(p1 - s1, p2 - s2) + s + 1; break;
            }
            if (p > 38)
            {
                int intDigits = p - s;
                s = Math.Max(Math.Min(s, 6), 38 - intDigits);
                if (s < 0) s = 0;
                s = Math.Min(s, 38);
                p = 38;
                if (op == '*' || op == '/') s = Math.Max(Math.Min(s, 38 - Math.Min(intDigits, 32)), Math.Min(s, 6));
            }
            return Dec(p, s);
        }
        if (hi.Kind == TK.Bit) return new SqlType(TK.Int);
        return hi.Kind is TK.TinyInt or TK.SmallInt ? new SqlType(TK.Int) : hi;
    }
}
