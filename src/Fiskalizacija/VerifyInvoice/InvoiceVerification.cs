/*
 * Checks an invoice on the tax portal using the text of its QR code. ParseQrCodeString filters the
 * text and hands it to VerifyInvoiceQrCode. VerifyAsync posts iic, tin and creation time as a form
 * and reads the JSON reply into VerifyInvoiceResponse. Every failure it handles ends in null
 * rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace Fiskalizacija.VerifyInvoice
{
    /// <summary>
    /// Provjera računa na portalu poreske uprave po podacima iz QR koda (IKOF, PIB, vrijeme izdavanja).
    /// </summary>
    public class InvoiceVerification
    {
        /// <summary>
        /// Adresa servisa za provjeru; program je postavlja iz podešavanja.
        /// </summary>
        public static string VerifyUrl { get; set; } = "https://mapr.tax.gov.me/ic/api/verifyInvoice";

        /// <summary>
        /// Case-insensitive matching lets JSON fields such as "iic" fill Iic. One options instance
        /// is shared by all calls.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        public static VerifyInvoiceQrCode ParseQrCodeString(string qrCode)
        {
            // The check is case-sensitive: text that has only "IIC=" returns null, although the
            // constructor itself matches keys in any case.
            if (string.IsNullOrWhiteSpace(qrCode) || !qrCode.Contains("iic="))
            {
                return null;
            }

            return new VerifyInvoiceQrCode(qrCode);
        }

        /// <summary>
        /// Vraća null kada portal nema račun ili nije dostupan.
        /// </summary>
        public async Task<VerifyInvoiceResponse> VerifyAsync(string qrText)
        {
            var qr = ParseQrCodeString(qrText);
            if (qr == null)
            {
                return null;
            }

            try
            {
                // The 20-second timeout shows up as TaskCanceledException, which is caught below
                // and turned into null.
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) })
                {
                    // The constructor reads '+' as a space, so an unencoded offset like "+01:00"
                    // in crtd arrives as " 01:00". Replace puts the '+' back before sending.
                    var forma = new FormUrlEncodedContent(new Dictionary<string, string>
                    {
                        { "iic", qr.Iic },
                        { "tin", qr.Tin },
                        { "dateTimeCreated", qr.DateTimeCreated?.Replace(" ", "+") }
                    });
                    using (var odgovor = await client.PostAsync(VerifyUrl, forma))
                    {
                        // Any non-success status, for example 404 or 500, gives null.
                        if (!odgovor.IsSuccessStatusCode)
                        {
                            return null;
                        }

                        var json = await odgovor.Content.ReadAsStringAsync();
                        // An empty body gives null. Malformed JSON throws JsonException, which is
                        // not caught here.
                        return string.IsNullOrWhiteSpace(json) ? null : JsonSerializer.Deserialize<VerifyInvoiceResponse>(json, JsonOptions);
                    }
                }
            }
            catch (HttpRequestException)
            {
                return null;
            }
            catch (TaskCanceledException)
            {
                return null;
            }
        }
    }
}
