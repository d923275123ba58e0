/*
 * Obtains fiscal signing certificates for a tax number (pib) from the remote POS API, checks them
 * against copies kept by the certificate repository, and stores new or changed ones. Remote calls
 * that fail with UnauthorizedException open a login form, and some of them retry once after login.
 * Every outcome of PreuzmiSertifikat and PostojiNoviSertifikatNaServeru leaves a user-facing
 * message in the shared Poruka field. ProveraSertifikata moves certificates from a JSON file into
 * the database, using LoadCertificateAsync to open each one and GetPibAndNameFromSubject to check
 * it. LoadCertificateAsync opens a stored certificate from a file path, Base64 data or the Windows
 * certificate store, in that order of preference.
 */
using ZaltaRio.Client;
using Norvovik.View;
using Norvovik.Properties;
using ZaltaRio.Model;
using Serilog;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;
using Fiskalizacija;
using Fiskalizacija.Data;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using ZaltaRio.Client.Apis;
using VelriTec.Data;
using Fiskalizacija.Models;
using Sertifikat = Fiskalizacija.Models.Sertifikat;
using FiscalSettings = Fiskalizacija.Models.FiscalSettings;
using Settings = Norvovik.Properties.Settings;

namespace Norvovik.Services
{
    public class SertifikatManager : ISertifikatManager
    {
        private readonly IPosApiClient _posApiClient;
        private readonly ILogger<SertifikatManager> _logger;
        private readonly ICertificateRepository _certRepo;

        /// <summary>
        /// Last status text for the user, written by both server methods; PreuzmiSertifikat also
        /// returns it, and an empty string there means a new certificate was saved.
        /// </summary>
        private string _poruka;
        public string Poruka { get => _poruka; set => _poruka = value; } 

        public SertifikatManager(IPosApiClient posApiClient, ICertificateRepository certRepo, ILogger<SertifikatManager> logger)
        {
            _posApiClient = posApiClient;
            _logger = logger;
            // With no injected logger, one is created from the application-wide factory, so
            // _logger is not null after construction.
            if (logger == null)
                _logger = ApplicationLogging.LoggerFactory.CreateLogger<SertifikatManager>();
            _certRepo = certRepo;
        }

