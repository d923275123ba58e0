/*
 * Sends the bank accounts known to the books (the partner's account in Partneri and the extra
 * accounts in ZiroR) with their owners to the account-owner service, and checks an account or a
 * PIB there. The service address and login are the settings "Norvovik.BankovniRacuni.Url",
 * ".Korisnik" and ".Lozinka" in NorvovikSettings. Progress and results are reported through
 * PorukaEvent.
 */
using Dapper;
using Norvovik.Util;
using Newtonsoft.Json;
using VelriTec.Data;
using VelriTec.Repositories.NorvovikSys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Norvovik.Integracija1c.BankovniRacuni
{
    public class BankovniRacuniManager : IBankovniRacuniManager
    {
        private readonly IBankovniRacuniClientService _clientService;
        private readonly IConnectionFactoryNorvovik _connectionFactory;

        public event PorukaEventHandler PorukaEvent;

        public BankovniRacuniManager(IBankovniRacuniClientService clientService, IConnectionFactoryNorvovik connectionFactory, INorvovikSettingRepository settingRepository)
        {
            _clientService = clientService;
            _connectionFactory = connectionFactory;
            _clientService.SetServiceParam(
                settingRepository.GetSetting("Norvovik.BankovniRacuni.Url", "G", null, "https://racuni.example/").Value,
                null,
                settingRepository.GetSetting("Norvovik.BankovniRacuni.Korisnik", "G").Value,
                settingRepository.GetSetting("Norvovik.BankovniRacuni.Lozinka", "G").Value);
        }

        protected virtual void OnPoruka(string poruka)
        {
            PorukaEvent?.Invoke(poruka);
        }

        public async Task<List<RacunVlasnik>?> GetRacunVlasniciZaSlanjeAsync()
        {
            using var conn = _connectionFactory.GetOpenConnection();
            var lista = (await conn.QueryAsync<RacunVlasnik>(
                "select ZiroRacun as BrojRacuna, NazivFirme as Naziv, Pib, Mesto, Ulica as Adresa from Partneri where ZiroRacun <> ''")).ToList();
            if (NorvovikKonekcija.TabelaPostoji("ZiroR", conn))
            {
                lista.AddRange(await conn.QueryAsync<RacunVlasnik>(
                    "select z.ZiroRacun as BrojRacuna, p.NazivFirme as Naziv, p.Pib, p.Mesto, p.Ulica as Adresa from ZiroR z inner join Partneri p on p.Partner = z.Partner where z.ZiroRacun <> ''"));
            }
            return lista.Where(x => !string.IsNullOrWhiteSpace(x.BrojRacuna))
                .GroupBy(x => x.BrojRacuna.Trim())
                .Select(g => g.First())
                .ToList();
        }

        public async Task PosaljiRacunVlasnikaAsync(List<RacunVlasnik>? vlasnici)
        {
            if (vlasnici == null || vlasnici.Count == 0)
            {
                OnPoruka("Nema računa za slanje");
                return;
            }
            var poslato = 0;
            foreach (var vlasnik in vlasnici)
            {
                if (await _clientService.PostApiAsync("racuni", vlasnik) != null)
                    poslato++;
                else
                    OnPoruka($"Račun {vlasnik.BrojRacuna} ({vlasnik.Naziv}) nije poslat");
            }
            OnPoruka($"Poslato {poslato} od {vlasnici.Count} računa");
        }

        public async Task PosaljiRacunVlasnikaAsync(RacunVlasnik vlasnik)
        {
            await PosaljiRacunVlasnikaAsync(new List<RacunVlasnik> { vlasnik });
        }

        public async Task PosaljiSveRacunVlasnikeAsync()
        {
            OnPoruka("Početak slanja računa");
            try
            {
                await PosaljiRacunVlasnikaAsync(await GetRacunVlasniciZaSlanjeAsync());
            }
            catch (Exception e)
            {
                OnPoruka("Greška kod slanja računa: " + e.Message);
            }
        }

        public async Task<VlasnikRacunaDto?> ProveriRacunAsync(string brojRacuna)
        {
            return await ProveriAsync("racuni/" + Uri.EscapeDataString(brojRacuna));
        }

        public async Task<VlasnikRacunaDto?> ProveriRacunZaPibAsync(string pib)
        {
            return await ProveriAsync("racuni/pib/" + Uri.EscapeDataString(pib));
        }

        private async Task<VlasnikRacunaDto?> ProveriAsync(string endpoint)
        {
            try
            {
                var odgovor = await _clientService.GetApiAsync(endpoint);
                var vlasnik = string.IsNullOrWhiteSpace(odgovor) ? null : JsonConvert.DeserializeObject<VlasnikRacunaDto>(odgovor);
                if (vlasnik == null)
                    OnPoruka("Račun nije pronađen");
                else
                    OnPoruka($"{vlasnik.BrojRacuna} {vlasnik.Naziv} PIB {vlasnik.Pib} {vlasnik.Mesto} {vlasnik.Adresa}");
                return vlasnik;
            }
            catch (Exception e)
            {
                OnPoruka("Greška kod provjere računa: " + e.Message);
                return null;
            }
        }
    }
}
