/*
 * Record of one updater event for a partner and application, carrying the old and new version, the
 * action, extra information and any error text.
 */
using System;

namespace CaldaRel.Models
{
    public class UpdaterUsage
    {
        public string Partner { get; set; } = "0000";
        public string NazivFirme { get; set; } = "ostali";
        /// <summary>
        /// User, machine and OS values are read when the object is created, not when it is sent.
        /// </summary>
        public string UserName { get; set; } = Environment.UserName;
        public string MachineName { get; set; } = Environment.MachineName;
        public string OsVersion { get; set; } = Environment.OSVersion.VersionString;
        public string MachineId { get; set; }
        public DateTime Datum { get; set; } = DateTime.UtcNow;
        public string NazivAplikacije { get; set; } = "Norvovik";
        public string StaraVerzija { get; set; } = "0.0.0";
        public string Verzija { get; set; } = "0.0.0";
        public string Akcija { get; set; }
        public string DodatneInformacije { get; set; }
        public string OpisGreske { get; set; }
        public string IpAddress { get; set; }
    }
}
