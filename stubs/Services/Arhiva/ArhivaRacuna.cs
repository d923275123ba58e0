// Stand-in for the vendor's invoice archive (IArhivaServiceClient, invoices part): it keeps the invoices
// the program archives after reading them from a QR code, in memory, as the JSON it receives.
//   GET  /api/invoice/ikof?pib=&ikof=   the archived invoice of that tax number and IIC, or 404
//   POST /api/invoice                   archive one (a new id when it has none)
//   GET  /api/invoice/{id}, PUT /api/invoice/{id}
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

namespace Services.Arhiva;

public static class ArhivaRacuna
{
    private static readonly ConcurrentDictionary<string, JsonObject> Racuni = new();

    public static void Mapiraj(WebApplication app)
    {
        app.MapGet("/api/invoice/ikof", (string pib, string ikof) =>
        {
            var racun = Racuni.Values.FirstOrDefault(r => (string)r["pib"] == pib && (string)r["iic"] == ikof);
            return racun == null ? Results.NotFound() : Results.Json(racun);
        });
        app.MapPost("/api/invoice", async (HttpRequest request) =>
        {
            var racun = (JsonObject)await JsonNode.ParseAsync(request.Body);
            var id = (string)racun["id"];
            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString("N");
                racun["id"] = id;
            }

            Racuni[id] = racun;
            return Results.Ok();
        });
        app.MapGet("/api/invoice/{id}", (string id) => Racuni.TryGetValue(id, out var racun) ? Results.Json(racun) : Results.NotFound());
        app.MapPut("/api/invoice/{id}", async (string id, HttpRequest request) =>
        {
            if (!Racuni.ContainsKey(id))
            {
                return Results.NotFound();
            }

            var racun = (JsonObject)await JsonNode.ParseAsync(request.Body);
            racun["id"] = id;
            Racuni[id] = racun;
            return Results.Ok();
        });
    }
}
