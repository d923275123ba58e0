// Stand-in for the vendor's POS cloud service and its sign-in (PosApiClient, AuthenticationService; the program
// points GlobalSettings at it with the user settings "PosServer" = <server>/pos and "PosIdentityServer" = <server>/pos-id).
//   POST /pos-id/connect/token   password grant (Pos:Korisnik / Pos:Lozinka, default demo@norvovik.example / demo) or
//                                refresh_token grant → {access_token (a JWT with sub, email, name, tenantid, exp), refresh_token};
//                                a wrong login gets 400 invalid_grant
//   /pos/api/app/...             need a bearer token it issued (else 401):
//     POST fiskal-registracija/certificate/preuzmi {pib}   the certificate it keeps for that firm (404 when none)
//     GET  fiskal-registracija/certificate-valid/{pib}     whether it keeps a valid one, and until when
//   GET  /pos/api/app/pretplata/{pib}   (no sign-in) the firm's subscription: ALWAYS not active, so the program's
//                                       subscription check for fiscalisation never passes against it
// The certificates are the vendor's own for the firms it serves: one per firm, self-signed, made when it starts.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;

namespace Services.Pos;

public static class PosServis
{
    private record Firma(string Pib, string Naziv, string Mesto);

    private static readonly Firma[] Firme =
    {
        new("02000001", "Demo d.o.o.", "Podgorica"),
        new("03000002", "Kupac d.o.o.", "Nikšić")
    };

    private const string LozinkaSertifikata = "pos-demo";
    private static readonly ConcurrentDictionary<string, DateTime> Tokeni = new();
    private static readonly ConcurrentDictionary<string, string> Osvjezavanje = new();
    private static readonly Lazy<Dictionary<string, (string Base64, DateTime ValidTo, string Thumbprint)>> Sertifikati = new(NapraviSertifikate);

    public static void Mapiraj(WebApplication app)
    {
        var korisnik = app.Configuration["Pos:Korisnik"] ?? "demo@norvovik.example";
        var lozinka = app.Configuration["Pos:Lozinka"] ?? "demo";

        app.MapPost("/pos-id/connect/token", async (HttpRequest request) =>
        {
            var forma = await request.ReadFormAsync();
            var ime = (string)forma["username"];
            if (forma["grant_type"] == "password" && ime == korisnik && forma["password"] == lozinka)
            {
                return Results.Json(Token(ime));
            }

            if (forma["grant_type"] == "refresh_token" && Osvjezavanje.TryRemove((string)forma["refresh_token"] ?? "", out var vlasnik))
            {
                return Results.Json(Token(vlasnik));
            }

            return Results.Json(new { error = "invalid_grant", error_description = "Pogrešno korisničko ime ili lozinka" }, statusCode: 400);
        });

        var api = app.MapGroup("/pos/api/app/fiskal-registracija").AddEndpointFilter(async (kontekst, dalje) =>
        {
            var zaglavlje = kontekst.HttpContext.Request.Headers.Authorization.ToString();
            var token = zaglavlje.StartsWith("Bearer ") ? zaglavlje.Substring(7) : "";
            return Tokeni.TryGetValue(token, out var istice) && istice > DateTime.UtcNow ? await dalje(kontekst) : Results.Unauthorized();
        });
        api.MapPost("/certificate/preuzmi", (PreuzmiUlaz ulaz) =>
        {
            if (ulaz?.Pib == null || !Sertifikati.Value.TryGetValue(ulaz.Pib, out var s))
            {
                return Results.NotFound();
            }

            var firma = Firme.First(f => f.Pib == ulaz.Pib);
            return Results.Json(new { id = ulaz.Pib, thumbprint = s.Thumbprint, base64 = s.Base64, fileName = (string)null, password = LozinkaSertifikata, validTo = s.ValidTo, stamp = false, pib = ulaz.Pib, name = firma.Naziv });
        });
        api.MapGet("/certificate-valid/{pib}", (string pib) =>
        {
            if (!Sertifikati.Value.TryGetValue(pib, out var s))
            {
                return Results.NotFound();
            }

            return Results.Json(new { id = pib, valid = s.ValidTo > DateTime.Now, validTo = s.ValidTo, stamp = false, pib, name = Firme.First(f => f.Pib == pib).Naziv });
        });

        app.MapGet("/pos/api/app/pretplata/{pib}", (string pib) =>
        {
            var firma = Firme.FirstOrDefault(f => f.Pib == pib);
            return Results.Json(new
            {
                tenantId = (string)null,
                firmaNaziv = firma?.Naziv,
                firmaMesto = firma?.Mesto,
                poruka = "Pretplata nije aktivna",
                pib,
                aktivna = false,
                dug = 0m,
                validanDo = (DateTime?)null
            });
        });
    }

    public class PreuzmiUlaz
    {
        public string Pib { get; set; }
    }

    private static object Token(string ime)
    {
        var istice = DateTime.UtcNow.AddHours(1);
        string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        var zaglavlje = B64(JsonSerializer.Serialize(new { alg = "HS256", typ = "JWT" }));
        var tijelo = B64(JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["sub"] = "1f0c2a4e-0000-4000-8000-000000000001", ["email"] = ime, ["name"] = ime, ["tenantid"] = "",
            ["role"] = "admin", ["exp"] = new DateTimeOffset(istice).ToUnixTimeSeconds(), ["iat"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds()
        }));
        // The token is signed with a fresh random key that is then discarded, so its signature can
        // never be checked. It counts as valid only through its entry in Tokeni, whereas a JWT
        // from a real issuer can be verified with that issuer's key.
        using var hmac = new HMACSHA256(RandomNumberGenerator.GetBytes(32));
        var potpis = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(zaglavlje + "." + tijelo))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        var token = zaglavlje + "." + tijelo + "." + potpis;
        Tokeni[token] = istice;
        var osvjezi = Guid.NewGuid().ToString("N");
        Osvjezavanje[osvjezi] = ime;
        return new { access_token = token, refresh_token = osvjezi, token_type = "Bearer", expires_in = 3600 };
    }

    private static Dictionary<string, (string, DateTime, string)> NapraviSertifikate()
    {
        var rezultat = new Dictionary<string, (string, DateTime, string)>();
        foreach (var f in Firme)
        {
            using var rsa = RSA.Create(2048);
            var ime = new X500DistinguishedNameBuilder();
            ime.AddCountryOrRegion("ME");
            ime.Add("2.5.4.97", "VATME-" + f.Pib);
            ime.AddCommonName(f.Naziv);
            var zahtjev = new CertificateRequest(ime.Build(), rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            using var cert = zahtjev.CreateSelfSigned(DateTimeOffset.Now.Date.AddDays(-1), DateTimeOffset.Now.Date.AddYears(2));
            var pfx = cert.ExportPkcs12(Pkcs12ExportPbeParameters.Pkcs12TripleDesSha1, LozinkaSertifikata);
            rezultat[f.Pib] = (Convert.ToBase64String(pfx), cert.NotAfter, cert.Thumbprint);
        }

        return rezultat;
    }
}
