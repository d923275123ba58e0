// Stand-in for the AWS SDK for .NET pieces that Services/AwsMailSenderService uses (AWSSDK.Core and
// AWSSDK.SimpleEmail are not served here). Credential profiles are kept in a shared credentials
// file (AWS_SHARED_CREDENTIALS_FILE, else ~/.aws/credentials). The SES client does not call Amazon:
// it hands the raw MIME message to an SMTP receiver named by the environment variable
// NORVOVIK_SES_SMTP or the appSetting "SesSmtp" ("host:port", default 127.0.0.1:2525).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Amazon
{
    public sealed class RegionEndpoint
    {
        public static readonly RegionEndpoint EUCentral1 = new RegionEndpoint("eu-central-1");

        private RegionEndpoint(string systemName) { SystemName = systemName; }

        public string SystemName { get; }

        public override string ToString() => SystemName;
    }
}

namespace Amazon.Runtime
{
    public class AWSCredentials
    {
        internal AWSCredentials(string accessKey, string secretKey)
        {
            AccessKey = accessKey;
            SecretKey = secretKey;
        }

        internal string AccessKey { get; }
        internal string SecretKey { get; }
    }

    public class AmazonWebServiceResponse
    {
        public HttpStatusCode HttpStatusCode { get; set; }
    }

    public class AmazonServiceException : Exception
    {
        public AmazonServiceException(string message, Exception inner = null) : base(message, inner) { }
    }
}

namespace Amazon.Runtime.CredentialManagement
{
    public class CredentialProfileOptions
    {
        public string AccessKey { get; set; }
        public string SecretKey { get; set; }
    }

    public class CredentialProfile
    {
        public CredentialProfile(string name, CredentialProfileOptions options)
        {
            Name = name;
            Options = options;
        }

        public string Name { get; }
        public CredentialProfileOptions Options { get; }
        public RegionEndpoint Region { get; set; }
    }

    /// <summary>An INI file of [profile] sections with aws_access_key_id, aws_secret_access_key and region.</summary>
    public class SharedCredentialsFile
    {
        internal static string Putanja
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("AWS_SHARED_CREDENTIALS_FILE");
                if (!string.IsNullOrEmpty(p)) return p;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".aws", "credentials");
            }
        }

        public void RegisterProfile(CredentialProfile profile)
        {
            var profili = Procitaj();
            var vrednosti = new Dictionary<string, string>
            {
                ["aws_access_key_id"] = profile.Options?.AccessKey ?? "",
                ["aws_secret_access_key"] = profile.Options?.SecretKey ?? ""
            };
            if (profile.Region != null) vrednosti["region"] = profile.Region.SystemName;
            profili[profile.Name] = vrednosti;
            var sb = new StringBuilder();
            foreach (var p in profili)
            {
                sb.Append('[').Append(p.Key).Append(']').Append('\n');
                foreach (var v in p.Value) sb.Append(v.Key).Append(" = ").Append(v.Value).Append('\n');
                sb.Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Putanja));
            File.WriteAllText(Putanja, sb.ToString());
        }

        internal static Dictionary<string, Dictionary<string, string>> Procitaj()
        {
            var rez = new Dictionary<string, Dictionary<string, string>>();
            if (!File.Exists(Putanja)) return rez;
            Dictionary<string, string> tekuci = null;
            foreach (var red in File.ReadAllLines(Putanja).Select(l => l.Trim()))
            {
                if (red.Length == 0 || red.StartsWith("#") || red.StartsWith(";")) continue;
                if (red.StartsWith("[") && red.EndsWith("]"))
                {
                    tekuci = new Dictionary<string, string>();
                    rez[red.Substring(1, red.Length - 2).Trim()] = tekuci;
                }
                else if (tekuci != null && red.Contains("="))
                {
                    int i = red.IndexOf('=');
                    tekuci[red.Substring(0, i).Trim()] = red.Substring(i + 1).Trim();
                }
            }
            return rez;
        }
    }

    public class CredentialProfileStoreChain
    {
        /// <summary>
        /// Only the shared credentials file is searched here, while the SDK's chain also looks in
        /// the SDK's own profile store on Windows.
        /// </summary>
        public bool TryGetAWSCredentials(string profileName, out Amazon.Runtime.AWSCredentials credentials)
        {
            credentials = null;
            if (!SharedCredentialsFile.Procitaj().TryGetValue(profileName, out var v)) return false;
            v.TryGetValue("aws_access_key_id", out var kljuc);
            v.TryGetValue("aws_secret_access_key", out var tajna);
            credentials = new Amazon.Runtime.AWSCredentials(kljuc, tajna);
            return true;
        }
    }
}

namespace Amazon.SimpleEmail.Model
{
    public class RawMessage
    {
        public MemoryStream Data { get; set; }
    }

    public class SendRawEmailRequest
    {
        public RawMessage RawMessage { get; set; }
        public List<string> Destinations { get; set; } = new List<string>();
        public string Source { get; set; }
    }

    public class SendRawEmailResponse : Amazon.Runtime.AmazonWebServiceResponse
    {
        public string MessageId { get; set; }
    }

