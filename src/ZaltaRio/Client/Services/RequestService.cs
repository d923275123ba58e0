/*
 * Sends every call through one shared HttpClient: each public JSON method builds an
 * HttpRequestMessage and hands it to PosaljiAsync. PosaljiAsync adds the bearer token when asked,
 * lets Provjeri turn a failed status into an exception, and reads the body as a string or JSON.
 * SetBaseUrl has to run before the first request, because relative URIs resolve against
 * BaseAddress and HttpClient refuses to change it once a request has been sent. DownloadFileAsync
 * bypasses PosaljiAsync, sends no token and streams the body into a file.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using ZaltaRio.Client.Helpers;

namespace ZaltaRio.Client.Services
{
    /// <summary>
    /// HTTP sloj za API klijente: JSON GET/POST/PUT sa tokenom prijavljenog korisnika, prijava
    /// (form-urlencoded) i preuzimanje fajla. Odgovor 401 daje UnauthorizedException, ostale
    /// greške HttpRequestException sa statusnim kodom u poruci (npr. "404 Not Found").
    /// </summary>
    public class RequestService : IRequestService, IRequestServiceIrmsPortal
    {
        /// <summary>
        /// One static instance serves all calls: names are written in camelCase and read regardless
        /// of case, so a property Name matches name or NAME in a response.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            PropertyNameCaseInsensitive = true
        };

        /// <summary>
        /// A call that runs past 60 seconds is canceled and surfaces as a TaskCanceledException.
        /// </summary>
        private readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        private static string Token()
        {
            return TokenHelpers.GetToken();
        }

        public void SetBaseUrl(string baseApiUrl)
        {
            // The trailing slash keeps the last path segment. With base api/v1/, a relative uri
            // tenants resolves to api/v1/tenants; without the slash it would be api/tenants.
            if (!baseApiUrl.EndsWith("/"))
            {
                baseApiUrl += "/";
            }

            _httpClient.BaseAddress = new Uri(baseApiUrl);
        }

        public Task<TResult> GetAsync<TResult>(string uri)
        {
            return PosaljiAsync<TResult>(new HttpRequestMessage(HttpMethod.Get, uri), true);
        }

        public Task<TResult> GetNoAuthAsync<TResult>(string uri)
        {
            return PosaljiAsync<TResult>(new HttpRequestMessage(HttpMethod.Get, uri), false);
        }

        public Task<TResult> PostAsync<TResult>(string uri, TResult data)
        {
            return PostAsync<TResult, TResult>(uri, data);
        }

        public Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data)
        {
            return PosaljiAsync<TResult>(new HttpRequestMessage(HttpMethod.Post, uri) { Content = KaoJson(data) }, true);
        }

        /// <summary>
        /// Sends the prepared form string as it is and without a token; a null request becomes an
        /// empty body.
        /// </summary>
        public Task<TResult> AuthPostAsync<TRequest, TResult>(string uri, string request)
        {
            var poruka = new HttpRequestMessage(HttpMethod.Post, uri)
            {
                Content = new StringContent(request ?? "", Encoding.UTF8, "application/x-www-form-urlencoded")
            };
            return PosaljiAsync<TResult>(poruka, false);
        }

        public Task<TResult> PutAsync<TResult>(string uri, TResult data)
        {
            return PutAsync<TResult, TResult>(uri, data);
        }

        public Task<TResult> PutAsync<TRequest, TResult>(string uri, TRequest data)
        {
            return PosaljiAsync<TResult>(new HttpRequestMessage(HttpMethod.Put, uri) { Content = KaoJson(data) }, true);
        }

        public async Task DownloadFileAsync(string url, string fileName)
        {
            // ResponseHeadersRead returns once the headers arrive, so the body is streamed to disk
            // rather than buffered. Provjeri runs before File.Create, so a failed status creates
            // no file.
            using (var odgovor = await _httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
            {
                await Provjeri(odgovor);
                using (var izvor = await odgovor.Content.ReadAsStreamAsync())
                using (var fajl = File.Create(fileName))
                {
                    await izvor.CopyToAsync(fajl);
                }
            }
        }

        private static StringContent KaoJson<T>(T data)
        {
            return new StringContent(JsonSerializer.Serialize(data, JsonOptions), Encoding.UTF8, "application/json");
        }

        private async Task<TResult> PosaljiAsync<TResult>(HttpRequestMessage poruka, bool saTokenom)
        {
            // Disposing the message also disposes its content once the response has been handled.
            using (poruka)
            {
                var token = saTokenom ? Token() : null;
                // A missing or empty token sends the request without an Authorization header
                // instead of failing here; a 401 from the server then reaches Provjeri.
                if (!string.IsNullOrEmpty(token))
                {
                    poruka.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                }

                using (var odgovor = await _httpClient.SendAsync(poruka))
                {
                    await Provjeri(odgovor);
                    var sadrzaj = await odgovor.Content.ReadAsStringAsync();
                    // An empty or whitespace body gives default(TResult): null for reference
                    // types, 0 or false for value types.
                    if (string.IsNullOrWhiteSpace(sadrzaj))
                    {
                        return default(TResult);
                    }

                    // A string result gets the raw body, so plain text need not be a quoted JSON
                    // string.
                    if (typeof(TResult) == typeof(string))
                    {
                        return (TResult)(object)sadrzaj;
                    }

                    return JsonSerializer.Deserialize<TResult>(sadrzaj, JsonOptions);
                }
            }
        }

        private static async Task Provjeri(HttpResponseMessage odgovor)
        {
            if (odgovor.IsSuccessStatusCode)
            {
                return;
            }

            // The body follows the code and reason, so a 500 with body oops becomes "500 Internal
            // Server Error: oops"; missing content gives an empty tail.
            var sadrzaj = odgovor.Content != null ? await odgovor.Content.ReadAsStringAsync() : "";
            if (odgovor.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new UnauthorizedException($"401 {odgovor.ReasonPhrase}: {sadrzaj}");
            }

            throw new HttpRequestException($"{(int)odgovor.StatusCode} {odgovor.ReasonPhrase}: {sadrzaj}");
        }
    }
}
