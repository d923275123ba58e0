/*
 * Runs the same sign-in flow as AuthenticationService, but against the VelriTec identity endpoint
 * with client id Pos_App. Its user and session are kept in GlobalSettings.UserVelriTec and
 * SesijaVelriTec, so the two logins don't overwrite each other. The tenant is still looked up
 * through GlobalSettings.TenantByName on the POS server. ChangeTenantAsync fills SesijaVelriTec,
 * and LoginAsync and RefreshTokenAsync then send that session's tenant id, so ChangeTenantAsync
 * has to run first.
 */
using ZaltaRio.Client.Helpers;
using ZaltaRio.Client.Models;
using System;
using System.Net.Http;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;

namespace ZaltaRio.Client.Services
{
    public class AuthenticationServiceVelriTec : IAuthenticationServiceVelriTec
    {
        private const string Title = "Greška u komunikaciji";
        private const string Ok = "U Redu";

        private readonly IRequestServiceVelriTec _requestService;
        private readonly IDialogService _dialogService;

        public bool IsAuthenticated => GlobalSettings.User != null && TokenHelpers.Valid(GlobalSettings.User);
        public User AuthenticatedUser => GlobalSettings.User;

        public AuthenticationServiceVelriTec(IRequestServiceVelriTec requestService, IDialogService dialogService)
        {
            _requestService = requestService;
            _dialogService = dialogService;
        }
        
        public async Task<bool> LoginAsync(string userName, string password)
        {
            try
            {
                // Without a VelriTec session, the tenant query value is empty.
                var tenantName = GlobalSettings.SesijaVelriTec?.Tenant?.Id;
                var heder = "__tenant=" + tenantName;
                var uri = new UriBuilder(GlobalSettings.SignInEndpointVelriTec + "?" + heder).ToString();


                var scope = "Pos";
                // A form-encoded password grant; null credentials are sent as empty strings after
                // escaping.
                var body = $"client_id=Pos_App&username={Uri.EscapeDataString(userName ?? "")}&password={Uri.EscapeDataString(password ?? "")}&grant_type=password&scope={scope}";

                var result = await _requestService.AuthPostAsync<string, TokenModel>(uri, body);
                
                // Stores whatever came back, null included; only a non-null reply counts as
                // success.
                SaveAuthenticationResult(result);
                return result != null;
            }
            catch (HttpRequestException e)
            {
                // Transport errors show an alert only when they carry a message, while other
                // exceptions always show one. Both paths return false.
                if (!string.IsNullOrEmpty(e.Message))
                {
                    await _dialogService.ShowAlertAsync($"Greška kod prijave na server {e.Message}", Title, Ok, e);
                }
                return false;
            }
            catch (Exception e)
            {
                await _dialogService.ShowAlertAsync($"Greška kod konekcije na server {e}", Title, Ok, e);
                return false;
            }
        }

        private void SaveAuthenticationResult(TokenModel result)
        {
            // AuthenticationResultHelper turns the token reply into a User, and the property
            // setter persists it through PreferencesHelpersVelriTec.
            GlobalSettings.UserVelriTec = AuthenticationResultHelper.GetUserFromResult(result);
        }

        public async Task<bool> RefreshTokenAsync()
        {
            try
            {
                // A missing UserVelriTec makes user.RefreshToken throw, which ends in the general
                // catch with an alert and false.
                var user = GlobalSettings.UserVelriTec;

                // The refresh request sends the tenant id in the body and posts to the bare token
                // endpoint.
                var body =
                    $"client_id=Pos_App&grant_type=refresh_token&refresh_token={Uri.EscapeDataString(user.RefreshToken ?? "")}&__tenant={GlobalSettings.SesijaVelriTec?.Tenant?.Id}";

                var uri = new UriBuilder(GlobalSettings.SignInEndpointVelriTec).ToString();
                var result = await _requestService.AuthPostAsync<string, TokenModel>(uri, body);
                
                SaveAuthenticationResult(result);
                return result != null;
            }
            catch (HttpRequestException e)
            {
                if (!string.IsNullOrEmpty(e.Message))
                {
                    await _dialogService.ShowAlertAsync($"Greška u komunikaciji {e.Message}", Title, Ok, e);
                }
                return false;
            }
            catch (Exception e)
            {
                await _dialogService.ShowAlertAsync($"Greška kod konekcije na server {e}", Title, Ok, e);
                return false;
            }
        }

        

        public async Task<Tenant> ChangeTenantAsync(string tenantName, string pib, bool demo)
        {
            try
            {
                // tenantName is appended to the tenant-by-name path as its last segment.
                var getByName = new UriBuilder(GlobalSettings.TenantByName + "/" + tenantName);
                var result = await _requestService.GetNoAuthAsync<TenantResponseModel>(getByName.ToString());

                if (result != null && result.Success)
                {
                    Tenant tenant = new Tenant(result.TenantId, result.Name, true, pib);
                    // Replaces the stored VelriTec session; the tenant takes the id and name from
                    // the reply and the caller's pib.
                    GlobalSettings.SesijaVelriTec = new NorvovikSesija("sr-Latn-ME", tenant, demo);

                    return tenant;
                }

                // A null or unsuccessful reply gives null with no alert, while an exception gives
                // null after an alert.
                return null;
            }
            catch (HttpRequestException e)
            {
                if (!string.IsNullOrEmpty(e.Message))
                {
                    await _dialogService.ShowAlertAsync($"Greška u komunikaciji {e.Message}", Title, Ok, e);
                }
                return null;
            }
            catch (Exception e)
            {
                await _dialogService.ShowAlertAsync($"Greška kod konekcije na server {e}", Title, Ok, e);
                return null;
            }
        }
    }
}
