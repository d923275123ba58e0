/*
 * Request contract by uri: GET with or without auth, POST and PUT whose body is the result type or
 * a separate request type, and AuthPostAsync taking a raw string.
 */
using System.Threading.Tasks;

namespace ZaltaRio.Client.Services
{
    public interface IRequestService
    {
        Task<TResult> GetAsync<TResult>(string uri);

        Task<TResult> GetNoAuthAsync<TResult>(string uri);

        Task<TResult> PostAsync<TResult>(string uri, TResult data);

        Task<TResult> PostAsync<TRequest, TResult>(string uri,  TRequest data);

        Task<TResult> AuthPostAsync<TRequest, TResult>(string uri, string request);

        Task<TResult> PutAsync<TResult>(string uri, TResult data);

        Task<TResult> PutAsync<TRequest, TResult>(string uri, TRequest data);
    }
}
