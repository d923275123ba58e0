// SQL Server stand-in: reads typed RPC parameters (TYPE_INFO + value) as the client sends them.
using System.Buffers.Binary;
using System.Text;
using SqlServerStandIn.Engine;

namespace SqlServerStandIn.Tds;

/// <summary>
/// Decodes RPC parameters one at a time from a message buffer. ReadParam reads the name, the status
/// byte and the type token, advances the shared position p past the value, and returns an RpcParam
/// whose Value is a long, bool, double, decimal, DateTime, TimeSpan, Guid, string or byte array.
/// For non-Unicode text, CodePage and Enc choose the decoder from the 5-byte collation.
/// </summary>
public static class RpcReader
{
    static int CodePage(byte[] coll)
    {
        int sortId = coll[4];
        if (sortId != 0)
            return sortId switch
            {
                30 or 31 or 32 or 33 or 34 => 437,
                40 or 41 or 42 or 43 or 44 or 49 or 55 or 56 or 57 or 58 or 59 or 60 or 61 => 850,
                80 or 81 or 82 or 83 or 84 or 85 or 86 or 87 or 88 or 89 or 90 or 91 or 92 or 93 or 94 or 95 or 96 => 1250,
                104 or 105 or 106 or 107 or 108 => 1251,
                _ => 1252
            };
        int lcid = coll[0] | (coll[1] << 8) | ((coll[2] & 0x0F) << 16);
        try { return System.Globalization.CultureInfo.GetCultureInfo(lcid).TextInfo.ANSICodePage; } catch { return 1252; }
    }

    static Encoding Enc(byte[] coll)
    {
        try { return Encoding.GetEncoding(CodePage(coll)); } catch { return Encoding.Latin1; }
    }

