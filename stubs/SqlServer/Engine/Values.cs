// SQL Server stand-in: conversions between SQLite's stored values and SQL Server typed values.
// Dates are stored as text "yyyy-MM-dd HH:mm:ss.fff"; decimals as the REAL nearest to them, read back as that decimal rounded to the column's scale.
using System.Globalization;

namespace SqlServerStandIn.Engine;

public static class Values
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    static readonly string[] DateFormats =
    {
        "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd",
        "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm",
        "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm:ss.FFF", "yyyyMMdd HH:mm",
        "yyyy/MM/dd", "yyyy/MM/dd HH:mm:ss", "yyyy.MM.dd", "yyyy.MM.dd HH:mm:ss",
        "dd.MM.yyyy", "dd.MM.yyyy HH:mm:ss", "d.M.yyyy", "d.M.yyyy H:mm:ss", "dd.MM.yyyy.",
        "MM/dd/yyyy", "MM/dd/yyyy HH:mm:ss", "M/d/yyyy", "M/d/yyyy h:mm:ss tt", "M/d/yyyy H:mm:ss",
        "HH:mm:ss", "HH:mm:ss.FFFFFFF", "HH:mm"
    };

    public static string FormatDate(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);

    public static bool TryParseDate(object v, out DateTime d)
    {
        d = default;
        switch (v)
        {
            case null: case DBNull: return false;
            case DateTime dt: d = dt; return true;
            case DateTimeOffset dto: d = dto.DateTime; return true;
            case long l: d = new DateTime(1900, 1, 1).AddDays(l); return true;
            case double x: d = new DateTime(1900, 1, 1).AddDays(x); return true;
            case string s:
                s = s.Trim();
                if (s.Length == 0) { d = new DateTime(1900, 1, 1); return true; }
                if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return true;
                return DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d);
        }
        return false;
    }

    public static DateTime ToDate(object v)
    {
        if (TryParseDate(v, out var d)) return d;
        throw new SqlError(241, $"Conversion failed when converting date and/or time from character string.");
    }

    public static decimal ToDecimal(object v)
    {
        switch (v)
        {
            case long l: return l;
            case double x:
                if (double.IsNaN(x) || double.IsInfinity(x)) throw new SqlError(8115, "Arithmetic overflow error converting float to data type numeric.");
                if (Math.Abs(x) >= 7.9e28) throw new SqlError(8115, "Arithmetic overflow error converting float to data type numeric.");
                return (decimal)x;
            case decimal m: return m;
            case string s:
                if (decimal.TryParse(s.Trim(), NumberStyles.Float, Inv, out var r)) return r;
                throw new SqlError(8114, $"Error converting data type nvarchar to numeric.");
            case bool b: return b ? 1 : 0;
            case byte[]: throw new SqlError(8114, "Error converting data type varbinary to numeric.");
        }
        return Convert.ToDecimal(v, Inv);
    }

    public static long ToInt64(object v)
    {
        switch (v)
        {
            case long l: return l;
            case double x: return (long)Math.Truncate(x);
            case decimal m: return (long)Math.Truncate(m);
            case bool b: return b ? 1 : 0;
            case string s:
                s = s.Trim();
                if (long.TryParse(s, NumberStyles.Integer, Inv, out var r)) return r;
                // Accepting true and false is stub behavior; SQL Server fails to convert these
                // strings to int.
                if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1;
                if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0;
                throw new SqlError(245, $"Conversion failed when converting the nvarchar value '{s}' to data type int.");
        }
        return Convert.ToInt64(v, Inv);
    }

    public static double ToDouble(object v)
    {
        switch (v)
        {
            case long l: return l;
            case double x: return x;
            case decimal m: return (double)m;
            case bool b: return b ? 1 : 0;
            case string s:
                if (double.TryParse(s.Trim(), NumberStyles.Float, Inv, out var r)) return r;
                throw new SqlError(8114, "Error converting data type nvarchar to float.");
        }
        return Convert.ToDouble(v, Inv);
    }

    public static string ToText(object v, SqlType from = null)
    {
        switch (v)
        {
            case null: case DBNull: return null;
            case string s: return s;
            case long l: return l.ToString(Inv);
            case double x:
                if (from != null && from.IsExact) return Math.Round((decimal)x, from.PS.s, MidpointRounding.AwayFromZero).ToString("F" + from.PS.s, Inv);
                if (x == Math.Floor(x) && Math.Abs(x) < 1e15) return ((long)x).ToString(Inv);
                return x.ToString("R", Inv);
            case decimal m: return m.ToString(Inv);
            case byte[] b: return "0x" + Convert.ToHexString(b);
            case DateTime d: return FormatDate(d);
            case Guid g: return g.ToString().ToUpperInvariant();
            case bool bo: return bo ? "1" : "0";
        }
        return Convert.ToString(v, Inv);
    }

    public static Guid ToGuid(object v)
    {
        switch (v)
        {
            case Guid g: return g;
            case string s: if (Guid.TryParse(s.Trim(), out var r)) return r; break;
            case byte[] b when b.Length == 16: return new Guid(b);
        }
        throw new SqlError(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
    }

    /// <summary>A value bound into SQLite (long, double, string, byte[] or null).</summary>
    public static object ToStore(object v)
    {
        switch (v)
        {
            case null: case DBNull: return null;
            case bool b: return b ? 1L : 0L;
            case byte u8: return (long)u8;
            case short i16: return (long)i16;
            case int i32: return (long)i32;
            case long i64: return i64;
            case decimal m: return (double)m;
            case float f: return (double)(decimal)f;
            case double d: return d;
            case DateTime dt: return FormatDate(dt);
            case Guid g: return g.ToString().ToUpperInvariant();
            case string s: return s;
            case byte[] bytes: return bytes;
            case TimeSpan ts: return ts.ToString("c", Inv);
        }
        return Convert.ToString(v, Inv);
    }

    /// <summary>Converts a stored value to the .NET value of the given SQL Server type (as the client gets it).</summary>
    public static object FromStore(object v, SqlType t)
    {
        if (v == null || v is DBNull) return null;
        switch (t.Kind)
        {
            case TK.Bit:
                // Any non-empty string other than 0 or false gives true in this stub, where SQL
                // Server raises a conversion error for a string such as 'abc'.
                if (v is string sb) return sb.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) || (sb.Trim() != "0" && !sb.Trim().Equals("false", StringComparison.OrdinalIgnoreCase) && sb.Trim().Length > 0);
                return ToDouble(v) != 0;
            // The cast wraps out-of-range values (300 gives 44) in this stub, while SQL Server
            // raises an arithmetic overflow error.
            case TK.TinyInt: return (byte)ToInt64(v);
            case TK.SmallInt: return (short)ToInt64(v);
            case TK.Int:
                {
                    var l = ToInt64(v);
                    if (l > int.MaxValue || l < int.MinValue) throw new SqlError(8115, "Arithmetic overflow error converting expression to data type int.");
                    return (int)l;
                }
            case TK.BigInt: return ToInt64(v);
            case TK.Decimal: case TK.Numeric: case TK.Money: case TK.SmallMoney:
                // Only the scale is applied and precision is never checked, so a value too wide
                // for the column comes back here, where SQL Server raises an arithmetic overflow.
                return Math.Round(ToDecimal(v), t.PS.s, MidpointRounding.AwayFromZero);
            case TK.Float: return ToDouble(v);
            case TK.Real: return (float)ToDouble(v);
            case TK.NVarChar: case TK.VarChar: case TK.NText: case TK.Text: case TK.Xml:
                return ToText(v);
            case TK.NChar: case TK.Char:
                {
                    var s = ToText(v);
                    return t.Length > 0 && s.Length < t.Length ? s.PadRight(t.Length) : s;
                }
            case TK.DateTime: case TK.DateTime2:
                return ToDate(v);
            case TK.SmallDateTime:
                {
                    var d = ToDate(v);
                    // Rounds on whole seconds only, so 12:00:29.999 stays 12:00 here, while SQL
                    // Server rounds 29.999 seconds or more up to the next minute.
                    return new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0).AddMinutes(d.Second >= 30 ? 1 : 0);
                }
            case TK.Date: return ToDate(v).Date;
            case TK.Time: return ToDate(v).TimeOfDay;
            case TK.UniqueIdentifier: return ToGuid(v);
            case TK.VarBinary: case TK.Binary: case TK.Image: case TK.Timestamp:
                if (v is byte[] b) return b;
                if (v is string sx) return System.Text.Encoding.Unicode.GetBytes(sx);
                if (v is long lx) { var bb = BitConverter.GetBytes(lx); Array.Reverse(bb); return bb; }
                return Array.Empty<byte>();
        }
        return v;
    }
}

/// <summary>An error reported to the client with a SQL Server error number.</summary>
public sealed class SqlError : Exception
{
    public int Number;
    public byte Class;
    public SqlError(int number, string message, byte cls = 16) : base(message) { Number = number; Class = cls; }
}
