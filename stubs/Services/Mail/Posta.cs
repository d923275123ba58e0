// Stand-in for the mail servers Norvovik sends through: an SMTP receiver (System.Net.Mail's SMTP
// path and the AWS SES stand-in, which hands it the raw message) and the SendGrid v3 API
// (POST /v3/mail/send, GET /v3/messages). Every message received is stored as an .eml file in the
// folder Mail:Folder (default "mail" under the working folder). The SMTP receiver listens on
// 127.0.0.1:Smtp:Port (run.sh passes it); it takes any sender and recipient and asks for no login.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace Services.Mail;

public class Postanski
{
    private readonly object _brava = new();
    private readonly List<object> _sendGrid = new();

    public Postanski(IConfiguration konfiguracija)
    {
        Folder = Path.GetFullPath(konfiguracija["Mail:Folder"] ?? "mail");
        Directory.CreateDirectory(Folder);
    }

    public string Folder { get; }

    /// <summary>Stores one message; returns the file name without extension (the message id).</summary>
    public string Sacuvaj(byte[] poruka)
    {
        var id = DateTime.Now.ToString("yyyyMMdd-HHmmss") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        File.WriteAllBytes(Path.Combine(Folder, id + ".eml"), poruka);
        return id;
    }

    public void ZapamtiSendGrid(object poruka)
    {
        lock (_brava) _sendGrid.Add(poruka);
    }

    public List<object> SendGridPoruke()
    {
        lock (_brava) return _sendGrid.ToList();
    }
}

public class SmtpPrijemnik : BackgroundService
{
    private readonly Postanski _posta;
    private readonly int _port;
    private readonly ILogger<SmtpPrijemnik> _log;

    public SmtpPrijemnik(Postanski posta, IConfiguration konfiguracija, ILogger<SmtpPrijemnik> log)
    {
        _posta = posta;
        _port = int.Parse(konfiguracija["Smtp:Port"] ?? "2525");
        _log = log;
    }

    protected override async Task ExecuteAsync(CancellationToken stop)
    {
        var slusalac = new TcpListener(IPAddress.Loopback, _port);
        slusalac.Start();
        _log.LogInformation("SMTP receiver on 127.0.0.1:{Port}, messages in {Folder}", _port, _posta.Folder);
        using var reg = stop.Register(slusalac.Stop);
        while (!stop.IsCancellationRequested)
        {
            TcpClient klijent;
            try { klijent = await slusalac.AcceptTcpClientAsync(stop); }
            catch (Exception) { break; }
            _ = Task.Run(() => Razgovor(klijent));
        }
    }

