/*
 * Runs a once-a-day background step after work in VelriTec ends. PosleRadaIzVelriTec checks the
 * registry date and the network, takes a named machine-wide mutex, and runs KorakAsync on the
 * thread pool for at most NAJDUZE. KorakAsync asks UpdateService for the server version and
 * updates the local updater when a newer one exists. It then calls PokreniTihuProvjeru, which
 * rechecks the date and the updater's file version, writes today into the current user's registry
 * and starts the updater silently. The registry value is the only state shared between calls and
 * processes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using ZaltaRio.Client;
using VelriTec;
using CaldaRel.Services;
using Microsoft.Win32;
using Serilog;

namespace Norvovik
{
    /// <summary>
    /// Dnevno provjeravanje ažuriranja: najviše jednom dnevno, i to tek poslije
    /// završenog rada u programu.
    /// </summary>
    internal static class DnevnoAzuriranje
    {
        const string KLJUC = @"Software\VB and VBA Program Settings\BrideNo\Azuriranje";
        const string VRIJEDNOST = "PosljednjaProvjera";
        static readonly TimeSpan NAJDUZE = TimeSpan.FromSeconds(90);

        /// <summary>
        /// Local date as eight digits, so the stored value changes once per calendar day and
        /// compares as plain text.
        /// </summary>
        static string Danas()
        {
            return DateTime.Now.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Korak je već obavljen danas kad u registru stoji današnji datum.
        /// </summary>
        internal static bool DanasUradjeno()
        {
            try
            {
                using (RegistryKey kljuc = Registry.CurrentUser.OpenSubKey(KLJUC))
                {
                    // A missing key, a missing value or a non-string value all give false, so the
                    // step runs.
                    return kljuc != null && string.Equals(
                        kljuc.GetValue(VRIJEDNOST) as string, Danas());
                }
            }
            catch (Exception)
            {
                // A read failure counts as not done, so a broken key never blocks the step.
                return false;
            }
        }

        static void OznaciDanas()
        {
            using (RegistryKey kljuc = Registry.CurrentUser.CreateSubKey(KLJUC))
            {
                // CreateSubKey opens or creates the key; if it still gives null, nothing is
                // written and the next call tries again.
                if (kljuc == null)
                {
                    return;
                }

                kljuc.SetValue(VRIJEDNOST, Danas());
            }
        }

        /// <summary>
        /// Updater postoji i njegova verzija je najmanje 1.1.
        /// </summary>
        internal static bool UpdaterZnaSve(string updater)
        {
            if (string.IsNullOrEmpty(updater) || !File.Exists(updater))
            {
                return false;
            }

            FileVersionInfo v = FileVersionInfo.GetVersionInfo(updater);
            // Major and minor are packed into one number: 1.0 gives 10000 and is rejected, while
            // 1.1 gives 10001 and 2.0 gives 20000, so both pass; build and revision are ignored.
            return v.FileMajorPart * 10000 + v.FileMinorPart >= 10001;
        }

        /// <summary>
        /// Tiho pokreće updater ako danas još nije pokrenut i ako je dovoljno nov.
        /// Vraća true kad je updater pokrenut i dan označen.
        /// </summary>
        internal static bool PokreniTihuProvjeru()
        {
            if (DanasUradjeno())
            {
                return false;
            }

            string updater = My.KonfiguracijaUpdater.PutanjaLokal;
            if (!UpdaterZnaSve(updater))
            {
                return false;
            }

            // The day is marked before the start, so if Process.Start throws, today still counts
            // as done.
            OznaciDanas();

            Process.Start(new ProcessStartInfo(updater, "--sve --tiho")
            {
                WorkingDirectory = Path.GetDirectoryName(updater),
                UseShellExecute = true
            });

            return true;
        }

        /// <summary>
        /// Poslije završenog rada u VelriTec-u: ažurira updater sa servera ako ima
        /// novije verzije, pa ga tiho pokreće. Na korak se ne čeka duže od
        /// <see cref="NAJDUZE"/>, a greške se samo bilježe.
        /// </summary>
        internal static void PosleRadaIzVelriTec()
        {
            try
            {
                if (DanasUradjeno() || !System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                {
                    return;
                }

                using (Mutex sprecavac = new Mutex(false, @"Global\Norvovik_DnevnoAzuriranje"))
                {
                    bool uzeo;
                    try
                    {
                        // With a zero timeout, if another process or thread already holds the
                        // mutex, this call gives up at once instead of queueing a second run.
                        uzeo = sprecavac.WaitOne(0);
                    }
                    catch (AbandonedMutexException)
                    {
                        // Prethodni vlasnik se ugasio bez oslobađanja; mutex je sada naš.
                        uzeo = true;
                    }

                    if (!uzeo)
                    {
                        return;
                    }

                    try
                    {
                        // Task.Run moves the awaits off the caller's thread, so blocking with Wait
                        // cannot deadlock on a Windows Forms synchronization context. Wait returns
                        // false at the timeout without cancelling the task, and a fault surfaces
                        // as an exception that the outer catch logs.
                        if (!Task.Run(async () => await KorakAsync()).Wait(NAJDUZE))
                        {
                            Serilog.Log.Warning("Dnevno ažuriranje: korak nije završen za {Sekundi} s", NAJDUZE.TotalSeconds);
                        }
                    }
                    finally
                    {
                        // This runs only after ownership was taken, and on the same thread that
                        // took it, as Mutex requires.
                        sprecavac.ReleaseMutex();
                    }
                }
            }
            catch (Exception e)
            {
                Serilog.Log.Warning(e, "Dnevno ažuriranje posle rada iz VelriTec-a nije uspjelo");
            }
        }

        static async Task KorakAsync()
        {
            UpdateService us = new UpdateService();
            us.SetAplikacijaKonfiguracija(My.KonfiguracijaUpdater);

            await us.GetLatestVersionFromServerWithoutNotification();

            // If Verzija is null, no server version was obtained, and the existing updater is
            // started as it is.
            if (us.Verzija != null && us.ImaNoviju)
            {
                // A non-null result is an error message; the updater is then not started and the
                // day stays unmarked.
                string greska = await us.AzurirajAsync(null);
                if (greska != null)
                {
                    Serilog.Log.Warning("Dnevno ažuriranje CaldaRel-a: {Greska}", greska);
                    return;
                }
            }

            // This rechecks the day and the version because the updater may just have been
            // replaced; the result is ignored.
            PokreniTihuProvjeru();
        }
    }
}
