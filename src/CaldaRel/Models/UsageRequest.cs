/*
 * Request describing which machine, partner, application, module, version and endpoint is in use,
 * with the local user, machine and OS filled in when the object is created.
 */
using System;

namespace CaldaRel.Models
{
    public class UsageRequest
    {
        public string MasinaKod { get; set; }
        public string Partner { get; set; } = "0000";
        public string? NazivAplikacije { get; set; }
        public string? Modul { get; set; }
        public string? Verzija { get; set; }
        public string? Endpoint { get; set; }
        public string IpAddress { get; set; }
        public string UserName { get; set; } = Environment.UserName;
        public string MachineName { get; set; } = Environment.MachineName;
        public string OsVersion { get; set; } = Environment.OSVersion.VersionString;
    }
}
