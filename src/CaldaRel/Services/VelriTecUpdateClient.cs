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

    /// <summary>
    /// Asks the update server of one application for its latest version: the licence data that
    /// SetPretplata put into the configuration goes with the request, because the server decides
    /// from it whether the update is allowed.
    /// </summary>
    public class VelriTecUpdateClient : IVelriTecUpdateClient
    {
        private readonly RequestServiceNorvovikUpdate _requestService;
        private AplikacijaKonfiguracija _aplikacija;

        public VelriTecUpdateClient(RequestServiceNorvovikUpdate requestService)
        {
            _requestService = requestService;
        }

        public async Task<VerzijaPrograma> GetVerzija(AplikacijaKonfiguracija aplikacija)
        {
            _aplikacija = aplikacija;
            _requestService.SetBaseUrl(aplikacija.DownloadUrl);
            var zahtjev = new UsageRequest
            {
                MasinaKod = aplikacija.MasinaKod,
                Partner = aplikacija.Partner,
                NazivAplikacije = aplikacija.Naziv,
                Modul = aplikacija.Modul,
                Verzija = aplikacija.Verzija,
                Endpoint = aplikacija.KonfiguracijaEndpoint
            };
            return await _requestService.PostAsync<UsageRequest, VerzijaPrograma>(aplikacija.KonfiguracijaEndpoint, zahtjev);
        }

        public async Task DownladFile(string fileName)
        {
            if (fileName == null)
            {
                throw new System.ArgumentNullException(nameof(fileName));
            }
            var verzija = await GetVerzija(_aplikacija ?? new AplikacijaKonfiguracija());
            if (verzija != null && !string.IsNullOrEmpty(verzija.Url))
            {
                await _requestService.DownloadFileAsync(verzija.Url, fileName);
            }
        }

        public async Task SendUpdaterUsage(UpdaterUsage usage)
        {
            await _requestService.PostAsync<UpdaterUsage, string>("usage", usage);
        }
    }
}
