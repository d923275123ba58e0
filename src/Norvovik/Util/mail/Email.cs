/*
 * Holds one outgoing e-mail (addresses, subject, body, attachment path) and sends it through the
 * route chosen by EmailSettings. Public setters raise PropertyChanged, and the address setters
 * normalise their values first. Send checks both addresses, then routes to SendGrid, AWS, Outlook
 * or SMTP in that order of priority. The SMTP path sends asynchronously, keeps the client in
 * _smtpKlijent for Cancel, and mail_SendCompleted logs a successful message to email.txt before
 * raising SendCompleaded. The SendGrid and AWS paths need Sender set to the matching interface and
 * report their outcome through the same event.
 */
using System.Runtime.InteropServices;

namespace Norvovik.Util.mail
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Mail;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;

    using Newtonsoft.Json;

    /// <summary>
    /// ClassInterfaceType.None gives COM clients no generated class interface, and the fixed Guid
    /// keeps the COM class identity the same across builds.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3B8022A4-55E0-4f0b-A524-D04511A26302")]
    public class Email
    {
        #region Events

        /// <summary>
        /// Raised after SMTP, SendGrid or AWS sends with any failure in
        /// AsyncCompletedEventArgs.Error; the Outlook route never raises it.
        /// </summary>
        public event SendCompletedEventHandler SendCompleated;

        #endregion

        #region Public Events

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised by every public setter except Sender's, with the property name as the argument.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// True from just before SmtpClient.SendAsync until mail_SendCompleted runs; Cancel does
        /// nothing while it is false.
        /// </summary>
        private bool bslanje;

        private string _from="sender@mail.example";

        /// <summary>
        /// The SMTP client of the send in progress, kept only so Cancel can reach it; cleared by
        /// Cancel and by mail_SendCompleted.
        /// </summary>
        private SmtpClient _smtpKlijent;

        private string _replayTo = "";

        private string _attachment = "";

        private string _ccAddress = "";

        private string _subject = "";

        private string _to = "";

        private string _body;

        private string _fromName;

        #endregion

        #region Constructors and Destructors

        public Email()
        {

        }

        /// <summary>
        /// Writes the fields directly, so the To normalisation and PropertyChanged are skipped for
        /// values passed here.
        /// </summary>
        public Email(string to, string subject, string body, string attachment)
        {
            this._to = to;
            this._subject = subject;
            this._body = body;
            this._attachment = attachment;
        }

        #endregion

        #region Delegates

        #endregion

        #region Public Properties

        public string Subject
        {
            get
            {
                return this._subject;
            }

            set
            {
                this._subject = value;
                this.OnPropertyChanged("Subject");
            }
        }

        public string From
        {
            get
            {
                return this._from;
            }

            set
            {
                this._from = value;
                this.OnPropertyChanged("From");
            }
        }

        public string FromName
        {
            get
            {
                return this._fromName;
            }

            set
            {
                this._fromName = value;
                this.OnPropertyChanged("FromName");
            }
        }

        public string To
        {
            get
            {
                return this._to;
            }

            set
            {
                this._to = value;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    this._to = this._to.ToLower().Trim();
                    this._to = Regex.Replace(this._to, "\\t|\\n|\\r", "");
                }

                this.OnPropertyChanged("To");
            }
        }

        public string CcAddress
        {
            get
            {
                return this._ccAddress;
            }

            set
            {
                this._ccAddress = value;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    this._ccAddress = this._ccAddress.ToLower().Trim();
                    this._ccAddress = Regex.Replace(this._ccAddress, "\\t|\\n|\\r", "");
                }

                this.OnPropertyChanged("CcAddress");
            }
        }

        public string ReplayTo
        {
            get
            {
                return this._replayTo;
            }

            set
            {
                this._replayTo = value;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    this._replayTo = this._replayTo.ToLower().Trim();
                    this._replayTo = Regex.Replace(this._replayTo, "\\t|\\n|\\r", "");
                }

                this.OnPropertyChanged("ReplayTo");
            }
        }

        public string Attachment
        {
            get
            {
                return this._attachment;
            }

            set
            {
                this._attachment = value;
                this.OnPropertyChanged("Attachment");
            }
        }

        /// <summary>
        /// Rounds down to whole kilobytes and formats with the current culture's group separator,
        /// e.g. 1536 bytes gives "1 KB" and 2,097,152 bytes gives "2,048 KB"; an existing empty
        /// file gives "0" with no unit.
        /// </summary>
        public string AttachmentSize
        {
            get
            {
                if (this._attachment == null || this._attachment.Length == 0)
                {
                    return "0 KB";
                }

                var fileInfo = new FileInfo(this._attachment);
                if (!fileInfo.Exists)
                {
                    return "0 KB";
                }

                return fileInfo.Length > 0 ? (fileInfo.Length / 1024).ToString("N0") + " KB" : "0";
            }
        }

        /// <summary>
        /// Same truncating division as AttachmentSize, e.g. 1023 bytes gives 0; a missing path or
        /// file also gives 0.
        /// </summary>
        public long AttachmentSizeKb
        {
            get
            {
                if (this._attachment == null || this._attachment.Length == 0)
                {
                    return 0;
                }

                var fileInfo = new FileInfo(this._attachment);
                if (!fileInfo.Exists)
                {
                    return 0;
                }

                return fileInfo.Length > 0 ? (fileInfo.Length / 1024) : 0;
            }
        }

        public string Body
        {
            get
            {
                return this._body;
            }

            set
            {
                this._body = value;
                this.OnPropertyChanged("Body");
            }
        }

        #endregion

        #region Properties

        private string mailto => "mailto:" + this._to + "&SUBJECT=" + this._subject + "?BODY=" + this._body +
                                 (this._attachment.Length > 0 ? "&Attachment=" + this._attachment : string.Empty);

        #endregion

        #region Public Methods and Operators

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Produces one tab-separated line of sender, recipient, subject and attachment path ending
        /// with a newline; SaveToText writes this line after a timestamp.
        /// </summary>
        public override string ToString()
        {
            var mailInfo = new StringBuilder(this._from);
            mailInfo.Append("\t");
            mailInfo.Append(this._to);
            mailInfo.Append("\t");
            mailInfo.Append(this._subject);
            mailInfo.Append("\t");
            mailInfo.Append(this._attachment);
            mailInfo.AppendLine();
            return mailInfo.ToString();
        }

        #endregion

        /// <summary>
        /// Passes this message to FormMail.Slanje; any exception is rethrown to the caller.
        /// </summary>
        public void Show()
        {
            try
            {
                new FormMail().Slanje(this);
            }
            catch (Exception ex)
            {
               throw ex;
            }
        }

        /// <summary>
        /// Reads stored settings fresh on every call before delegating to Send(EmailSettings).
        /// </summary>
        public void Send()
        {
            var emailSettings = new EmailSettings();
            emailSettings.LoadSettings();
            this.Send(emailSettings);
        }

        /// <summary>
        /// Both addresses are parsed before routing, so a bad address fails on every route. The
        /// outer catch wraps every failure, so callers get a plain Exception whose message starts
        /// with the general sending error, e.g. the general prefix followed by the
        /// recipient-address prefix and the parser's own text.
        /// </summary>
        public void Send(EmailSettings mailPodesi)
        {
            try
            {
                MailAddress sendTo;
                try
                {
                    sendTo = new MailAddress(this._to);
                }
                catch (Exception ex)
                {
                    throw new Exception("Pogrešna email adresa primaoca: " + ex.Message);
                }

                MailAddress from;
                try
                {
                    from = new MailAddress(this._from, this._fromName);
                }
                catch (Exception ex)
                {
                    throw new Exception("Pogrešna email adresa pošiljaoca: " + ex.Message);
                }

                // The first true flag wins. SendGrid and AWS run as async void methods, so control
                // returns here before they finish and their errors arrive through SendCompleaded,
                // not as exceptions.
                if (mailPodesi.SendGrid)
                {
                    this.SentToSendGrid();
                    return;
                }

                if (mailPodesi.Aws)
                {
                    this.SentToAws();
                    return;
                }

                if (mailPodesi.Outlook)
                {
                    this.SentToOutlook();
                    return;
                }


                var client = new SmtpClient(mailPodesi.Server);

                // With UseDefaultCred set, User and Password are ignored.
                if (mailPodesi.UseDefaultCred)
                {
                    client.UseDefaultCredentials = true;
                }
                else
                {
                    client.UseDefaultCredentials = false; //podesavanje iz parameter
                    client.Credentials = new NetworkCredential(mailPodesi.User, mailPodesi.Password);
                }

                // Timeout is in milliseconds, so this is 20 seconds.
                client.Timeout = 20000;
                client.EnableSsl = mailPodesi.SSL;
                client.Port = mailPodesi.Port;
                client.DeliveryMethod = SmtpDeliveryMethod.Network; // mi mozemo direktno slati mejl i ne moramo nista da radimo - nije od bitnosti INETINFO server
                // Subscribed before the disposing handler below, so mail_SendCompleted runs while
                // message and client are still alive.
                client.SendCompleted += new SendCompletedEventHandler(this.mail_SendCompleted); // za Done

                var message = new MailMessage(from, sendTo);
                message.Body = this._body;
                message.Subject = this._subject;
                if (!string.IsNullOrWhiteSpace(this._replayTo))
                {
                    // The Reply-To entry reuses FromName as its display name.
                    message.ReplyToList.Add(new MailAddress(this._replayTo, this._fromName));
                }

                if (this._attachment != null && this._attachment.Length > 0)
                {
                    // The Attachment constructor opens the file now, so a missing path throws here
                    // and is wrapped by the outer catch.
                    message.Attachments.Add(new Attachment(this.Attachment));
                }

                // Runs after every earlier handler and frees the message, which releases the
                // attachment file, along with the client.
                client.SendCompleted += (s, args) => { message.Dispose(); client.Dispose(); };
                // Both are set before SendAsync so Cancel can act as soon as the send starts.
                this.bslanje = true;
                this._smtpKlijent = client;
                client.SendAsync(message, this); // da se ueknuje u datoteku ili nesto drugo - asyncro operacija
            }
            catch (Exception ex)
            {
                throw new Exception("Greška kod slanja email poruke: " + ex.Message);
            }
        }

        /// <summary>
        /// Errors from SendAsyncCancel are ignored. bslanje stays true until mail_SendCompleted
        /// runs for the cancelled send.
        /// </summary>
        public void Cancel()
        {
            if (this.bslanje)
            {
                try
                {
                    this._smtpKlijent.SendAsyncCancel();
                }
                catch (Exception ex)
                {
                }

                this._smtpKlijent = null;
            }
        }

        /// <summary>
        /// Only a null e.Error leads to logging; a failure while writing email.txt is swallowed so
        /// subscribers are still notified. The handler's sender, the SmtpClient, is passed on as
        /// the event sender.
        /// </summary>
        private void mail_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.bslanje = false;
            if (e.Error == null)
            {
                try
                {
                    this.SaveToText();
                }
                catch (Exception ex)
                {
                }
                
            }

            if (this.SendCompleated != null)
            {
                this.SendCompleated(sender, e);
            }

            this._smtpKlijent = null;
        }

        /// <summary>
        /// Builds a MapiMailMessage with one recipient and an optional attachment and calls
        /// ShowDialog on it; nothing is logged and no completion event is raised.
        /// </summary>
        public void SentToOutlook()
        {
            try
            {

                var message = new MapiMailMessage(this._subject, this._body);
                message.Recipients.Add(this._to);
                if (this._attachment != null && this._attachment.Length > 0)
                {
                    message.Files.Add(this._attachment);
                }

                message.ShowDialog();
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Must be set before SendGrid, AWS or the message list is used; a null value fails the
        /// type checks below, so those send methods then do nothing.
        /// </summary>
        public IEmailSender Sender { get; set; }

        /// <summary>
        /// Settings are reloaded into Sender.Emailsettings before Execute. A status of exactly
        /// "Accepted" counts as success and is logged. Any other status has its Body parsed as
        /// SendGrid error JSON, and the first error's message becomes the event's Error, or null
        /// text if the list is empty. The result is passed as the event's user state.
        /// </summary>
        public async void SentToSendGrid()
        {
            try
            {
                if (this.Sender is ISendGridEmailSender sender)
                {
                    EmailSettings mailSettings = new EmailSettings();
                    mailSettings.LoadSettings();
                    this.Sender.Emailsettings = mailSettings;
                    var result = await this.Sender.Execute(this);
                    EmailSendException sendException = null;
                    if (result.Status != "Accepted")
                    {
                        // Body that is not error JSON of this shape throws, and the catch reports
                        // it with a null user state.
                        var sendGridGreska = JsonConvert.DeserializeObject<SendGridError>(result.Body);
                        var firstError = sendGridGreska.Errors.FirstOrDefault();
                        sendException = new EmailSendException(firstError?.Message, sendException);
                    }
                    else
                    {
                         this.SaveToText();
                    }

                    if (this.SendCompleated != null)
                    {
                        this.SendCompleated(this.Sender, new AsyncCompletedEventArgs(sendException, false, result));
                    }
                }
            }
            catch (Exception ex)
            {
                this.SendCompleated?.Invoke(this.Sender, new AsyncCompletedEventArgs(ex, false, null));
            }
        }

        /// <summary>
        /// Follows SentToSendGrid, except that a status other than "Accepted" uses the raw Body
        /// text as the error message.
        /// </summary>
        public async void SentToAws()
        {
            try
            {
                if (this.Sender is IAwsEmailSender sender)
                {
                    EmailSettings mailSettings = new EmailSettings();
                    mailSettings.LoadSettings();
                    this.Sender.Emailsettings = mailSettings;
                    
                    var result = await this.Sender.Execute(this);
                    EmailSendException sendException = null;
                    if (result.Status != "Accepted")
                    {
                        sendException = new EmailSendException(result.Body, sendException);
                    }
                    else
                    {
                        this.SaveToText();
                    }

                    this.SendCompleated?.Invoke(this.Sender, new AsyncCompletedEventArgs(sendException, false, result));
                }
            }
            catch (Exception e)
            {
                this.SendCompleated?.Invoke(this.Sender, new AsyncCompletedEventArgs(e, false, null));
            }
        }

        /// <summary>
        /// Appends to email.txt beside the executing assembly in UTF-8, creating the file if
        /// needed; each entry is DateTime.Now in the current culture's format, a tab and the
        /// ToString line. Exceptions propagate, so on the SendGrid and AWS routes a logging failure
        /// after acceptance reaches their catch and is reported as an error.
        /// </summary>
        public void SaveToText()
        {
            try
            {
                var info = new FileInfo(Assembly.GetExecutingAssembly().Location);
                using (var sw = new StreamWriter(info.DirectoryName + "\\email.txt", true, Encoding.UTF8))
                {
                    sw.Write(DateTime.Now + "\t" + this.ToString());
                    sw.Flush();
                    sw.Close();
                    sw.Dispose();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region Methods

        private void OnPropertyChanged(string ime)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(ime));
            }
        }

        #endregion
    }
}
