/*
 * Contract for the updater's HTTP layer: a base URL setter, typed GET, POST and PUT calls, one GET
 * without authorisation and one authorised POST, plus downloading a file to a given name.
 */
using System.Threading.Tasks;

namespace CaldaRel.Services
{
    public delegate void DownloadCompleteEventHandler(object sender, string e);
    public interface IRequestServiceNorvovikUpdate
    {
        Task<TResult?> GetAsync<TResult>(string uri);
        Task<TResult?> GetNoAuthAsync<TResult>(string uri);
        /// <summary>
        /// AuthPostAsync takes the request body already serialized as a string.
        /// </summary>
        Task<TResult?> AuthPostAsync<TRequest, TResult>(string uri, string request);
        Task<TResult?> PostAsync<TResult>(string uri, TResult data);
        Task<TResult?> PostAsync<TRequest, TResult>(string uri, TRequest data);
        Task<TResult?> PutAsync<TResult>(string uri, TResult data);
        Task<TResult?> PutAsync<TRequest, TResult>(string uri, TRequest data);
        void SetBaseUrl(string baseApiUrl);
        Task DownloadFileAsync(string url, string fileName);
    }
}
