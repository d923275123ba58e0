// Stand-in for the tax authority's EFI fiscal SOAP service (RegisterInvoice, RegisterTCR,
// RegisterCashDeposit; SOAP 1.1, namespace https://efi.tax.gov.me/fs/schema). It checks the
// enveloped XML signature against the certificate sent in KeyInfo, the required fields and, for
// invoices, the IIC (IICSignature must verify over TIN|IssueDateTime|InvOrdNum|BU|TCR|SoftCode|
// TotPrice and IIC must be its MD5). It answers a new FIC, TCR code or deposit code, or a SOAP
// fault whose faultstring ends in " CODE=n", which the client parses; POST /fs-v1/kvar/{code}
// makes it answer every request with that fault until /fs-v1/kvar/0.
using System.Globalization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace Services.Efi;

public static class EfiServis
{
    public const string Sema = "https://efi.tax.gov.me/fs/schema";
    private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    private const string Dsig = "http://www.w3.org/2000/09/xmldsig#";

    public static void Mapiraj(WebApplication app)
    {
        app.MapPost("/fs-v1", Obradi);
        // Outage of the service for trying the client's offline path: POST /fs-v1/kvar/999 makes every
        // request answer a fault with that code (2 or above 899: the client keeps the invoice offline);
        // POST /fs-v1/kvar/0 ends it.
        app.MapPost("/fs-v1/kvar/{kod:int}", (int kod, EfiStanje stanje) =>
        {
            stanje.Kvar = kod;
            return Results.Ok();
        });
    }

    private class EfiGreska : Exception
    {
        public EfiGreska(int kod, string poruka) : base(poruka) { Kod = kod; }
        public int Kod { get; }
    }

    private static async Task<IResult> Obradi(HttpRequest request, EfiStanje stanje)
    {
        using var citac = new StreamReader(request.Body, Encoding.UTF8);
        var tekst = await citac.ReadToEndAsync();
        var doc = new XmlDocument { PreserveWhitespace = true };
        try
        {
            doc.LoadXml(tekst);
        }
        catch (XmlException e)
        {
            return Greska(30, "Neispravan XML: " + e.Message);
        }

        if (stanje.Kvar != 0)
        {
            return Greska(stanje.Kvar, "Servis trenutno nije dostupan");
        }

        var ns = new XmlNamespaceManager(doc.NameTable);
        ns.AddNamespace("s", Soap);
        ns.AddNamespace("f", Sema);
        var zahtjev = doc.SelectSingleNode("/s:Envelope/s:Body/*", ns) as XmlElement;
        if (zahtjev == null || zahtjev.NamespaceURI != Sema)
        {
            return Greska(30, "Nepoznat zahtjev");
        }

        try
        {
            var cert = ProvjeriPotpis(zahtjev);
            var header = Element(zahtjev, "Header");
            var uuid = Obavezno(header, "UUID");
            Obavezno(header, "SendDateTime");
            string odgovor = zahtjev.LocalName switch
            {
                "RegisterInvoiceRequest" => Racun(zahtjev, cert, stanje, uuid),
                "RegisterTCRRequest" => Kasa(zahtjev, stanje, uuid),
                "RegisterCashDepositRequest" => Depozit(zahtjev, uuid),
                _ => throw new EfiGreska(30, "Nepoznat zahtjev " + zahtjev.LocalName)
            };
            return Results.Text(Omotnica(odgovor), "text/xml; charset=utf-8");
        }
        catch (EfiGreska g)
        {
            return Greska(g.Kod, g.Message);
        }
    }

    private static X509Certificate2 ProvjeriPotpis(XmlElement zahtjev)
    {
        var potpisi = zahtjev.GetElementsByTagName("Signature", Dsig);
        if (potpisi.Count != 1)
        {
            throw new EfiGreska(11, "Zahtjev nije potpisan");
        }

        var signedXml = new SignedXml(zahtjev);
        signedXml.LoadXml((XmlElement)potpisi[0]);
        var certTekst = ((XmlElement)potpisi[0]).GetElementsByTagName("X509Certificate", Dsig);
        if (certTekst.Count == 0)
        {
            throw new EfiGreska(11, "Nema sertifikata u potpisu");
        }

        var cert = X509CertificateLoader.LoadCertificate(Convert.FromBase64String(certTekst[0].InnerText));
        // CheckSignature runs with verifySignatureOnly set to true, and the certificate comes from
        // the request itself. Any key that signs the request therefore passes. The tax authority's
        // service also requires a fiscal certificate issued to the taxpayer.
        if (signedXml.SignedInfo.SignatureMethod != SignedXml.XmlDsigRSASHA256Url
            || signedXml.SignedInfo.References.Count != 1
            || ((Reference)signedXml.SignedInfo.References[0]).Uri != "#" + zahtjev.GetAttribute("Id")
            || !signedXml.CheckSignature(cert, true))
        {
            throw new EfiGreska(11, "Potpis zahtjeva nije ispravan");
        }

        return cert;
    }

