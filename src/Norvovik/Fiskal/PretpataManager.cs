/*
 * Asks the POS service whether the firm's subscription for fiscalization is active; the service's
 * answer decides, nothing here can pass the check on its own.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;
using ZaltaRio.Client;

namespace Norvovik.Fiskal
{
    internal class PretpataManager
    {
        public async Task<bool> ProveriPretplatu(string pib)
        {
            var client = Servisi.ServiceProvider.GetRequiredService<IPosApiClient>();
            var status = await client.GetPretplata(pib);
            return status != null && status.Aktivna;
        }
    }
}
