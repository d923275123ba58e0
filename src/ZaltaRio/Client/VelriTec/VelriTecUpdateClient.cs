/*
 * Checks program versions and downloads the program through the request service without
 * authentication. Each call fetches a version JSON file relative to the base URL set in the
 * constructor; DownladFile uses the Url of the verzija.json entry.
 */
using ZaltaRio.Client.Services;
using System;
using System.Threading.Tasks;

namespace ZaltaRio.Client.VelriTec
{
    /// <summary>
    /// Klijent za proveru verzije i preuzimanje VelriTec programa
    /// </summary>
    public class VelriTecUpdateClient : IVelriTecUpdateClient
    {
        private readonly IRequestServiceIrmsPortal _requestService;

        private const string BaseApiUrl = "https://updates.vendor.example/updates/";

        public VelriTecUpdateClient(IRequestServiceIrmsPortal requestService)
        {
            _requestService = requestService;
            // Must run before any request because every uri below is relative; it changes the
            // injected service's state, which any other holder of the same instance also sees.
            _requestService.SetBaseUrl(BaseApiUrl);
        }

        public async Task<VerzijaPrograma> GetVerzijaNorvovik()
        {
            var uri = $"verzija.json";
            return await _requestService.GetNoAuthAsync<VerzijaPrograma>(uri);

        }

        public async Task DownladFile(string fileName) 
        {
            if (fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }
            var uri = $"verzija.json";
            var verzija = await _requestService.GetNoAuthAsync<VerzijaPrograma>(uri);
            // A missing manifest or an empty Url ends the call with nothing downloaded and no
            // error.
            if(verzija != null && !string.IsNullOrEmpty(verzija.Url))
            {
                await _requestService.DownloadFileAsync(verzija.Url, fileName);
            }
        }

        public async Task<VerzijaPrograma> GetVerzijaZaltaRio()
        {
            var uri = $"verzijaPos.json";
            return await _requestService.GetNoAuthAsync<VerzijaPrograma>(uri);

        }
    }
}
