/*
 * Operations of the subscriber log service: the subscriber (korisnik) by id and its registration,
 * its companies, and the companies' yearly databases.
 */
using Norvovik.Log.Client;
using Norvovik.Util;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace Norvovik.Log.Api
{
    public class NorvovikKorisnikApi
    {
        private readonly ApiClient _apiClient;

        public NorvovikKorisnikApi(ApiClient apiClient)
        {
            _apiClient = apiClient;
        }

        public NorvovikKorisnikDto ApiNorvovikKorisnikByIdGet(string id)
        {
            return _apiClient.CallApi<NorvovikKorisnikDto>(HttpMethod.Get, "/api/NorvovikKorisnik/" + Uri.EscapeDataString(id ?? ""));
        }

        /// <summary>
        /// Vraća odgovor servisa kao tekst; "DUPLIKAT…" znači da su firme već prijavljene kod drugog korisnika.
        /// </summary>
        public string ApiNorvovikKorisnikPost(NorvovikKorisnikDto korisnik)
        {
            return _apiClient.CallApi<string>(HttpMethod.Post, "/api/NorvovikKorisnik", korisnik) ?? "";
        }

        public IEnumerable<FirmaDto> ApiGetFirmeKontrolByKorisnikIdGet(string id)
        {
            return _apiClient.CallApi<List<FirmaDto>>(HttpMethod.Get, "/api/GetFirmeKontrol/" + Uri.EscapeDataString(id ?? ""));
        }

        public long ApiNorvovikFirmaPost(NorvovikFirmaDto firma)
        {
            return _apiClient.CallApi<long>(HttpMethod.Post, "/api/NorvovikFirma", firma);
        }

        public void ApiNorvovikFirmaGodinePost(List<NorvovikFirmaGodinaDto> godine)
        {
            _apiClient.CallApi<string>(HttpMethod.Post, "/api/NorvovikFirmaGodine", godine);
        }
    }
}
