/*
 * Contract for an HTTP client to the Tk service. It is configured with a URL and either a token or
 * a user name and password, then issues GET, POST and PUT requests and returns each response body
 * as a string.
 */
using VelriTec.Models.Tk;
using VelriTec.Models.Tk.Partneri;
using VelriTec.Models.Tk.Zaduzenja;
using VelriTec.Models.Tk.Nalozi;
using Norvovik.Util;
using Microsoft.Extensions.Logging;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Reflection.Emit;
using System.Text.Json;
using System.Threading.Tasks;

namespace Norvovik.Integracija1c
{
    public interface ITkClientService
    {
        Task<string> GetAsync(string endpoint);
        Task<string> GetApiAsync(string endpoint);
        void SetServiceParam(string url, string token, string userName, string password);
        Task<string> PostAsync(string endpoint, HttpContent content);
        /// <summary>
        /// The typed overloads take the Value class from the Zaduzenja, Partneri or Nalozi
        /// namespace, which the full names tell apart.
        /// </summary>
        Task<string> PostAsync(string endpoint, VelriTec.Models.Tk.Zaduzenja.Value zaduzenje);
        Task<string> PostAsync(string endpoint, VelriTec.Models.Tk.Partneri.Value partner);
        Task<string> PostApiAsync(string endpoint, HttpContent content);
        Task<string> PostApiAsync(string endpoint, PibDto content);

        void SetCredentials(string token);
        void SetCredentials(string userName, string password);
        Task<string> PostAsync(string endpoint, VelriTec.Models.Tk.Nalozi.Value nalog);
        Task<string> PutAsync(string endpoint, VelriTec.Models.Tk.Nalozi.Value nalog);
    }
}
