/*
 * HTTP layer of the subscriber log service client: a base address, default headers sent with
 * every call, and JSON bodies through Newtonsoft. Configuration.ApiKey holds the keys shared by
 * all clients; a client's own DefaultHeader entries win over them. A failed call throws
 * HttpRequestException with the status and the server's reply; a 404 reads as null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;

namespace Norvovik.Log.Client
{
    public static class Configuration
    {
        public static IDictionary<string, string> ApiKey { get; } = new Dictionary<string, string>();
    }

    public class ApiClient
    {
        private static readonly HttpClient _httpClient = new HttpClient();

        public ApiClient(string basePath)
        {
            BasePath = basePath.TrimEnd('/');
        }

        public string BasePath { get; }

        public Dictionary<string, string> DefaultHeader { get; } = new Dictionary<string, string>();

        public static string Base64Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? ""));
        }

        public T CallApi<T>(HttpMethod method, string path, object body = null)
        {
            using (var zahtjev = new HttpRequestMessage(method, BasePath + path))
            {
                foreach (var k in Configuration.ApiKey)
                {
                    if (!DefaultHeader.ContainsKey(k.Key))
                        zahtjev.Headers.TryAddWithoutValidation(k.Key, k.Value);
                }
                foreach (var h in DefaultHeader)
                {
                    zahtjev.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                if (body != null)
                    zahtjev.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");

                using (var odgovor = _httpClient.SendAsync(zahtjev).GetAwaiter().GetResult())
                {
                    var tekst = odgovor.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (odgovor.StatusCode == HttpStatusCode.NotFound)
                        return default;
                    if (!odgovor.IsSuccessStatusCode)
                        throw new HttpRequestException($"{(int)odgovor.StatusCode} {odgovor.ReasonPhrase}: {tekst}");
                    if (string.IsNullOrWhiteSpace(tekst))
                        return default;
                    if (typeof(T) == typeof(string) && !tekst.TrimStart().StartsWith("\""))
                        return (T)(object)tekst;
                    return JsonConvert.DeserializeObject<T>(tekst);
                }
            }
        }
    }
}
