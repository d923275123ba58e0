/*
 * The updater's HTTP layer: one HttpClient with a base URL, JSON bodies through Newtonsoft, and a
 * file download. The update service needs no login, so the authorised calls send the same request
 * as the others. A failed call is logged through the dialog service and thrown to the caller.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace CaldaRel.Services
{
    public class RequestServiceNorvovikUpdate : IRequestServiceNorvovikUpdate
    {
        private readonly DialogServiceNorvovikUpdate _dialogService;
        private readonly HttpClient _httpClient;

        public RequestServiceNorvovikUpdate(DialogServiceNorvovikUpdate dialogService)
        {
            _dialogService = dialogService;
            _httpClient = new HttpClient { Timeout = TimeSpan.FromMinutes(5) };
        }

        public void SetBaseUrl(string baseApiUrl)
        {
            if (!baseApiUrl.EndsWith("/"))
                baseApiUrl += "/";
            _httpClient.BaseAddress = new Uri(baseApiUrl);
        }

        public Task<TResult?> GetAsync<TResult>(string uri)
        {
            return GetNoAuthAsync<TResult>(uri);
        }

        public async Task<TResult?> GetNoAuthAsync<TResult>(string uri)
        {
            return await PosaljiAsync<TResult>(new HttpRequestMessage(HttpMethod.Get, uri));
        }

        /// <summary>
        /// The string is sent as it is, as a form-encoded body, and a null string becomes an empty
        /// body.
        /// </summary>
        public async Task<TResult?> AuthPostAsync<TRequest, TResult>(string uri, string request)
        {
            var poruka = new HttpRequestMessage(HttpMethod.Post, uri)
            {
                Content = new StringContent(request ?? "", Encoding.UTF8, "application/x-www-form-urlencoded")
            };
            return await PosaljiAsync<TResult>(poruka);
        }

        /// <summary>
        /// TResult types both the JSON body and the parsed reply.
        /// </summary>
        public Task<TResult?> PostAsync<TResult>(string uri, TResult data)
        {
            return PostAsync<TResult, TResult>(uri, data);
        }

        public async Task<TResult?> PostAsync<TRequest, TResult>(string uri, TRequest data)
        {
            return await PosaljiAsync<TResult>(new HttpRequestMessage(HttpMethod.Post, uri) { Content = KaoJson(data) });
        }

        public Task<TResult?> PutAsync<TResult>(string uri, TResult data)
        {
            return PutAsync<TResult, TResult>(uri, data);
        }

        public async Task<TResult?> PutAsync<TRequest, TResult>(string uri, TRequest data)
        {
            return await PosaljiAsync<TResult>(new HttpRequestMessage(HttpMethod.Put, uri) { Content = KaoJson(data) });
        }

        /// <summary>
        /// ResponseHeadersRead streams the body straight into the file instead of buffering it in
        /// memory, and File.Create overwrites any existing file of that name.
        /// </summary>
        public async Task DownloadFileAsync(string url, string fileName)
        {
            try
            {
                using (var odgovor = await _httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                {
                    odgovor.EnsureSuccessStatusCode();
                    using (var izvor = await odgovor.Content.ReadAsStreamAsync())
                    using (var fajl = File.Create(fileName))
                    {
                        await izvor.CopyToAsync(fajl);
                    }
                }
            }
            catch (Exception ex)
            {
                _dialogService.LogExeptionAsync("Greška kod preuzimanja " + url, ex);
                throw;
            }
        }

        private static StringContent KaoJson<T>(T data)
        {
            return new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// Owns and disposes the request message, so each message can be sent only once.
        /// </summary>
        private async Task<TResult?> PosaljiAsync<TResult>(HttpRequestMessage poruka)
        {
            try
            {
                using (poruka)
                using (var odgovor = await _httpClient.SendAsync(poruka))
                {
                    // The body is read before the status check so that a failed call's exception
                    // carries the server's text, for example "404 Not Found: ...".
                    var sadrzaj = await odgovor.Content.ReadAsStringAsync();
                    if (!odgovor.IsSuccessStatusCode)
                        throw new HttpRequestException($"{(int)odgovor.StatusCode} {odgovor.ReasonPhrase}: {sadrzaj}");
                    // An empty or whitespace body gives default(TResult), which is null for
                    // reference types.
                    if (string.IsNullOrWhiteSpace(sadrzaj))
                        return default;
                    // A string result is returned raw, because a plain-text body would not parse
                    // as JSON.
                    if (typeof(TResult) == typeof(string))
                        return (TResult)(object)sadrzaj;
                    return JsonConvert.DeserializeObject<TResult>(sadrzaj);
                }
            }
            catch (Exception ex)
            {
                _dialogService.LogExeptionAsync("Greška u komunikaciji sa serverom ažuriranja", ex);
                throw;
            }
        }
    }
}
