/*
 * Holds the e-mail account settings in memory, raises change events for most of them, and saves
 * them as XML through XmlSerializer. The parameterless LoadSettings and SaveSettings find the same
 * file location and pass it to their path overloads. Load copies a freshly deserialized instance
 * into this one. Save builds a separate instance whose Password and ApiKey hold CryptorEngine
 * output, so the plain values stay only in this object. The four provider flags act as one choice:
 * their setters keep at most one of them true, and load and save both pass some of the flags
 * through those setters.
 */
namespace Norvovik.Util.mail
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Reflection;
    using System.Xml.Serialization;

    [Serializable]
    public class EmailSettings
    {
        private string _server = "localhost";
        private string _user = "user@mail.example";
        private string _password = "123456";
        private bool _useDefaultCred = false;

        private string _fromName;
        private string _from = "user@mail.example";
        private string _replyTo = "";
        private int _port = 587;
        private bool _ssl = false;
        private bool _outlook = false;
        private bool _smtp = false;
        private bool _sendGrid = false;
        /// <summary>
        /// Because _aws starts true, a new instance, and a file first written from defaults,
        /// selects Aws.
        /// </summary>
        private bool _aws = true;

        private string _apiKey;
        private string _podlogaPoruke;

        /// <summary>
        /// Raised through OnPropertyChanged, only by the setters that call it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public string Server
        {
            get { return _server; }
            set
            {
                _server = value;
                OnPropertyChanged("Server");
            }
        }

        public string User
        {
            get { return _user; }
            set
            {
                _user = value;
                OnPropertyChanged("User");
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        public bool UseDefaultCred
        {
            get { return _useDefaultCred; }
            set
            {
                // Unlike most setters, this one raises no change event, and neither do FromName
                // and Port.
                _useDefaultCred = value;
            }
        }

        public string From
        {
            get { return _from; }
            set
            {
                _from = value;
                OnPropertyChanged("From");
            }
        }

        public string FromName
        {
            get { return _fromName; }
            set { _fromName = value; }
        }

        public string ReplyTo
        {
            get { return _replyTo; }
            set
            {
                _replyTo = value;
                OnPropertyChanged("ReplyTo");
            }
        }

        public int Port
        {
            get { return _port; }
            set
            {
                _port = value;
            }
        }

        public bool SSL
        {
            get { return _ssl; }
            set
            {
                _ssl = value;
                OnPropertyChanged("SSL");
            }
        }

        public bool Outlook
        {
            get { return _outlook; }
            set
            {
                _outlook = value;
                // Only a true value clears the other three flags. Assigning false clears just this
                // one, so all four can end up false. All four names are announced either way
                // because any of them may have changed.
                if (value)
                {
                    _aws = false;
                    _sendGrid = false;
                    _smtp = false;
                }
                OnPropertyChanged("Aws");
                OnPropertyChanged("SendGrid");
                OnPropertyChanged("Smtp");
                OnPropertyChanged("Outlook");
            }
        }

        public bool Smtp
        {
            get { return _smtp; }
            set
            {
                _smtp = value;
                // Same rule as Outlook: true makes Smtp the only provider, and false leaves the
                // others as they are.
                if (value)
                {
                    _aws = false;
                    _sendGrid = false;
                    _outlook = false;
                }
                OnPropertyChanged("Aws");
                OnPropertyChanged("SendGrid");
                OnPropertyChanged("Outlook");
                OnPropertyChanged("Smtp");
            }
        }

        public bool SendGrid
        {
            get { return _sendGrid; }
            set
            {
                _sendGrid = value;
                // For example, on a new instance, where Aws is true, setting SendGrid to true
                // leaves SendGrid true and Aws, Smtp and Outlook false.
                if (value)
                {
                    _aws = false;
                    _smtp = false;
                    _outlook = false;
                }
                OnPropertyChanged("Outlook");
                OnPropertyChanged("Smtp");
                OnPropertyChanged("Aws");
                OnPropertyChanged("SendGrid");
            }
        }

        public bool Aws
        {
            get { return _aws; }
            set
            {
                _aws = value;
                // Setting this true is how the default choice is restored after another provider
                // was picked.
                if (value)
                {
                    _smtp = false;
                    _sendGrid = false;
                    _outlook = false;
                }
                OnPropertyChanged("Outlook");
                OnPropertyChanged("Smtp");
                OnPropertyChanged("SendGrid");
                OnPropertyChanged("Aws");
            }
        }

        public string ApiKey
        {
            get { return _apiKey; }
            set { _apiKey = value; }
        }

        public string PodlogaPoruke
        {
            get { return _podlogaPoruke; }
            set { _podlogaPoruke = value; }
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the instance it
        /// fills when reading.
        /// </summary>
        public EmailSettings()
        {

        }

        /// <summary>
        /// Finds the file the same way the parameterless load and save do, then reports whether it
        /// exists. Errors while finding the path are ignored, and whatever value fajl holds at that
        /// point is checked.
        /// </summary>
        public static bool EmailSettingsExists()
        {
            string fajl = "";
            try
            {
                fajl = @"c:\velritec\emailSettings.config";
                if (!File.Exists(fajl))
                {
                    // The assembly's location is a full path, so DirectoryName comes out as the
                    // assembly's folder whatever the process's current directory is.
                    FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location);
                    fajl = fi.DirectoryName + "\\emailSettings.config";
                }
            }
            catch (Exception)
            {
            }

            if (File.Exists(fajl))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void LoadSettings()
        {
            string fajl = "";
            try
            {
                fajl = @"c:\velritec\emailSettings.config";
                if (!File.Exists(fajl))
                {
                    FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location);
                    fajl = fi.DirectoryName + "\\emailSettings.config";
                }
            }
            catch (Exception ex)
            {
                // Path-finding errors are rethrown with their message appended, and the original
                // exception is not kept as inner.
                throw new Exception("Ne postoji konfiguracioni fajl sa podešavanjima e-mail naloga: " + ex.Message);
            }
            LoadSettings(fajl);
        }

        public void LoadSettings(string fajl)
        {
            // Any exception in this block, including the password error thrown below, ends in the
            // empty catch at the bottom. The method then returns normally, and fields copied
            // before the failure keep their new values.
            try
            {
                if (!File.Exists(fajl))
                {
                    // A missing file is first written from the current values, so the first load
                    // creates it and then reads it back.
                    SaveSettings(fajl);
                }

                XmlSerializer x = new XmlSerializer(typeof(EmailSettings));
                EmailSettings e;
                using (StreamReader sr = new StreamReader(fajl))
                {
                    e = (EmailSettings)x.Deserialize(sr);
                }

                // Deserialization yields a new object rather than filling this one, so its values
                // are copied across field by field.
                _from = e.From;
                _server = e.Server;
                _useDefaultCred = e.UseDefaultCred;
                _user = e.User;
                _port = e.Port;
                _ssl = e.SSL;
                // Outlook and Smtp are set directly, but SendGrid and Aws go through their
                // setters, so Aws is applied last and wins. For example, a file with both Smtp and
                // Aws true loads as Aws only.
                _outlook = e.Outlook;
                _smtp = e.Smtp;
                ReplyTo = e.ReplyTo;
                SendGrid = e.SendGrid;
                Aws = e.Aws;
                FromName = e.FromName;

                try
                {
                    // The stored values are ciphertext. Each is decrypted with the same second
                    // argument that SaveSettings passes to Encrypt. ApiKey is decrypted only when
                    // present, because an unset key is saved as an empty string.
                    _password = CryptorEngine.Decrypt(e.Password, "");
                    if (!String.IsNullOrEmpty(e.ApiKey))
                    {
                        ApiKey = CryptorEngine.Decrypt(e.ApiKey, "<API_KEY_PASSPHRASE>");
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Neispravan password u konfiguracionom fajlu: " + ex.Message);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Uses the same path lookup as the parameterless LoadSettings, so both read and write the
        /// same file.
        /// </summary>
        public void SaveSettings()
        {
            string fajl = "";
            try
            {
                fajl = @"c:\velritec\emailSettings.config";
                if (!File.Exists(fajl))
                {
                    FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location);
                    fajl = fi.DirectoryName + "\\emailSettings.config";
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Ne postoji konfiguracioni fajl sa podešavanjima e-mail naloga: " + ex.Message);
            }
            SaveSettings(fajl);
        }

        public void SaveSettings(string fajl)
        {

            try
            {
                // A separate instance is filled so that only encrypted Password and ApiKey reach
                // the file. The flags pass through its setters in the order Outlook, SendGrid,
                // Aws, Smtp, which overwrite its default Aws true. When at most one source flag is
                // true, the copy ends with that same single choice.
                EmailSettings es = new EmailSettings
                {
                    From = _from,
                    Server = _server,
                    UseDefaultCred = _useDefaultCred,
                    User = _user,
                    Port = _port,
                    SSL = _ssl,
                    Outlook = this.Outlook,
                    SendGrid = this.SendGrid,
                    Aws = this.Aws,
                    Smtp = this.Smtp,
                    FromName = this.FromName,
                    ReplyTo = this.ReplyTo,
                    Password=CryptorEngine.Encrypt(_password, ""),
                    ApiKey = String.IsNullOrWhiteSpace(ApiKey) ? "" : CryptorEngine.Encrypt(ApiKey, "<API_KEY_PASSPHRASE>")

                };


                // Only public read/write properties are written, so the private fields and the
                // event never reach the file.
                XmlSerializer x = new XmlSerializer(typeof(EmailSettings));
                using (StreamWriter sw = new StreamWriter(fajl))
                {
                    x.Serialize(sw, es);
                    sw.Flush();
                    sw.Close();
                    sw.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Every failure, whether from encryption, the file path or serialization, reaches
                // the caller as EmailSettingsException with the original as inner exception.
                throw new EmailSettingsException("Neispravno podešavanje e-maila", ex);
            }
        }

        /// <summary>
        /// The null check means nothing happens when no handler is attached.
        /// </summary>
        private void OnPropertyChanged(string ime)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(ime));
            }
        }
    }
}
