// Stand-in for the tax portal's public invoice verification (QR code of a fiscal invoice):
// POST form iic, tin, dateTimeCreated → the invoice as received by the EFI stand-in, or 404.
namespace Services.Efi;

public static class VerifyInvoiceServis
{
    public static void Mapiraj(WebApplication app)
    {
        app.MapPost("/ic/api/verifyInvoice", async (HttpRequest request, EfiStanje stanje) =>
        {
            var forma = await request.ReadFormAsync();
            var iic = forma["iic"].ToString();
            var tin = forma["tin"].ToString();
            if (!stanje.Racuni.TryGetValue(iic, out var r) || !string.Equals(r.Tin, tin, StringComparison.Ordinal))
            {
                return Results.NotFound();
            }

            return Results.Json(new
            {
                id = r.Iic,
                iic = r.Iic,
                fic = r.Fic,
                issuerTaxNumber = r.Tin,
                businessUnit = r.BusinessUnit,
                tcrCode = r.TcrCode,
                operatorCode = r.OperatorCode,
                softwareCode = r.SoftwareCode,
                dateTimeCreated = r.DateTimeCreated,
                totalPrice = r.TotalPrice,
                totalVATAmount = r.TotalVATAmount,
                invoiceOrderNumber = r.InvoiceOrderNumber,
                invoiceNumber = r.InvoiceNumber,
                seller = new { name = r.SellerName, idNum = r.Tin }
            });
        });
    }
}
