/*
 * Contract for an HTTP client for bank account owner data. It is configured with a URL and either
 * a token or a user name and password, then sends GET and POST requests and returns each response
 * as a string.
 */
using Microsoft.Extensions.Logging;
using Serilog;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;

namespace Norvovik.Integracija1c.BankovniRacuni
{
    public interface IBankovniRacuniClientService
    {
        Task<string> GetAsync(string endpoint);
        Task<string> GetApiAsync(string endpoint);
        void SetServiceParam(string url, string token, string userName, string password);
        Task<string> PostAsync(string endpoint, HttpContent content);
        Task<string> PostApiAsync(string endpoint, HttpContent content);
        Task<string> PostApiAsync(string endpoint, RacunVlasnik content);

        void SetCredentials(string token);
        void SetCredentials(string userName, string password);
    }
}