    public class SendCustomVerificationEmailRequest
    {
        public string EmailAddress { get; set; }
        public string TemplateName { get; set; }
    }

    public class SendCustomVerificationEmailResponse : Amazon.Runtime.AmazonWebServiceResponse
    {
        public string MessageId { get; set; }
    }
}

namespace Amazon.SimpleEmail
{
    using Amazon.SimpleEmail.Model;

    public class AmazonSimpleEmailServiceException : Amazon.Runtime.AmazonServiceException
    {
        public AmazonSimpleEmailServiceException(string message, Exception inner = null) : base(message, inner) { }
    }

    /// <summary>Delivers through a plain SMTP dialogue instead of the SES HTTP API.</summary>
    public class AmazonSimpleEmailServiceClient : IDisposable
    {
        private readonly Amazon.Runtime.AWSCredentials _credentials;

        /// <summary>
        /// The region is ignored, and the credentials are kept but never used. The SDK client, in
        /// contrast, signs each request with the credentials and sends it to the region's endpoint.
        /// </summary>
        public AmazonSimpleEmailServiceClient(Amazon.Runtime.AWSCredentials credentials, RegionEndpoint region)
        {
            _credentials = credentials;
        }

        public void Dispose() { }

        public Task<SendRawEmailResponse> SendRawEmailAsync(SendRawEmailRequest request)
        {
            return Task.Run(() =>
            {
                // Source and Destinations go into the SMTP envelope as given. When they are left
                // out, SES takes the sender from the From header and the recipients from To, Cc
                // and Bcc, which this stub does not do.
                var id = Posalji(request.Source, request.Destinations, request.RawMessage.Data.ToArray());
                return new SendRawEmailResponse { MessageId = id, HttpStatusCode = HttpStatusCode.OK };
            });
        }

        public Task<SendCustomVerificationEmailResponse> SendCustomVerificationEmailAsync(SendCustomVerificationEmailRequest request)
        {
            return Task.Run(() =>
            {
                // SES mails the address a verification message built from the named custom
                // template. This stub instead sends the address a plain text message from itself
                // that only names the template.
                var poruka = "From: " + request.EmailAddress + "\r\nTo: " + request.EmailAddress +
                             "\r\nSubject: Verification (" + request.TemplateName + ")\r\n\r\nVerification request for " +
                             request.EmailAddress + "\r\n";
                var id = Posalji(request.EmailAddress, new List<string> { request.EmailAddress }, Encoding.UTF8.GetBytes(poruka));
                return new SendCustomVerificationEmailResponse { MessageId = id, HttpStatusCode = HttpStatusCode.OK };
            });
        }

        private static string Posalji(string od, IEnumerable<string> kome, byte[] poruka)
        {
            var adresa = Environment.GetEnvironmentVariable("NORVOVIK_SES_SMTP");
            if (string.IsNullOrEmpty(adresa)) adresa = ConfigurationManager.AppSettings["SesSmtp"];
            if (string.IsNullOrEmpty(adresa)) adresa = "127.0.0.1:2525";
            var delovi = adresa.Split(':');
            var port = delovi.Length > 1 ? int.Parse(delovi[1]) : 25;
            try
            {
                using (var tcp = new TcpClient(delovi[0], port))
                using (var mreza = tcp.GetStream())
                {
                    var citac = new StreamReader(mreza, Encoding.ASCII);
                    void Komanda(string linija, int ocekivano)
                    {
                        if (linija != null)
                        {
                            var b = Encoding.ASCII.GetBytes(linija + "\r\n");
                            mreza.Write(b, 0, b.Length);
                        }
                        string odgovor;
                        do { odgovor = citac.ReadLine() ?? ""; } while (odgovor.Length > 3 && odgovor[3] == '-');
                        if (!odgovor.StartsWith(ocekivano.ToString()))
                            throw new AmazonSimpleEmailServiceException("SMTP: " + odgovor);
                    }
                    Komanda(null, 220);
                    Komanda("HELO localhost", 250);
                    Komanda("MAIL FROM:<" + od + ">", 250);
                    foreach (var k in kome) Komanda("RCPT TO:<" + k.Trim() + ">", 250);
                    Komanda("DATA", 354);
                    // Dot-stuffing: a line that starts with '.' gets a second '.'.
                    var tekst = Encoding.UTF8.GetString(poruka).Replace("\r\n.", "\r\n..");
                    if (tekst.StartsWith(".")) tekst = "." + tekst;
                    if (!tekst.EndsWith("\r\n")) tekst += "\r\n";
                    var telo = Encoding.UTF8.GetBytes(tekst + ".\r\n");
                    mreza.Write(telo, 0, telo.Length);
                    Komanda(null, 250);
                    Komanda("QUIT", 221);
                }
            }
            catch (SocketException ex)
            {
                throw new AmazonSimpleEmailServiceException("SMTP " + adresa + ": " + ex.Message, ex);
            }
            catch (IOException ex)
            {
                throw new AmazonSimpleEmailServiceException("SMTP " + adresa + ": " + ex.Message, ex);
            }
            // The MessageId is a fresh GUID, not an id assigned by SES.
            return Guid.NewGuid().ToString();
        }

    }
}