    public static RpcParam ReadParam(byte[] m, ref int p)
    {
        var prm = new RpcParam();
        int nl = m[p++];
        prm.Name = Encoding.Unicode.GetString(m, p, nl * 2); p += nl * 2;
        byte status = m[p++];
        prm.Output = (status & 1) != 0;
        byte type = m[p++];
        switch (type)
        {
            // fixed-length types
            case 0x1F: prm.Type = SqlType.Int; prm.Value = null; break;
            case 0x30: prm.Type = new SqlType(TK.TinyInt); prm.Value = (long)m[p]; p += 1; break;
            case 0x32: prm.Type = SqlType.Bit; prm.Value = m[p] != 0; p += 1; break;
            case 0x34: prm.Type = new SqlType(TK.SmallInt); prm.Value = (long)BinaryPrimitives.ReadInt16LittleEndian(m.AsSpan(p)); p += 2; break;
            case 0x38: prm.Type = SqlType.Int; prm.Value = (long)BinaryPrimitives.ReadInt32LittleEndian(m.AsSpan(p)); p += 4; break;
            case 0x7F: prm.Type = SqlType.BigInt; prm.Value = BinaryPrimitives.ReadInt64LittleEndian(m.AsSpan(p)); p += 8; break;
            case 0x3B: prm.Type = new SqlType(TK.Real); prm.Value = (double)BinaryPrimitives.ReadSingleLittleEndian(m.AsSpan(p)); p += 4; break;
            case 0x3E: prm.Type = SqlType.Float; prm.Value = BinaryPrimitives.ReadDoubleLittleEndian(m.AsSpan(p)); p += 8; break;
            case 0x3C: prm.Type = SqlType.Money; prm.Value = Money8(m, p); p += 8; break;
            case 0x7A: prm.Type = new SqlType(TK.SmallMoney); prm.Value = BinaryPrimitives.ReadInt32LittleEndian(m.AsSpan(p)) / 10000m; p += 4; break;
            case 0x3D: prm.Type = SqlType.DateTime; prm.Value = DateTime8(m, p); p += 8; break;
            case 0x3A: prm.Type = new SqlType(TK.SmallDateTime); prm.Value = DateTime4(m, p); p += 4; break;

            // byte-length types
            case 0x26: // INTN
                {
                    int max = m[p++]; int len = m[p++];
                    prm.Type = max switch { 1 => new SqlType(TK.TinyInt), 2 => new SqlType(TK.SmallInt), 8 => SqlType.BigInt, _ => SqlType.Int };
                    prm.Value = len switch
                    {
                        0 => null,
                        1 => (long)m[p],
                        2 => (long)BinaryPrimitives.ReadInt16LittleEndian(m.AsSpan(p)),
                        4 => (long)BinaryPrimitives.ReadInt32LittleEndian(m.AsSpan(p)),
                        _ => BinaryPrimitives.ReadInt64LittleEndian(m.AsSpan(p))
                    };
                    p += len; break;
                }
            case 0x68: // BITN
                { p++; int len = m[p++]; prm.Type = SqlType.Bit; prm.Value = len == 0 ? null : m[p] != 0; p += len; break; }
            case 0x6D: // FLTN
                {
                    int max = m[p++]; int len = m[p++];
                    prm.Type = max == 4 ? new SqlType(TK.Real) : SqlType.Float;
                    prm.Value = len == 0 ? null : len == 4 ? (double)(decimal)BinaryPrimitives.ReadSingleLittleEndian(m.AsSpan(p)) : BinaryPrimitives.ReadDoubleLittleEndian(m.AsSpan(p));
                    p += len; break;
                }
            case 0x6E: // MONEYN
                {
                    int max = m[p++]; int len = m[p++];
                    prm.Type = max == 4 ? new SqlType(TK.SmallMoney) : SqlType.Money;
                    prm.Value = len == 0 ? null : len == 4 ? BinaryPrimitives.ReadInt32LittleEndian(m.AsSpan(p)) / 10000m : Money8(m, p);
                    p += len; break;
                }
            case 0x6F: // DATETIMN
                {
                    int max = m[p++]; int len = m[p++];
                    prm.Type = max == 4 ? new SqlType(TK.SmallDateTime) : SqlType.DateTime;
                    prm.Value = len == 0 ? null : len == 4 ? DateTime4(m, p) : DateTime8(m, p);
                    p += len; break;
                }
            case 0x6A: case 0x6C: // DECIMALN / NUMERICN
                {
                    p++; byte prec = m[p++], scale = m[p++]; int len = m[p++];
                    prm.Type = new SqlType(type == 0x6A ? TK.Decimal : TK.Numeric, 0, prec, scale);
                    if (len == 0) prm.Value = null;
                    else
                    {
                        bool pos = m[p] == 1;
                        var mag = new System.Numerics.BigInteger(m.AsSpan(p + 1, len - 1), isUnsigned: true, isBigEndian: false);
                        // The magnitude goes through a .NET decimal before it is scaled, so a
                        // value with more than about 28 digits throws an OverflowException here,
                        // whereas SQL Server accepts decimal and numeric parameters of up to 38
                        // digits.
                        var d = (decimal)mag;
                        for (int i = 0; i < scale; i++) d /= 10;
                        prm.Value = pos ? d : -d;
                    }
                    p += len; break;
                }
            case 0x24: // GUID
                {
                    p++; int len = m[p++];
                    prm.Type = SqlType.Guid;
                    prm.Value = len == 0 ? null : new Guid(m.AsSpan(p, 16));
                    p += len; break;
                }
            case 0x28: // DATEN
                {
                    int len = m[p++]; prm.Type = new SqlType(TK.Date);
                    prm.Value = len == 0 ? null : DateTime.MinValue.AddDays(m[p] | (m[p + 1] << 8) | (m[p + 2] << 16));
                    p += len; break;
                }
            case 0x29: case 0x2A: case 0x2B: // TIMEN, DATETIME2N, DATETIMEOFFSETN
                {
                    byte scale = m[p++]; int len = m[p++];
                    // A datetimeoffset parameter is given the datetime2 type here. Below, it
                    // becomes a DateTime: the offset minutes are added to the time and then
                    // dropped. SQL Server keeps such a value as datetimeoffset, offset included.
                    prm.Type = type == 0x29 ? new SqlType(TK.Time) : new SqlType(TK.DateTime2);
                    if (len == 0) { prm.Value = null; break; }
                    int tlen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    ulong t = 0; for (int i = 0; i < tlen; i++) t |= (ulong)m[p + i] << (8 * i);
                    long ticks = (long)t; for (int i = scale; i < 7; i++) ticks *= 10;
                    if (type == 0x29) prm.Value = new TimeSpan(ticks);
                    else
                    {
                        int dp = p + tlen;
                        int days = m[dp] | (m[dp + 1] << 8) | (m[dp + 2] << 16);
                        var dt = DateTime.MinValue.AddDays(days).AddTicks(ticks);
                        if (type == 0x2B)
                        {
                            short offMin = BinaryPrimitives.ReadInt16LittleEndian(m.AsSpan(dp + 3));
                            dt = dt.AddMinutes(offMin);
                        }
                        prm.Value = dt;
                    }
                    p += len; break;
                }

            // ushort-length types
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                {
                    int max = BinaryPrimitives.ReadUInt16LittleEndian(m.AsSpan(p)); p += 2;
                    byte[] coll = null;
                    if (type is 0xE7 or 0xEF or 0xA7 or 0xAF) { coll = m.AsSpan(p, 5).ToArray(); p += 5; }
                    byte[] data;
                    if (max == 0xFFFF) data = ReadPlp(m, ref p);
                    else
                    {
                        int len = BinaryPrimitives.ReadUInt16LittleEndian(m.AsSpan(p)); p += 2;
                        if (len == 0xFFFF) data = null; else { data = m.AsSpan(p, len).ToArray(); p += len; }
                    }
                    bool unicode = type is 0xE7 or 0xEF;
                    int chars = max == 0xFFFF ? -1 : unicode ? max / 2 : max;
                    prm.Type = type switch
                    {
                        0xE7 => new SqlType(TK.NVarChar, chars), 0xEF => new SqlType(TK.NChar, chars),
                        0xA7 => new SqlType(TK.VarChar, chars), 0xAF => new SqlType(TK.Char, chars),
                        0xA5 => new SqlType(TK.VarBinary, chars), _ => new SqlType(TK.Binary, chars)
                    };
                    if (data == null) prm.Value = null;
                    else if (unicode) prm.Value = Encoding.Unicode.GetString(data);
                    else if (coll != null) prm.Value = Enc(coll).GetString(data);
                    else prm.Value = data;
                    break;
                }

            // long-length types
            case 0x23: case 0x63: case 0x22: // TEXT, NTEXT, IMAGE
                {
                    p += 4; // max length
                    byte[] coll = null;
                    if (type != 0x22) { coll = m.AsSpan(p, 5).ToArray(); p += 5; }
                    int len = BinaryPrimitives.ReadInt32LittleEndian(m.AsSpan(p)); p += 4;
                    byte[] data = null;
                    if (len >= 0) { data = m.AsSpan(p, len).ToArray(); p += len; }
                    prm.Type = type switch { 0x23 => new SqlType(TK.Text, -1), 0x63 => new SqlType(TK.NText, -1), _ => new SqlType(TK.Image, -1) };
                    prm.Value = data == null ? null : type == 0x63 ? Encoding.Unicode.GetString(data) : type == 0x23 ? Enc(coll).GetString(data) : data;
                    break;
                }
            case 0xF1: // XML
                {
                    byte schemaPresent = m[p++];
                    if (schemaPresent != 0)
                    {
                        int l1 = m[p++]; p += l1 * 2; int l2 = m[p++]; p += l2 * 2;
                        int l3 = BinaryPrimitives.ReadUInt16LittleEndian(m.AsSpan(p)); p += 2 + l3 * 2;
                    }
                    var data = ReadPlp(m, ref p);
                    prm.Type = new SqlType(TK.Xml, -1);
                    prm.Value = data == null ? null : Encoding.Unicode.GetString(data);
                    break;
                }
            default:
                // Type tokens with no case above, such as those of table-valued and sql_variant
                // parameters, fail with error 8016, while SQL Server accepts them.
                throw new SqlError(8016, $"The stand-in cannot read RPC parameter type 0x{type:X2} ({prm.Name}).");
        }
        return prm;
    }

