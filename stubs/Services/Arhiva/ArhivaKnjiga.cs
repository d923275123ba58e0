// Stand-in for the vendor's archive service (IArhivaServiceClient, ledger and VAT part), which the archiving at
// the menu's start (Command.ArhivirajGlavnuKnjigu: Arhiva/ArhivaGk, Arhiva/ArhivaPdv) sends to. It keeps the
// journals (PrometBrDto with their lines) by firm code, year and journal number, and the VAT books (PdvKnjiga: the
// month's Ura, Ira and return) by firm code, year and month, in memory, as the JSON it receives.
//   POST /api/nalog/arhiva   a list of journals: each replaces the one it holds under the same key
//   POST /api/nalog          one journal: a new one is kept, one it holds already is refused (409, "DuplicateKey")
//   GET  /api/nalog?godina=&firmaId=   the journals of a firm (NorvovikFirmaId) and year
//   POST /api/pdv/arhiva, POST /api/pdv, GET /api/pdv?godina=&firmaId=&mesec=   the same for the VAT books
//   POST /api/email-log   the log of a mail sent through AWS SES or SendGrid (EmailLog), kept under a new id and
//                         written to the log (from, to, attachment, sender)
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

namespace Services.Arhiva;

public static class ArhivaKnjiga
{
    private static readonly ConcurrentDictionary<string, JsonObject> Nalozi = new();
    private static readonly ConcurrentDictionary<string, JsonObject> Pdv = new();
    private static readonly ConcurrentDictionary<string, JsonObject> EmailLogovi = new();

    private static string KljucNaloga(JsonObject n) => $"{(string)n["firmaSifra"]}|{(int?)n["godina"]}|{(string)n["nalog"]}";
    private static string KljucPdv(JsonObject p) => $"{(string)p["firmaSifra"]}|{(int?)p["godina"]}|{(int?)p["mesec"]}";

    public static void Mapiraj(WebApplication app)
    {
        app.MapPost("/api/nalog/arhiva", (JsonArray lista) => Arhiviraj(Nalozi, lista, KljucNaloga));
        app.MapPost("/api/nalog", (JsonObject nalog) => Kreiraj(Nalozi, nalog, KljucNaloga));
        app.MapGet("/api/nalog", (int godina, long firmaId) =>
            Results.Text(new JsonArray(Nalozi.Values
                .Where(n => (int?)n["godina"] == godina && (long?)n["norvovikFirmaId"] == firmaId)
                .OrderBy(n => (string)n["datum"]).ThenBy(n => (string)n["nalog"])
                .Select(n => n.DeepClone()).ToArray()).ToJsonString(), "application/json"));

        app.MapPost("/api/email-log", (JsonObject log) =>
        {
            log["id"] = Guid.NewGuid().ToString("N");
            EmailLogovi[(string)log["id"]] = log;
            app.Logger.LogInformation("Email log: from {From} to {To}, attachment {Attachment}, sender {Sender}",
                (string)log["fromAddress"], (string)log["toAddress"], (string)log["attachment"], (string)log["senderService"]);
            return Results.Ok();
        });

        app.MapPost("/api/pdv/arhiva", (JsonArray lista) => Arhiviraj(Pdv, lista, KljucPdv));
        app.MapPost("/api/pdv", (JsonObject knjiga) => Kreiraj(Pdv, knjiga, KljucPdv));
        app.MapGet("/api/pdv", (int godina, long firmaId, int mesec) =>
        {
            var knjiga = Pdv.Values.FirstOrDefault(p => (int?)p["godina"] == godina && (long?)p["norvovikFirmaId"] == firmaId && (int?)p["mesec"] == mesec);
            return knjiga == null ? Results.NotFound() : Results.Text(knjiga.ToJsonString(), "application/json");
        });
    }

    private static IResult Arhiviraj(ConcurrentDictionary<string, JsonObject> skladiste, JsonArray lista, Func<JsonObject, string> kljuc)
    {
        var broj = 0;
        foreach (var stavka in lista.OfType<JsonObject>())
        {
            var zapis = (JsonObject)stavka.DeepClone();
            var k = kljuc(zapis);
            zapis["id"] = skladiste.TryGetValue(k, out var stari) ? (string)stari["id"] : Guid.NewGuid().ToString("N");
            skladiste[k] = zapis;
            broj++;
        }

        return Results.Json(new { id = (string)null, count = broj });
    }

    private static IResult Kreiraj(ConcurrentDictionary<string, JsonObject> skladiste, JsonObject zapis, Func<JsonObject, string> kljuc)
    {
        var k = kljuc(zapis);
        zapis["id"] = Guid.NewGuid().ToString("N");
        if (!skladiste.TryAdd(k, zapis))
        {
            return Results.Text($"DuplicateKey: {k} je već arhiviran", statusCode: 409);
        }

        return Results.Json(new { id = (string)zapis["id"], count = 1 });
    }
}
