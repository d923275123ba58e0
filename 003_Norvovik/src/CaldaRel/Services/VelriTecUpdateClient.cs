/*
 * Contract for the update client: it downloads a file, asks for an application's latest version
 * and reports updater usage.
 */
using Norvovik.Os;
using CaldaRel.Models;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Security.Claims;
using System.Threading.Tasks;

namespace CaldaRel.Services
{
    public delegate void NewVersionEventHandler(object sender, string e);

    public interface IVelriTecUpdateClient
    {
       Task DownladFile(string fileName);
       Task<VerzijaPrograma> GetVerzija(AplikacijaKonfiguracija aplikacija);
        Task SendUpdaterUsage(UpdaterUsage usage);
    }
}
