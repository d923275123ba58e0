/*
 * HTTP client of the 1C ("Tk") integration. OData calls go to the configured URL (the base's
 * odata/standard.odata publication) and API calls to the base's HTTP service "hs/api/", with basic
 * authentication (user and password) or a bearer token. Bodies are JSON; every call returns the
 * response body, or null when the server answers with an error status, which is logged.
 */
using VelriTec.Models.Tk;
using VelriTec.Models.Tk.Partneri;
using VelriTec.Models.Tk.Zaduzenja;
using VelriTec.Models.Tk.Nalozi;
using Norvovik.Util;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Norvovik.Integracija1c
{
    /// <summary>
    /// Sends JSON requests to a 1C base through one HttpClient. SetServiceParam stores the OData
    /// base, derives the API base from it and sets the Authorization header. Each Get, Post and Put
    /// overload then joins its endpoint to one of the two bases and goes through PosaljiAsync.
    /// Model overloads serialize their argument with Newtonsoft.Json, while the HttpContent
    /// overloads send their content as given.
    /// </summary>
    public class TkClientService : ITkClientService
    {
        private readonly ILogger<TkClientService> _logger;
        /// <summary>
        /// Shared by all calls, so the Authorization header set below goes with every request until
        /// a later SetCredentials call replaces it.
        /// </summary>
        private readonly HttpClient _httpClient = new HttpClient();
        private string _url;
        private string _apiUrl;

        public TkClientService(ILogger<TkClientService> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Call this before any request; a non-empty token wins over the user name and password.
        /// </summary>
        public void SetServiceParam(string url, string token, string userName, string password)
        {
            _url = url.EndsWith("/") ? url : url + "/";
            var odata = _url.IndexOf("odata/", StringComparison.OrdinalIgnoreCase);
            _apiUrl = (odata >= 0 ? _url.Substring(0, odata) : _url) + "hs/api/";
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
            // The Basic scheme sends the Base64 of the UTF-8 text "user:password".
            var par = Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", par);
        }

        public Task<string> GetAsync(string endpoint) => PosaljiAsync(HttpMethod.Get, _url + endpoint, null);

        public Task<string> GetApiAsync(string endpoint) => PosaljiAsync(HttpMethod.Get, _apiUrl + endpoint, null);

        public Task<string> PostAsync(string endpoint, HttpContent content) => PosaljiAsync(HttpMethod.Post, _url + endpoint, content);

        public Task<string> PostAsync(string endpoint, VelriTec.Models.Tk.Zaduzenja.Value zaduzenje) => PosaljiAsync(HttpMethod.Post, _url + endpoint, Json(zaduzenje));

        public Task<string> PostAsync(string endpoint, VelriTec.Models.Tk.Partneri.Value partner) => PosaljiAsync(HttpMethod.Post, _url + endpoint, Json(partner));

        public Task<string> PostAsync(string endpoint, VelriTec.Models.Tk.Nalozi.Value nalog) => PosaljiAsync(HttpMethod.Post, _url + endpoint, Json(nalog));

        public Task<string> PutAsync(string endpoint, VelriTec.Models.Tk.Nalozi.Value nalog) => PosaljiAsync(HttpMethod.Put, _url + endpoint, Json(nalog));

        public Task<string> PostApiAsync(string endpoint, HttpContent content) => PosaljiAsync(HttpMethod.Post, _apiUrl + endpoint, content);

        public Task<string> PostApiAsync(string endpoint, PibDto content) => PosaljiAsync(HttpMethod.Post, _apiUrl + endpoint, Json(content));

        private static HttpContent Json(object vrijednost)
        {
            return new StringContent(JsonConvert.SerializeObject(vrijednost), Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// Disposing the request also disposes its content, so content passed in can't be reused.
        /// Transport failures come out of SendAsync as exceptions; only an answered request with an
        /// error status becomes null.
        /// </summary>
        private async Task<string> PosaljiAsync(HttpMethod metod, string url, HttpContent content)
        {
            using (var zahtjev = new HttpRequestMessage(metod, url) { Content = content })
            using (var odgovor = await _httpClient.SendAsync(zahtjev))
            {
                // The body is read before the status check so that an error body can go into the
                // log.
                var tekst = await odgovor.Content.ReadAsStringAsync();
                if (odgovor.IsSuccessStatusCode)
                    return tekst;
                _logger.LogError("Tk {Metod} {Url}: {Status} {Odgovor}", metod, url, (int)odgovor.StatusCode, tekst);
                return null;
            }
        }
    }
}
