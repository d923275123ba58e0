/*
 * Parses the query part of a QR code URL into the fields used for verification. Unknown keys are
 * ignored, missing ones stay null, and Prc stays 0.
 */
using System;
using System.Globalization;

namespace Fiskalizacija.VerifyInvoice
{
    /// <summary>
    /// Podaci iz QR koda računa (URL provjere): iic, tin, crtd, ord, prc.
    /// </summary>
    public class VerifyInvoiceQrCode
    {
        public VerifyInvoiceQrCode(string qrCode)
        {
            var upit = qrCode ?? "";
            var i = upit.IndexOf('?');
            // Text without '?' is read whole as the query, so "iic=AB&tin=1" works too.
            upit = i >= 0 ? upit.Substring(i + 1) : upit;
            string prcTekst = null;
            foreach (var par in upit.Split('&'))
            {
                // The limit of 2 keeps any further '=' inside the value. A pair with no '=' gets
                // an empty value.
                var kv = par.Split(new[] { '=' }, 2);
                var vrijednost = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace("+", " ")) : "";
                // Keys match case-insensitively, and a repeated key keeps its last value.
                switch (kv[0].ToLowerInvariant())
                {
                    case "iic": Iic = vrijednost; break;
                    case "tin": Tin = vrijednost; break;
                    case "crtd": DateTimeCreated = vrijednost; break;
                    case "ord": Ord = vrijednost; break;
                    case "prc": prcTekst = vrijednost; break;
                }
            }

            // Prc stays 0 when prc is missing or not an invariant number; "10.50" parses to 10.50.
            if (decimal.TryParse(prcTekst, NumberStyles.Number, CultureInfo.InvariantCulture, out var prc))
            {
                Prc = prc;
            }
        }

        public string Tin { get; set; }
        public string Iic { get; set; }
        public string Ord { get; set; }
        public string DateTimeCreated { get; set; }
        public decimal Prc { get; set; }
    }
}
