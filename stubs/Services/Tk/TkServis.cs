// Stand-in for the store's 1C server that the trade-book integration talks to (Integracija1c: ZaduzenjaManager over
// TkClientService). The book's Integracija row holds Url = <server>/tk/odata/standard.odata/, and the client finds the
// server's HTTP service beside it at <server>/tk/hs/api/. Every call needs basic authentication with the user and
// password Tk:Korisnik / Tk:Lozinka (default "tk" / "tk-lozinka"); any other login gets 401.
//   GET  odata/standard.odata/<Catalog_Partneri|Document_Zaduzenja|Document_Nalozi>   {"value":[...]}, with $filter
//        ("Polje eq 'v'", "Polje eq guid'v'", "year(Date) eq N", joined by "and"), $orderby=Date desc and $top
//   POST odata/standard.odata/<the same>     keeps the entity as received (its Ref_Key, or a new one) and answers it
//   PUT  odata/standard.odata/Document_Nalozi(<Ref_Key>)   replaces a journal it holds (404 when it holds none)
//   GET  odata/standard.odata/ChartOfAccounts_KontniPlanKd  the server's own chart of accounts (a fixed list)
//   GET  hs/api/nalozi?godina=&pib=   a control row (lines, totals) for each journal of that year it holds
//   POST hs/api/knjizi?pib=           posts every charge and journal it holds and says how many
// What it receives is kept in memory while it runs.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Services.Tk;

public static class TkServis
{
    private const string OData = "odata/standard.odata/";
    private const string Api = "hs/api/";

    private static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, JsonObject>> Kolekcije = new();

    /// <summary>The server's chart of accounts: the accounts of the Montenegrin chart the stores book on.</summary>
    private static readonly string[][] KontniPlan =
    {
        new[] { "0230", "Oprema" }, new[] { "2020", "Kupci u zemlji" }, new[] { "2040", "Kupci - pravna lica" },
        new[] { "2410", "Tekući račun" }, new[] { "2700", "Porez na dodatu vrijednost u primljenim fakturama" },
        new[] { "4330", "Dobavljači u zemlji" }, new[] { "4350", "Dobavljači - pravna lica" },
        new[] { "4700", "Obaveze za PDV po izdatim fakturama" }, new[] { "5010", "Nabavna vrijednost prodate robe" },
        new[] { "5110", "Troškovi materijala" }, new[] { "5120", "Troškovi goriva i energije" },
        new[] { "6020", "Prihodi od prodaje robe na domaćem tržištu" }, new[] { "6120", "Prihodi od prodaje usluga" }
    };

    public static void Mapiraj(WebApplication app)
    {
        var korisnik = app.Configuration["Tk:Korisnik"] ?? "tk";
        var lozinka = app.Configuration["Tk:Lozinka"] ?? "tk-lozinka";
        var dozvoljeno = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(korisnik + ":" + lozinka));
        var konta = Kolekcija("ChartOfAccounts_KontniPlanKd");
        foreach (var k in KontniPlan)
        {
            var kljuc = Guid.NewGuid().ToString();
            konta[kljuc] = new JsonObject { ["Ref_Key"] = kljuc, ["DataVersion"] = "1", ["DeletionMark"] = false, ["Code"] = k[0], ["Description"] = k[1], ["Type"] = "ActivePassive", ["OffBalance"] = false, ["Predefined"] = false };
        }

