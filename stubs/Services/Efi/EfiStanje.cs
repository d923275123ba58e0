// Stand-in for the tax authority's EFI fiscal service: what it remembers between calls
// (registered cash registers, issued FICs by IIC, received invoices for verification).
using System.Collections.Concurrent;

namespace Services.Efi;

public class EfiStanje
{
    /// <summary>TIN|BU|TCRIntID → TCR code, so a repeated registration gets the same code.</summary>
    public ConcurrentDictionary<string, string> Kase { get; } = new();

    /// <summary>IIC → FIC, so an invoice sent again gets the same FIC.</summary>
    public ConcurrentDictionary<string, string> Fic { get; } = new();

    /// <summary>IIC → data for the QR verification.</summary>
    public ConcurrentDictionary<string, PrimljenRacun> Racuni { get; } = new();
}

public class PrimljenRacun
{
    public string Iic { get; set; }
    public string Fic { get; set; }
    public string Tin { get; set; }
    public string SellerName { get; set; }
    public string BusinessUnit { get; set; }
    public string TcrCode { get; set; }
    public string SoftwareCode { get; set; }
    public string OperatorCode { get; set; }
    public string InvoiceNumber { get; set; }
    public int InvoiceOrderNumber { get; set; }
    public DateTime DateTimeCreated { get; set; }
    public decimal TotalPrice { get; set; }
    public decimal TotalVATAmount { get; set; }
}
