/*
 * HTTP client of the account-owner service: GET and POST against the configured URL, the API
 * calls under its "api/" path, JSON bodies, basic authentication or a bearer token. Every call
 * returns the response body, or null when the server answers with an error status, which is
 * logged.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Norvovik.Integracija1c.BankovniRacuni
{
    public class BankovniRacuniClientService : IBankovniRacuniClientService
    {
        private readonly ILogger<BankovniRacuniClientService> _logger;
        private readonly HttpClient _httpClient = new HttpClient();
        private string _url;

        public BankovniRacuniClientService(ILogger<BankovniRacuniClientService> logger)
        {
            _logger = logger;
        }

        public void SetServiceParam(string url, string token, string userName, string password)
        {
            _url = url.EndsWith("/") ? url : url + "/";
            if (!string.IsNullOrEmpty(token))
                SetCredentials(token);
            else
                SetCredentials(userName, password);
        }

        public void SetCredentials(string token)
        {
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }

        public void SetCredentials(string userName, string password)
        {
            var par = Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", par);
        }

        public Task<string> GetAsync(string endpoint) => PosaljiAsync(HttpMethod.Get, _url + endpoint, null);

        public Task<string> GetApiAsync(string endpoint) => PosaljiAsync(HttpMethod.Get, _url + "api/" + endpoint, null);

        public Task<string> PostAsync(string endpoint, HttpContent content) => PosaljiAsync(HttpMethod.Post, _url + endpoint, content);

        public Task<string> PostApiAsync(string endpoint, HttpContent content) => PosaljiAsync(HttpMethod.Post, _url + "api/" + endpoint, content);

        public Task<string> PostApiAsync(string endpoint, RacunVlasnik content) =>
            PosaljiAsync(HttpMethod.Post, _url + "api/" + endpoint, new StringContent(JsonConvert.SerializeObject(content), Encoding.UTF8, "application/json"));

        private async Task<string> PosaljiAsync(HttpMethod metod, string url, HttpContent content)
        {
            using (var zahtjev = new HttpRequestMessage(metod, url) { Content = content })
            using (var odgovor = await _httpClient.SendAsync(zahtjev))
            {
                var tekst = await odgovor.Content.ReadAsStringAsync();
                if (odgovor.IsSuccessStatusCode)
                    return tekst;
                _logger.LogError("Računi {Metod} {Url}: {Status} {Odgovor}", metod, url, (int)odgovor.StatusCode, tekst);
                return null;
            }
        }
    }
}