    private static string Racun(XmlElement zahtjev, X509Certificate2 cert, EfiStanje stanje, string uuid)
    {
        // Beyond the signature and IIC, this stub only checks that the attributes read here are
        // present. The real service validates the whole request against its XML schema, which this
        // stub never loads.
        var racun = Element(zahtjev, "Invoice");
        var seller = Element(racun, "Seller");
        var tin = Obavezno(seller, "IDNum");
        Obavezno(seller, "Name");
        var vrijeme = Obavezno(racun, "IssueDateTime");
        var redni = Obavezno(racun, "InvOrdNum");
        var bu = Obavezno(racun, "BusinUnitCode");
        var tcr = Obavezno(racun, "TCRCode");
        var soft = Obavezno(racun, "SoftCode");
        Obavezno(racun, "OperatorCode");
        Obavezno(racun, "InvNum");
        var ukupno = decimal.Parse(Obavezno(racun, "TotPrice"), CultureInfo.InvariantCulture);
        var iic = Obavezno(racun, "IIC");
        var iicPotpis = Obavezno(racun, "IICSignature");
        if (Element(racun, "SameTaxes", false) == null)
        {
            throw new EfiGreska(30, "Nedostaje SameTaxes");
        }

        var datum = DateTimeOffset.Parse(vrijeme, CultureInfo.InvariantCulture);
        var ulaz = string.Join("|", tin, datum.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture), redni, bu, tcr, soft,
            ukupno.ToString("0.00", CultureInfo.InvariantCulture));
        byte[] potpis;
        try
        {
            potpis = Convert.FromHexString(iicPotpis);
        }
        catch (FormatException)
        {
            throw new EfiGreska(12, "IICSignature nije ispravan");
        }

        using var rsa = cert.GetRSAPublicKey();
        if (!rsa.VerifyData(Encoding.UTF8.GetBytes(ulaz), potpis, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
            || !string.Equals(Convert.ToHexString(MD5.HashData(potpis)), iic, StringComparison.OrdinalIgnoreCase))
        {
            throw new EfiGreska(12, "IKOF računa nije ispravan");
        }

        var fic = stanje.Fic.GetOrAdd(iic, _ => Guid.NewGuid().ToString());
        stanje.Racuni[iic] = new PrimljenRacun { Iic = iic, Fic = fic, Tin = tin, DateTimeCreated = datum, Invoice = racun };
        return Odgovor("RegisterInvoiceResponse", uuid, $"<FIC>{fic}</FIC>");
    }

    private static string Kasa(XmlElement zahtjev, EfiStanje stanje, string uuid)
    {
        var kasa = Element(zahtjev, "TCR");
        var tin = Obavezno(kasa, "IssuerTIN");
        var bu = Obavezno(kasa, "BusinUnitCode");
        var interna = Obavezno(kasa, "TCRIntID");
        Obavezno(kasa, "SoftCode");
        Obavezno(kasa, "MaintainerCode");
        var kod = stanje.Kase.GetOrAdd($"{tin}|{bu}|{interna}", _ => NoviKodKase());
        return Odgovor("RegisterTCRResponse", uuid, $"<TCRCode>{kod}</TCRCode>");
    }

    private static string Depozit(XmlElement zahtjev, string uuid)
    {
        // Cash deposits are likewise only checked for the presence of their attributes, and
        // nothing of them is kept.
        var depozit = Element(zahtjev, "CashDeposit");
        Obavezno(depozit, "ChangeDateTime");
        Obavezno(depozit, "Operation");
        Obavezno(depozit, "CashAmt");
        Obavezno(depozit, "TCRCode");
        Obavezno(depozit, "IssuerTIN");
        return Odgovor("RegisterCashDepositResponse", uuid, $"<FCDC>{Guid.NewGuid()}</FCDC>");
    }

    /// <summary>Kod kase u obliku [a-z]{2}[0-9]{3}[a-z]{2}[0-9]{3}.</summary>
    private static string NoviKodKase()
    {
        char S() => (char)('a' + RandomNumberGenerator.GetInt32(26));
        string B() => RandomNumberGenerator.GetInt32(1000).ToString("000");
        return $"{S()}{S()}{B()}{S()}{S()}{B()}";
    }

    private static XmlElement Element(XmlElement roditelj, string ime, bool obavezan = true)
    {
        var e = roditelj[ime, Sema];
        if (e == null && obavezan)
        {
            throw new EfiGreska(30, $"Nedostaje {ime}");
        }

        return e;
    }

    private static string Obavezno(XmlElement e, string atribut)
    {
        var v = e.GetAttribute(atribut);
        if (string.IsNullOrWhiteSpace(v))
        {
            throw new EfiGreska(30, $"Nedostaje {e.LocalName}@{atribut}");
        }

        return v;
    }

    private static string Odgovor(string ime, string requestUuid, string sadrzaj)
    {
        var vrijeme = DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
        return $"<{ime} xmlns=\"{Sema}\" Id=\"Response\" Version=\"1\"><Header UUID=\"{Guid.NewGuid()}\" RequestUUID=\"{requestUuid}\" SendDateTime=\"{vrijeme}\"/>{sadrzaj}</{ime}>";
    }

    private static string Omotnica(string tijelo) =>
        $"<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"{Soap}\"><s:Body>{tijelo}</s:Body></s:Envelope>";

    private static IResult Greska(int kod, string poruka)
    {
        var tekst = System.Security.SecurityElement.Escape($"{poruka} CODE={kod}");
        var fault = $"<s:Fault><faultcode>s:Client</faultcode><faultstring>{tekst}</faultstring></s:Fault>";
        return Results.Text(Omotnica(fault), "text/xml; charset=utf-8", Encoding.UTF8, 500);
    }
}
