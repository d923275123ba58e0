/*
 * Process-wide state set once at start by Program: the subscriber (Pretplata) read from the
 * NorvovikSys database for the licence holder the VelriTec programs keep in the registry, and the
 * update configurations of this program (AplikacijaKonfiguracija) and of the updater
 * (KonfiguracijaUpdater) from CaldaRel's list of programs.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CaldaRel.Models;
using CaldaRel.Services;
using Microsoft.Extensions.Logging;
using Norvovik.Util;

namespace Norvovik
{
    public static class My
    {
        public static NorvovikKorisnikDto Pretplata { get; set; }

        public static AplikacijaKonfiguracija AplikacijaKonfiguracija { get; set; }

        public static AplikacijaKonfiguracija KonfiguracijaUpdater { get; set; }

        /// <summary>
        /// Reads the update configurations and the subscriber. A subscriber that cannot be read from
        /// the database stays as the registry gives it, not activated.
        /// </summary>
        internal static void Ucitaj()
        {
            var programi = new AplikacijeKonfiguracija().ListaPrograma;
            AplikacijaKonfiguracija = programi.First(p => p.Naziv.Equals("Norvovik", StringComparison.OrdinalIgnoreCase));
            KonfiguracijaUpdater = programi.First(p => p.Naziv.Equals("CaldaRel", StringComparison.OrdinalIgnoreCase));

            // The update service reads the licence holder from the registry and also gives it to
            // this program's update configuration.
            UpdateService us = new UpdateService();
            us.SetAplikacijaKonfiguracija(AplikacijaKonfiguracija);
            KorisnikLicenca licenca = us.GetKorisnikFromRegistry();
            Pretplata = new NorvovikKorisnikDto { Naziv = licenca.NazivFirme, Sifra = licenca.Partner, MasinaKod = licenca.MasinaKod };
            try
            {
                Pretplata = NorvovikSys.GetPretplatnik(Pretplata) ?? Pretplata;
            }
            catch (Exception e)
            {
                ApplicationLogging.CreateLogger("My").LogWarning(e, "Pretplatnik nije učitan iz NorvovikSys baze");
            }
        }

        /// <summary>
        /// Asks the update server for this program's latest version and tells it which module is
        /// in use. Callers do not wait for it; errors are only logged.
        /// </summary>
        internal static async Task ProveriNovuVerzijuUpdateServisAsync(string modul)
        {
            ILogger log = ApplicationLogging.CreateLogger("My");
            try
            {
                AplikacijaKonfiguracija.SetModul(modul);
                UpdateService us = new UpdateService();
                us.SetAplikacijaKonfiguracija(AplikacijaKonfiguracija);
                await us.GetLatestVersionFromServerWithoutNotification();
                if (us.ImaNoviju)
                {
                    log.LogInformation("Nova verzija programa {Verzija} je dostupna ({Modul})", us.LatestVersionStr, modul);
                }
            }
            catch (Exception e)
            {
                log.LogWarning(e, "Provjera nove verzije za {Modul} nije uspjela", modul);
            }
        }
    }
}
