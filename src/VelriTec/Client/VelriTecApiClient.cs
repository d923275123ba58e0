/*
 * Calls the back-office API through a request service that sends authenticated GETs, and passes
 * login and tenant switching on to an authentication service. Each URL is built by appending a
 * fixed path and escaped query values to GlobalSettings.VelriTecApiEndpoint. The remaining classes
 * are the shapes the JSON replies are read into: stock rows per object, and account cards with
 * their line items.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZaltaRio.Client;
using ZaltaRio.Client.Models;
using ZaltaRio.Client.Services;

namespace VelriTec.Client
{
    public class VelriTecApiClient : IVelriTecApiClient
    {
        private readonly IAuthenticationServiceVelriTec _authenticationService;
        private readonly IRequestServiceVelriTec _requestService;

        public VelriTecApiClient(
            IAuthenticationServiceVelriTec authenticationService, 
            IRequestServiceVelriTec requestService)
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

        public async Task<IEnumerable<LagerResponseDto>> GetLagerArtikliSviObjekti(string sifra, string barkod)
        {
            // The path is appended with no separator, so the endpoint must end in a slash. A
            // host-only endpoint also works, because Uri adds the trailing slash when it formats a
            // host with no path.
            var baseUrl = new Uri(GlobalSettings.VelriTecApiEndpoint);
            var url = $"{baseUrl}api/Lager/LagerArtiklaSviObjekti?Objekat=01";
            
            // sifra wins when both are given: with sifra "123" and any barkod, the query ends in
            // "&sifra=123" and barkod is dropped. With neither, an ArgumentException is thrown and
            // no request is sent.
            if (!string.IsNullOrEmpty(sifra))
            {
                url = url + "&sifra=" + Uri.EscapeDataString(sifra);
            }
            else if (!string.IsNullOrEmpty(barkod))
            {
                url = url + "&barkod=" + Uri.EscapeDataString(barkod);
            }
            else
            {
                throw new ArgumentException("Morate uneti sifru ili barkod artikla.");
            }

            var finalUrl = new UriBuilder(url).ToString();
            return await _requestService.GetAsync<IEnumerable<LagerResponseDto>>(finalUrl);
        }

        public async Task<IEnumerable<Kartica>> GetKarticaKupca(string partner, string konto = "2020", int godina = 2025)
        {
            // Only partner is required. A null konto is sent as an empty Konto value, and SaSaldom
            // is always false.
            if (string.IsNullOrEmpty(partner))
            {
                throw new Exception("Neispravna šifra kupca, morate uneti šifru kupca");
            }

            var baseUrl = new Uri(GlobalSettings.VelriTecApiEndpoint);

            // Godina is an int and needs no escaping. konto and partner are escaped so that
            // characters such as & or spaces can't split the query.
            string url = new UriBuilder($"{baseUrl}api/FinIzvestaji/KarticaUpit?Konto={Uri.EscapeDataString(konto ?? string.Empty)}&Partner={Uri.EscapeDataString(partner)}&Godina={godina}&SaSaldom=false").ToString();
            return await _requestService.GetAsync<IEnumerable<Kartica>>(url);
        }
    }

    public class KarticeKupacaResponse
    {
        public IEnumerable<Kartica> Kartice { get; set; }
    }

    public class Kartica
    {
        public string Konto { get; set; }
        public string NazivKonta { get; set; }
        public string Partner { get; set; }
        public string NazivPartnera { get; set; }
        public decimal SaldoPs { get; set; }
        public decimal Duguje { get; set; }
        public decimal Potrazuje { get; set; }
        public decimal Saldo { get; set; }

        /// <summary>
        /// Starts as an empty list, so a Kartica built in code has a non-null Stavke until
        /// something assigns null.
        /// </summary>
        public IEnumerable<KarticaStavka> Stavke { get; set; } = new List<KarticaStavka>();
        public int? FirmaId { get; set; }
        public int? Godina { get; set; }
    }

    public class KarticaStavka
    {
        public DateTime Datum { get; set; }
        public string Nalog { get; set; }

        public int PromenaId { get; set; }
        public string Rj { get; set; }
        public string Dokument { get; set; }
        public decimal Duguje { get; set; }
        public decimal Potrazuje { get; set; }
        public decimal Saldo { get; set; }
        public DateTime? Dospece { get; set; }
        public string Opis { get; set; }
        public int Id { get; set; }
        public string Konto { get; set; }
        public string Partner { get; set; }
    }

    public class LagerResponseDto
    {
        public string Objekat { get; set; }
        public int Sifra { get; set; }
        public string Barkod { get; set; }
        public string Artikal { get; set; }
        public string Naziv { get; set; }
        public string Jm { get; set; }
        public float Zalihe { get; set; }
        public float Cena { get; set; }
        public int Kategorija { get; set; }
        public string KategorijaNaziv { get; set; }
    }
}
