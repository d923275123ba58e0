/*
 * Downloads, unpacks and installs new versions of a configured program, keeps dated backups of the
 * files it replaces, and can roll back to the newest backup. After SetAplikacijaKonfiguracija
 * supplies the configuration, the local version is read from the program file and the server
 * record is fetched through the update client into Verzija, which the download, extract and
 * install steps read for their URLs, package date and permission flag. AzurirajAsync is the
 * awaited path: make sure 7-Zip is present, download the package, extract it, then ReplaceFiles
 * backs up and overwrites the program folder. DownloadAndInstallUpdate, InstallUpdate and
 * ExtractUpdate do the same work through download events and a process exit callback instead.
 * Results leave the class as Poruka text messages, property change notifications and the
 * completion events, and each finished update, failure or rollback is also sent to the update
 * client as a usage record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using CaldaRel.Models;
using Microsoft.Win32;

namespace CaldaRel.Services
{

    // ==================================================================================================
    // Klasa za ažuriranje Norvovik programa
    // ==================================================================================================
    public class UpdateService
    {
        // ==============================
        // Privatna polja
        // ==============================
        private const string NE_POSTOJI = "ne postoji";

        /// <summary>
        /// Numeric forms of the two versions as built by KaoBroj; 0 when the local program file is
        /// missing or nothing usable came from the server.
        /// </summary>
        private int _currentVersion;
        private int _latestVersion;

        /// <summary>
        /// Dotted four-part version texts; the local one is GetVerzija's result, so it can also be
        /// the NE_POSTOJI marker or an empty string.
        /// </summary>
        private string _currentVersionStr;
        private string _latestVersionStr;
        /// <summary>
        /// _datum is the package file date from the server record; _datumLokalno is the local
        /// program file's last write time.
        /// </summary>
        private DateTime _datum;
        private DateTime _datumLokalno;

        /// <summary>
        /// Full path of the update archive, set when a download starts in DownloadAndInstallUpdate
        /// or AzurirajAsync.
        /// </summary>
        private string _filePath;

        // Ovo su ključni fajlovi:
        private string _putanjaServer;
        /// <summary>
        /// Full path of the local program executable; its folder is the install target and its file
        /// version is the current version.
        /// </summary>
        private string _putanjaLokal;
        /// <summary>
        /// Must be set through SetAplikacijaKonfiguracija before the version, path or update
        /// methods run, since they read it without a null check.
        /// </summary>
        private AplikacijaKonfiguracija _aplikacijaKonfiguracija;
        private readonly IVelriTecUpdateClient _velriTecUpdateClient;
        private readonly DialogServiceNorvovikUpdate _dialogService;
        private readonly RequestServiceNorvovikUpdate _requestService;
       
        /// <summary>
        /// Default working folder; downloads, the extracted tree under
        /// update\&lt;name&gt;\&lt;date&gt;, the 7-Zip subfolder and usually the backups all live
        /// below it.
        /// </summary>
        private string _updateFolder = @"c:\VelriTec\CaldaRelDownload";   // folder za preuzimanje update fajlova
        /// <summary>
        /// Filled once by ProveriKorisnika; stays null until a configuration is set.
        /// </summary>
        private KorisnikLicenca _korisnikLicenca;

        /// <summary>
        /// Each backup folder holds these two files: the list of relative paths the update
        /// replaced, and the version text installed before it. PosljednjaRezerva only accepts
        /// folders that contain the list file.
        /// </summary>
        private const string SPISAK_REZERVE = "_fajlovi_azuriranja.txt";
        private const string VERZIJA_REZERVE = "_verzija.txt";
        /// <summary>
        /// Number of newest backup folders per program kept after a successful install.
        /// </summary>
        private const int BROJ_REZERVI = 3;

        public UpdateService()
        {
            // Builds the dialog, request and client chain in dependency order; no configuration is
            // loaded here, so SetAplikacijaKonfiguracija must follow before anything that reads
            // it.
            _dialogService = new DialogServiceNorvovikUpdate();
            _requestService = new RequestServiceNorvovikUpdate(_dialogService);
            _velriTecUpdateClient = new VelriTecUpdateClient(_requestService);
        }

        /// <summary>
        /// Does its work only while no user is loaded, so later configuration changes keep the
        /// first user. Registry values come first; if that gives null, a placeholder user with
        /// partner 0000 is used instead.
        /// </summary>
        private void ProveriKorisnika()
        {
            if (Korisnik == null)
            {
                Korisnik = GetKorisnikFromRegistry();
                if (Korisnik == null)
                {
                    Korisnik = new KorisnikLicenca { Partner = "0000", NazivFirme = "Nepoznati korisnik" };
                }
                _aplikacijaKonfiguracija.SetPretplata(Korisnik);  // ovo je obavezno da se postavi pretplata korisnika, jer se na osnovu nje određuje opcija dozvoljenog ažuriranja
            }
        }

        public KorisnikLicenca GetKorisnikFromRegistry()
        {
            // Defaults used when the registry key or a single value is missing; a missing key is
            // not an error and leaves all three defaults in place.
            string nazivFirme = "Demo", partner = "0000", masinaId = "";

            try
            {
                // Reads from the current user's hive only, not the machine-wide one.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\VB and VBA Program Settings\StudioNORVOVIK\Korisnik"))
                {
                    if (key != null)
                    {
                        object value = key.GetValue("Licenca");
                        if (value != null)
                        {
                            nazivFirme = Convert.ToString(value);
                        }
                        value = key.GetValue("Partner");
                        if (value != null)
                        {
                            partner = Convert.ToString(value);
                        }

                        value = key.GetValue("Masina");
                        if (value != null)
                        {
                            masinaId = Convert.ToString(value);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any registry failure resets all values, with the machine id set to a dash rather
                // than left empty.
                partner = "0000";
                nazivFirme = "Demo";
                masinaId = "-";
            }

            // The version is read lazily here; GetCurrentVersion reads the configuration, so this
            // needs it to be set whenever no version has been loaded yet.
            if (string.IsNullOrEmpty(CurrentVersionStr))
            {
                GetCurrentVersion();
            }

            KorisnikLicenca k = new KorisnikLicenca { Partner = partner, NazivFirme = nazivFirme, MasinaKod = masinaId, Verzija = CurrentVersionStr };
            return k;
        }

        public void SetUpdateFolder(string folderPath)
        {
            // Only changes the working folder; paths already built from the old folder, such as
            // FilePath, keep their old value.
            _updateFolder = folderPath;
        }

        /// <summary>
        /// Both numbers are refreshed only by GetCurrentVersion and by the two server checks.
        /// </summary>
        public int CurrentVersion => _currentVersion;
        public int LatestVersion => _latestVersion;

        /// <summary>
        /// Last version record received from the server; stays null until a successful check, and a
        /// later failed check leaves the old record in place.
        /// </summary>
        public VerzijaPrograma Verzija { get; private set; }

        public string CurrentVersionStr
        {
            get => _currentVersionStr;
            set
            {
                _currentVersionStr = value;
                OnPropertyChanged("CurrentVersionStr");
            }
        }
        public string LatestVersionStr
        {
            get => _latestVersionStr;
            set
            {
                _latestVersionStr = value;
                OnPropertyChanged("LatestVersionStr");
            }
        }
        public DateTime Datum
        {
            get => _datum;
            set
            {
                _datum = value;
                OnPropertyChanged("Datum");
            }
        }
        public DateTime DatumLokalno
        {
            get => _datumLokalno;
            set
            {
                _datumLokalno = value;
                OnPropertyChanged("DatumLokalno");
            }
        }

        /// <summary>
        /// Shares the field with SetUpdateFolder; every method that later reads _updateFolder picks
        /// up the change.
        /// </summary>
        public string UpdateFolder
        {
            get => _updateFolder;
            set => _updateFolder = value;
        }

        public void SetAplikacijaKonfiguracija(AplikacijaKonfiguracija konfiguracija)
        {
            // Assigning the property also copies the local and server paths, and the PutanjaLokal
            // setter already reads the version once; the explicit call below reads it again and
            // stores the number.
            AplikacijaKonfiguracija = konfiguracija;
            _currentVersion = GetCurrentVersion();

            ProveriKorisnika();
        }

        public AplikacijaKonfiguracija AplikacijaKonfiguracija
        {
            get => _aplikacijaKonfiguracija;
            private set
            {
                _aplikacijaKonfiguracija = value;
                // Order matters: the field is assigned first because the PutanjaLokal setter calls
                // GetCurrentVersion, which reads the configuration through that field.
                PutanjaLokal = _aplikacijaKonfiguracija.PutanjaLokal;
                PutanjaServer = _aplikacijaKonfiguracija.PutanjaServer;
            }
        }

        public string PutanjaServer
        {
            get => _putanjaServer;
            set
            {
                _putanjaServer = value;
                OnPropertyChanged("PutanjaServer");
            }
        }
        public string PutanjaLokal
        {
            get => _putanjaLokal;
            set
            {
                // Skipping an unchanged value avoids a second version read; a new value triggers
                // GetCurrentVersion, which may itself set this property once more after rewriting
                // a k: path.
                if (_putanjaLokal != null && _putanjaLokal.Equals(value))
                {
                    return;
                }

                _putanjaLokal = value;

                GetCurrentVersion();
                OnPropertyChanged("PutanjaLokal");
            }
        }
        public string FilePath => _filePath;

        private KorisnikLicenca Korisnik
        {
            get => _korisnikLicenca;
            set => _korisnikLicenca = value;
        }

        // ==============================
        // Javne metode za ažuriranje, rollback i kopiranje fajlova i foldera itd.
        // ==============================
        public Task CheckForUpdatesAsync()
        {
            // Returns the check task without awaiting it; messages and the new-version notice
            // arrive through Poruka and NewVersionAvailable.
            return GetLatestVersionFromServer();
        }

        protected virtual void OnPoruka(string e)
        {
            // Every status, progress and error text of this class goes out through this event;
            // with no subscriber the text is dropped.
            Poruka?.Invoke(this, e);
        }

        protected virtual void OnNewVersionAvailable(string verzija)
        {
            NewVersionAvailable?.Invoke(this, verzija);
        }

        public event PorukaEventHandler Poruka;
        
        private string GetLocalIpAddress()
        {
            try
            {
                // Returns the first IPv4 address of this host; IPv6 addresses are passed over, and
                // a lookup failure or no IPv4 address gives 0.0.0.0.
                var host = Dns.GetHostEntry(Dns.GetHostName());
                foreach (var ip in host.AddressList)
                {
                    if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) return ip.ToString();
                }
            }
            catch (Exception) { }
            return "0.0.0.0";
        }

        public event DownloadCompleteEventHandler DownloadCompleted;
        public event DownloadProgressChangedEventHandler DownloadProgressChanged;
        public event NewVersionEventHandler NewVersionAvailable;
        public event UpdateCompleteEventHandler UpdateCompleted;

        protected virtual void OnUpdateComplete(string e, Exception exception = null)
        {
            try
            {
                // Sends a usage record with both version texts, the action label and any error
                // message; the label is whatever the caller passes, such as UpdateComplete or
                // Rollback.
                _velriTecUpdateClient.SendUpdaterUsage(new UpdaterUsage()
                {
                    NazivAplikacije = _aplikacijaKonfiguracija.Naziv,
                    Partner = _aplikacijaKonfiguracija.Partner,
                    NazivFirme = _aplikacijaKonfiguracija.NazivPartnera,
                    MachineId = _aplikacijaKonfiguracija.MasinaKod,
                    MachineName = Environment.MachineName,
                    OsVersion = Environment.OSVersion.ToString(),
                    UserName = Environment.UserName,
                    Verzija = LatestVersionStr,
                    StaraVerzija = CurrentVersionStr,
                    Datum = DateTime.Now,
                    Akcija = e,
                    OpisGreske = exception?.Message,
                    IpAddress = GetLocalIpAddress(),
                    DodatneInformacije = $"Update aplikacije {_aplikacijaKonfiguracija.Naziv} sa verzije {CurrentVersionStr} na verziju {LatestVersionStr}"
                });
            }
            catch (Exception ex)
            {
                // A failed send only becomes a message, so UpdateCompleted below still fires.
                OnPoruka($"Greška prilikom slanja informacija o ažuriranju na server: {ex.Message}");
            }
            UpdateCompleted?.Invoke(this, e, exception);
        }

        protected virtual void OnDownloadCompleted(string putanjaFajla)
        {
            DownloadCompleted?.Invoke(this, putanjaFajla);

            // Matching is by substring of the path, so any file whose path contains these names
            // takes these branches.
            if (putanjaFajla.Contains("7zr.exe"))
            {
                OnPoruka("7-zip alat je uspješno preuzet.");
            }
            if (putanjaFajla.Contains("7z2600-extra.7z"))
            {
                // When the 7-Zip extra archive finishes, it is unpacked into the 7-Zip subfolder
                // with whatever Get7ZipPath finds at that moment, which may be the small 7zr.exe.
                string sevenZipExe = Get7ZipPath();
                string sevenZipFolder = Path.Combine(_updateFolder, "7-Zip");
                Extract7Zip(sevenZipExe, putanjaFajla, sevenZipFolder);
            }
        }

        protected virtual void OnDownloadProgressChanged(DownloadProgressChangedEventArgs e)
        {
            DownloadProgressChanged?.Invoke(this, e);
        }

        // ==============================
        // Privatne metode za vršenje ažuriranja
        // ==============================

        private void NotifyUserOfUpdate()
        {
            // Logika za obavještavanje korisnika
            string poruka = $"Nova verzija {_latestVersionStr} je dostupna. {Environment.NewLine}{Verzija.Opis}{Environment.NewLine}";
            // Reads Verzija without a null check, so this only runs after a server record exists;
            // plain line feeds in the release notes become platform newlines.
            poruka += $"Novosti u ovoj verziji:{Environment.NewLine}";
            poruka += $"{(Verzija.Novosti ?? "").Replace("\n", Environment.NewLine)}{Environment.NewLine}{Environment.NewLine}";
            poruka += $"Kliknite na dugme <<Ažuriraj program>> da preuzmete i instalirate najnoviju verziju.{Environment.NewLine}";

            OnPoruka(poruka);
            // The text message goes out before NewVersionAvailable, so listeners receive the notes
            // first.
            OnNewVersionAvailable(_latestVersionStr);
        }

        private string GetVerzija(string putanja)
        {
            // Results: empty string for an empty path, NE_POSTOJI for a missing file or a read
            // failure, otherwise the file version as major.minor.build.private, for example
            // 2.5.3.7.
            string verzija = NE_POSTOJI;

            try
            {
                if (string.IsNullOrEmpty(putanja))
                {
                    return "";
                }

                if (!File.Exists(putanja))
                {
                    return verzija;
                }

                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(putanja);
                verzija = $"{fileVersionInfo.FileMajorPart}.{fileVersionInfo.FileMinorPart}.{fileVersionInfo.FileBuildPart}.{fileVersionInfo.FilePrivatePart}";
            }
            catch (Exception ex)
            {
                // Errors are only written to the console; the result stays NE_POSTOJI.
                Console.WriteLine(ex);
            }

            return verzija;
        }

        public int GetCurrentVersion()
        {
            // When the local program file is missing, a path on drive k: is moved to c: unless
            // installing into a missing program is enabled and the folder two levels above the
            // file exists. Example: k:\A\B\prog.exe with that option off becomes c:\A\B\prog.exe.
            if (!File.Exists(_aplikacijaKonfiguracija.PutanjaLokal))
            {
                bool postojiFolder = _aplikacijaKonfiguracija.InstalirajAkoNema && Directory.Exists(Path.GetDirectoryName(Path.GetDirectoryName(_aplikacijaKonfiguracija.PutanjaLokal)));
                if (_aplikacijaKonfiguracija.PutanjaLokal.ToLower().StartsWith("k:") && !postojiFolder)
                {
                    // The configuration itself is changed, and assigning PutanjaLokal reruns this
                    // method once for the c: path before the rest below runs again.
                    _aplikacijaKonfiguracija.PutanjaLokal = _aplikacijaKonfiguracija.PutanjaLokal.Replace("k:", "c:");
                    PutanjaLokal = _aplikacijaKonfiguracija.PutanjaLokal;
                }
            }
            // A missing file gives NE_POSTOJI and an empty path gives an empty string; neither
            // parses as a date, so DatumLokalno keeps its previous value.
            string datumStr = GetDatum(PutanjaLokal);
            if (datumStr != null && DateTime.TryParse(datumStr, out DateTime datumLokalno))
            {
                DatumLokalno = datumLokalno;
            }

            // A missing file stores 0 as the numeric version; otherwise KaoBroj turns the dotted
            // text into one number.
            CurrentVersionStr = GetVerzija(PutanjaLokal);
            if (_currentVersionStr.Equals(NE_POSTOJI))
            {
                _currentVersion = 0;
                return 0;
            }

            _currentVersion = KaoBroj(_currentVersionStr);
            return _currentVersion;
        }

        // Verzija kao jedinstven cio broj: glavna.sporedna.revizija.korak
        private static int KaoBroj(string verzija)
        {
            // Packs four parts into one number, reserving four decimal places for the minor part
            // and two each for the last two; parts 2, 5, 3, 7 give 200000000 + 50000 + 300 + 7 =
            // 200050307. Ordering holds only while minor stays under 10000 and the last two under
            // 100, and a major part of 22 or more exceeds int range. Null parts give 0.
            int[] dijelovi = Verzije.Dijelovi(verzija);
            if (dijelovi == null)
            {
                return 0;
            }
            return dijelovi[0] * 100000000 + dijelovi[1] * 10000 + dijelovi[2] * 100 + dijelovi[3];
        }

        // Da li je server verzija novija od trenutne
        public bool ImaNoviju => Verzija != null && Verzije.JeNovija(LatestVersionStr, CurrentVersionStr);

        // Dohvatanje verzije sa servera preko VelriTec.Api
        public async Task<int> GetLatestVersionFromServer()
        {
            // Any fetch error is reported and swallowed, leaving 0 as the numeric result; the null
            // check below then uses Verzija, which can still hold a record from an earlier
            // successful call.
            int verzijaInt = 0;

            try
            {
                VerzijaPrograma verzijaServer = await _velriTecUpdateClient.GetVerzija(AplikacijaKonfiguracija);
                if (verzijaServer != null)
                {
                    Verzija = verzijaServer;
                    string verzija = Verzija.Verzija;
                    LatestVersionStr = verzija;
                    verzijaInt = KaoBroj(verzija);
                    Datum = Verzija.DatumFajla;
                }
            }
            catch (Exception ex)
            {
                OnPoruka("Greška prilikom provjere ažuriranja: " + ex.Message);
            }
            _latestVersion = verzijaInt;

            if (Verzija == null)
            {
                OnPoruka("Na serveru nema podataka o verziji programa " + AplikacijaKonfiguracija?.Naziv + ".");
                // A separate fixed marker message follows the readable text on both no-update
                // paths; the method returns 0 here, but the stored latest version when nothing
                // newer exists.
                OnPoruka("<!!!NEMA UPDATE!!!>");
                return 0;
            }

            // Newer is decided by Verzije.JeNovija on the two version texts, not by the numeric
            // values computed above.
            if (ImaNoviju)
            {
                NotifyUserOfUpdate();
            }
            else
            {
                OnPoruka("Trenutno koristite najnoviju verziju programa " + Verzija.Verzija + ".");
                OnPoruka("<!!!NEMA UPDATE!!!>");
            }

            return _latestVersion;
        }

        public async Task<int> GetLatestVersionFromServerWithoutNotification()
        {
            // Same flow as GetLatestVersionFromServer, except that fetch errors are rethrown after
            // the message, no marker messages are sent and NewVersionAvailable is not raised.
            int verzijaInt = 0;

            try
            {
                VerzijaPrograma verzijaServer = await _velriTecUpdateClient.GetVerzija(_aplikacijaKonfiguracija);
                if (verzijaServer != null)
                {
                    Verzija = verzijaServer;
                    string verzija = Verzija.Verzija;
                    LatestVersionStr = verzija;
                    verzijaInt = KaoBroj(verzija);
                    Datum = Verzija.DatumFajla;
                }
            }
            catch (Exception ex)
            {
                OnPoruka("Greška prilikom provjere ažuriranja: " + ex.Message);
                throw;
            }
            _latestVersion = verzijaInt;

            if (Verzija == null)
            {
                OnPoruka("Na serveru nema podataka o verziji programa " + _aplikacijaKonfiguracija?.Naziv + ".");
                return 0;
            }

            if (ImaNoviju)
            {
                // prikaži info
                string poruka = $"Nova verzija {_latestVersionStr} je dostupna. {Environment.NewLine}{Verzija.Opis}{Environment.NewLine}";
                poruka += $"Novosti u ovoj verziji:{Environment.NewLine}";
                poruka += $"{(Verzija.Novosti ?? "").Replace("\n", Environment.NewLine)}{Environment.NewLine}{Environment.NewLine}";
                poruka += $"Kliknite na dugme <<Ažuriraj program>> da preuzmete i instalirate najnoviju verziju.{Environment.NewLine}";

                OnPoruka(poruka);
            }
            else
            {
                OnPoruka("Trenutno koristite najnoviju verziju programa " + Verzija.Verzija + ".");
            }

            return _latestVersion;
        }

        public async void DownloadAndInstallUpdate()
        {
            // As an async void method it cannot pass exceptions to its caller, so every failure
            // ends as a message in the catch below.
            try
            {
                // 7-Zip is prepared first; this reads Verzija for its download addresses, so a
                // server check must have succeeded before this call.
                await PripremiSedamZipAsync();

                // Preuzmi update fajl
                var datumFajla = Verzija.DatumFajla.ToString("yyyyMMdd_HHmm");
                // Archive name is the program name plus the package date as yyyyMMdd_HHmm, so the
                // same package always maps to the same file and an earlier download can be reused.
                _filePath = Path.Combine(_updateFolder, AplikacijaKonfiguracija.Naziv + "_" + datumFajla + ".zip");
                DirectoryInfo di = new DirectoryInfo(_updateFolder);
                if (!di.Exists)
                {
                    try
                    {
                        di.Create();
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                var fi = new FileInfo(_filePath);

                // An existing archive of that name is treated as finished: DownloadCompleted fires
                // with its path and no download starts.
                if (fi.Exists)
                {
                    OnPoruka("Fajl '" + _filePath + "' već postoji. Preskačem preuzimanje i nastavljam sa instalacijom.");
                    OnDownloadCompleted(_filePath);
                    return;
                }

                if (Verzija.DozvoliUpdate)
                {
                    // DownloadUpdate only starts the transfer and returns; completion is signalled
                    // later through DownloadCompleted.
                    DownloadUpdate(Verzija.Url, _filePath);
                }
                else
                {
                    OnPoruka("Preuzimanje ažuriranja nije dozvoljeno za ovu verziju.");
                }
            }
            catch (Exception ex)
            {
                OnPoruka("Greška prilikom otvaranja linka: " + ex.Message);
            }
        }

        private void Extract7Zip(string sevenZipExe, string sevenZipArhiva, string naFolder = null)
        {
            // A trailing backslash is removed because in Windows argument parsing a backslash
            // before the closing quote of the -o argument would turn that quote into a literal
            // character.
            if (!string.IsNullOrEmpty(naFolder))
            {
                if (naFolder.EndsWith(@"\"))
                {
                    naFolder = naFolder.Substring(0, naFolder.Length - 1);
                }
            }
            Process process = new Process();
            process.StartInfo.FileName = sevenZipExe;
            // Without a target folder 7-Zip extracts into its current working directory; -y
            // answers yes to overwrite prompts.
            if (string.IsNullOrEmpty(naFolder))
            {
                process.StartInfo.Arguments = $@"x ""{sevenZipArhiva}""  -y"; //x arhiva.zip -odestinacija -y
            }
            else
            {
                process.StartInfo.Arguments = $@"x ""{sevenZipArhiva}"" -o""{naFolder}"" -y"; //x arhiva.zip -odestinacija -y
            }
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            // The process is started and not waited for, so extraction continues after this method
            // returns.
            process.Start();
            process.Dispose();
        }

        public void OpenDownloadLink(string url)
        {
            try
            {
                // Hands the address to Process.Start; any failure, including no handler for it,
                // becomes a message.
                Process.Start(url);
            }
            catch (Exception ex)
            {
                OnPoruka("Greška prilikom otvaranja linka: " + ex.Message);
            }
        }

        public void OpenFile(string filePath)
        {
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = filePath;
                // The started file runs with its own folder as the current directory.
                process.StartInfo.WorkingDirectory = Path.GetDirectoryName(filePath);
                process.Start();
            }
            catch (Exception ex)
            {
                OnPoruka("Greška prilikom otvaranja fajla: " + ex.Message);
            }
        }

        public void InstallUpdate(string filePath)
        {
            try
            {
                OnPoruka("Raspakivanje ažuriranja...");
                // ExtractUpdate catches its own errors and only starts 7-Zip, so this returns
                // before the files are replaced; a WarningException is passed on to the caller,
                // other errors become a message.
                ExtractUpdate(filePath);
            }
            catch (WarningException exW)
            {
                throw exW;
            }
            catch (Exception ex)
            {
                OnPoruka("Greška prilikom instalacije ažuriranja: " + ex.Message);
            }
        }

        public void ExtractUpdate(string filePath)
        {
            try
            {
                // The 7-Zip extra archive is handled in OnDownloadCompleted, so it is never
                // treated as an update package here.
                if (filePath.Contains("7z2600-extra.7z"))
                {
                    return;
                }

                string sevenZipExe = Get7ZipPath();
                // Get7ZipPath falls back to the 7zr.exe path even when that file does not exist,
                // hence this existence check.
                if (!File.Exists(sevenZipExe))
                {
                    OnPoruka("7-zip alat nije pronađen. Nemoguće je izdvojiti ažuriranje.");
                    return;
                }

                // Target is update\<program>\<date> beside the archive; ReplaceFiles looks for the
                // same tree under the update folder, so the archive has to sit directly in that
                // folder.
                string appDir = Path.GetDirectoryName(filePath);
                var datumFajla = Verzija.DatumFajla.ToString("yyyyMMdd_HHmm");
                string updatedFolder = Path.Combine(appDir, "update", AplikacijaKonfiguracija.Naziv, datumFajla);
                if (!Directory.Exists(updatedFolder))
                {
                    Directory.CreateDirectory(updatedFolder);
                }
                if (updatedFolder.EndsWith(@"\"))
                {
                    updatedFolder = updatedFolder.Substring(0, updatedFolder.Length - 1);
                }


                // Ekstraktuj ZIP fajl
                Process process = new Process();
                process.StartInfo.FileName = sevenZipExe;
                process.StartInfo.Arguments = $@"x ""{filePath}"" -o""{updatedFolder}"" -y"; //x arhiva.zip -odestinacija -y
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                // The handler runs when 7-Zip ends, after this method has returned; a nonzero exit
                // code stops the update and reports it, otherwise ReplaceFiles runs inside the
                // handler and its locked-file warning is shown as a message.
                process.Exited += (s, e) =>
                {
                    int kod = process.ExitCode;
                    process.Dispose();
                    if (kod != 0)
                    {
                        var greska = new Exception("Greška prilikom izdvajanja ažuriranja: 7-Zip kod " + kod);
                        OnPoruka(greska.Message);
                        OnUpdateComplete("Greška: Ažuriranje nije primijenjeno", greska);
                        return;
                    }
                    OnPoruka("Ažuriranje je uspješno izdvojeno iz preuzete arhive.");
                    try
                    {
                        ReplaceFiles();
                    }
                    catch (WarningException exW)
                    {
                        OnPoruka(exW.Message);
                    }
                };
                // Exited fires only when this is true, so it is set before Start.
                process.EnableRaisingEvents = true;
                process.Start();
            }
            catch (Exception ex)
            {
                OnPoruka("Greška prilikom izdvajanja ažuriranja: " + ex.Message);
            }
        }

        // Zamijeni fajlove programa fajlovima iz raspakovanog ažuriranja
        // Prije kopiranja napravi rezervnu kopiju trenutne verzije
        public bool ReplaceFiles()
        {
            // Parametri putanje
            var datumFajla = Verzija.DatumFajla.ToString("yyyyMMdd_HHmm");
            // nova is the extracted package, lokacija the folder of the local program, backup a
            // folder named by package date under the backup root. The steps run as check, list
            // files, refuse on locked files, back up, copy, prune old backups; only a failure
            // after the backup is complete leads to a restore.
            string nova = Path.Combine(_updateFolder, "update", AplikacijaKonfiguracija.Naziv, datumFajla);
            string lokacija = Path.GetDirectoryName(PutanjaLokal);
            string backup = Path.Combine(RezervaKorijen(), AplikacijaKonfiguracija.Naziv, datumFajla);
            string updateLog = "NorvovikUpdateLokal.log";
            bool backupNapravljen = false;
            List<string> fajlovi = new List<string>();

            try
            {
                // The extracted tree must already exist; a missing folder goes to the general
                // catch with no backup made, so nothing is restored or touched.
                if (!Directory.Exists(nova))
                {
                    throw new DirectoryNotFoundException("Raspakovano ažuriranje ne postoji: " + nova);
                }
                if (!Directory.Exists(lokacija))
                {
                    Directory.CreateDirectory(lokacija);
                }

                // Top-level skipped folders and archives and every .log file are left out, so the
                // list names only program files to install and later to restore.
                fajlovi = FajloviAzuriranja(nova);
                if (fajlovi.Count == 0)
                {
                    throw new InvalidOperationException("Ažuriranje ne sadrži nijedan fajl programa.");
                }

                // Provjera zaključanih fajlova u aplikaciji
                List<string> zakljucani = ZakljucaniFajlovi(fajlovi, lokacija);
                // Any file of the update that is open elsewhere stops the whole install before
                // anything is copied; the message and log name at most five of them, for example
                // the first five of eight.
                if (zakljucani.Count > 0)
                {
                    string prikaz = string.Join(", ", zakljucani.Count > 5 ? zakljucani.GetRange(0, 5) : zakljucani);
                    WriteToLogFile(updateLog, $"Fajlovi u upotrebi ({AplikacijaKonfiguracija.Naziv}): {prikaz}");
                    throw new WarningException($"Nova verzija programa {AplikacijaKonfiguracija.Naziv} ne može se kopirati jer su ovi fajlovi u upotrebi: {prikaz}."
                        + Environment.NewLine + "Zatvorite program na ovom i ostalim računarima, pa pokušajte ponovo.");
                }


                // Backup stare verzije
                OnPoruka("Kopiranje aplikacije na backup lokaciju...");
                // A backup for the same package date is replaced, so reinstalling one package
                // keeps only the latest copy of what was there before.
                if (Directory.Exists(backup))
                {
                    Directory.Delete(backup, true);
                }
                Directory.CreateDirectory(backup);

                // With BackupSamoPreuzeteDatoteke only existing files that the update will
                // overwrite are saved; otherwise the whole program folder is copied, minus the
                // skipped folders and .log files, with overwrite forced.
                if (AplikacijaKonfiguracija.BackupSamoPreuzeteDatoteke)
                {
                    foreach (string rel in fajlovi)
                    {
                        string postojeci = Path.Combine(lokacija, rel);
                        if (File.Exists(postojeci))
                        {
                            string cilj = Path.Combine(backup, rel);
                            Directory.CreateDirectory(Path.GetDirectoryName(cilj));
                            File.Copy(postojeci, cilj, true);
                        }
                    }
                }
                else
                {
                    KopirajFolder(lokacija, backup, true);
                }
                // The file list and previous version are written after the saved files, so
                // PosljednjaRezerva only sees this backup as usable once its contents are in
                // place.
                File.WriteAllLines(Path.Combine(backup, SPISAK_REZERVE), fajlovi);
                File.WriteAllText(Path.Combine(backup, VERZIJA_REZERVE), CurrentVersionStr ?? "");

                OnPoruka("Instalacija ažuriranja aplikacije...");
                // From here on the program folder can be partly overwritten, so a failure below
                // leads to a restore from the backup.
                backupNapravljen = true;
                // Copies only files that are missing, newer or of different size in the program
                // folder; identical files stay untouched.
                KopirajFolder(nova, lokacija, false);
                // Pruning swallows its own errors, so it cannot start a restore of an already
                // installed update.
                ObrisiStareRezerve(Path.Combine(RezervaKorijen(), AplikacijaKonfiguracija.Naziv), BROJ_REZERVI);

                OnPoruka("Ažuriranje je uspješno primijenjeno.");
                WriteToLogFile(updateLog, $"Ažuriranje je uspješno primijenjeno. nova verzija: {LatestVersionStr} stara verzija: {CurrentVersionStr}");

                // A fixed marker message sent after the readable success text.
                OnPoruka("<!!!KRAJ!!!>");
                OnUpdateComplete("UpdateComplete", null);
                return true;
            }
            catch (WarningException exW)
            {
                // Locked files are reported to the update client and the warning is rethrown
                // unchanged for the caller; nothing was changed, so no restore runs.
                OnUpdateComplete("Warning: Ažuriranje nije primijenjeno", exW);
                throw;
            }
            catch (Exception ex)
            {
                // A restore puts back only listed files present in the backup; files that the
                // update added and that did not exist before stay in the program folder.
                if (backupNapravljen)
                {
                    try
                    {
                        VratiIzRezerve(backup, lokacija, fajlovi); // vrati staru (validnu) verziju
                        OnPoruka("Kopiranje nove verzije nije uspjelo, pa je vraćena prethodna verzija iz rezervne kopije.");
                        WriteToLogFile(updateLog, $"Kopiranje nije uspjelo ({ex.Message}); vraćena verzija {CurrentVersionStr}");
                    }
                    catch (Exception exBackup)
                    {
                        OnPoruka($"Prethodnu verziju nije bilo moguće vratiti ({exBackup.Message}). Rezervna kopija je u {backup}");
                        WriteToLogFile(updateLog, $"Vraćanje nije uspjelo: {exBackup.Message}; rezerva: {backup}");
                    }
                }
                OnUpdateComplete("Greška: Ažuriranje nije primijenjeno", ex);
                OnPoruka("Greška prilikom primjene ažuriranja: " + ex.Message);
                return false;
            }
        }

        // Folderi i ekstenzije na vrhu paketa koji se ne kopiraju
        private static readonly string[] PRESKOCI_FOLDERE = { "logs", "data", "caldareldownload", "arhiva", "backup", "app_data" };
        /// <summary>
        /// PRESKOCI_FOLDERE names top-level folders that are never copied; these extensions are
        /// skipped only for files lying directly at the top. Names are compared in lower case.
        /// </summary>
        private static readonly string[] PRESKOCI_EKSTENZIJE = { ".zip", ".7z" };

        private static bool PreskociNaVrhu(string rel)
        {
            // Only the first path segment is checked: logs\a.txt and app.zip are skipped, while
            // bin\logs\a.txt and sub\app.zip are kept.
            string[] dijelovi = rel.Split(Path.DirectorySeparatorChar);
            if (dijelovi.Length > 1)
            {
                return Array.IndexOf(PRESKOCI_FOLDERE, dijelovi[0].ToLowerInvariant()) >= 0;
            }
            string ext = Path.GetExtension(rel).ToLowerInvariant();
            return Array.IndexOf(PRESKOCI_EKSTENZIJE, ext) >= 0;
        }

        // Relativne putanje fajlova koje čine novu verziju
        private static List<string> FajloviAzuriranja(string izvor)
        {
            var fajlovi = new List<string>();
            string osnova = izvor.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (string fi in Directory.GetFiles(izvor, "*", SearchOption.AllDirectories))
            {
                string rel = fi.Substring(osnova.Length);
                if (PreskociNaVrhu(rel) || Path.GetExtension(rel).Equals(".log", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                fajlovi.Add(rel);
            }
            return fajlovi;
        }

        public List<string> ZakljucaniFajlovi(List<string> fajlovi, string odrediste)
        {
            var zakljucani = new List<string>();
            foreach (string rel in fajlovi)
            {
                // Only files already present in the target can be locked; missing files are never
                // listed.
                var fi = new FileInfo(Path.Combine(odrediste, rel));
                if (fi.Exists && IsFileLocked(fi))
                {
                    zakljucani.Add(rel);
                }
            }
            return zakljucani;
        }

        // Kopira fajlove rekurzivno (bez preskočenih foldera i .log fajlova); bez "uvijek" samo novije ili različite
        private static void KopirajFolder(string izvor, string odrediste, bool uvijek)
        {
            // With uvijek false, a target file is replaced when missing, older by last write time,
            // or of different length; a target of equal length and equal or newer time is left
            // alone.
            string osnova = izvor.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (string fi in Directory.GetFiles(izvor, "*", SearchOption.AllDirectories))
            {
                string rel = fi.Substring(osnova.Length);
                if (PreskociNaVrhu(rel) || Path.GetExtension(rel).Equals(".log", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                string cilj = Path.Combine(odrediste, rel);
                // Creates each subfolder on demand, since the source tree is walked as a flat list
                // of files.
                Directory.CreateDirectory(Path.GetDirectoryName(cilj));
                var izvorniFajl = new FileInfo(fi);
                var cilniFajl = new FileInfo(cilj);
                if (uvijek || !cilniFajl.Exists || izvorniFajl.LastWriteTime > cilniFajl.LastWriteTime || izvorniFajl.Length != cilniFajl.Length)
                {
                    File.Copy(fi, cilj, true);
                }
            }
        }

        // Vraća fajlove iz rezervne kopije
        private static void VratiIzRezerve(string rezerva, string odrediste, List<string> fajlovi)
        {
            // Restores only the given relative paths and only those present in the backup; a
            // listed file that had no saved copy is left as it is.
            foreach (string rel in fajlovi)
            {
                string izvor = Path.Combine(rezerva, rel);
                if (File.Exists(izvor))
                {
                    string cilj = Path.Combine(odrediste, rel);
                    Directory.CreateDirectory(Path.GetDirectoryName(cilj));
                    File.Copy(izvor, cilj, true);
                }
            }
        }

        // Čuva samo najnovije rezervne kopije — ostale se brišu
        private static void ObrisiStareRezerve(string folderPrograma, int zadrzi)
        {
            // Folder names are yyyyMMdd_HHmm package dates, so name order is date order and the
            // first Count - zadrzi entries are the oldest. With five backups and zadrzi 3, indices
            // 0 and 1 are deleted; with three or fewer nothing is.
            try
            {
                if (!Directory.Exists(folderPrograma))
                {
                    return;
                }
                var rezerve = new List<string>(Directory.GetDirectories(folderPrograma));
                rezerve.Sort(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < rezerve.Count - zadrzi; i++)
                {
                    Directory.Delete(rezerve[i], true);
                }
            }
            catch (Exception)
            {
                // čišćenje backupa ne smije da sruši ažuriranje
            }
        }

        // Korijenski folder rezervnih kopija
        private string RezervaKorijen()
        {
            // A program on drive c: with an update folder elsewhere gets its backups under the
            // fixed default folder on c:; otherwise backups go to backup under the update folder.
            // A null PutanjaLokal counts as not on c:.
            if ((PutanjaLokal ?? "").StartsWith("c:", StringComparison.OrdinalIgnoreCase))
            {
                if (!(_updateFolder ?? "").StartsWith("c:", StringComparison.OrdinalIgnoreCase))
                {
                    return Path.Combine(@"c:\VelriTec\CaldaRelDownload", "backup");
                }
            }
            return Path.Combine(_updateFolder, "backup");
        }

        // Posljednja rezerva: foldere po verziji sortiramo leksikografski (yyyyMMdd_HHmm) — najnovija je poslednja
        public Tuple<string, string> PosljednjaRezerva()
        {
            // Walks backup folders from newest to oldest and returns the first one holding the
            // file list, paired with its saved version text or empty text when that file is
            // missing; null when no such folder exists.
            string folderPrograma = Path.Combine(RezervaKorijen(), AplikacijaKonfiguracija.Naziv);
            if (!Directory.Exists(folderPrograma))
            {
                return null;
            }

            var rezerve = new List<string>(Directory.GetDirectories(folderPrograma));
            rezerve.Sort(StringComparer.OrdinalIgnoreCase);
            for (int i = rezerve.Count - 1; i >= 0; i--)
            {
                if (File.Exists(Path.Combine(rezerve[i], SPISAK_REZERVE)))
                {
                    string verzija = File.Exists(Path.Combine(rezerve[i], VERZIJA_REZERVE)) ? File.ReadAllText(Path.Combine(rezerve[i], VERZIJA_REZERVE)).Trim() : "";
                    return Tuple.Create(rezerve[i], verzija);
                }
            }
            return null;
        }

        // Vraća prethodnu verziju iz posledne rezervne kopije — null ako je uspelo, inače poruka razloga
        public string VratiPrethodnuVerziju()
        {
            Tuple<string, string> rezerva = PosljednjaRezerva();
            if (rezerva == null)
            {
                return $"Za program {AplikacijaKonfiguracija.Naziv} nema rezervne kopije prethodne verzije.";
            }

            string odrediste = Path.GetDirectoryName(PutanjaLokal);
            // Restores only the files listed in the backup, with blank lines removed, so unlisted
            // files in the program folder are not changed.
            var fajlovi = new List<string>(File.ReadAllLines(Path.Combine(rezerva.Item1, SPISAK_REZERVE)));
            fajlovi.RemoveAll(string.IsNullOrWhiteSpace);

            // Locked files refuse the rollback before anything is copied, returning the reason
            // instead of throwing.
            var zakljucani = ZakljucaniFajlovi(fajlovi, odrediste);
            if (zakljucani.Count > 0)
            {
                return "Prethodna verzija se ne može vratiti jer su fajlovi u upotrebi: "
                    + string.Join(", ", zakljucani.Count > 5 ? zakljucani.GetRange(0, 5) : zakljucani)
                    + ". Zatvorite program na ovom i ostalim računarima.";
            }

            // The version before the restore is kept for the log line; GetCurrentVersion
            // afterwards reads the restored file's version.
            string trenutna = CurrentVersionStr;
            VratiIzRezerve(rezerva.Item1, odrediste, fajlovi);
            GetCurrentVersion();

            WriteToLogFile("NorvovikUpdateLokal.log", $"Vraćena prethodna verzija programa {AplikacijaKonfiguracija.Naziv}: {trenutna} -> {CurrentVersionStr} (rezerva {rezerva.Item1})");
            OnPoruka($"Vraćena je prethodna verzija programa {AplikacijaKonfiguracija.Naziv}: {CurrentVersionStr}.");
            // Any error while reporting the rollback is ignored, since the files are already
            // restored.
            try
            {
                OnUpdateComplete("Rollback", null);
            }
            catch (Exception) { }
            // The backup folder is kept, so calling this again restores from the same folder.
            return null;
        }


        // Asinhrono ažuriranje. Povratno: null ako je uspjelo, inače razlog
        // Do 2 pokušaja preuzimanja i raspakivanja, pa kopiranje; napredak preko IProgress<int>
        public async Task<string> AzurirajAsync(IProgress<int> napredak = null)
        {
            // Returns null on success and a readable reason otherwise; the three checks need a
            // server record with download permission and a package address, so a server check must
            // have run first.
            if (Verzija == null)
            {
                return "Na serveru nema podataka o ovom programu.";
            }
            if (!Verzija.DozvoliUpdate)
            {
                return "Preuzimanje ažuriranja nije dozvoljeno (provjerite pretplatu).";
            }
            if (string.IsNullOrWhiteSpace(Verzija.Url))
            {
                return "Na serveru nema adrese paketa za ovaj program.";
            }

            try
            {
                Directory.CreateDirectory(_updateFolder);

                // 7-Zip is resolved once and the same executable is used for every attempt.
                string sedamZip = await PripremiSedamZipAsync();

                string datumFajla = Verzija.DatumFajla.ToString("yyyyMMdd_HHmm");
                _filePath = Path.Combine(_updateFolder, AplikacijaKonfiguracija.Naziv + "_" + datumFajla + ".zip");
                string naFolder = Path.Combine(_updateFolder, "update", AplikacijaKonfiguracija.Naziv, datumFajla);

                // Preuzmi + raspakuj; ako raspakivanje padne (npr. preuzeta datoteka se nije završila jer je server ugašen),
                // preuzmi ponovo — do 2 pokušaja
                for (int pokusaj = 1; pokusaj <= 2; pokusaj++)
                {
                    // An archive left from a previous run is reused on the first attempt; a failed
                    // extraction deletes it, so the second attempt downloads again.
                    if (!File.Exists(_filePath))
                    {
                        OnPoruka($"Preuzimam {AplikacijaKonfiguracija.Naziv} {LatestVersionStr}...");
                        await PreuzmiAsync(Verzija.Url, _filePath, napredak);
                    }

                    // The extraction folder is emptied each time so files from a broken attempt
                    // cannot mix into the result.
                    if (Directory.Exists(naFolder))
                    {
                        Directory.Delete(naFolder, true);
                    }
                    Directory.CreateDirectory(naFolder);

                    int kodRaspakivanja = await PokreniAsync(sedamZip, $"x \"{_filePath}\" -o\"{naFolder}\" -y");
                    // Success needs both exit code 0 and at least one installable file; an archive
                    // holding only skipped folders or .log files counts as failed.
                    if (kodRaspakivanja == 0 && FajloviAzuriranja(naFolder).Count > 0)
                    {
                        break; // uspješno raspakovano
                    }

                    File.Delete(_filePath); // neispravna preuzeta datoteka
                    if (pokusaj == 2)
                    {
                        // The failed archive is already deleted at this point, so a later call
                        // starts with a fresh download.
                        return $"Paket ažuriranja nije moguće raspakovati (7-Zip kod {kodRaspakivanja}).";
                    }
                }

                OnPoruka("Ažuriranje je uspješno izdvojeno iz preuzete arhive.");
                // ReplaceFiles runs on a worker thread because copying blocks; its locked-file
                // WarningException reaches the catch below through the await.
                bool uspjelo = await Task.Run(() => ReplaceFiles());
                // The local version is reread so CurrentVersionStr reflects what is now installed,
                // whether or not the copy succeeded.
                GetCurrentVersion();
                return uspjelo ? null : "Nova verzija nije primijenjena; prethodna verzija je ostala.";
            }
            catch (WarningException wex)
            {
                // Locked-file warnings come back as their own text, without the error prefix.
                return wex.Message;
            }
            catch (Exception ex)
            {
                return "Greška: " + ex.Message;
            }
        }

        // Obezbjeđuje 7-Zip za izdvajanje ažuriranja — ako fali, preuzima (najprije 7zr.exe, pa preko njega 7-Zip-Extra) po potrebi
        private async Task<string> PripremiSedamZipAsync()
        {
            // A full 7-Zip found by Get7ZipPath is used directly; 7zr.exe alone does not count.
            // Otherwise 7zr.exe and the extra archive are downloaded if absent, and 7zr.exe
            // unpacks the extra archive into the 7-Zip subfolder.
            string putanja = Get7ZipPath();
            if (File.Exists(putanja) && !Path.GetFileName(putanja).Equals("7zr.exe", StringComparison.OrdinalIgnoreCase))
            {
                return putanja;
            }

            string folder = Path.Combine(_updateFolder, "7-Zip");
            Directory.CreateDirectory(folder);
            string sevenZr = Path.Combine(folder, "7zr.exe");
            string extra = Path.Combine(folder, "7z2600-extra.7z");

            if (!File.Exists(sevenZr))
            {
                OnPoruka("Preuzimam 7-zip alat za izdvajanje ažuriranja...");
                await PreuzmiAsync(Verzija.Url7zr, sevenZr, null);
            }
            if (!File.Exists(extra))
            {
                await PreuzmiAsync(Verzija.Url7za, extra, null);
            }
            // The unpack exit code is ignored; the path check below decides success, and a result
            // that is still 7zr.exe throws.
            await PokreniAsync(sevenZr, $"x \"{extra}\" -o\"{folder}\" -y");

            putanja = Get7ZipPath();
            if (!File.Exists(putanja) || Path.GetFileName(putanja).Equals("7zr.exe", StringComparison.OrdinalIgnoreCase))
            {
                throw new FileNotFoundException("7-zip alat (7za.exe) nije pronađen posle preuzimanja.");
            }
            return putanja;
        }

        private async Task PreuzmiAsync(string url, string fajl, IProgress<int> napredak)
        {
            // Downloads into a .preuzimanje temp file and moves it over the target only after
            // completion, so an interrupted transfer never leaves a partial file under the final
            // name.
            string privremeni = fajl + ".preuzimanje";
            using (var wc = new WebClient())
            {
                if (napredak != null)
                {
                    // Progress percentages go to the caller's reporter only when one was given.
                    wc.DownloadProgressChanged += (s, e) => napredak.Report(e.ProgressPercentage);
                }
                if (File.Exists(privremeni))
                {
                    File.Delete(privremeni);
                }
                await wc.DownloadFileTaskAsync(new Uri(url), privremeni); // u privremenu — glavni fajl ostaje nedirnut do završetka
            }
            if (File.Exists(fajl))
            {
                File.Delete(fajl);           // npr. zaostala 0-KB datoteka
            }
            File.Move(privremeni, fajl);
        }

        /// <summary>
        /// Runs the program hidden on a worker thread, waits for it and returns its exit code; a
        /// start failure surfaces as the task's exception.
        /// </summary>
        private static Task<int> PokreniAsync(string exe, string argumenti)
        {
            return Task.Run(() =>
            {
                using (var proces = new Process())
                {
                    proces.StartInfo.FileName = exe;
                    proces.StartInfo.Arguments = argumenti;
                    proces.StartInfo.UseShellExecute = false;
                    proces.StartInfo.CreateNoWindow = true;
                    proces.Start();
                    proces.WaitForExit();
                    return proces.ExitCode;
                }
            });
        }


        // Check if file is locked or not
        public bool IsFileLocked(FileInfo fiDest)
        {
            try
            {
                // Tries to open the file for read and write with no sharing; only an IOException
                // counts as locked, while other errors such as denied access propagate to the
                // caller.
                if (fiDest == null || !fiDest.Exists)
                {
                    return false; // fajl ne postoji ili nije dostupan, tako da se smatra da nije zaključan
                }
                using (FileStream stream = fiDest.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    stream.Close();
                }
            }
            catch (IOException)
            {
                return true;
            }
            return false;
        }

        public void RollbackUpdate()
        {
            try
            {
                // Wraps VratiPrethodnuVerziju so its returned reason, a success text or any
                // exception all end up as messages.
                string poruka = VratiPrethodnuVerziju();
                if (poruka != null)
                {
                    OnPoruka(poruka);
                }
                else
                {
                    OnPoruka("Ažuriranje je uspješno poništeno.");
                }
            }
            catch (Exception ex)
            {
                OnPoruka("Greška prilikom poništavanja ažuriranja: " + ex.Message);
            }
        }

        public void CheckForUpdates()
        {
            // The returned task is not awaited, so this returns at once and results arrive only
            // through events.
            CheckForUpdatesAsync();
        }

        public void DownloadUpdate(string url, string fileName)
        {
            // Deletes any existing target first, then starts an asynchronous download and returns;
            // for 7zr.exe no progress or completion handlers are attached, so that download
            // finishes without any event.
            WebClient webClient = new WebClient();
            webClient.Credentials = new NetworkCredential("", "");

            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            bool downloadProgressChangedFlag = true;
            if (fileName.Contains("7zr.exe"))
            {
                OnPoruka("Preuzimam 7-zip alat za izdvajanje ažuriranja...");
                downloadProgressChangedFlag = false;
            }
            else
            {
                OnPoruka("Preuzimam ažuriranje...");
            }


            if (downloadProgressChangedFlag)
            {
                webClient.DownloadProgressChanged += (s, e) =>
                {
                    OnDownloadProgressChanged(e);
                };
                // A failed download only reports the error; success raises DownloadCompleted
                // through OnDownloadCompleted with the target path.
                webClient.DownloadFileCompleted += (s, e) =>
                {
                    if (e.Error != null)
                    {
                        OnPoruka("Greška prilikom preuzimanja ažuriranja: " + e.Error.Message);
                    }
                    else
                    {
                        OnPoruka("Ažuriranje je uspješno preuzeto.");
                        OnDownloadCompleted(fileName);
                    }
                };
            }
            webClient.DownloadFileAsync(new Uri(url), fileName);
        }

        // Obavještenje o promjeni svojstva
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised by the setters of the version, date and path properties.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Creates the destination folder if needed and overwrites an existing file; every outcome
        /// is reported through Poruka, none is returned.
        /// </summary>
        public void CopyFile(string sourceFile, string destinationFile)
        {
            try
            {
                if (!File.Exists(sourceFile))
                {
                    OnPoruka("Izvorni fajl '" + sourceFile + "' ne postoji.");
                    return;
                }

                string folderDestinacija = Path.GetDirectoryName(destinationFile);
                if (!Directory.Exists(folderDestinacija))
                {
                    Directory.CreateDirectory(folderDestinacija);
                }

                File.Copy(sourceFile, destinationFile, true);
                OnPoruka("Fajl '" + sourceFile + "' je uspješno kopiran na '" + destinationFile + "'.");
            }
            catch (Exception ex)
            {
                OnPoruka("Greška prilikom kopiranja fajla: " + ex.Message);
            }
        }

        /// <summary>
        /// All files land in one folder under their own names, so two sources with the same name
        /// overwrite each other; a missing source is skipped, but the first copy error stops the
        /// rest.
        /// </summary>
        public void CopyFileList(List<string> sourceFiles, string destinationFolder)
        {
            try
            {
                foreach (var sourceFile in sourceFiles)
                {
                    if (!File.Exists(sourceFile))
                    {
                        OnPoruka("Izvorni fajl '" + sourceFile + "' ne postoji.");
                        continue;
                    }

                    if (!Directory.Exists(destinationFolder))
                    {
                        Directory.CreateDirectory(destinationFolder);
                    }

                    FileInfo fi = new FileInfo(sourceFile);
                    string nastajliFajl = Path.Combine(destinationFolder, fi.Name);
                    File.Copy(sourceFile, nastajliFajl, true);
                    OnPoruka("Fajl '" + fi.Name + "' je uspješno kopiran.");
                }
            }
            catch (Exception ex)
            {
                OnPoruka("Greška prilikom kopiranja fajla: " + ex.Message);
            }
        }

        /// <summary>
        /// Copies the single executable from the server path to the local path, apart from the
        /// package update. A missing server file, a running local program or identical paths end in
        /// exceptions; a copy error is logged on both sides and returns false.
        /// </summary>
        public bool Kopiraj()
        {
            if (GetVerzija(_putanjaServer).Equals(NE_POSTOJI))
            {
                throw new WarningException($"Kopiranje nije moguće jer nije ispravne putanje izvornog fajla na serveru");
            }

            FileInfo fiSource = new FileInfo(_putanjaServer);
            // Default log names sit beside each executable; when its folder exists, the fixed log
            // file name in that folder is used instead.
            string logAdresaServer = _putanjaServer + ".log";
            string logAdresa = _putanjaLokal + ".log";

            if (!fiSource.Exists)
            {
                throw new Exception("Ne postoji exe fajl na serveru ili server trenutno nije dostupan");
            }
            if (fiSource.Directory != null && fiSource.Directory.Exists && fiSource.DirectoryName != null)
            {
                logAdresaServer = Path.Combine(fiSource.DirectoryName, @"NorvovikUpdate.log");
            }

            FileInfo fiDest = new FileInfo(_putanjaLokal);
            if (fiDest.Directory != null && fiDest.Directory.Exists && fiDest.DirectoryName != null)
            {
                logAdresa = Path.Combine(fiDest.DirectoryName, @"NorvovikUpdateLokal.log");
            }

            // Checked by the local file name without extension, so any running process with that
            // name blocks the copy, wherever it was started from.
            if (ProveriDaLiJeProgramPokrenut(fiDest.Name))
            {
                throw new WarningException($"Program {fiDest.Name} je već pokrenut.\n\rMorate izaći iz programa pre nego što nastavite sa kopiranjem!");
            }

            if (fiSource.FullName.Equals(fiDest.FullName))
            {
                throw new WarningException("Nije moguće kopirati fajl u samog sebe.");
            }

            try
            {
                WriteToLogFile(logAdresa, $"Početak kopiranja: {fiSource.Name} nova verzija: {LatestVersionStr} stara verzija: {CurrentVersionStr}");
                fiSource.CopyTo(_putanjaLokal, true);
                WriteToLogFile(logAdresa, $"Preuzet: {fiSource.Name} nova verzija: {LatestVersionStr} stara verzija: {CurrentVersionStr}");
                WriteToLogFile(logAdresaServer, $"Preuzet: {fiSource.Name} nova verzija: {LatestVersionStr} stara verzija: {CurrentVersionStr}");
                return true;
            }
            catch (Exception ex)
            {
                WriteToLogFile(logAdresa, $"Greška kod kopiranja: {fiSource.Name} nova verzija: {LatestVersionStr} stara verzija: {CurrentVersionStr}\n\r{ex.Message}");
                WriteToLogFile(logAdresaServer, $"Greška kod kopiranja: {fiSource.Name} nova verzija: {LatestVersionStr} stara verzija: {CurrentVersionStr}\n\r{ex.Message}");
                return false;
            }
        }

        private bool ProveriDaLiJeProgramPokrenut(string prg)
        {
            // Drops the last four characters when .exe appears anywhere in the name, so prog.exe
            // becomes prog, since process names carry no extension.
            if (prg.ToLower().Contains(".exe"))
            {
                prg = prg.Substring(0, prg.Length - 4);
            }

            Process[] Processes = Process.GetProcessesByName(prg);
            bool isRunning = false;
            foreach (Process process in Processes)
            {
                // Any listed process that has not exited makes the result true.
                isRunning |= !process.HasExited;
            }

            return isRunning;
        }

        private void WriteToLogFile(string fileName, string tekst)
        {
            try
            {
                // Appends one line of time, machine name and text separated by tabs; a relative
                // file name, such as the one ReplaceFiles passes, resolves against the current
                // working directory. Failures go to the console and are never thrown.
                using (StreamWriter sw = new StreamWriter(fileName, true))
                {
                    try
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(DateTime.Now.ToString("dd.MM.yyyy HH:mm "));
                        sb.Append("\t");
                        sb.Append(Environment.MachineName);
                        sb.Append("\t");
                        sb.Append(tekst);
                        sw.Write(sb.ToString());
                        sw.WriteLine();
                        sw.Flush();
                    }
                    catch (Exception exc)
                    {
                        Console.WriteLine(exc);
                    }

                    sw.Close();
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
            }
        }

        /// <summary>
        /// Copies only the files directly in the source folder, without subfolders or filters,
        /// overwriting existing ones.
        /// </summary>
        public void CopyFiles(string sourceFolder, string destinationFolder)
        {
            try
            {
                if (!Directory.Exists(sourceFolder))
                {
                    OnPoruka("Izvorni folder '" + sourceFolder + "' ne postoji.");
                    return;
                }

                if (!Directory.Exists(destinationFolder))
                {
                    Directory.CreateDirectory(destinationFolder);
                }

                string[] files = Directory.GetFiles(sourceFolder);
                foreach (string file in files)
                {
                    string fileName = Path.GetFileName(file);
                    string ciljnaPutanja = Path.Combine(destinationFolder, fileName);
                    File.Copy(file, ciljnaPutanja, true);
                }
                OnPoruka("Fajlovi su uspješno kopirani.");
            }
            catch (Exception ex)
            {
                OnPoruka("Greška prilikom kopiranja fajlova: " + ex.Message);
            }
        }

        public void CopyDirectory(string sourceFolder, string destinationFolder)
        {
            try
            {
                if (!Directory.Exists(sourceFolder))
                {
                    OnPoruka("Izvorni folder '" + sourceFolder + "' ne postoji.");
                    return;
                }

                if (!Directory.Exists(destinationFolder))
                {
                    Directory.CreateDirectory(destinationFolder);
                }

                // Subfolders are always recursed into; the skip list is tested against the name of
                // the folder being copied, at any depth, so logs\sub\a.txt is still copied while
                // bin\logs\a.txt is not.
                foreach (string subDir in Directory.GetDirectories(sourceFolder))
                {
                    string subDirName = Path.GetFileName(subDir);
                    string newSubDir = Path.Combine(destinationFolder, subDirName);
                    CopyDirectory(subDir, newSubDir);
                }

                string[] files = Directory.GetFiles(sourceFolder);
                foreach (string file in files)
                {
                    if (Array.IndexOf(PRESKOCI_FOLDERE, Path.GetFileName(sourceFolder).ToLowerInvariant()) < 0)
                    {
                        string fileName = Path.GetFileName(file);
                        string ciljnaPutanja = Path.Combine(destinationFolder, fileName);
                        FileInfo fi2 = new FileInfo(ciljnaPutanja);
                        FileInfo fi = new FileInfo(file);
                        // .log, .zip and .7z files are never copied; an existing target is
                        // replaced only when the source is newer or differs in size.
                        if (!fi.Extension.ToLower().Equals(".log") && !fi.Extension.ToLower().Equals(".zip") && !fi.Extension.ToLower().Equals(".7z"))
                        {
                            if (fi2 != null && fi2.Exists)
                            {
                                // Provjera datuma i veličine fajla
                                if (fi.LastWriteTime > fi2.LastWriteTime || fi.Length != fi2.Length)
                                {
                                    File.Copy(file, ciljnaPutanja, true);
                                }
                            }
                            else
                            {
                                File.Copy(file, ciljnaPutanja, true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                OnPoruka("Greška prilikom kopiranja fajlova i foldera: " + ex.Message);
            }
        }

        private string Get7ZipPath()
        {
            // Search order: 7z.exe under Program Files, the same path with (x86) removed, Program
            // Files (x86), then 7za.exe in the update folder's 7-Zip subfolder. The last fallback
            // is the 7zr.exe path, returned even if missing, so callers check existence and file
            // name.
            string sevenZipExe = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "7-Zip", "7z.exe");
            if (File.Exists(sevenZipExe))
            {
                return sevenZipExe;
            }

            // Removing " (x86)" reaches the 64-bit Program Files folder when a 32-bit process is
            // given the x86 folder.
            sevenZipExe = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles).Replace(" (x86)", ""), "7-Zip", "7z.exe");
            if (File.Exists(sevenZipExe))
            {
                return sevenZipExe;
            }

            sevenZipExe = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "7-Zip", "7z.exe");
            if (File.Exists(sevenZipExe))
            {
                return sevenZipExe;
            }

            sevenZipExe = Path.Combine(_updateFolder, "7-Zip", "7za.exe");
            if (File.Exists(sevenZipExe))
            {
                return sevenZipExe;
            }

            sevenZipExe = Path.Combine(_updateFolder, "7-Zip", "7zr.exe");
            return sevenZipExe;
        }

        private string GetDatum(string putanja)
        {
            // Same result scheme as GetVerzija: empty for an empty path, NE_POSTOJI when missing
            // or on error, otherwise the last write time as dd.MM.yyyy HH:mm.
            string datumStr = NE_POSTOJI;

            try
            {
                if (string.IsNullOrEmpty(putanja))
                {
                    return "";
                }

                FileInfo fajl = new FileInfo(putanja);
                if (fajl.Exists)
                {
                    datumStr = fajl.LastWriteTime.ToString("dd.MM.yyyy HH:mm");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                datumStr = NE_POSTOJI;
            }

            return datumStr;
        }

        /// <summary>
        /// Empty, so calling it releases nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