        app.MapMethods("/tk/{**putanja}", new[] { "GET", "POST", "PUT" }, async (HttpRequest request, string putanja) =>
        {
            if (request.Headers.Authorization.ToString() != dozvoljeno)
            {
                return Results.Unauthorized();
            }

            putanja ??= "";
            if (putanja.StartsWith(Api))
            {
                return ApiPoziv(request, putanja.Substring(Api.Length));
            }

            if (!putanja.StartsWith(OData))
            {
                return Results.NotFound();
            }

            var entitet = putanja.Substring(OData.Length);
            var izmjena = Regex.Match(entitet, @"^(\w+)\(\s*(?:guid')?([^')]+)'?\s*\)$");
            if (request.Method == "PUT")
            {
                if (!izmjena.Success || !Kolekcija(izmjena.Groups[1].Value).ContainsKey(izmjena.Groups[2].Value))
                {
                    return Results.NotFound();
                }

                var zamjena = (JsonObject)await JsonNode.ParseAsync(request.Body);
                zamjena["Ref_Key"] = izmjena.Groups[2].Value;
                Kolekcija(izmjena.Groups[1].Value)[izmjena.Groups[2].Value] = zamjena;
                return Results.Text(zamjena.ToJsonString(), "application/json");
            }

            if (request.Method == "POST")
            {
                var novi = (JsonObject)await JsonNode.ParseAsync(request.Body);
                var kljuc = (string)novi["Ref_Key"];
                if (string.IsNullOrEmpty(kljuc))
                {
                    kljuc = Guid.NewGuid().ToString();
                    novi["Ref_Key"] = kljuc;
                }

                var kolekcija = Kolekcija(entitet);
                if (string.IsNullOrEmpty((string)novi["Number"]) && entitet.StartsWith("Document_"))
                {
                    novi["Number"] = (kolekcija.Count + 1).ToString("000000000");
                }

                kolekcija[kljuc] = novi;
                return Results.Text(novi.ToJsonString(), "application/json", statusCode: 201);
            }

            IEnumerable<JsonObject> redovi = Kolekcija(entitet).Values;
            var filter = request.Query["$filter"].ToString();
            if (!string.IsNullOrWhiteSpace(filter))
            {
                redovi = redovi.Where(r => Zadovoljava(r, filter));
            }

            if (request.Query["$orderby"].ToString().Trim() == "Date desc")
            {
                redovi = redovi.OrderByDescending(r => (string)r["Date"]);
            }

            if (int.TryParse(request.Query["$top"], out var top))
            {
                redovi = redovi.Take(top);
            }

            var odgovor = new JsonObject { ["odata.metadata"] = $"{request.Scheme}://{request.Host}/tk/{OData}$metadata#{entitet}", ["value"] = new JsonArray(redovi.Select(r => r.DeepClone()).ToArray()) };
            return Results.Text(odgovor.ToJsonString(), "application/json");
        });
    }

    private static ConcurrentDictionary<string, JsonObject> Kolekcija(string naziv) => Kolekcije.GetOrAdd(naziv, _ => new());

    private static IResult ApiPoziv(HttpRequest request, string putanja)
    {
        if (string.IsNullOrEmpty(request.Query["pib"]))
        {
            return Results.BadRequest("pib");
        }

        if (request.Method == "GET" && putanja == "nalozi")
        {
            int.TryParse(request.Query["godina"], out var godina);
            var nalozi = Kolekcija("Document_Nalozi").Values
                .Where(n => DateTime.Parse((string)n["Date"], CultureInfo.InvariantCulture).Year == godina)
                .Select(n =>
                {
                    var stavke = (n["StavkeNaloga"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
                    var datum = DateTime.Parse((string)n["Date"], CultureInfo.InvariantCulture);
                    return new
                    {
                        Id = (string)n["Ref_Key"],
                        Godina = godina,
                        Nalog = (string)n["Nalog"],
                        Datum = datum,
                        RedBroj = 0,
                        BrojStavki = stavke.Count,
                        Duguje = stavke.Sum(s => (decimal?)s["Duguje"] ?? 0m),
                        Potrazuje = stavke.Sum(s => (decimal?)s["Potrazuje"] ?? 0m),
                        DatumZadnji = datum
                    };
                })
                .OrderBy(n => n.Datum).ThenBy(n => n.Nalog)
                .ToList();
            return Results.Json(new { Nalozi = nalozi }, new System.Text.Json.JsonSerializerOptions());
        }

        if (request.Method == "POST" && putanja == "knjizi")
        {
            var zaduzenja = Knjizi("Document_Zaduzenja");
            var nalozi = Knjizi("Document_Nalozi");
            return Results.Json(new { greska = "", finansijsko = $"Proknjiženo naloga: {nalozi}", trgovackaKnjiga = $"Proknjiženo zaduženja: {zaduzenja}" });
        }

        return Results.NotFound();
    }

    private static int Knjizi(string naziv)
    {
        var broj = 0;
        foreach (var dokument in Kolekcija(naziv).Values.Where(d => (bool?)d["Posted"] != true))
        {
            dokument["Posted"] = true;
            broj++;
        }

        return broj;
    }

    /// <summary>The clauses of an OData $filter joined by "and": Polje eq 'v', Polje eq guid'v', year(Polje) eq N.</summary>
    private static bool Zadovoljava(JsonObject red, string filter)
    {
        foreach (var uslov in Regex.Split(filter.Trim(), @"\s+and\s+", RegexOptions.IgnoreCase))
        {
            var godina = Regex.Match(uslov, @"^year\((\w+)\)\s+eq\s+(\d+)$", RegexOptions.IgnoreCase);
            if (godina.Success)
            {
                var vrijednost = (string)red[godina.Groups[1].Value];
                if (vrijednost == null || DateTime.Parse(vrijednost, CultureInfo.InvariantCulture).Year != int.Parse(godina.Groups[2].Value))
                {
                    return false;
                }

                continue;
            }

            var jednako = Regex.Match(uslov, @"^(\w+)\s+eq\s+(?:guid)?'(.*)'$", RegexOptions.IgnoreCase);
            if (!jednako.Success || red[jednako.Groups[1].Value]?.ToString() != jednako.Groups[2].Value)
            {
                return false;
            }
        }

        return true;
    }
}
