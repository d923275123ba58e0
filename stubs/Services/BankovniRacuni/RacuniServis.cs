// Stand-in for the account-owner service the bank-account sending talks to (Integracija1c/BankovniRacuni:
// BankovniRacuniManager over BankovniRacuniClientService, address in the NorvovikSettings row
// "Norvovik.BankovniRacuni.Url" = <server>/racuni/). Every call needs basic authentication with the user and
// password Racuni:Korisnik / Racuni:Lozinka (default "racuni" / "racuni-lozinka"); any other login gets 401.
//   POST api/racuni               keeps the account with its owner (RacunVlasnik), the latest one per account number
//   GET  api/racuni/{broj}        the owner of that account (its digits, with or without the dashes), or 404
//   GET  api/racuni/pib/{pib}     the first account it holds of that tax number, or 404
// What it receives is kept in memory while it runs.
using System.Collections.Concurrent;
using System.Text;

namespace Services.BankovniRacuni;

public class RacunVlasnik
{
    public string BrojRacuna { get; set; }
    public string Naziv { get; set; }
    public string Pib { get; set; }
    public string Mesto { get; set; }
    public string Adresa { get; set; }
}

public static class RacuniServis
{
    private static readonly ConcurrentDictionary<string, RacunVlasnik> Racuni = new();

    public static void Mapiraj(WebApplication app)
    {
        var korisnik = app.Configuration["Racuni:Korisnik"] ?? "racuni";
        var lozinka = app.Configuration["Racuni:Lozinka"] ?? "racuni-lozinka";
        var dozvoljeno = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(korisnik + ":" + lozinka));
        var grupa = app.MapGroup("/racuni/api/racuni").AddEndpointFilter(async (kontekst, dalje) =>
            kontekst.HttpContext.Request.Headers.Authorization.ToString() == dozvoljeno ? await dalje(kontekst) : Results.Unauthorized());

        grupa.MapPost("", (RacunVlasnik racun) =>
        {
            if (string.IsNullOrWhiteSpace(racun?.BrojRacuna))
            {
                return Results.BadRequest("Nema broja računa");
            }

            racun.BrojRacuna = racun.BrojRacuna.Trim();
            Racuni[Cifre(racun.BrojRacuna)] = racun;
            return Results.Json(racun);
        });
        grupa.MapGet("/pib/{pib}", (string pib) =>
        {
            var racun = Racuni.Values.Where(r => r.Pib?.Trim() == pib.Trim()).OrderBy(r => r.BrojRacuna).FirstOrDefault();
            return racun == null ? Results.NotFound() : Results.Json(racun);
        });
        grupa.MapGet("/{broj}", (string broj) => Racuni.TryGetValue(Cifre(broj), out var racun) ? Results.Json(racun) : Results.NotFound());
    }

    private static string Cifre(string broj) => new string(broj.Where(char.IsDigit).ToArray());
}
