// SQL Server stand-in: one client connection speaking TDS 7.x (PRELOGIN without TLS, LOGIN7 with a SQL login,
// SQL batches, RPC (sp_executesql and procedures by name), transaction manager requests, attention).
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Text;
using SqlServerStandIn.Engine;

namespace SqlServerStandIn.Tds;

/// <summary>
/// Serves one TCP connection. Run reads whole TDS messages and hands each to a handler, which
/// writes tokens into the shared TdsWriter and sends them as packets of the negotiated size. Login
/// creates the engine Session, and the batch, RPC and transaction handlers need it first. As the
/// IResultSink, this class also turns the engine's result sets, messages and done counts into
/// response tokens.
/// </summary>
public sealed class TdsSession : IResultSink
{
    readonly TcpClient client;
    readonly NetworkStream net;
    readonly ServerOptions opts;
    readonly int spid;
    int packetSize = 4096;
    byte packetId;
    readonly TdsWriter w = new();
    Session engine;
    bool inRpc;
    byte lastStatus;

    static readonly bool Dump = Environment.GetEnvironmentVariable("SQLSTANDIN_DUMP") == "1";

    public TdsSession(TcpClient client, ServerOptions opts, int spid)
    {
        this.client = client; this.opts = opts; this.spid = spid;
        client.NoDelay = true;
        net = client.GetStream();
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, msg) = ReadMessage();
                if (type < 0) break;
                Handle(type, msg);
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        catch (Exception ex) { Log.Write($"[{spid}] session error: {ex}"); }
        finally
        {
            try { engine?.Close(); } catch { }
            try { client.Close(); } catch { }
            Log.Verbose($"[{spid}] closed");
        }
    }

    // ---------------- framing ----------------

    (int type, byte[] data) ReadMessage()
    {
        var buf = new MemoryStream();
        var hdr = new byte[8];
        int type = -1;
        bool first = true;
        while (true)
        {
            if (!ReadFull(hdr, 8)) return (-1, null);
            type = hdr[0];
            byte status = hdr[1];
            if (first) { lastStatus = status; first = false; }
            int len = (hdr[2] << 8) | hdr[3];
            var body = new byte[len - 8];
            if (!ReadFull(body, body.Length)) return (-1, null);
            buf.Write(body, 0, body.Length);
            if ((status & 0x01) != 0) break;
        }
        return (type, buf.ToArray());
    }

    bool ReadFull(byte[] b, int n)
    {
        int off = 0;
        while (off < n)
        {
            int r = net.Read(b, off, n - off);
            if (r <= 0) return false;
            off += r;
        }
        return true;
    }

    void Send(byte type = 0x04)
    {
        var data = w.ToArray();
        w.Clear();
        if (Dump) Log.Write($"[{spid}] response {data.Length} bytes: {Convert.ToHexString(data, 0, Math.Min(data.Length, 600))}");
        int max = packetSize - 8;
        int off = 0;
        var outBuf = new MemoryStream();
        do
        {
            int n = Math.Min(max, data.Length - off);
            bool last = off + n >= data.Length;
            outBuf.WriteByte(type);
            outBuf.WriteByte(last ? (byte)1 : (byte)0);
            outBuf.WriteByte((byte)((n + 8) >> 8)); outBuf.WriteByte((byte)(n + 8));
            outBuf.WriteByte((byte)(spid >> 8)); outBuf.WriteByte((byte)spid);
            outBuf.WriteByte(++packetId); outBuf.WriteByte(0);
            outBuf.Write(data, off, n);
            off += n;
        } while (off < data.Length);
        var bytes = outBuf.ToArray();
        net.Write(bytes, 0, bytes.Length);
        net.Flush();
    }

    // ---------------- dispatch ----------------

    void Handle(int type, byte[] msg)
    {
        switch (type)
        {
            case 0x12: PreLogin(msg); break;
            case 0x10: Login(msg); break;
            case 0x01: Batch(msg); break;
            case 0x03: Rpc(msg); break;
            case 0x0E: TransactionManager(msg); break;
            case 0x06: // attention: everything is answered already
                w.Done(0xFD, TdsWriter.DONE_ATTN, 0, 0); Send(); break;
            default:
                Log.Write($"[{spid}] unsupported packet type 0x{type:X2}");
                ErrorMessage(new SqlError(40000, $"The stand-in does not support TDS message type 0x{type:X2}."));
                w.Done(0xFD, TdsWriter.DONE_ERROR, 0, 0); Send(); break;
        }
    }

    void PreLogin(byte[] msg)
    {
        // options the client sent are read only to log them; the answer: no encryption, no MARS
        int i = 0;
        while (i < msg.Length && msg[i] != 0xFF)
        {
            byte tok = msg[i]; int off = (msg[i + 1] << 8) | msg[i + 2]; int len = (msg[i + 3] << 8) | msg[i + 4];
            if (tok == 1 && len > 0) Log.Verbose($"[{spid}] prelogin encryption={msg[off]}");
            i += 5;
        }
        // A client whose connection requires encryption cannot get past this reply, whereas SQL
        // Server would set up TLS for it.
        var opts = new (byte tok, byte[] data)[]
        {
            (0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }),
            (1, new byte[] { 2 }),      // ENCRYPT_NOT_SUP
            (2, new byte[] { 0 }),
            (3, Array.Empty<byte>()),
            (4, new byte[] { 0 }),
        };
        int hdrLen = opts.Length * 5 + 1, pos = hdrLen;
        foreach (var o in opts)
        {
            w.U8(o.tok); w.U8((byte)(pos >> 8)); w.U8((byte)pos); w.U8((byte)(o.data.Length >> 8)); w.U8((byte)o.data.Length);
            pos += o.data.Length;
        }
        w.U8(0xFF);
        foreach (var o in opts) w.Bytes(o.data);
        Send();
    }

    static string Str(byte[] msg, int offPos)
    {
        int off = BinaryPrimitives.ReadUInt16LittleEndian(msg.AsSpan(offPos));
        int len = BinaryPrimitives.ReadUInt16LittleEndian(msg.AsSpan(offPos + 2));
        return len == 0 ? "" : Encoding.Unicode.GetString(msg, off, len * 2);
    }

    void Login(byte[] msg)
    {
        uint tdsVersion = BinaryPrimitives.ReadUInt32LittleEndian(msg.AsSpan(4));
        int reqPacket = (int)BinaryPrimitives.ReadUInt32LittleEndian(msg.AsSpan(8));
        string host = Str(msg, 36), user = Str(msg, 40), app = Str(msg, 48), db = Str(msg, 68);
        int pwOff = BinaryPrimitives.ReadUInt16LittleEndian(msg.AsSpan(44)), pwLen = BinaryPrimitives.ReadUInt16LittleEndian(msg.AsSpan(46));
        var pw = new byte[pwLen * 2];
        for (int i = 0; i < pw.Length; i++)
        {
            byte b = (byte)(msg[pwOff + i] ^ 0xA5);
            pw[i] = (byte)((b << 4) | (b >> 4));
        }
        string password = Encoding.Unicode.GetString(pw);
        Log.Verbose($"[{spid}] login user={user} db={db} app={app} host={host} tds=0x{tdsVersion:X8} packet={reqPacket}");

        if (opts.User != null && (!string.Equals(user, opts.User, StringComparison.OrdinalIgnoreCase) || password != (opts.Password ?? "")))
        {
            ErrorMessage(new SqlError(18456, $"Login failed for user '{user}'.", 14));
            w.Done(0xFD, TdsWriter.DONE_ERROR, 0, 0); Send();
            return;
        }
        if (user.Length == 0)
        {
            ErrorMessage(new SqlError(18456, "Login failed for user ''. (Integrated security is not supported by the stand-in; use a SQL login.)", 14));
            w.Done(0xFD, TdsWriter.DONE_ERROR, 0, 0); Send();
            return;
        }
        engine = new Session(opts, spid);
        try
        {
            engine.Open(string.IsNullOrEmpty(db) ? "master" : db);
        }
        catch (SqlError e)
        {
            ErrorMessage(e);
            w.Done(0xFD, TdsWriter.DONE_ERROR, 0, 0); Send();
            engine = null;
            return;
        }
        if (reqPacket >= 512 && reqPacket <= 32767) packetSize = reqPacket;
        else if (reqPacket == 0) packetSize = 4096;
        uint ack = tdsVersion >= 0x74000004u ? 0x74000004u : tdsVersion >= 0x730B0003u ? 0x730B0003u : 0x72090002u;
        w.EnvChange(1, engine.Database, "master");
        w.Message(false, 5701, 2, 0, $"Changed database context to '{engine.Database}'.", opts.ServerName, "", 1);
        w.EnvChangeBytes(7, TdsWriter.Collation, null);
        w.EnvChange(2, "us_english", "");
        w.LoginAck(ack);
        // Any requested feature extensions get an acknowledgement with only its terminator, so the
        // client sees none of them as supported, unlike SQL Server, which acknowledges the ones it
        // implements.
        if ((msg[27] & 0x10) != 0) w.FeatureExtAckEnd();
        w.EnvChange(4, packetSize.ToString(), "4096");
        w.Done(0xFD, 0, 0, 0);
        Send();
    }

    /// <summary>Skips ALL_HEADERS; resets the session when the client asks for it.</summary>
    int Headers(byte[] msg)
    {
        if ((lastStatus & 0x18) != 0 && engine != null)
        {
            string before = engine.Database;
            engine.Reset((lastStatus & 0x10) != 0);
            if (!string.Equals(before, engine.Database, StringComparison.Ordinal)) w.EnvChange(1, engine.Database, before);
        }
        if (msg.Length < 4) return 0;
        int total = (int)BinaryPrimitives.ReadUInt32LittleEndian(msg);
        if (total >= 4 && total <= msg.Length && total < 1024) return total;
        return 0;
    }

    bool NeedLogin()
    {
        if (engine != null) return false;
        ErrorMessage(new SqlError(18456, "Not logged in."));
        w.Done(0xFD, TdsWriter.DONE_ERROR, 0, 0); Send();
        return true;
    }

    void Batch(byte[] msg)
    {
        if (NeedLogin()) return;
        int off = Headers(msg);
        string sql = Encoding.Unicode.GetString(msg, off, msg.Length - off);
        Log.Verbose($"[{spid}] batch: {sql}");
        inRpc = false;
        doneCount = 0;
        engine.ExecuteBatch(sql, null, this);
        FinishDone(0xFD);
        Send();
    }

    void Rpc(byte[] msg)
    {
        if (NeedLogin()) return;
        int pos = Headers(msg);
        inRpc = true;
        rpcError = false;
        while (pos < msg.Length)
        {
            string name;
            int nameLen = BinaryPrimitives.ReadUInt16LittleEndian(msg.AsSpan(pos)); pos += 2;
            if (nameLen == 0xFFFF)
            {
                int id = BinaryPrimitives.ReadUInt16LittleEndian(msg.AsSpan(pos)); pos += 2;
                name = id switch { 10 => "sp_executesql", 11 => "sp_prepare", 12 => "sp_execute", 13 => "sp_prepexec", 15 => "sp_unprepare", _ => "sp_id" + id };
            }
            else { name = Encoding.Unicode.GetString(msg, pos, nameLen * 2); pos += nameLen * 2; }
            pos += 2; // option flags
            var ps = new List<RpcParam>();
            while (pos < msg.Length && msg[pos] != 0x80 && msg[pos] != 0xFF)
                ps.Add(RpcReader.ReadParam(msg, ref pos));
            Log.Verbose($"[{spid}] rpc {name}: " + string.Join(", ", ps.Select(p => $"{p.Name} {p.Type}={p.Value}")));
            doneCount = 0;
            returnStatusSent = false;
            engine.ExecuteRpc(name, ps, this);
            if (!returnStatusSent) w.ReturnStatus(0);
            bool more = pos < msg.Length;
            if (more) pos++; // batch separator
            w.Done(0xFE, (ushort)((more ? TdsWriter.DONE_MORE : 0) | (rpcError ? TdsWriter.DONE_ERROR : 0)), 0, 0);
            rpcError = false;
        }
        Send();
    }

    void TransactionManager(byte[] msg)
    {
        if (NeedLogin()) return;
        int pos = Headers(msg);
        int req = BinaryPrimitives.ReadUInt16LittleEndian(msg.AsSpan(pos)); pos += 2;
        inRpc = false;
        Log.Verbose($"[{spid}] transaction manager request {req}");
        try
        {
            switch (req)
            {
                case 5: engine.BeginTran(this); break;
                case 7: engine.Commit(this); if (pos < msg.Length && BeginAgain(msg, pos)) engine.BeginTran(this); break;
                case 8: engine.Rollback(this); if (pos < msg.Length && BeginAgain(msg, pos)) engine.BeginTran(this); break;
                // A save request only gets a DONE here and marks no savepoint, unlike SQL Server,
                // which records one that a later rollback can return to.
                case 9: break; // save transaction
                // Distributed-transaction requests, such as getting the coordinator address or
                // promoting a transaction, end here with error 40000, whereas SQL Server handles
                // them.
                default: throw new SqlError(40000, $"Transaction manager request {req} is not supported by the stand-in.");
            }
            w.Done(0xFD, 0, 0, 0);
        }
        catch (SqlError e)
        {
            ErrorMessage(e);
            w.Done(0xFD, TdsWriter.DONE_ERROR, 0, 0);
        }
        Send();
    }

    static bool BeginAgain(byte[] msg, int pos)
    {
        // commit/rollback payload: B_VARCHAR name, flags (0x01 = begin a new transaction)
        int nameLen = msg[pos]; pos += 1 + nameLen * 2;
        return pos < msg.Length && (msg[pos] & 0x01) != 0;
    }

    // ---------------- IResultSink ----------------

    int doneCount;
    bool rpcError;

    public void ResultSet(List<Column> cols, List<object[]> rows)
    {
        w.ColMetadata(cols);
        foreach (var r in rows) w.Row(cols, r);
        if (w.Length > 1 << 20) FlushPartial();
    }

    public void Done(ushort curCmd, long count, bool hasCount, bool error)
    {
        w.Done(inRpc ? (byte)0xFF : (byte)0xFD,
            (ushort)(TdsWriter.DONE_MORE | (hasCount ? TdsWriter.DONE_COUNT : 0) | (error ? TdsWriter.DONE_ERROR : 0) | (engine.InTransaction ? TdsWriter.DONE_INXACT : 0)),
            curCmd, hasCount ? count : 0);
        doneCount++;
        if (error) rpcError = true;
    }

    void FinishDone(byte token)
    {
        // the final DONE of a batch: no DONE_MORE
        w.Done(token, (ushort)(engine.InTransaction ? TdsWriter.DONE_INXACT : 0), 0, 0);
    }

    void FlushPartial()
    {
        // send what is ready as full packets (not the last one of the message)
        var data = w.ToArray();
        int max = packetSize - 8;
        int full = data.Length / max * max;
        if (full == data.Length) full -= max;
        if (full <= 0) return;
        var outBuf = new MemoryStream();
        for (int off = 0; off < full; off += max)
        {
            outBuf.WriteByte(0x04); outBuf.WriteByte(0);
            outBuf.WriteByte((byte)(packetSize >> 8)); outBuf.WriteByte((byte)packetSize);
            outBuf.WriteByte((byte)(spid >> 8)); outBuf.WriteByte((byte)spid);
            outBuf.WriteByte(++packetId); outBuf.WriteByte(0);
            outBuf.Write(data, off, max);
        }
        var bytes = outBuf.ToArray();
        net.Write(bytes, 0, bytes.Length);
        w.Clear();
        w.Bytes(data.AsSpan(full));
    }

    public void Message(bool error, SqlError e, int line)
    {
        if (error) Log.Verbose($"[{spid}] error {e.Number}: {e.Message}");
        w.Message(error, e.Number, 1, error ? e.Class : (byte)0, e.Message, opts.ServerName, "", line);
    }

    void ErrorMessage(SqlError e) => Message(true, e, 1);

    bool returnStatusSent;

    public void ReturnStatus(int value) { w.ReturnStatus(value); returnStatusSent = true; }

    public void ReturnValue(int ordinal, string name, SqlType type, object value) => w.ReturnValue(ordinal, name, type, value);

    public void EnvDatabase(string newDb, string oldDb)
    {
        w.EnvChange(1, newDb, oldDb);
        w.Message(false, 5701, 1, 0, $"Changed database context to '{newDb}'.", opts.ServerName, "", 1);
    }

    public void EnvTransaction(byte type, long descriptor)
    {
        var d = BitConverter.GetBytes(descriptor);
        if (type == 8) w.EnvChangeBytes(8, d, null);
        else w.EnvChangeBytes(type, null, d);
    }
}
