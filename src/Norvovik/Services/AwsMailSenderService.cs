/*
 * Sends one e-mail through Amazon SES by building a System.Net.Mail message with plain-text and
 * HTML views, CC, reply-to and an optional file attachment, turning it into raw MIME bytes and
 * passing them to SendRawEmailAsync. Credentials are resolved once in the constructor and kept in
 * a field that both Execute and RegisterSender use. After SES answers, an EmailLog entry goes to
 * the archive client, and a failure there is caught so it never changes the send result. Listing
 * sent messages asks the archive client, not SES, and returns the list as JSON in the shared
 * SendGridRezultat shape.
 */
using Amazon;
using Amazon.Runtime;
using Amazon.Runtime.CredentialManagement;
using Amazon.SimpleEmail;
using Amazon.SimpleEmail.Model;
using VelriTec.Arhiva;
using Norvovik.Util.mail;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Mime;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace Norvovik.Services
{
    internal class AwsMailSenderService : IAwsEmailSender
    {
        readonly ILogger<AwsMailSenderService> _logger;
        private readonly IArhivaServiceClient _client;
        /// <summary>
        /// Filled through the out argument of TryGetAWSCredentials in GetCred; it stays null when
        /// neither lookup finds the profile.
        /// </summary>
        private AWSCredentials _awsCredentials;

        public AwsMailSenderService(ILogger<AwsMailSenderService> logger, IArhivaServiceClient client)
        {
            _logger = logger;
            _client = client;
            // The return value is discarded; the call is made for the side effect of setting
            // _awsCredentials.
            GetCred();
        }

        public EmailSettings Emailsettings { get; set; }

        /// <summary>
        /// Looks up the "mail-profile" profile through the SDK profile store chain. If it is
        /// missing, writes a profile of that name with fixed key values and the EU Central 1 region
        /// to the shared credentials file, then looks it up again. Returns null when the second
        /// lookup also fails.
        /// </summary>
        private AWSCredentials GetCred()
        {
            var chain = new CredentialProfileStoreChain();


            if (chain.TryGetAWSCredentials("mail-profile", out _awsCredentials))
            {
                return _awsCredentials;
            }

            _logger.LogInformation("Could not find credentials profile. Creating...");

            var options = new CredentialProfileOptions
            {
                AccessKey = "YOUR_AWS_ACCESS_KEY_ID",
                SecretKey = "YOUR_AWS_SECRET_ACCESS_KEY"
            };

            var profile = new CredentialProfile("mail-profile", options)
            {
                Region = RegionEndpoint.EUCentral1
            };

            var netSDKFile = new SharedCredentialsFile();
            netSDKFile.RegisterProfile(profile);

            // The same chain is queried again so that the profile just written is read back into
            // _awsCredentials.
            if (chain.TryGetAWSCredentials("mail-profile", out _awsCredentials))
            {
                return _awsCredentials;
            }
            return null;
        }

        public async Task<SendGridRezultat> Execute(Email email)
        {
            return await SendRawEmail(_awsCredentials, email);
        }

        public async Task<SendGridRezultat> SendRawEmail(AWSCredentials cred, Email email)
        {
            // Both views come from the same body. The HTML view only replaces CRLF with <br>, so
            // "a\r\nb" becomes "a<br>b"; no other character is HTML-escaped.
            AlternateView textView = email.Body == null ? null : AlternateView.CreateAlternateViewFromString(email.Body, Encoding.UTF8, MediaTypeNames.Text.Plain);
            AlternateView htmlView = email.Body == null ? null : AlternateView.CreateAlternateViewFromString(email.Body.Replace("\r\n", "<br>"), Encoding.UTF8, MediaTypeNames.Text.Html);
            using MailMessage poruka = new MailMessage
            {
                From = new MailAddress(email.From, email.FromName),
                Subject = email.Subject,
                SubjectEncoding = Encoding.UTF8,

            };

            List<string> destinationEmails = email.To.Replace(", ", ",").Split(',').ToList();
            foreach (string d in destinationEmails)
            {
                poruka.To.Add(new MailAddress(d));
            }
            // Empty entries are removed, so an empty CcAddress adds no CC recipients.
            List<string> ccEmails = email.CcAddress.Replace(", ", ",").Split(',').Where(y => y != "").ToList();

            foreach (string cc in ccEmails)
            {
                poruka.CC.Add(new MailAddress(cc));
            }

            if (!string.IsNullOrWhiteSpace(email.ReplayTo))
                poruka.ReplyToList.Add(new MailAddress(email.ReplayTo));

            // The views are added only for a non-null body, plain text first and HTML second.
            if (email.Body != null)
            {
                poruka.AlternateViews.Add(textView);
            }
            if (email.Body != null)
            {
                poruka.AlternateViews.Add(htmlView);
            }

            // The trimmed path is written back to email.Attachment, so the log entry later records
            // the trimmed form. A path to a file that does not exist is skipped, and the mail goes
            // out without an attachment.
            if (!string.IsNullOrWhiteSpace(email.Attachment?.Trim()))
            {
                email.Attachment = email.Attachment.Trim();
                if (System.IO.File.Exists(email.Attachment.Trim()))
                {
                    Attachment attachment = new Attachment(email.Attachment);
                    attachment.ContentType = new ContentType("application/octet-stream");
                    ContentDisposition disp = attachment.ContentDisposition;
                    disp.DispositionType = DispositionTypeNames.Attachment;
                    // The file system's creation, write and access times are copied into the
                    // Content-Disposition header of the part.
                    disp.CreationDate = System.IO.File.GetCreationTime(email.Attachment);
                    disp.ModificationDate = System.IO.File.GetLastWriteTime(email.Attachment);
                    disp.ReadDate = System.IO.File.GetLastAccessTime(email.Attachment);
                    poruka.Attachments.Add(attachment);
                }
            }

            // The To and CC lists are both given as Destinations, and they also appear in the MIME
            // headers of the raw message.
            var sendRequest = new SendRawEmailRequest
            {
                RawMessage = new RawMessage(),
                Destinations = destinationEmails.Concat(ccEmails).ToList(),
                Source = email.From
            };

            // A new client is created for each send, with the stored credentials and the fixed EU
            // Central 1 region.
            using var client = new AmazonSimpleEmailServiceClient(cred, RegionEndpoint.EUCentral1);
            try
            {
                // The stream holds the whole MIME message and is disposed once the response and
                // archive logging are done.
                using (var memoryStream = ConvertMailMessageToMemoryStream(poruka))
                {
                    sendRequest.RawMessage.Data = memoryStream;
                    SendRawEmailResponse response = await client.SendRawEmailAsync(sendRequest);

                    _logger.LogInformation("Email poslat sa adrese " + email.From + " na adresu " + email.To + " fajl " + email.Attachment);
                    // "Accepted" only for HTTP 200, otherwise "Failed"; the archive entry is
                    // created with delivery status Unknown in both cases.
                    string sendMes = response.HttpStatusCode == System.Net.HttpStatusCode.OK ? "Accepted" : "Failed";

                    SendGridRezultat res = new SendGridRezultat { Status = sendMes, MessageId = response.MessageId };

                    EmailLog log = new EmailLog()
                    {
                        FromAddress = email.From,
                        ToAddress = email.To,
                        Attachment = email.Attachment,
                        AttachmentSizeKb = (int)email.AttachmentSizeKb,
                        MessageId = response.MessageId,
                        SenderService = SenderServiceType.Aws,
                        DeliveryStatus = DeliveryStatusType.Unknown,
                        Subject = email.Subject,
                        Datum = DateTime.Now
                    };

                    // Archive logging is best-effort: an exception is sent to telemetry and the
                    // log, and the SES result is still returned.
                    if (_client != null)
                    {
                        try
                        {
                            await _client.CreateEmailLogAsync(log);
                        }
                        catch (Exception e)
                        {
                            Telemetry.TrackException(e);
                            _logger.LogError(e, "Nedostupan server za logovanje email slanja");
                        }
                    }

                    return res;
                }

            }
            catch (AmazonSimpleEmailServiceException ex)
            {
                // Only SES service exceptions become a "Failed" result carrying the message text;
                // other exceptions, such as a badly formed address, reach the caller.
                _logger.LogError(ex, "Aws nije poslao email");

                return new SendGridRezultat { Status = "Failed", Body = ex.Message };
            }
        }

        /// <summary>
        /// Uses reflection on the framework's non-public MailWriter type and MailMessage.Send to
        /// have the message write itself as MIME into a MemoryStream, without going through an SMTP
        /// server. It depends on those internal members of System.Net.Mail existing with these
        /// signatures.
        /// </summary>
        public static MemoryStream ConvertMailMessageToMemoryStream(MailMessage message)
        {
            Assembly assembly = typeof(SmtpClient).Assembly;

            Type _mailWriterType = assembly.GetType("System.Net.Mail.MailWriter");
            MemoryStream memoryStream = new MemoryStream();
            // Mono's System.Net.Mail has no MailWriter: MimeKit writes the same message as MIME. As the
            // framework's writer does, an attachment read from a file keeps the file's name.
            if (_mailWriterType == null)
            {
                foreach (Attachment a in message.Attachments)
                {
                    if (string.IsNullOrEmpty(a.ContentType.Name) && a.ContentStream is FileStream fs)
                        a.ContentType.Name = Path.GetFileName(fs.Name);
                }
                MimeKit.MimeMessage.CreateFromMailMessage(message).WriteTo(memoryStream);
                return memoryStream;
            }
            // Get reflection info for MailWriter contructor
            ConstructorInfo _mailWriterContructor = _mailWriterType.GetConstructor(
                BindingFlags.Instance | BindingFlags.NonPublic,
                null,
                new Type[] { typeof(System.IO.Stream) },
                null);

            // Construct MailWriter object with our MemoryStream
            object _mailWriter = _mailWriterContructor.Invoke(new object[] { memoryStream });

            // Get reflection info for Send() method on MailMessage
            MethodInfo _sendMethod = typeof(MailMessage).GetMethod(
                "Send",
                BindingFlags.Instance | BindingFlags.NonPublic);

            // Call method passing in MailWriter
            _sendMethod.Invoke(
                message,
                BindingFlags.Instance | BindingFlags.NonPublic,
                null,
                new object[] { _mailWriter, true, true },
                null);

            // Finally get reflection info for Close() method on our MailWriter
            MethodInfo _closeMethod = _mailWriter.GetType().GetMethod(
                "Close",
                BindingFlags.Instance | BindingFlags.NonPublic);

            // Call close method
            _closeMethod.Invoke(
                _mailWriter,
                BindingFlags.Instance | BindingFlags.NonPublic,
                null,
                new object[] { },
                null);

            // The caller owns the returned stream and must dispose it.
            return memoryStream;
        }

        /// <summary>
        /// Passes the filter fields straight to the archive service. Status "OK" and a JSON body
        /// are set only when the list is non-null; otherwise an empty result comes back.
        /// </summary>
        public async Task<SendGridRezultat> MessagesList(SendGridQueryFilter filter)
        {
            SendGridRezultat rez = new SendGridRezultat();
            var list = await _client.GetMessagesAsync(filter.From_email, filter.To_email, filter.Status,
                filter.StartDate, filter.EndDate, filter.limit, null);
            if (list is { })
            {
                rez.Status = "OK";
                rez.Body = JsonConvert.SerializeObject(list);
            }

            return rez;
        }

        /// <summary>
        /// Asks SES to send its custom verification e-mail to the address using the named template.
        /// Returns true only for a non-null response with HTTP 200.
        /// </summary>
        public async Task<bool> RegisterSender(MailAddress mailAddress)
        {
            using var client = new AmazonSimpleEmailServiceClient(_awsCredentials, RegionEndpoint.EUCentral1);
            var response = await client.SendCustomVerificationEmailAsync(new SendCustomVerificationEmailRequest()
            {
                EmailAddress = mailAddress.Address,
                TemplateName = "PodlogaZaVerifikaciju2"
            });
            if (response is { } && response.HttpStatusCode == System.Net.HttpStatusCode.OK)
            {
                return true;
            }

            return false;
        }
    }
}
