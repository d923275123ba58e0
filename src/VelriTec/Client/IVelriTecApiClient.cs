/*
 * Contract for the VelriTec API client: login, switching tenant, stock of an article across all
 * objects, and a partner's Kartica entries.
 */
using ZaltaRio.Client.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;

namespace VelriTec.Client
{
    /// <summary>
    /// Interfejs klijenta za komunikaciju sa VelriTec apijem
    /// </summary>
    public interface IVelriTecApiClient
    {
        Task<Tenant> ChangeTenant(string tenantName, string pib, bool demo);

        Task<IEnumerable<LagerResponseDto>> GetLagerArtikliSviObjekti(string sifra, string barkod);

        /// <summary>
        /// Callers that omit konto or godina get "2020" and 2025; C# compiles these defaults into
        /// each call site, so changing them needs callers rebuilt.
        /// </summary>
        Task<IEnumerable<Kartica>> GetKarticaKupca(string partner, string konto = "2020", int godina = 2025);

        Task<bool> Login(string userName, string password);

    }
}
