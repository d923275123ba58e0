// Stand-in for the vendor's subscriber log service (Command.PosaljiNorvovikKorisnik through Norvovik.Log.Api; its
// address is the user setting "NorvovikLogerApiServer"). Every call needs an x-apikey header (the program sends its
// key Base64-encoded); without one it answers 401. x-firma carries the subscriber's code.
//   GET  /api/NorvovikKorisnik/{id}      the subscriber, or 404 while it is not registered
//   POST /api/NorvovikKorisnik           registers the subscriber with its firms and their years; each firm gets an
//                                        id (NorvovikFirmaId) and a RedGuid. Answers "OK", or "DUPLIKAT..." when a
//                                        firm of the same PIB is already registered to another subscriber
//   GET  /api/GetFirmeKontrol/{id}       the subscriber's firms as registered (ids, RedGuid, subscriber id)
//   POST /api/NorvovikFirma              registers one firm of a subscriber (again: the same one) and answers its id
//   POST /api/NorvovikFirmaGodine        keeps the yearly databases of firms by their id
// What it receives is kept in memory while it runs (JSON as received, with the ids it gave).
using System.Text.Json.Nodes;

namespace Services.NorvovikLog;

public static class LogServis
{
    private static readonly object Brava = new();
    private static readonly Dictionary<string, JsonObject> Korisnici = new();
    private static readonly List<JsonObject> Firme = new();
    private static long _sljedeciId = 100;

    public static void Mapiraj(WebApplication app)
    {
        var grupa = app.MapGroup("/api").AddEndpointFilter(async (kontekst, dalje) =>
            string.IsNullOrEmpty(kontekst.HttpContext.Request.Headers["x-apikey"]) ? Results.Unauthorized() : await dalje(kontekst));

        grupa.MapGet("/NorvovikKorisnik/{id}", (string id) =>
        {
            lock (Brava)
            {
                return Korisnici.TryGetValue(id, out var k) ? Results.Text(k.ToJsonString(), "application/json") : Results.NotFound();
            }
        });
        grupa.MapPost("/NorvovikKorisnik", async (HttpRequest request) =>
        {
            var korisnik = (JsonObject)await JsonNode.ParseAsync(request.Body);
            var id = (string)korisnik["Id"];
            var firme = (korisnik["Firme"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
            korisnik.Remove("Firme");
            lock (Brava)
            {
                var tudja = firme.Select(f => Firme.FirstOrDefault(x => !string.IsNullOrWhiteSpace((string)f["Pib"]) && (string)x["Pib"] == (string)f["Pib"] && (string)x["NorvovikKorisnikId"] != id))
                    .FirstOrDefault(x => x != null);
                if (tudja != null)
                {
                    return Results.Text($"DUPLIKAT: firma {(string)tudja["Naziv"]} (PIB {(string)tudja["Pib"]}) je prijavljena kod drugog korisnika");
                }

                korisnik["Aktiviran"] = true;
                Korisnici[id] = korisnik;
                foreach (var f in firme)
                {
                    Upisi(id, f);
                }
            }

            return Results.Text("OK");
        });
        grupa.MapGet("/GetFirmeKontrol/{id}", (string id) =>
        {
            lock (Brava)
            {
                if (!Korisnici.ContainsKey(id))
                {
                    return Results.NotFound();
                }

                var lista = new JsonArray(Firme.Where(f => (string)f["NorvovikKorisnikId"] == id).Select(f => f.DeepClone()).ToArray());
                return Results.Text(lista.ToJsonString(), "application/json");
            }
        });
        grupa.MapPost("/NorvovikFirma", async (HttpRequest request) =>
        {
            var firma = (JsonObject)await JsonNode.ParseAsync(request.Body);
            lock (Brava)
            {
                if (!Korisnici.ContainsKey((string)firma["NorvovikKorisnikId"] ?? ""))
                {
                    return Results.BadRequest("Nepoznat korisnik");
                }

                return Results.Json(Upisi((string)firma["NorvovikKorisnikId"], firma));
            }
        });
        grupa.MapPost("/NorvovikFirmaGodine", async (HttpRequest request) =>
        {
            var godine = (JsonArray)await JsonNode.ParseAsync(request.Body);
            lock (Brava)
            {
                foreach (var g in godine.OfType<JsonObject>())
                {
                    var firma = Firme.FirstOrDefault(f => (long)f["NorvovikFirmaId"] == ((long?)g["NorvovikFirmaId"] ?? 0));
                    if (firma == null)
                    {
                        continue;
                    }

                    var lista = firma["Godine"] as JsonArray ?? new JsonArray();
                    firma["Godine"] = lista;
                    foreach (var stara in lista.OfType<JsonObject>().Where(s => (int?)s["Godina"] == (int?)g["Godina"]).ToList())
                    {
                        lista.Remove(stara);
                    }

                    lista.Add(g.DeepClone());
                }
            }

            return Results.Ok();
        });
    }

    /// <summary>Registers a firm of the subscriber (or finds it by its code) and returns its id.</summary>
    private static long Upisi(string korisnikId, JsonObject firma)
    {
        var postojeca = Firme.FirstOrDefault(f => (string)f["NorvovikKorisnikId"] == korisnikId && (string)f["Sifra"] == (string)firma["Sifra"]);
        var id = postojeca != null ? (long)postojeca["NorvovikFirmaId"] : ++_sljedeciId;
        var redGuid = postojeca != null ? (string)postojeca["RedGuid"] : Guid.NewGuid().ToString();
        if (postojeca != null)
        {
            Firme.Remove(postojeca);
        }

        firma["NorvovikFirmaId"] = id;
        firma["NorvovikKorisnikId"] = korisnikId;
        firma["RedGuid"] = redGuid;
        foreach (var g in (firma["Godine"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
        {
            g["NorvovikFirmaId"] = id;
        }

        Firme.Add(firma);
        return id;
    }
}