        public async Task<string> PreuzmiSertifikat(string pib, string businessUnitCode, string tcrCode)
        {
            bool demo = Settings.Default.Demo;
            // The chosen code is used only to filter fiscal settings in the fallback path below.
            var softwareCode = demo ? "<software-code-demo>" : "<software-code>";
            Shop shop = new Shop { TaxNumber = pib, BusinessUnitCode = businessUnitCode,TcrCode= tcrCode };
            // Both codes are required before any server call; the method returns the message at
            // once without contacting the API.
            if (string.IsNullOrEmpty(shop.BusinessUnitCode) || string.IsNullOrEmpty(shop.TcrCode))
            {
                _poruka = "Mora se uneti poslovna jedinica i Enu";
                return _poruka;
            }
            // prolaz records that one login-and-retry has already happened, so the loop below
            // makes at most two attempts.
            bool prolaz = false;
            CertificateDto resultCert = null;

            // The loop exits when the call succeeds or fails with a non-auth error; only an
            // UnauthorizedException sets prijava and causes another pass.
            while (true)
            {
                bool prijava = false;
                try
                {
                    resultCert = await _posApiClient.PreuzmiCert(pib);
                }
                catch (UnauthorizedException ex )
                {
                    prijava = true;
                    var fLogin = new FormLogin();
                    // Either an OK dialog result or a successful LoginAsync lets the loop retry
                    // the download; any other result returns the login message.
                    if (fLogin.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        fLogin.Hide();
                        fLogin.Dispose();
                        
                    }
                    else if (await fLogin.LoginAsync())
                    {
                        fLogin.Hide();
                        fLogin.Dispose();
                    }
                    else
                    {
                        fLogin.Dispose();
                        _poruka = "Morate se prijaviti na server, kliknite na Prijava";
                        return _poruka;
                    }
                }
                catch (Exception ex)
                {
                    // Only an exception whose message contains "404" ends the method here; other
                    // exceptions leave resultCert null and fall through to the fiscal-settings
                    // lookup.
                    if (ex.Message.Contains("404"))
                    {
                        _poruka = "Ne postoji sertifikat na Norvovik Cloud serveru!";
                        return _poruka;
                    }
                }
                if (!prijava)
                    break;
                // Trace: first unauthorized attempt sets prolaz to true and loops; a second
                // unauthorized attempt reaches this check and returns the retry message.
                if (prolaz)
                {
                    _poruka = "Ponovo probajte da preuzmete sertifikat";
                    return _poruka;
                }
                prolaz = true;
            }

            // Without a direct certificate, the code finds this shop's registration in the fiscal
            // settings and reads the certificate from the TCR configuration.
            if (resultCert == null)
            {
                IEnumerable<FiscalSettings> result = null;
                try
                {
                    result = await _posApiClient.GetFiscalSettings(pib);
                }
                catch (UnauthorizedException ex)
                {
                    // Unlike the loop above, an unauthorized response here never retries; after a
                    // successful login it still returns, asking the user to click again.
                    var fLogin = new FormLogin();
                    if (fLogin.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        fLogin.Hide();
                        fLogin.Dispose();
                        
                    }
                    else if (await fLogin.LoginAsync())
                    {
                        fLogin.Hide();
                        fLogin.Dispose();
                    }
                    else
                    {
                        fLogin.Dispose();
                        _poruka = "Morate se prijaviti na server, kliknite na Prijava";
                        return _poruka;
                    }
                    _poruka = ("Ponovo kliknite na preuzimanje sertifikata");
                    return _poruka;
                }
                
                List<FiscalSettings> fs = new List<FiscalSettings>();
                if (result != null && result.Any())
                {
                    // First keeps entries matching both the software code and the entered TCR
                    // code; if none match, any entry with the same demo flag is accepted.
                    fs = result.Where(x => x.SoftwareCode == softwareCode && x.TcrCode == shop.TcrCode).ToList();

                    if (fs?.Count == 0)
                    {
                        //Suppose I don't know tcr code, only demo 
                        fs = result.Where(x => x.Demo == demo).ToList();
                    }
                }
                else
                {
                    _poruka = "Nema odgovora sa servera. Ne postoji registracija za poslovnu jedinicu i ovaj Enu na Norvovik Cloud serveru!";
                    return _poruka;
                }

                if (fs!=null && fs.Any())
                {
                    if (fs.Count()>0)
                    {
                        // The first match overwrites the shop's business unit, TCR and operator
                        // codes, so the TCR lookup below may use a different TCR code than the one
                        // entered.
                        var firstItem = fs.FirstOrDefault(); 
                        shop.BusinessUnitCode = firstItem.BusinessUnitCode;
                        shop.TcrCode = firstItem.TcrCode;
                        shop.OperaterCode = firstItem.OperaterCode;
                        // Keeps the shop's own Kasa when the server value is blank or equals
                        // "101"; otherwise the server value is used.
                        shop.Kasa = string.IsNullOrWhiteSpace(firstItem.Kasa) || firstItem.Kasa == "101" ? shop.Kasa : firstItem.Kasa;
                        shop.Objekat = firstItem.Objekat;
                    }
                    else
                    {
                        _poruka = "Ne postoji registracija za poslovnu jedinicu i Enu na Norvovik Cloud serveru!";
                        return _poruka;
                    }
                }
                else
                {
                    _poruka = ("Ne postoji registracija za poslovnu jedinicu i Enu na Norvovik Cloud serveru!");
                    return _poruka;
                }
                // A null TCR configuration ends with the missing-certificate message; otherwise
                // its Certificate becomes the result handled below.
                TcrConfigurationDto result1 = await _posApiClient.GetTcrSetting(shop.TaxNumber, shop.TcrCode);
                if (result1 == null)
                {
                    _poruka = "Ne postoji sertifikat na Norvovik Cloud serveru!";
                    return _poruka;
                }
                resultCert = result1.Certificate;

            }

            if (resultCert != null)
            {
                // The non-stamp record is tried first and the stamp record second, the reverse of
                // the lookup order in LoadCertificateAsync.
                Sertifikat certExisting = await _certRepo.GetSertifikat(shop.TaxNumber, false);
                if (certExisting == null)
                {
                    certExisting = await _certRepo.GetSertifikat(shop.TaxNumber,true);
                }

                // Equal Base64, password and pib mean the local copy is the same certificate; only
                // its expiry and name are then refreshed.
                if (certExisting != null &&
                    certExisting.Base64.Equals(resultCert.Base64) &&
                    certExisting.Password.Equals(resultCert.Password) &&
                    certExisting.Pib.Equals(resultCert.Pib)
                    )
                {
                    // LoadCertificateAsync throws if the certificate cannot be opened or has
                    // expired, and that exception is not caught here.
                    X509Certificate2 exist = await LoadCertificateAsync(pib, certExisting);
                    // When the server's ValidTo differs from the certificate's actual NotAfter,
                    // the local record takes NotAfter and the subject's CN name, then is saved
                    // again through Add.
                    if (!resultCert.ValidTo.Equals(exist.NotAfter))
                    {
                        certExisting.ValidTo = exist.NotAfter;
                        var result1 = GetPibAndNameFromSubject(exist.Subject);
                        var name = result1.Item2;
                        if (!string.IsNullOrWhiteSpace(name))
                            certExisting.Name = name;
                        Sertifikat zaSnimanje = await _certRepo.Add(certExisting);
                        _poruka = "Snimljen datum isteka sertifikata, sertifikat ok";
                        return _poruka;
                    }
                    else
                    {
                        _poruka = "Vaš sertifikat je ispravan, nema potrebe za ažuriranje";
                        return _poruka;
                    }
                }
                else
                {
                    // A missing or different local certificate is replaced by a new record built
                    // from the server data; the empty message returned afterwards marks this
                    // outcome.
                    Sertifikat s = new Sertifikat()
                    {
                        Base64 = resultCert.Base64,
                        Password = resultCert.Password,
                        Stamp = resultCert.Stamp,
                        Pib = resultCert.Pib,
                        Thumbprint = resultCert.Thumbprint,
                        FileName = resultCert.FileName,
                        ValidTo = resultCert.ValidTo,
                        Name = resultCert.Name

                        
                    };
                    await _certRepo.Add(s);
                    _poruka = "";
                    return _poruka;
                }
            }
            else
            {
                _poruka = ("Ne postoji sertifikat");

                return _poruka;
            }
        }

