/*
 * Declares storage of Ugovor records, looked up by id or by partner, and of an int per Ugovor,
 * godina and mjesec. PostojiFakturaZaMjesecAsync and FakturaZaMjesecAsync take the same arguments
 * and answer with a flag or a nullable int. UpisiFakturuAsync stores the int for an id, godina and
 * mjesec.
 */
using VelriTec.Models.Fakture;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VelriTec.Repositories
{
    public interface IUgovoriRepository
    {
        Task<Ugovor> Create(Ugovor ugovor);
        Task DeleteAsync(Ugovor ugovor);
        List<Ugovor> GetList();
        Ugovor GetUgovor(int id);
        Ugovor GetUgovor(string partner);
        List<Ugovor> PrepisIzUplata(string konto, DateTime doDatuma);
        Task<bool> PostojiFakturaZaMjesecAsync(Ugovor ugovor, int godina, int mjesec, IEnumerable<int> sifreStavki);
        Task<int?> FakturaZaMjesecAsync(Ugovor ugovor, int godina, int mjesec, IEnumerable<int> sifreStavki);
        Task UpisiFakturuAsync(int ugovorId, int godina, int mjesec, int broj);
        Task<Dictionary<int, int>> PosljednjeFakturisanoAsync();
        Task<Ugovor> UpdateAsync(int id, Ugovor ugovor);
    }
}
