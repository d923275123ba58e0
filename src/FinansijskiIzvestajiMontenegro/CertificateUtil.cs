/*
 * Signs XML with the RSA private key of an X.509 certificate that the user picks from the current
 * user's personal store. Both the login getter and SigneDocument first call GetCertificate, which
 * prompts the user and refreshes the shared certificate, hex, serial number, JMBG and PIB fields.
 * Each then builds an enveloped XML-DSig signature over the whole document, appends it to the root
 * element and returns the XML text. JMBG and PIB should be set before either call, because
 * GetCertificate only turns null into empty. Errors are returned as message strings rather than
 * thrown.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace FinansijskiIzvestajiMontenegro
{
    public class CertificateUtil
    {
        #region Texts

        private const string ProgramVersion = "1.04";
        /// <summary>
        /// Returned by SigneDocument when GetCertificate leaves the serial number empty, that is,
        /// when no certificate was picked.
        /// </summary>
        private const string NemaSertifikata = "Nije izabran nijedan sertifikat, za elektronski potpis i slanje potpisanog dokumenta je neophodan sertifikat! Finasijski iskazi nisu poslati."; 

        #endregion

        #region Private variables

        /// <summary>
        /// Set by every GetCertificate call and null after a cancelled selection; both signing
        /// paths read it for the private key and for KeyInfo.
        /// </summary>
        private X509Certificate2 x509Certificate2;

        /// <summary>
        /// Hex of the raw certificate data. It is empty when nothing was selected and null before
        /// the first GetCertificate call.
        /// </summary>
        private string certificateHex;
        private string serialNumer;
        private string jmbg;
        private string pib;
        private string document;

        #endregion

        #region Getters

        /// <summary>
        /// Returns the hex from the most recent GetCertificate call, so it only holds a value after
        /// CertificateLoginXml or SigneDocument has run.
        /// </summary>
        public string CertificateHexHex { get { return certificateHex; } }

        public string CertificateLoginXml
        {
            // Every read prompts for a certificate again and signs anew, so reading the property
            // twice shows the dialog twice.
            get
            {
                string resultString;
                try
                {
                    GetCertificate();

                    var doc = new XmlDocument();
                    // The login payload is a root with four children. LogedIn is always 0, and
                    // JMBG and PIB are empty when their setters were never called.
                    doc.LoadXml
                        (string.Format("<LoginCertificate><LogedIn>0</LogedIn><CertificateHex>{0}</CertificateHex><JMBG>{1}</JMBG><PIB>{2}</PIB></LoginCertificate>"
                         , certificateHex, jmbg, pib));

                    var rsaKey = x509Certificate2.GetRSAPrivateKey();
                    var signedXML = new SignedXml(doc) { SigningKey = rsaKey };


                    Signature XMLSignature = signedXML.Signature;
                    // An empty URI references the whole containing document. The enveloped
                    // transform leaves the Signature element out of the digest, which is required
                    // because the signature is later appended inside the same root.
                    var reference = new Reference(string.Empty);
                    reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                    XMLSignature.SignedInfo.AddReference(reference);

                    // Add an RSAKeyValue KeyInfo (optional; helps recipient find key to validate). 
                    var keyInfo = new KeyInfo();
                    keyInfo.AddClause(new RSAKeyValue(rsaKey));
                    // Besides the RSA key value, the full certificate is embedded, so the receiver
                    // also gets its issuer and serial number.
                    keyInfo.AddClause(new KeyInfoX509Data((System.Security.Cryptography.X509Certificates.X509Certificate)x509Certificate2));
                    XMLSignature.KeyInfo = keyInfo;

                    // Compute the signature. 
                    signedXML.ComputeSignature();

                    if (doc.DocumentElement == null)
                        resultString = "XML je prazan";

                    else
                    {
                        var xmlDigitalSignature = signedXML.GetXml();
                        // ImportNode is needed because GetXml returns an element owned by a
                        // separate document; the signature becomes the last child of the root.
                        doc.DocumentElement.AppendChild(doc.ImportNode(xmlDigitalSignature, true));
                        // An XML declaration is not part of canonical XML, so removing it after
                        // signing leaves the digest valid.
                        if (doc.FirstChild is XmlDeclaration)
                        {
                            // Delete warning  prolog.
                            doc.RemoveChild(doc.FirstChild);
                        }

                        resultString = doc.InnerXml;
                    }
                }
                catch (Exception exc)
                {
                    // Any failure during selection, loading or signing is reported only as the
                    // exception's message, so callers tell success from failure by the text's
                    // content.
                    resultString = exc.Message;
                }

                return resultString;
            }
        }

        public string CertificateSerialNumber{get { return serialNumer; }}

        #endregion

        #region Setters

        public string Document { get { return document; }
            set { document = value; }
        }

        public string JMBG { get { return jmbg; }
            set { jmbg = value; }
        }


        public string PIB { get { return pib; }
            set { pib = value; }
        }

        /// <summary>
        /// Holds the signed XML after a successful SigneDocument and is left unchanged when signing
        /// fails.
        /// </summary>
        public string SignedDocument { get; set; }

        #endregion

        public string Version { get { return ProgramVersion; } }

        #region Private functions

        /// <summary>
        /// Reads two hex digits per iteration and turns them into one character, so "414243"
        /// becomes "ABC". An odd length throws ArgumentOutOfRangeException when a single digit
        /// remains.
        /// </summary>
        private string ConvertHexToString(string hexValue)
        {
            var strValue = string.Empty;
            while (hexValue.Length > 0)
            {
                char asciichar =
                    System.Convert.ToChar(System.Convert.ToUInt32(hexValue.Substring(0, 2), 16));
                strValue += asciichar.ToString(CultureInfo.InvariantCulture);
                hexValue = hexValue.Substring(2, hexValue.Length - 2);
            }

            return strValue;
        }

        /// <summary>
        /// Writes each character's code as at least two lowercase hex digits, so "AB" gives "4142".
        /// A code above 255, such as 'č' (0x10D), gives three digits.
        /// </summary>
        private string ConvertStringToHex(string asciiString)
        {
            string convertedValue = string.Empty;

            foreach (var t in asciiString)
            {
                int kod = t;
                convertedValue += string.Format("{0:x2}",
                                                System.Convert.ToUInt32(kod.ToString(CultureInfo.InvariantCulture)));
            }

            return convertedValue;
        }

        private void GetCertificate()
        {
            // Searches the current user's personal store; OpenExistingOnly makes Open fail rather
            // than create the store when it is missing.
            var store = new X509Store("My", StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);

            var filteredCertificateCollection = new X509Certificate2Collection();

            // FindByIssuerName matches a substring of the issuer name, and validOnly false keeps
            // expired or untrusted certificates in the list.
            foreach (X509Certificate2 certificate2 in store.Certificates.Find(X509FindType.FindByIssuerName, "finca", false))
                filteredCertificateCollection.Add(certificate2);

            foreach (X509Certificate2 certificate2 in store.Certificates.Find(X509FindType.FindByIssuerName, "PostaCG", false))
                filteredCertificateCollection.Add(certificate2);

            store.Close();

            // SelectFromCollection shows a modal Windows dialog, and FirstOrDefault yields null
            // when the user cancels or the list is empty.
            x509Certificate2 = X509Certificate2UI.SelectFromCollection(filteredCertificateCollection,
                                                                       "IZABERITE SERTIFIKAT",
                                                                       "Izaberite odgovarajući sertifikat za rad sa Poreskom upravom Crne Gore.",
                                                                       X509SelectionFlag.SingleSelection).Cast<X509Certificate2>().FirstOrDefault();

            // The cached values are recomputed from this selection, so a cancel clears the hex and
            // serial number left by an earlier call.
            certificateHex = x509Certificate2 != null ? x509Certificate2.GetRawCertDataString() : string.Empty;
            serialNumer = x509Certificate2 != null ? x509Certificate2.SerialNumber : string.Empty;
            // JMBG and PIB keep the values the caller set; only null becomes empty, so the login
            // XML always has text for them.
            jmbg = jmbg ?? string.Empty;
            pib = pib ?? string.Empty;
        }

        #endregion

        /// <summary>
        /// Loads the XML named by Document and signs it the same way as the login XML. On success
        /// it stores the result in SignedDocument and returns an empty string; otherwise it returns
        /// a message.
        /// </summary>
        public string SigneDocument()
        {
            string resultString;
            try
            {
                GetCertificate();
                // An empty serial number means no certificate was chosen, so signing is skipped
                // and the fixed message is returned.
                if (!string.IsNullOrEmpty(CertificateSerialNumber))
                {
                    var doc = new XmlDocument();
                    // Load treats the Document string as a file path or URL, not as XML text.
                    doc.Load(document);

                    var rsaKey = x509Certificate2.GetRSAPrivateKey();
                    var signedXML = new SignedXml(doc) { SigningKey = rsaKey };

                    Signature xmlSignature = signedXML.Signature;
                    var reference = new Reference(string.Empty);
                    reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                    xmlSignature.SignedInfo.AddReference(reference);

                    // Add an RSAKeyValue KeyInfo (optional; helps recipient find key to validate). 
                    var keyInfo = new KeyInfo();
                    keyInfo.AddClause(new RSAKeyValue(rsaKey));
                    keyInfo.AddClause(new KeyInfoX509Data((System.Security.Cryptography.X509Certificates.X509Certificate)x509Certificate2));
                    xmlSignature.KeyInfo = keyInfo;

                    // Compute the signature. 
                    signedXML.ComputeSignature();

                    if (doc.DocumentElement == null)
                        resultString = "XML fajl za finasijske iskaze je prazan.";

                    else
                    {
                        var xmlDigitalSignature = signedXML.GetXml();
                        doc.DocumentElement.AppendChild(doc.ImportNode(xmlDigitalSignature, true));
                        if (doc.FirstChild is XmlDeclaration)
                        {
                            // Delete warning  prolog.
                            doc.RemoveChild(doc.FirstChild);
                        }

                        SignedDocument = doc.InnerXml;
                        resultString = string.Empty;
                    }
                }
                else
                    resultString = NemaSertifikata;
            }
            catch (Exception exc)
            {
                resultString = exc.Message;
            }

            return resultString;
        }
    }
}
