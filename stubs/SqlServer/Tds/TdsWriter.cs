// SQL Server stand-in: writes TDS 7.4 response tokens (LOGINACK, ENVCHANGE, COLMETADATA, ROW, DONE, ERROR ...).
using System.Text;
using SqlServerStandIn.Engine;

namespace SqlServerStandIn.Tds;

public sealed class Column
{
    public string Name;
    public SqlType Type;
    public bool Nullable = true;
    public bool Identity;
}

public sealed class TdsWriter
{
    readonly MemoryStream ms = new();
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

    public int Length => (int)ms.Length;
    public byte[] ToArray() => ms.ToArray();
    public void Clear() => ms.SetLength(0);

    public void U8(byte b) => ms.WriteByte(b);
    public void U16(int v) { ms.WriteByte((byte)v); ms.WriteByte((byte)(v >> 8)); }
    public void U32(uint v) { U16((int)(v & 0xFFFF)); U16((int)(v >> 16)); }
    public void I32(int v) => U32((uint)v);
    public void U64(ulong v) { U32((uint)v); U32((uint)(v >> 32)); }
    public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
    public void Bytes(ReadOnlySpan<byte> b) => ms.Write(b);

    public void BVarchar(string s) { s ??= ""; U8((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarchar(string s) { s ??= ""; U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    // token with a 2-byte length prefix
    long lenPos;
    void BeginLen() { lenPos = ms.Position; U16(0); }
    void EndLen()
    {
        long end = ms.Position; int len = (int)(end - lenPos - 2);
        ms.Position = lenPos; U16(len); ms.Position = end;
    }

    public void EnvChange(byte type, string newV, string oldV)
    {
        U8(0xE3); BeginLen(); U8(type); BVarchar(newV); BVarchar(oldV); EndLen();
    }

    public void EnvChangeBytes(byte type, byte[] newV, byte[] oldV)
    {
        U8(0xE3); BeginLen(); U8(type);
        U8((byte)(newV?.Length ?? 0)); if (newV != null) Bytes(newV);
        U8((byte)(oldV?.Length ?? 0)); if (oldV != null) Bytes(oldV);
        EndLen();
    }

    public void LoginAck(uint tdsVersion)
    {
        U8(0xAD); BeginLen();
        U8(1);
        U8((byte)(tdsVersion >> 24)); U8((byte)(tdsVersion >> 16)); U8((byte)(tdsVersion >> 8)); U8((byte)tdsVersion);
        // The product name and the version bytes below are fixed here, whatever the client asked;
        // SQL Server sends its own name and build.
        BVarchar("Microsoft SQL Server");
        U8(15); U8(0); U8(0x07); U8(0xD0); // 15.0.2000
        EndLen();
    }

    public void Message(bool error, int number, byte state, byte cls, string text, string server, string proc, int line)
    {
        U8(error ? (byte)0xAA : (byte)0xAB); BeginLen();
        I32(number); U8(state); U8(cls); UsVarchar(text); BVarchar(server); BVarchar(proc ?? ""); I32(line);
        EndLen();
    }

    public const ushort DONE_MORE = 0x1, DONE_ERROR = 0x2, DONE_INXACT = 0x4, DONE_COUNT = 0x10, DONE_ATTN = 0x20;

    public void Done(byte token, ushort status, ushort curCmd, long count)
    {
        U8(token); U16(status); U16(curCmd); U64((ulong)count);
    }

    public void ReturnStatus(int v) { U8(0x79); I32(v); }

    public void ReturnValue(int ordinal, string name, SqlType t, object v)
    {
        U8(0xAC); U16(ordinal); BVarchar(name); U8(0x01); U32(0); U16(0x01);
        TypeInfo(t);
        Value(t, v);
    }

    public void FeatureExtAckEnd() { U8(0xAE); U8(0xFF); }

    // ---- result sets ----

    public void ColMetadata(IList<Column> cols)
    {
        U8(0x81); U16(cols.Count);
        foreach (var c in cols)
        {
            U32(0); // user type
            ushort flags = (ushort)((c.Nullable ? 0x01 : 0) | 0x08 | (c.Identity ? 0x10 : 0));
            U16(flags);
            TypeInfo(c.Type);
            BVarchar(c.Name ?? "");
        }
    }

    static bool IsPlp(SqlType t) => t.Length < 0 && (t.IsString || t.IsBinary) || t.Kind is TK.NText or TK.Text or TK.Xml or TK.Image;

    void TypeInfo(SqlType t)
    {
        switch (t.Kind)
        {
            case TK.Bit: U8(0x68); U8(1); break;
            case TK.TinyInt: U8(0x26); U8(1); break;
            case TK.SmallInt: U8(0x26); U8(2); break;
            case TK.Int: U8(0x26); U8(4); break;
            case TK.BigInt: U8(0x26); U8(8); break;
            case TK.Decimal: case TK.Numeric:
                // Decimal and numeric always get the 17-byte length, and Value sends 16 magnitude
                // bytes to match. SQL Server picks 5, 9, 13 or 17 bytes from the precision.
                U8(t.Kind == TK.Decimal ? (byte)0x6A : (byte)0x6C); U8(17); U8(t.Precision); U8(t.Scale); break;
            case TK.Money: U8(0x6E); U8(8); break;
            case TK.SmallMoney: U8(0x6E); U8(4); break;
            case TK.Float: U8(0x6D); U8(8); break;
            case TK.Real: U8(0x6D); U8(4); break;
            // datetime2 goes out as the 8-byte datetime type, so Value clamps it to 1753 and
            // rounds it to 1/300 s. SQL Server sends datetime2 as its own type with a scale.
            case TK.DateTime: case TK.DateTime2: U8(0x6F); U8(8); break;
            case TK.SmallDateTime: U8(0x6F); U8(4); break;
            case TK.Date: U8(0x28); break;
            case TK.Time: U8(0x29); U8(7); break;
            case TK.UniqueIdentifier: U8(0x24); U8(16); break;
            // varchar, text, ntext and xml are all described as nvarchar and encoded as UTF-16,
            // with text, ntext, xml and max lengths sent as PLP. SQL Server keeps varchar
            // single-byte and sends ntext and xml under their own type tokens.
            case TK.NVarChar: case TK.VarChar: case TK.NText: case TK.Text: case TK.Xml:
                U8(0xE7);
                if (IsPlp(t)) U16(0xFFFF); else U16(Math.Min(8000, Math.Max(1, t.Length) * 2));
                Bytes(Collation); break;
            case TK.NChar: case TK.Char:
                // char is likewise sent as nchar in UTF-16, unlike SQL Server, which sends char as
                // a single-byte type.
                U8(0xEF); U16(Math.Min(8000, Math.Max(1, t.Length) * 2)); Bytes(Collation); break;
            case TK.VarBinary: case TK.Image: case TK.Timestamp:
                U8(0xA5); if (IsPlp(t)) U16(0xFFFF); else U16(Math.Min(8000, Math.Max(1, t.Length))); break;
            case TK.Binary:
                U8(0xAD); U16(Math.Min(8000, Math.Max(1, t.Length))); break;
            default: throw new InvalidOperationException("type " + t.Kind);
        }
    }

    public void Row(IList<Column> cols, object[] values)
    {
        U8(0xD1);
        for (int i = 0; i < cols.Count; i++) Value(cols[i].Type, values[i]);
    }

    static readonly DateTime Base1900 = new(1900, 1, 1);

    void Value(SqlType t, object v)
    {
        bool isNull = v == null || v is DBNull;
        switch (t.Kind)
        {
            case TK.Bit: if (isNull) U8(0); else { U8(1); U8((bool)v ? (byte)1 : (byte)0); } break;
            case TK.TinyInt: if (isNull) U8(0); else { U8(1); U8((byte)v); } break;
            case TK.SmallInt: if (isNull) U8(0); else { U8(2); U16((ushort)(short)v); } break;
            case TK.Int: if (isNull) U8(0); else { U8(4); I32((int)v); } break;
            case TK.BigInt: if (isNull) U8(0); else { U8(8); U64((ulong)(long)v); } break;
            case TK.Decimal: case TK.Numeric:
                if (isNull) { U8(0); break; }
                {
                    var d = Math.Round((decimal)v, Math.Min((int)t.Scale, 28), MidpointRounding.AwayFromZero);
                    bool neg = d < 0; if (neg) d = -d;
                    var txt = d.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    int dot = txt.IndexOf('.');
                    string ip = dot < 0 ? txt : txt[..dot], fp = dot < 0 ? "" : txt[(dot + 1)..];
                    fp = fp.Length >= t.Scale ? fp[..t.Scale] : fp.PadRight(t.Scale, '0');
                    var big = System.Numerics.BigInteger.Parse(ip + fp);
                    var raw = big.ToByteArray(isUnsigned: true, isBigEndian: false);
                    U8(17); U8(neg ? (byte)0 : (byte)1);
                    for (int i = 0; i < 16; i++) U8(i < raw.Length ? raw[i] : (byte)0);
                }
                break;
            case TK.Money:
                if (isNull) { U8(0); break; }
                {
                    long m = (long)Math.Round((decimal)v * 10000m);
                    U8(8); U32((uint)(m >> 32)); U32((uint)m);
                }
                break;
            case TK.SmallMoney:
                if (isNull) { U8(0); break; }
                U8(4); I32((int)Math.Round((decimal)v * 10000m)); break;
            case TK.Float: if (isNull) U8(0); else { U8(8); U64((ulong)BitConverter.DoubleToInt64Bits((double)v)); } break;
            case TK.Real: if (isNull) U8(0); else { U8(4); U32((uint)BitConverter.SingleToInt32Bits((float)v)); } break;
            case TK.DateTime: case TK.DateTime2:
                if (isNull) { U8(0); break; }
                {
                    var d = (DateTime)v;
                    if (d < new DateTime(1753, 1, 1)) d = new DateTime(1753, 1, 1);
                    int days = (int)(d.Date - Base1900).TotalDays;
                    long ticks = (d - d.Date).Ticks;
                    uint t300 = (uint)Math.Round(ticks * 300.0 / TimeSpan.TicksPerSecond);
                    if (t300 >= 25920000) { days++; t300 = 0; }
                    U8(8); I32(days); U32(t300);
                }
                break;
            case TK.SmallDateTime:
                if (isNull) { U8(0); break; }
                {
                    var d = (DateTime)v;
                    if (d < Base1900) d = Base1900;
                    U8(4); U16((ushort)(d.Date - Base1900).TotalDays); U16((ushort)(d.Hour * 60 + d.Minute));
                }
                break;
            case TK.Date:
                if (isNull) { U8(0); break; }
                {
                    int days = (int)(((DateTime)v).Date - DateTime.MinValue).TotalDays;
                    U8(3); U8((byte)days); U8((byte)(days >> 8)); U8((byte)(days >> 16));
                }
                break;
            case TK.Time:
                if (isNull) { U8(0); break; }
                {
                    long ticks = ((TimeSpan)v).Ticks;
                    U8(5); for (int i = 0; i < 5; i++) U8((byte)(ticks >> (8 * i)));
                }
                break;
            case TK.UniqueIdentifier:
                if (isNull) U8(0); else { U8(16); Bytes(((Guid)v).ToByteArray()); }
                break;
            default:
                if (t.IsString)
                {
                    var bytes = isNull ? null : Encoding.Unicode.GetBytes((string)v);
                    if (IsPlp(t)) Plp(bytes);
                    else if (bytes == null) U16(0xFFFF);
                    else { U16(bytes.Length); Bytes(bytes); }
                }
                else
                {
                    var bytes = isNull ? null : (byte[])v;
                    if (IsPlp(t)) Plp(bytes);
                    else if (bytes == null) U16(0xFFFF);
                    else { U16(bytes.Length); Bytes(bytes); }
                }
                break;
        }
    }

    void Plp(byte[] data)
    {
        if (data == null) { U64(0xFFFFFFFFFFFFFFFF); return; }
        U64((ulong)data.Length);
        if (data.Length > 0) { U32((uint)data.Length); Bytes(data); }
        U32(0);
    }

}
