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

    /// <summary>Fault code every request gets while the service is "down" (0: working).</summary>
    public int Kvar { get; set; }

    /// <summary>IIC → data for the QR verification.</summary>
    public ConcurrentDictionary<string, PrimljenRacun> Racuni { get; } = new();
}

/// <summary>A registered invoice: its codes and the Invoice element as it was sent.</summary>
public class PrimljenRacun
{
    public string Iic { get; set; }
    public string Fic { get; set; }
    public string Tin { get; set; }
    public DateTimeOffset DateTimeCreated { get; set; }
    public System.Xml.XmlElement Invoice { get; set; }
}