        /// <summary>
        /// Returns true when the server reports a valid certificate and there is no local copy, or
        /// the local copy has no expiry or expires before the server one.
        /// </summary>
        public async Task<bool> PostojiNoviSertifikatNaServeru(string pib)
        {
            bool prolaz = false;
            CertificateValidDto resultCert = null;

            while (true)
            {
                bool prijava = false;
                try
                {
                    // Uses the same login-and-retry-once loop as PreuzmiSertifikat, but against
                    // the validity endpoint.
                    resultCert = await _posApiClient.GetCertValid(pib);
                }
                catch (UnauthorizedException ex)
                {
                    prijava = true;
                    var fLogin = new FormLogin();
                    if (fLogin.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        fLogin.Hide();
                        fLogin.Dispose();
                        
                    }
                    else if (await fLogin.LoginAsync())
                    {
                        fLogin.Hide();
                        fLogin.Dispose();
                    }
                    else
                    {
                        fLogin.Dispose();
                        Poruka = "Morate se prijaviti na server, kliknite na Prijava";
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains("404"))
                    {
                        Poruka = "Ne postoji sertifikat na Norvovik Cloud serveru!";
                        return false;
                    }
                }
                if (!prijava)
                    break;
                if (prolaz)
                {
                    // This appends to the existing Poruka instead of replacing it, so earlier text
                    // stays in front.
                    Poruka += "Ponovo probajte da preuzmete sertifikat";
                    return false;
                }
                prolaz = true;
            }

            if (resultCert != null )
            {
                if (resultCert.Valid)
                {
                    Sertifikat certExisting = await _certRepo.GetSertifikat(pib, false);
                    if (certExisting == null)
                    {
                        certExisting = await _certRepo.GetSertifikat(pib, true);
                    }

                    if (certExisting != null)
                    {
                        // A local certificate with a different pib, or with an expiry equal to or
                        // later than the server's, returns false without setting Poruka.
                        if (certExisting.Pib.Equals(resultCert.Pib)
                            && (certExisting.ValidTo == null || certExisting.ValidTo < resultCert.ValidTo)
                            )
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // No local record under either stamp flag means any valid server
                        // certificate counts as new.
                        Poruka = "Na serveru postoji validan sertifikat i potrebno je da se preuzme!!!";

                        return true;
                    }
                }
                else
                {
                    Poruka = "Ne postoji sertifikat";

                    return false;
                }
                
            }
            else
            {
                Poruka = ("Ne postoji sertifikat");

                return false;
            }
        }

