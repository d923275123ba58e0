/*
 * Wraps the POS server's fiscal registration API. Each method builds a URL from a GlobalSettings
 * endpoint, adding pib as a path segment (and enu as well, for the TCR setting), and sends it
 * through the request service. Login and tenant switching are passed on to the authentication
 * service. GetPretplata is the only call sent without authentication.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZaltaRio.Client.Apis;
using ZaltaRio.Client.Helpers;
using ZaltaRio.Client.Models;
using ZaltaRio.Client.Services;
using Fiskalizacija.Models;

namespace ZaltaRio.Client
{
    public class PosApiClient : IPosApiClient
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly IRequestService _requestService;

        public PosApiClient(IAuthenticationService authenticationService, IRequestService requestService)
        {
            _authenticationService = authenticationService;
            _requestService = requestService;
        }

        public Task<bool> Login(string userName, string password)
        {
            return _authenticationService.LoginAsync(userName, password);
        }

        public async Task<Tenant> ChangeTenant(string tenantName, string pib, bool demo)
        {
            return await _authenticationService.ChangeTenantAsync(tenantName, pib, demo);
        }

        public async Task<IEnumerable<FiscalSettings>> GetFiscalSettings(string pib)
        {
            // For example, pib "123" gives the fiscal-settings endpoint followed by "/123"; pib is
            // placed in the path as it is.
            var url = new UriBuilder($"{GlobalSettings.SettingsEndpoint}/{pib}").ToString();
            return await _requestService.GetAsync<IEnumerable<FiscalSettings>>(url);
        }

        /// <summary>
        /// enu follows pib in the path: pib "1" and enu "a" give the tcr-setting endpoint plus
        /// "/1/a".
        /// </summary>
        public async Task<TcrConfigurationDto> GetTcrSetting(string pib, string enu)
        {
            var url = new UriBuilder($"{GlobalSettings.TcrSettingsEndpoint}/{pib}/{enu}").ToString();
            return await _requestService.GetAsync<TcrConfigurationDto>(url);
        }

        public async Task<CertificateDto> PreuzmiCert(string pib)
        {
            // Unlike the GET calls, this one sends pib in the body of a POST rather than in the
            // path.
            var url = new UriBuilder(GlobalSettings.CertificatePreuzmiEndpoint ?? "").ToString();

            return await _requestService.PostAsync<PreuzmiCertificateInput, CertificateDto>(url,
                new PreuzmiCertificateInput()
                {
                    Pib = pib
                });
        }

        public async Task<CertificateDto> GetCertificate(string pib)
        {
            var url = new UriBuilder($"{GlobalSettings.CertificateEndpoint}/{pib}").ToString();
            return await _requestService.GetAsync<CertificateDto>(url);
        }

        public async Task<CertificateValidDto> GetCertValid(string pib)
        {
            var url = new UriBuilder($"{GlobalSettings.CertificateValidEndpoint}/{pib}").ToString();
            return await _requestService.GetAsync<CertificateValidDto>(url);
        }

        public async Task<FirmaStatusDto> GetPretplata(string pib)
        {
            var url = new UriBuilder($"{GlobalSettings.PretplataPib}/{pib}").ToString();
            // Uses GetNoAuthAsync, so it doesn't depend on a signed-in user.
            return await _requestService.GetNoAuthAsync<FirmaStatusDto>(url);
        }

        public async Task<FiscalSettings> TcrRegister(RegisterTcrInput input)
        {
            // The whole RegisterTcrInput is posted as given, and the reply is read as
            // FiscalSettings.
            var url = new UriBuilder(GlobalSettings.RegisterTcrEndpoint ?? "").ToString();
            return await _requestService.PostAsync<RegisterTcrInput, FiscalSettings>(url, input);
        }
    }
}
