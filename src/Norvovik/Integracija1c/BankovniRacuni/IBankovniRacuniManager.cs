/*
 * Contract for collecting the bank account owners to send, sending one owner, a list or all of
 * them, and checking an account by number or by PIB, with messages reported through PorukaEvent.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Norvovik.Integracija1c.BankovniRacuni
{
    public interface IBankovniRacuniManager
    {
        event PorukaEventHandler PorukaEvent;

        Task<List<RacunVlasnik>?> GetRacunVlasniciZaSlanjeAsync();
        Task PosaljiRacunVlasnikaAsync(List<RacunVlasnik>? vlasnici);
        Task PosaljiRacunVlasnikaAsync(RacunVlasnik vlasnik);
        Task PosaljiSveRacunVlasnikeAsync();
        Task<VlasnikRacunaDto?> ProveriRacunAsync(string brojRacuna);
        Task<VlasnikRacunaDto?> ProveriRacunZaPibAsync(string pib);
    }
}
