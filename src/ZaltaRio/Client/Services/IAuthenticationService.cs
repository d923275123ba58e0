/*
 * Contract for signing in, refreshing the token and changing tenant, exposing whether a user is
 * authenticated and which User that is.
 */
using ZaltaRio.Client.Models;
using System.Net.Http;
using System.Threading.Tasks;

namespace ZaltaRio.Client.Services
{
    public interface IAuthenticationService
    {
        bool IsAuthenticated { get; }

        User AuthenticatedUser { get; }

        Task<bool> LoginAsync(string userName, string password);

        Task<bool> RefreshTokenAsync();

        Task<Tenant> ChangeTenantAsync(string tenantName, string pib, bool demo);

    }
}
