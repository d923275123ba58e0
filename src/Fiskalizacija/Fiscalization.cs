/*
 * Builds, signs and sends three kinds of requests to the tax service: invoice registration, cash
 * deposit registration and device (TCR) registration. Each send method first fills a header with a
 * new UUID and a send time cut to whole seconds. Sign then serializes the finished request, signs
 * that XML and stores the signature back in the request, and only after that is the SOAP client
 * built and called. Posalji closes the client after a reply, or aborts it on any exception and
 * rethrows. For invoices, the IIC and its signature are derived first by RSA-signing a pipe-joined
 * string of invoice fields and hashing that signature with MD5.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Fiskalizacija.Efi;
using Fiskalizacija.Services;

namespace Fiskalizacija
{
    /// <summary>
    /// Slanje zahtjeva servisu poreske uprave (EFI): zaglavlje, IKOF (IIC) računa, XML potpis
    /// sertifikatom firme i poziv preko SOAP klijenta. SOAP greške stižu kao FaultException, a
    /// greške veze kao CommunicationException/TimeoutException. Poziva se sinhrona operacija u
    /// Task.Run: Mono šalje Task operacije ugovora bez XmlSerializer formata.
    /// </summary>
    public static class Fiscalization
    {
        /// <summary>
        /// Demo servis se koristi kada nema podešavanja kase (vidi FiskalizacijaService.Setup).
        /// </summary>
        public static bool Demo { get; set; }

        /// <summary>
        /// Adresa produkcionog servisa; program je postavlja iz podešavanja (EfiTaxProduction).
        /// </summary>
        public static string SERVICE_URL_PRODUCTION { get; set; } = "https://efi.tax.gov.me/fs-v1";

        /// <summary>
        /// Every request carries this same Id. Sign references "#Request", so the Id on the request
        /// and the reference must stay equal or the signed element is not found.
        /// </summary>
        private const string RequestId = "Request";

        /// <summary>
        /// Returns the service reply with Request set to the exact signed request that went out. A
        /// null certificate throws FiskalizacijaException with code "-201" before any network call.
        /// </summary>
        public static async Task<RegisterInvoiceResponse> SendInvoiceAsync(InvoiceType invoice, X509Certificate2 certificate,
            Action<FiscalizationServicePortTypeClient> setup, SubseqDelivTypeSType? subseqDelivType, bool demo)
        {
            // The IIC is computed only when the invoice has none, so an invoice that already
            // carries an IIC is sent with the IIC and IICSignature it has.
            if (string.IsNullOrWhiteSpace(invoice.IIC))
            {
                GenerateZki(invoice, certificate);
            }

            // When subseqDelivType is null, SubseqDelivTypeSpecified is false and XmlSerializer
            // leaves the element out, so the GetValueOrDefault value is never written.
            // SendDateTime is the current local time with fractions of a second dropped.
            var request = new RegisterInvoiceRequest
            {
                Id = RequestId,
                Header = new RegisterInvoiceRequestHeaderType
                {
                    UUID = Guid.NewGuid().ToString(),
                    SendDateTime = DatumExtensions.FixDate(DateTime.Now),
                    SubseqDelivType = subseqDelivType.GetValueOrDefault(),
                    SubseqDelivTypeSpecified = subseqDelivType.HasValue
                },
                Invoice = invoice
            };
            // Sign must run after every field is set. It signs the serialized form, so any later
            // change to the request would no longer match the signature that is sent.
            Sign(request, certificate);

            var client = Client(setup);
            // Posalji closes the client on success and aborts it on failure. Faults and transport
            // errors reach the caller unchanged.
            var response = await Posalji(client, () => Task.Run(() => client.registerInvoice(request)));
            // Gives the caller the signed request that belongs to this reply, including its UUID
            // and send time.
            response.Request = request;
            return response;
        }

        /// <summary>
        /// Follows the same flow as SendInvoiceAsync but without the IIC step. The cash deposit is
        /// covered by the request signature like any other field.
        /// </summary>
        public static async Task<RegisterCashDepositResponse> RegisterCasheDepositAsync(CashDepositType cashDeposit, X509Certificate2 certificate,
            Action<FiscalizationServicePortTypeClient> setup, SubseqDelivTypeSType? subseqDelivType, bool demo)
        {
            var request = new RegisterCashDepositRequest
            {
                Id = RequestId,
                Header = new RegisterCashDepositRequestHeaderType
                {
                    UUID = Guid.NewGuid().ToString(),
                    SendDateTime = DatumExtensions.FixDate(DateTime.Now),
                    SubseqDelivType = subseqDelivType.GetValueOrDefault(),
                    SubseqDelivTypeSpecified = subseqDelivType.HasValue
                },
                CashDeposit = cashDeposit
            };
            Sign(request, certificate);

            var client = Client(setup);
            var response = await Posalji(client, () => Task.Run(() => client.registerCashDeposit(request)));
            response.Request = request;
            return response;
        }

        /// <summary>
        /// The TCR header carries only the UUID and send time; this request has no subsequent
        /// delivery type.
        /// </summary>
        public static async Task<RegisterTCRResponse> RegisterEnuAsync(TCRType tcr, X509Certificate2 certificate,
            Action<FiscalizationServicePortTypeClient> setup, bool demo)
        {
            var request = new RegisterTCRRequest
            {
                Id = RequestId,
                Header = new RegisterTCRRequestHeaderType
                {
                    UUID = Guid.NewGuid().ToString(),
                    SendDateTime = DatumExtensions.FixDate(DateTime.Now)
                },
                TCR = tcr
            };
            Sign(request, certificate);

            var client = Client(setup);
            var response = await Posalji(client, () => Task.Run(() => client.registerTCR(request)));
            response.Request = request;
            return response;
        }

        /// <summary>
        /// Postavlja IIC (IKOF) i IICSignature računa iz podataka koje potpisuje.
        /// </summary>
        public static void GenerateZki(InvoiceType invoice, X509Certificate2 certificate)
        {
            // A missing Seller gives a null PIB, which string.Join writes as an empty first field.
            // InvOrdNum is formatted with the invariant culture, so the digits don't depend on the
            // machine's culture.
            var potpis = PotpisIkof(certificate, invoice.Seller?.IDNum, invoice.IssueDateTime, invoice.InvOrdNum.ToString(CultureInfo.InvariantCulture),
                invoice.BusinUnitCode, invoice.TCRCode, invoice.SoftCode, invoice.TotPrice);
            // IICSignature keeps the full RSA signature in hex. With a 2048-bit key that is 256
            // bytes, so 512 hex characters.
            invoice.IICSignature = Hex(potpis);
            // IIC is the MD5 of those same signature bytes. That is 16 bytes, so the IIC is always
            // 32 uppercase hex characters.
            invoice.IIC = Ikof(potpis);
        }

        /// <summary>
        /// IKOF bez slanja: MD5 RSA-SHA256 potpisa niza
        /// PIB|vrijeme izdavanja|broj|poslovna jedinica|ENU|softver|ukupan iznos.
        /// </summary>
        public static string GenerateIkof(X509Certificate2 certificate, string pib, DateTime issueDateTime, string invNum,
            string buCode, string tcrCode, string softCode, decimal total)
        {
            // Nothing on an invoice is changed. Both this method and GenerateZki go through
            // PotpisIkof and Ikof, so the same fields give the same IIC.
            return Ikof(PotpisIkof(certificate, pib, issueDateTime, invNum, buCode, tcrCode, softCode, total));
        }

        private static byte[] PotpisIkof(X509Certificate2 certificate, string pib, DateTime issueDateTime, string invNum,
            string buCode, string tcrCode, string softCode, decimal total)
        {
            // A null certificate fails here with code "-201" before any text is built or signed.
            if (certificate == null)
            {
                throw new FiskalizacijaException("Certificate for this Company not found", "-201");
            }

            // The field order and formats are fixed, because the IIC is a hash of a signature over
            // this exact text. The time goes through FixDate and is written with its offset. The
            // total always has two decimals, a '.' and no grouping: 12.5 becomes "12.50" and
            // 1234.567 becomes "1234.57".
            var ulaz = string.Join("|",
                pib,
                DatumExtensions.FixDate(issueDateTime).ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture),
                invNum,
                buCode,
                tcrCode,
                softCode,
                total.ToString("0.00", CultureInfo.InvariantCulture));

            var rsa = certificate.GetRSAPrivateKey();
            // Signs the UTF-8 bytes with SHA-256 and PKCS#1 v1.5 padding. That padding gives the
            // same signature for the same text and key, which keeps the IIC reproducible.
            return rsa.SignData(Encoding.UTF8.GetBytes(ulaz), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }

        private static string Ikof(byte[] potpis)
        {
            using (var md5 = MD5.Create())
            {
                // MD5 only shortens the signature to a 16-byte value. The hash object is disposed
                // after this one use.
                return Hex(md5.ComputeHash(potpis));
            }
        }

        private static string Hex(byte[] bajtovi)
        {
            var sb = new StringBuilder(bajtovi.Length * 2);
            foreach (var b in bajtovi)
            {
                // "X2" writes each byte as two uppercase hex digits with a leading zero, so 0x0A
                // becomes "0A" and the string is exactly twice the byte count.
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Obuhvatni (enveloped) XML potpis zahtjeva: RSA-SHA256, SHA-256 otisak, ekskluzivna
        /// kanonikalizacija, sertifikat u KeyInfo. Zahtjev se serijalizuje bez uvlačenja, isto kao
        /// što ga klijent šalje, pa potpis važi i za poslatu poruku.
        /// </summary>
        public static void Sign<T>(T request, X509Certificate2 certificate) where T : IEfiRequest
        {
            if (certificate == null)
            {
                throw new FiskalizacijaException("Certificate for this Company not found", "-201");
            }

            // Clearing it keeps a signature from an earlier call out of the XML that gets
            // digested. The new signature is stored only at the end.
            request.Signature = null;
            // PreserveWhitespace keeps the loaded text exactly as serialized, so the digest is
            // computed over the same characters the client later writes.
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(Serijalizuj(request));

            var rsa = certificate.GetRSAPrivateKey();
            var signedXml = new SignedXml(doc) { SigningKey = rsa };
            // Exclusive canonicalization is used for SignedInfo here and, through the transform
            // below, for the referenced element.
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA256Url;

            // "#Request" points at the element whose Id attribute equals request.Id, which is the
            // request root, so the whole request is digested with SHA-256.
            var reference = new Reference("#" + request.Id) { DigestMethod = SignedXml.XmlDsigSHA256Url };
            // The enveloped transform drops the Signature element from the digested content, which
            // lets the signature sit inside the element it signs.
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigExcC14NTransform());
            signedXml.AddReference(reference);

            var keyInfo = new KeyInfo();
            // KeyInfo carries the certificate itself, so the receiver can check the signature with
            // its public key.
            keyInfo.AddClause(new KeyInfoX509Data(certificate));
            signedXml.KeyInfo = keyInfo;

            // The key, the reference and KeyInfo must all be set before this call, because they
            // all go into the computed signature.
            signedXml.ComputeSignature();

            // The signature XML is read back into the generated SignatureType so that
            // XmlSerializer writes it inside the request when the client sends it.
            var serializer = new XmlSerializer(typeof(SignatureType));
            using (var reader = new XmlNodeReader(signedXml.GetXml()))
            {
                request.Signature = (SignatureType)serializer.Deserialize(reader);
            }
        }

        private static string Serijalizuj<T>(T request)
        {
            var serializer = new XmlSerializer(typeof(T));
            // No indentation and no XML declaration, so the text has the compact form the client
            // sends.
            var settings = new XmlWriterSettings { Indent = false, OmitXmlDeclaration = true, Encoding = new UTF8Encoding(false) };
            using (var sw = new StringWriter(CultureInfo.InvariantCulture))
            {
                using (var writer = XmlWriter.Create(sw, settings))
                {
                    // The writer is disposed before sw.ToString(), which flushes everything it
                    // wrote into the string.
                    serializer.Serialize(writer, request);
                }

                return sw.ToString();
            }
        }

        /// <summary>
        /// Klijent sa HTTP SOAP vezom; setup postavlja adresu i vremena čekanja. Za http adresu
        /// (lokalni servis) veza ide bez TLS-a.
        /// </summary>
        private static FiscalizationServicePortTypeClient Client(Action<FiscalizationServicePortTypeClient> setup)
        {
            // Transport mode means HTTPS. 4 * 1024 * 1024 = 4,194,304 bytes is the largest reply
            // accepted; a larger reply fails.
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport)
            {
                MaxReceivedMessageSize = 4 * 1024 * 1024
            };
            var client = new FiscalizationServicePortTypeClient(binding, new EndpointAddress(SERVICE_URL_PRODUCTION));
            // setup runs after the client exists, so it can replace the endpoint address and
            // timeouts. Without it the address is SERVICE_URL_PRODUCTION.
            setup?.Invoke(client);
            // The scheme check runs after setup, so it sees the final address. An http address
            // switches this client's binding to no security.
            if (client.Endpoint.Address.Uri.Scheme == Uri.UriSchemeHttp)
            {
                binding.Security.Mode = BasicHttpSecurityMode.None;
            }

            return client;
        }

        private static async Task<T> Posalji<T>(FiscalizationServicePortTypeClient client, Func<Task<T>> poziv)
        {
            try
            {
                var odgovor = await poziv();
                // Close is inside the try, so if Close itself throws, the catch aborts the client
                // and the exception still reaches the caller.
                client.Close();
                return odgovor;
            }
            catch
            {
                // Abort tears the channel down without a graceful close, for any exception: a SOAP
                // fault, a timeout or a communication error. "throw;" keeps the original stack
                // trace.
                client.Abort();
                throw;
            }
        }
    }
}
