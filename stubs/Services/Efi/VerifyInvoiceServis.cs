// Stand-in for the tax portal's public invoice verification (QR code of a fiscal invoice):
// POST form iic, tin, dateTimeCreated → the invoice as the EFI stand-in received it (seller, buyer,
// lines, per-rate totals, payments), or 404 when no invoice with that IIC and TIN was registered.
using System.Globalization;
using System.Xml;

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
            // The form's dateTimeCreated is read nowhere here, so a match needs only the IIC and
            // the TIN. The portal, by contrast, takes the creation time as part of the lookup.
            if (!stanje.Racuni.TryGetValue(iic, out var r) || !string.Equals(r.Tin, tin, StringComparison.Ordinal))
            {
                return Results.NotFound();
            }

            var racun = r.Invoice;
            var prodavac = racun["Seller", EfiServis.Sema];
            var kupac = racun["Buyer", EfiServis.Sema];
            return Results.Json(new
            {
                id = r.Iic,
                iic = r.Iic,
                fic = r.Fic,
                issuerTaxNumber = r.Tin,
                businessUnit = racun.GetAttribute("BusinUnitCode"),
                tcrCode = racun.GetAttribute("TCRCode"),
                operatorCode = racun.GetAttribute("OperatorCode"),
                softwareCode = racun.GetAttribute("SoftCode"),
                dateTimeCreated = r.DateTimeCreated,
                payDeadline = Datum(racun.GetAttribute("PayDeadline")),
                totalPrice = Iznos(racun.GetAttribute("TotPrice")),
                totalVATAmount = Iznos(racun.GetAttribute("TotVATAmt")),
                invoiceOrderNumber = int.Parse(racun.GetAttribute("InvOrdNum"), CultureInfo.InvariantCulture),
                invoiceNumber = racun.GetAttribute("InvNum"),
                taxPeriod = Tekst(racun.GetAttribute("TaxPeriod")),
                note = Tekst(racun.GetAttribute("Note")),
                seller = Strana(prodavac),
                buyer = Strana(kupac),
                items = Elementi(racun, "Items", "I").Select(i => new
                {
                    name = i.GetAttribute("N"),
                    code = Tekst(i.GetAttribute("C")),
                    unit = Tekst(i.GetAttribute("U")),
                    quantity = Iznos(i.GetAttribute("Q")),
                    priceBeforeVat = Iznos(i.GetAttribute("PB")),
                    priceAfterVat = Iznos(i.GetAttribute("PA")),
                    unitPriceBeforeVat = Iznos(i.GetAttribute("UPB")),
                    unitPriceAfterVat = Iznos(i.GetAttribute("UPA")),
                    vatRate = Iznos(i.GetAttribute("VR")),
                    vatAmount = Iznos(i.GetAttribute("VA")),
                    rebate = Iznos(i.GetAttribute("R")),
                    rebateReducing = i.HasAttribute("RR") ? bool.Parse(i.GetAttribute("RR")) : (bool?)null,
                    exemptFromVat = Tekst(i.GetAttribute("EX"))
                }),
                sameTaxes = Elementi(racun, "SameTaxes", "SameTax").Select(t => new
                {
                    numberOfItems = int.Parse(t.GetAttribute("NumOfItems"), CultureInfo.InvariantCulture),
                    priceBeforeVat = Iznos(t.GetAttribute("PriceBefVAT")),
                    vatRate = Iznos(t.GetAttribute("VATRate")),
                    exemptFromVat = Tekst(t.GetAttribute("ExemptFromVAT")),
                    vatAmount = Iznos(t.GetAttribute("VATAmt"))
                }),
                paymentMethods = Elementi(racun, "PayMethods", "PayMethod").Select(p => new
                {
                    type = p.GetAttribute("Type"),
                    amount = Iznos(p.GetAttribute("Amt"))
                })
            });
        });
    }

    private static IEnumerable<XmlElement> Elementi(XmlElement racun, string lista, string ime) =>
        racun[lista, EfiServis.Sema]?.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == ime) ?? Enumerable.Empty<XmlElement>();

    private static object Strana(XmlElement e) => e == null ? null : new
    {
        name = e.GetAttribute("Name"),
        idNum = e.GetAttribute("IDNum"),
        address = Tekst(e.GetAttribute("Address")),
        town = Tekst(e.GetAttribute("Town")),
        country = Tekst(e.GetAttribute("Country"))
    };

    private static string Tekst(string v) => string.IsNullOrEmpty(v) ? null : v;

    private static decimal? Iznos(string v) => string.IsNullOrEmpty(v) ? null : decimal.Parse(v, NumberStyles.Float, CultureInfo.InvariantCulture);

    private static DateTime? Datum(string v) => string.IsNullOrEmpty(v) ? null : DateTime.Parse(v, CultureInfo.InvariantCulture);
}
