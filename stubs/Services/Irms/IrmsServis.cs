// Stand-in for the tax authority's public register of taxpayers (IRMS), which the taxpayer lookup asks
// (IrmsApiClient through IrmsPortalService; its base address is the user setting "IrmsPortalServer",
// <server>/irms/public/). It answers from the taxpayers it knows: the firms of the demo books.
//   GET api/business-entities?page=&perPage=&identificationNumber=   {"results":[{taxpayerId, identificationNumber, fullName}]}
//   GET api/business-entity/{taxpayerId}                               {fullName, city, address, email, phoneNumber}, or 404
namespace Services.Irms;

public static class IrmsServis
{
    private record Obveznik(int TaxpayerId, string IdentificationNumber, string FullName, string City, string Address, string Email, string PhoneNumber);

    private static readonly Obveznik[] Registar =
    {
        new(1001, "02000001", "Demo d.o.o.", "Podgorica", "Bulevar 1", "info@demo.example.me", "020 000 001"),
        new(1002, "03000002", "Kupac d.o.o.", "Nikšić", "Njegoševa 5", "kupac@example.me", "040 000 002"),
        new(1003, "04000003", "Dobavljač d.o.o.", "Bar", "Obala 3", "dobavljac@example.me", "030 000 003")
    };

    public static void Mapiraj(WebApplication app)
    {
        app.MapGet("/irms/public/api/business-entities", (string identificationNumber, int? page, int? perPage) =>
        {
            var nadjeni = Registar.Where(o => o.IdentificationNumber == identificationNumber?.Trim())
                .Skip(((page ?? 1) - 1) * (perPage ?? 10)).Take(perPage ?? 10)
                .Select(o => new { o.TaxpayerId, o.IdentificationNumber, o.FullName });
            return Results.Json(new { results = nadjeni });
        });
        app.MapGet("/irms/public/api/business-entity/{id:int}", (int id) =>
        {
            var o = Registar.FirstOrDefault(x => x.TaxpayerId == id);
            return o == null ? Results.NotFound() : Results.Json(new { o.FullName, o.City, o.Address, o.Email, o.PhoneNumber });
        });
    }
}
