/*
 * Contract for the POS API client: tenant switch and login, then pib-keyed lookups of fiscal
 * settings, TCR configuration, certificate download and validity, GetPretplata's firm status, and
 * TCR registration.
 */
using ZaltaRio.Client.Apis;
using ZaltaRio.Client.Models;
using Fiskalizacija.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace ZaltaRio.Client
{
    public interface IPosApiClient
    {
        Task<Tenant> ChangeTenant(string tenantName, string pib, bool demo);

        Task<bool> Login(string userName, string password);

        Task<IEnumerable<FiscalSettings>> GetFiscalSettings(string pib);

        /// <summary>
        /// The result bundles the store setting, its operaters and the certificate for the given
        /// pib and enu.
        /// </summary>
        Task<TcrConfigurationDto> GetTcrSetting(string pib, string enu);

        Task<CertificateDto> PreuzmiCert(string pib);

        Task<CertificateValidDto> GetCertValid(string pib);

        Task<FirmaStatusDto> GetPretplata(string pib);

        Task<FiscalSettings> TcrRegister(RegisterTcrInput input);
    }
}
