using System;

namespace Fiskalizacija.Models
{
    /// <summary>
    /// Sertifikat firme za potpis računa: PKCS#12 fajl, Base64 sadržaj ili otisak (Thumbprint) u
    /// CurrentUser\My. Stamp označava pečat (sertifikat firme za fiskalizaciju).
    /// </summary>
    public class Sertifikat
    {
        public string Pib { get; set; }
        public bool Stamp { get; set; }
        public string FileName { get; set; }
        public string Base64 { get; set; }
        public string Password { get; set; }
        public string Thumbprint { get; set; }
        public DateTime? ValidTo { get; set; }
        public string Name { get; set; }
    }
}
