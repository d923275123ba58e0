/*
 * Sends one e-mail through the SendGrid API, then records it with the archive service, and lists
 * sent messages by querying SendGrid's "messages" endpoint. Both operations read the API key from
 * Emailsettings, so that property must be set before either is called. Each returns
 * SendGridRezultat filled with the response status code, headers and raw body text.
 */
using Norvovik.Util.mail;
using VelriTec.Arhiva;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using SendGrid;
using SendGrid.Helpers.Mail;
using SendGridMessage = SendGrid.Helpers.Mail.SendGridMessage;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Norvovik.Services
{
    internal class SendGridSender : Norvovik.Util.mail.ISendGridEmailSender
    {
        readonly ILogger<SendGridSender> _logger;
        private readonly IArhivaServiceClient _client;
        public SendGridSender(ILogger<SendGridSender> logger, IArhivaServiceClient client)
        {
            _logger = logger;
            _client = client;
        }

        public EmailSettings Emailsettings { get; set; }


        public async Task<SendGridRezultat> Execute(Email email)
        {
            try
            {
                var apiKey = Emailsettings.ApiKey;
                var client = new SendGridClient(apiKey, Environment.GetEnvironmentVariable("NORVOVIK_SENDGRID_URL"));
                var from = new EmailAddress(email.From, email.FromName);
                var subject = email.Subject;
                // The whole To string serves as one address and as its display name; it is not
                // split on commas as in the SES sender.
                var to = new EmailAddress(email.To, email.To);
                var msg = new SendGridMessage
                {
                    From = from,
                    Subject = subject,
                    PlainTextContent = email.Body,
                    HtmlContent = email.Body.Replace("\r\n", "<br>"),
                };
                msg.AddTo(to);

                // Any non-empty path is read fully and base64-encoded under its file name; a
                // missing file throws, and nothing is sent.
                if (email.Attachment.Length > 0)
                {
                    var attachment = Convert.ToBase64String(File.ReadAllBytes(email.Attachment));
                    msg.AddAttachment(new FileInfo(email.Attachment).Name, attachment);
                }

                // CcAddress is added as one address, without splitting.
                if (!string.IsNullOrWhiteSpace(email.CcAddress))
                    msg.AddCc(email.CcAddress);

                if (!string.IsNullOrWhiteSpace(email.ReplayTo))
                    msg.AddReplyTo(email.ReplayTo);

                var response = await client.SendEmailAsync(msg);
                var responseBody = await response.Body.ReadAsStringAsync();

                var rez = new Tuple<string, string, string>(response.StatusCode.ToString(), response.Headers.ToString(), responseBody);

                // Delivery status is recorded as Accepted whatever status code SendGrid returned,
                // and no message id is stored.
                EmailLog log = new EmailLog()
                {
                    FromAddress = email.From,
                    ToAddress = email.To,
                    Attachment = email.Attachment,
                    AttachmentSizeKb = (int)email.AttachmentSizeKb,
                    SenderService = SenderServiceType.SendGrid,
                    DeliveryStatus = DeliveryStatusType.Accepted,
                    Subject = email.Subject,
                    Datum = DateTime.Now
                };

                // Archive logging is best-effort: a failure is reported to telemetry and the log,
                // and the send result is still returned.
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

                return new SendGridRezultat { Body = rez.Item3, Headers = rez.Item2, Status = rez.Item1 };
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<SendGridRezultat> MessagesList(SendGridQueryFilter filter)
        {
            var apiKey = Emailsettings.ApiKey;
            var client = new SendGridClient(apiKey, Environment.GetEnvironmentVariable("NORVOVIK_SENDGRID_URL"));

            // The filter becomes a query string, which is serialized as JSON together with the
            // limit and sent as the query parameters of a GET to "messages".
            var query = filter.ToQuery();
            var data = JsonConvert.SerializeObject(new SendGridQuery { query = query, limit = filter.limit });

            var response = await client.RequestAsync(method: SendGridClient.Method.GET, queryParams: data, urlPath: "messages");

            var responseBody = await response.Body.ReadAsStringAsync();

            var rez = new Tuple<string, string, string>(response.StatusCode.ToString(), response.Headers.ToString(), responseBody);

            return new SendGridRezultat { Body = rez.Item3, Headers = rez.Item2, Status = rez.Item1 };
        }
    }
}
