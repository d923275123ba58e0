/*
 * Same members as IAuthenticationService under a distinct type, so the VelriTec session can be
 * injected apart from the other one.
 */
using ZaltaRio.Client.Models;
using System.Threading.Tasks;

namespace ZaltaRio.Client.Services
{
    public interface IAuthenticationServiceVelriTec
    {
        bool IsAuthenticated { get; }

        User AuthenticatedUser { get; }

        Task<bool> LoginAsync(string userName, string password);

        Task<bool> RefreshTokenAsync();

        Task<Tenant> ChangeTenantAsync(string tenantName, string pib, bool demo);

    }
}