    private async Task Razgovor(TcpClient klijent)
    {
        using (klijent)
        {
            try
            {
                var mreza = klijent.GetStream();
                var citac = new StreamReader(mreza, Encoding.Latin1);
                var pisac = new StreamWriter(mreza, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                await pisac.WriteLineAsync("220 127.0.0.1 Norvovik SMTP stand-in");
                string linija;
                while ((linija = await citac.ReadLineAsync()) != null)
                {
                    var komanda = linija.Length >= 4 ? linija.Substring(0, 4).ToUpperInvariant() : linija.ToUpperInvariant();
                    // Any command other than EHLO, DATA and QUIT gets 250 OK, unknown ones
                    // included, and DATA is taken even without an earlier MAIL FROM or RCPT TO; a
                    // server that keeps to RFC 5321 answers an unknown command with 500 or 502 and
                    // a command out of sequence with 503.
                    switch (komanda)
                    {
                        case "EHLO":
                            await pisac.WriteLineAsync("250-127.0.0.1");
                            await pisac.WriteLineAsync("250 8BITMIME");
                            break;
                        case "DATA":
                            await pisac.WriteLineAsync("354 End data with <CR><LF>.<CR><LF>");
                            var telo = new StringBuilder();
                            string red;
                            while ((red = await citac.ReadLineAsync()) != null && red != ".")
                                telo.Append(red.StartsWith("..") ? red.Substring(1) : red).Append("\r\n");
                            var id = _posta.Sacuvaj(Encoding.Latin1.GetBytes(telo.ToString()));
                            await pisac.WriteLineAsync("250 OK queued as " + id);
                            break;
                        case "QUIT":
                            await pisac.WriteLineAsync("221 Bye");
                            return;
                        default:
                            // HELO, MAIL FROM, RCPT TO, RSET, NOOP: all accepted.
                            await pisac.WriteLineAsync("250 OK");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogWarning(ex, "SMTP session ended");
            }
        }
    }
}

public static class Posta
{
    public static void Registruj(WebApplicationBuilder builder)
    {
        builder.Services.AddSingleton<Postanski>();
        builder.Services.AddHostedService<SmtpPrijemnik>();
    }

    public static void Mapiraj(WebApplication app)
    {
        app.MapPost("/v3/mail/send", SendGridSlanje);
        // Every stored message is returned, whatever query or limit the request carries, whereas
        // SendGrid's email activity API filters and limits its answer by them.
        app.MapGet("/v3/messages", (Postanski posta) => Results.Json(new { messages = posta.SendGridPoruke() }));
    }

    /// <summary>Turns the SendGrid JSON into a MIME message and stores it like an SMTP one.</summary>
    private static async Task<IResult> SendGridSlanje(HttpRequest request, Postanski posta)
    {
        // Any non-empty bearer token passes here; SendGrid itself answers 401 to an API key it
        // does not recognise.
        if (!request.Headers.Authorization.ToString().StartsWith("Bearer ") || request.Headers.Authorization.ToString().Length <= 7)
            return Results.Json(new { errors = new[] { new { message = "The provided authorization grant is invalid, expired, or revoked", field = (string)null } } }, statusCode: 401);
        using var doc = await JsonDocument.ParseAsync(request.Body);
        var j = doc.RootElement;
        string Adresa(JsonElement e) => e.TryGetProperty("name", out var n) && n.GetString() is { Length: > 0 } ime
            ? "\"" + Rec(ime) + "\" <" + e.GetProperty("email").GetString() + ">"
            : e.GetProperty("email").GetString();
        var kome = new List<string>();
        var cc = new List<string>();
        foreach (var p in j.GetProperty("personalizations").EnumerateArray())
        {
            if (p.TryGetProperty("to", out var to)) kome.AddRange(to.EnumerateArray().Select(Adresa));
            if (p.TryGetProperty("cc", out var c)) cc.AddRange(c.EnumerateArray().Select(Adresa));
        }
        var od = Adresa(j.GetProperty("from"));
        var naslov = j.TryGetProperty("subject", out var s) ? s.GetString() : "";
        var granica = "=_" + Guid.NewGuid().ToString("N");
        var sb = new StringBuilder();
        sb.Append("From: ").Append(od).Append("\r\n");
        sb.Append("To: ").Append(string.Join(", ", kome)).Append("\r\n");
        if (cc.Count > 0) sb.Append("Cc: ").Append(string.Join(", ", cc)).Append("\r\n");
        if (j.TryGetProperty("reply_to", out var rt)) sb.Append("Reply-To: ").Append(Adresa(rt)).Append("\r\n");
        sb.Append("Subject: ").Append(Rec(naslov)).Append("\r\n");
        sb.Append("Date: ").Append(DateTime.UtcNow.ToString("r")).Append("\r\n");
        sb.Append("X-Mailer: SendGrid API stand-in\r\nMIME-Version: 1.0\r\n");
        sb.Append("Content-Type: multipart/mixed; boundary=\"").Append(granica).Append("\"\r\n\r\n");
        if (j.TryGetProperty("content", out var sadrzaj))
        {
            foreach (var c in sadrzaj.EnumerateArray())
                Deo(sb, granica, c.GetProperty("type").GetString() + "; charset=utf-8", null, Encoding.UTF8.GetBytes(c.GetProperty("value").GetString() ?? ""));
        }
        if (j.TryGetProperty("attachments", out var prilozi))
        {
            foreach (var a in prilozi.EnumerateArray())
            {
                var ime = a.GetProperty("filename").GetString();
                var tip = a.TryGetProperty("type", out var t) ? t.GetString() : "application/octet-stream";
                Deo(sb, granica, tip + "; name=\"" + ime + "\"", ime, Convert.FromBase64String(a.GetProperty("content").GetString() ?? ""));
            }
        }
        sb.Append("--").Append(granica).Append("--\r\n");
        var id = posta.Sacuvaj(Encoding.ASCII.GetBytes(sb.ToString()));
        // Each record is fixed as delivered with no opens or clicks, rather than the delivery
        // events SendGrid reports for a real message.
        posta.ZapamtiSendGrid(new
        {
            from_email = j.GetProperty("from").GetProperty("email").GetString(),
            msg_id = id,
            subject = naslov,
            to_email = string.Join(",", kome),
            status = "delivered",
            opens_count = 0,
            clicks_count = 0,
            last_event_time = DateTime.UtcNow
        });
        request.HttpContext.Response.Headers["X-Message-Id"] = id;
        return Results.StatusCode(202);
    }

    private static void Deo(StringBuilder sb, string granica, string tip, string prilog, byte[] sadrzaj)
    {
        sb.Append("--").Append(granica).Append("\r\n");
        sb.Append("Content-Type: ").Append(tip).Append("\r\n");
        sb.Append("Content-Transfer-Encoding: base64\r\n");
        if (prilog != null) sb.Append("Content-Disposition: attachment; filename=\"").Append(prilog).Append("\"\r\n");
        sb.Append("\r\n").Append(Convert.ToBase64String(sadrzaj, Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
    }

    /// <summary>An RFC 2047 encoded word for non-ASCII header text.</summary>
    private static string Rec(string tekst) =>
        tekst.All(c => c < 128) ? tekst : "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(tekst)) + "?=";
}
