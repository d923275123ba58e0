// Stand-in for the update server that CaldaRel's VelriTecUpdateClient asks (AplikacijaKonfiguracija.DownloadUrl):
// POST <url>/<endpoint> with the program's UsageRequest → its newest VerzijaPrograma. It offers only the program
// itself (endpoint "norvovik", version from the setting Azuriranje:Verzija, default 1.1.0.0); any other program
// gets no content (no version known). Packages are not served (their URL answers 404), so nothing is installed.
// POST <url>/usage (an updater's report of an install) is accepted.
namespace Services.Azuriranje;

public static class UpdateServer
{
    public static void Mapiraj(WebApplication app)
    {
        var verzija = app.Configuration["Azuriranje:Verzija"] ?? "1.1.0.0";
        app.MapPost("/api/update/usage", () => Results.Text("ok"));
        app.MapPost("/api/update/{endpoint}", (string endpoint, HttpRequest request) =>
        {
            if (!string.Equals(endpoint, "norvovik", StringComparison.OrdinalIgnoreCase))
            {
                return Results.NoContent();
            }

            return Results.Json(new
            {
                NazivAplikacije = "Norvovik",
                Endpoint = "norvovik",
                Verzija = verzija,
                Opis = "Norvovik " + verzija,
                Novosti = "Ispravke i poboljšanja.",
                DatumFajla = new DateTime(2025, 6, 1, 12, 0, 0),
                Url = $"{request.Scheme}://{request.Host}/api/update/paket/Norvovik.zip",
                Url7zr = $"{request.Scheme}://{request.Host}/api/update/paket/7zr.exe",
                Url7za = $"{request.Scheme}://{request.Host}/api/update/paket/7z2600-extra.7z",
                DozvoliUpdate = true,
                Obavezno = false
            });
        });
    }
}