    static byte[] ReadPlp(byte[] m, ref int p)
    {
        ulong total = BinaryPrimitives.ReadUInt64LittleEndian(m.AsSpan(p)); p += 8;
        if (total == 0xFFFFFFFFFFFFFFFF) return null;
        var ms = new MemoryStream();
        while (true)
        {
            int chunk = (int)BinaryPrimitives.ReadUInt32LittleEndian(m.AsSpan(p)); p += 4;
            if (chunk == 0) break;
            ms.Write(m, p, chunk); p += chunk;
        }
        return ms.ToArray();
    }

    static decimal Money8(byte[] m, int p)
    {
        long hi = BinaryPrimitives.ReadInt32LittleEndian(m.AsSpan(p));
        uint lo = BinaryPrimitives.ReadUInt32LittleEndian(m.AsSpan(p + 4));
        return ((hi << 32) | lo) / 10000m;
    }

    static DateTime DateTime8(byte[] m, int p)
    {
        int days = BinaryPrimitives.ReadInt32LittleEndian(m.AsSpan(p));
        uint t = BinaryPrimitives.ReadUInt32LittleEndian(m.AsSpan(p + 4));
        return new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(t * (TimeSpan.TicksPerSecond / 300.0)));
    }

    static DateTime DateTime4(byte[] m, int p)
    {
        int days = BinaryPrimitives.ReadUInt16LittleEndian(m.AsSpan(p));
        int mins = BinaryPrimitives.ReadUInt16LittleEndian(m.AsSpan(p + 2));
        return new DateTime(1900, 1, 1).AddDays(days).AddMinutes(mins);
    }
}

public sealed class RpcParam
{
    public string Name;
    public SqlType Type;
    public object Value;
    public bool Output;
}
