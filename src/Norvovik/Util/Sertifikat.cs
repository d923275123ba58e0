/*
 * Scans the current user's personal certificate store. Usable certificates, not expired, holding a
 * private key and not valid for more than 20 years, go into the static ListaCert. The last one
 * whose issuer starts with the given prefix is returned only if its chain verifies. Each call
 * replaces the list; the text in TekstSertifikata changes only when a certificate is returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Norvovik.Util
{
   public class Sertifikat
    {
        private static string _tekstSertifikata;
        #region Props


        private static BindingList<Cert> _listaCert;




        internal static BindingList<Cert> ListaCert
        {
            get { return _listaCert; }
            set { _listaCert = value; }
        }

        



        #endregion

        #region Methods



         /// <summary>
        /// Vraća validan sertifikat izdat od izdavaca.
        /// Podrazumevani izdavac je "CN=PostaCG CA".
        /// </summary>
        public static X509Certificate2 UzmiCert(string izdavac)
        {
            
            if (string.IsNullOrEmpty(izdavac))
            {
                // A null or empty argument falls back to the built-in issuer prefix.
                izdavac = "CN=PostaCG CA";
            }
            X509Store store = new X509Store();
            store.Open(OpenFlags.ReadOnly);
            

            X509Certificate2Collection certs = store.Certificates;

            X509Certificate2 cert = null;
            _listaCert = new BindingList<Cert>();
            X509Certificate2Enumerator enumer = certs.GetEnumerator();
            while (enumer.MoveNext())
            {
                X509Certificate2 c = enumer.Current;
                DateTime dat;
                // The expiry text is parsed in the current culture; text that cannot be parsed
                // counts as already expired.
                if (!DateTime.TryParse(c.GetExpirationDateString(), out dat))
                {
                    dat = DateTime.Now.AddDays(-1);
                }

                // True when expiry is more than 20 years away, e.g. a certificate valid for
                // another 25 years; such certificates are kept off the list.
                bool jeMoj = dat.AddYears(-20) > DateTime.Now;

                if (dat >= DateTime.Now && c.HasPrivateKey && !jeMoj)
                {

                    // The display name is the text after "CN=" in the first comma-separated part
                    // that has one, so a CN containing a comma is cut short. It stays null when
                    // there is no CN.
                    var podsubjecti = c.Subject.Split(',');
                    string s = null;
                    foreach (var item in podsubjecti)
                    {
                        if (item.Contains("CN="))
                        {
                            var indx = item.IndexOf("CN=");
                            s = item.Remove(0, indx + 3);
                            break;
                        }
                    }
                    
                    _listaCert.Add(new Cert() { Ime = s, Issuer = c.Issuer, ValidTo = dat, Certificate = c });
                }

                // Issuer matching ignores the list filters, so the last match in store order is
                // picked even if it is expired or lacks a private key; only Verify below decides.
                if (c.Issuer.StartsWith(izdavac))
                {
                    cert = c;
                }
            }



            // Certificates taken from the store stay usable after it is closed.
            store.Close();

            try
            {
                if (cert == null)
                {
                    return null;
                }
                else if (cert.Verify())
                {
                    _tekstSertifikata = cert.ToString();
                    return cert;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }


        #endregion

        /// <summary>
        /// Text of the last verified certificate; null until the first success.
        /// </summary>
        public static string TekstSertifikata()
        {
            return _tekstSertifikata;
        }
    }

    public class Cert
    {
        private string _ime;
        private string _issuer;
        private DateTime _validTo;
        private X509Certificate2 _certificate;

        public string Ime
        {
            get { return _ime; }
            set { _ime = value; }
        }

        public string Issuer
        {
            get { return _issuer; }
            set { _issuer = value; }
        }

        public DateTime ValidTo
        {
            get { return _validTo; }
            set { _validTo = value; }
        }

        public X509Certificate2 Certificate
        {
            get { return _certificate; }
            set { _certificate = value; }
        }

    }
}