        /// <summary>
        /// Returns (errors, summary): Item1 gathers one line per skipped certificate or failure,
        /// Item2 holds the final status text.
        /// </summary>
        public async Task<Tuple<string, string>> ProveraSertifikata()
        {
            var poruka = string.Empty;
            var finalInfo = string.Empty;            
            try
            {
                var file = Path.Combine("data", "sertifikat.json");
                // Runs only when the JSON file exists and is larger than 4000 bytes; otherwise
                // both returned strings stay empty and nothing changes.
                if (File.Exists(file) && new FileInfo(file).Length > 4*1000)
                {
                    var jsonRepozitorij = new CertificateRepository();
                    var certs = await jsonRepozitorij.GetCertifikates();
                    var sertifikati = new List<Sertifikat>();

                    // Each entry is opened and checked on its own, so one bad certificate is
                    // reported and skipped without stopping the rest.
                    foreach (var x in certs)
                    {
                        try
                        {
                            // Entries with a blank pib are not opened and go straight to the
                            // expiry check.
                            if (!string.IsNullOrWhiteSpace(x.Pib))
                            {
                                // The ValidTo, thumbprint and name of the entry are refreshed from
                                // the opened certificate before it is saved to the database.
                                var cert = await LoadCertificateAsync(x.Pib, x);
                                x.ValidTo = cert.NotAfter;
                                if(x.ValidTo == null)
                                {
                                    x.ValidTo = cert.NotAfter;
                                }
                                if (cert.Thumbprint!=x.Thumbprint)
                                {
                                    x.Thumbprint = cert.Thumbprint;
                                }
                                var result = GetPibAndNameFromSubject(cert.Subject);
                                var pibCert = result.Item1;
                                var name = result.Item2;
                                
                                // A certificate whose subject pib differs from the pib it is
                                // stored under is reported and not migrated.
                                if (pibCert != x.Pib)
                                {
                                    poruka +=
                                        $"Neispravan PIB u sertifikatu {pibCert} a unet je {x.Pib}{Environment.NewLine}";
                                    _logger.LogInformation("Neispravan PIB u sertifikatu {pibCert} a unet je {sertifikat.Pib}", pibCert, x.Pib);
                                    continue;
                                }
                                if (!string.IsNullOrWhiteSpace(name) && name!=x.Name)
                                    x.Name = name;
                            }
                            
                            
                        }
                        catch (SertifikatException ex)
                        {
                            // LoadCertificateAsync throws SertifikatException for expired
                            // certificates, so they are reported here as skipped.
                            poruka += $"Preskočen sertifikat za pib {x.Pib}, {ex.Message}{Environment.NewLine}";
                            _logger.LogError(ex, "Preskočen sertifikat za pib {pib}", x.Pib);
                            continue;
                        }
                        catch (System.Security.Cryptography.CryptographicException ex)
                        {
                            // Opening a PFX with the wrong password raises CryptographicException
                            // in the X509Certificate2 constructor, which this message reports as a
                            // password error.
                            poruka += $"Neispravan password za pib {x.Pib}, {ex.Message}{Environment.NewLine}";
                            _logger.LogError(ex, "Neispravan password za pib {pib}", x.Pib);
                            continue;
                        }
                        catch (Exception ex)
                        {
                            poruka += $"Preskočen sertifikat za pib {x.Pib} greška: {ex.Message}{Environment.NewLine}";
                            _logger.LogError(ex, "Preskočen sertifikat za pib {pib}", x.Pib);
                            continue;
                        }
                        // Expired entries are left out silently; most were already rejected by
                        // LoadCertificateAsync, but blank-pib entries are checked only here.
                        if (x.ValidTo != null && x.ValidTo < DateTime.Now) 
                        {
                            continue;
                        }
                        sertifikati.Add(x);
                    }
                    // Valid entries are written to the database through a repository built with
                    // the connection factory from the service provider.
                    var sertifikatRepozitorij = new VelriTec.Data.SertifikatRepository(Servisi.ServiceProvider.GetRequiredService<IConnectionFactoryNorvovik>());
                    var snimljeni = await sertifikatRepozitorij.AddList(sertifikati);
                    var now = DateTime.Now;
                    // In both branches the JSON file is copied to a backup named with day, month,
                    // two-digit year, hour and minute, then deleted, so this migration runs once
                    // per file.
                    if (snimljeni !=null && snimljeni.Count > 0)
                    {
                        // Overwriting is allowed, so a second run within the same minute replaces
                        // the earlier backup.
                        File.Copy(file, Path.Combine("data", $"sertifikat{now:ddMMyy_HHmm}.bak"), true);

                        File.Delete(file);
                        finalInfo = "Završena provjera sertifikata, sertifikati snimljeni u bazu podataka";
                    }
                    else
                    {                        
                        File.Copy(file, Path.Combine("data", $"sertifikati{now:ddMMyy_HHmm}.bak"), true);
                        File.Delete(file);
                        finalInfo = "Završena provjera sertifikata, nema izmjena";
                    }
                    sertifikati = null;
                    sertifikatRepozitorij = null;
                }
            }
            catch (Exception ex)
            {
                // A failure before the delete leaves the JSON file in place, so the migration is
                // attempted again on the next call.
                poruka += $"{ex.Message}{Environment.NewLine}";
                _logger.LogError(ex, "Greška prilikom provjere sertifikata");
            }
            return new Tuple<string, string>(poruka,finalInfo);
        }
        /// <summary>
        /// Example: "CN=Firma, OID.x=VATME-12345678901" splits on commas into "CN=Firma" and
        /// "OID.x=VATME-12345678901", giving pib "12345678" and name "Firma".
        /// </summary>
        public (string pib,string naziv) GetPibAndNameFromSubject(string subject)
        {
            if (string.IsNullOrWhiteSpace(subject))
            {
                return (null, null);
            }
            
            // A subject without any comma returns two nulls even when it contains CN=.
            if (!subject.Contains(","))
            {
                return (null, null);
            }
                
            var split = subject.Split(',');
            var li = new List<string>();

            if (split.Length > 0)
            {
                foreach (var s in split)
                {
                    // Multi-valued parts such as "A + B" are split on '+' so each attribute is
                    // checked on its own.
                    if (s.Contains(" + "))
                    {
                        var split2 = s.Split('+');
                        foreach (var s2 in split2)
                        {
                            li.Add(s2.Trim());
                        }
                    }
                    else
                    {
                        li.Add(s?.Trim());
                    }

                }
            }

            string pibCert = null; string name = null;
            foreach (var l in li)
            {
                // The text after "VATME-" is cut to 13 and then to 8 characters, so the resulting
                // pib is never longer than 8.
                if (l.Contains("OID.") && l.Contains("VATME-"))
                {
                    pibCert = l.Substring(l.IndexOf("VATME-"));
                    if (pibCert.StartsWith("VATME-"))
                    {
                        pibCert = pibCert.Substring(6);
                        if (pibCert.Length > 13)
                        {
                            pibCert = pibCert.Substring(0, 13);
                        }

                        if (pibCert.Length > 8)
                        {
                            pibCert = pibCert.Substring(0, 8);
                        }
                    }
                }
                else if (l.Contains("CN="))
                {
                    // The name is everything after "CN=" in that part; when several parts contain
                    // CN=, the last one wins.
                    name = l.Substring(l.IndexOf("CN=") + 3);
                }
            }
            return (pibCert,name);
        }
        /// <summary>
        /// Throws when no record exists, when no source can be opened, or when the certificate has
        /// expired; otherwise returns the opened certificate.
        /// </summary>
        public async Task<X509Certificate2> LoadCertificateAsync(string pib, Sertifikat sertifikatPar = null)
        {
            // When no record is passed in, the stamp record is looked up first and the non-stamp
            // record second.
            var sertifikat = sertifikatPar ?? await _certRepo.GetSertifikat(pib, true);
            X509Certificate2 certificate = null;
            if (sertifikat == null)
            {
                sertifikat = await _certRepo.GetSertifikat(pib, false);
            }
            if (sertifikat == null)
            {
                throw new Exception($"Sertifikat za Pib {pib} ne postoji \n\rCertificate for Pib {pib} does not exists");
            }
            // An existing file path takes precedence over Base64 data, and both take precedence
            // over a thumbprint lookup in the store.
            if (!string.IsNullOrWhiteSpace(sertifikat.FileName) && File.Exists(sertifikat.FileName))
            {
                certificate = new X509Certificate2(sertifikat.FileName, sertifikat.Password);
            }
            else if (!string.IsNullOrWhiteSpace(sertifikat.Base64))
            {
                var binaryCert = Convert.FromBase64String(sertifikat.Base64);
                // Exportable lets the private key loaded from the byte array be exported later.
                certificate = new X509Certificate2(binaryCert, sertifikat.Password, X509KeyStorageFlags.Exportable);
            }
            else if (!string.IsNullOrWhiteSpace(sertifikat.Thumbprint))
            {
                var cert = FindCert(sertifikat.Thumbprint);
                certificate = cert;
            }
            if (certificate == null)
            {
                throw new Exception($"Sertifikat za Pib {pib} nije moguće otvoriti");
            }
            var validTo = certificate.NotAfter;
            // The check compares with the start of today, so a certificate whose NotAfter falls
            // later today still passes.
            if ((validTo - DateTime.Today).TotalDays < 0)
            {
                throw new SertifikatException(
                        $"Sertifikat za Pib {pib} je istekao {validTo:dd.MM.yyyy}",
                        "36")
                    ;
            }
            return certificate;
        }

        private X509Certificate2 FindCert(string thumbPrint)
        {
            // Searches the current user's personal store by thumbprint; validOnly is false, so
            // expired or untrusted certificates are also matched.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);

            X509Certificate2Collection cert = store.Certificates.Find(X509FindType.FindByThumbprint, thumbPrint
                , false);

            store.Close();

            // No match returns null, and LoadCertificateAsync then throws its cannot-open
            // exception.
            if (cert.Count == 0)
            {
                Console.WriteLine("Error: No certificate found containing thumbprint ");
                return null;
            }
            return cert[0];
        }

        /// <summary>
        /// Passes through to the repository; stamp chooses which of the two records stored for a
        /// tax number is returned.
        /// </summary>
        public async Task<Sertifikat> GetSertifikat(string taxNumber, bool stamp)
        {
            return await _certRepo.GetSertifikat(taxNumber, stamp);
        }
        /// <summary>
        /// Saves through the repository's Add and returns whatever record Add returns.
        /// </summary>
        public async Task<Sertifikat> SaveSertifikat(Sertifikat sertifikat)
        {
            return await _certRepo.Add(sertifikat);
        }
    }
}
