/*
 * Declares only Get calls for lookup data: KontniPlan, Tarife, Promene, Kategorije, Objekti and
 * Artikli. Some sets come both as a synchronous and an asynchronous call, such as GetObjekti and
 * GetObjektiAsync. The tarife calls take an optional datum that defaults to null.
 */
using VelriTec.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VelriTec.Repositories
{
    public interface ILookupsRepository
    {
        Task<IEnumerable<KontniPlan>> GetKontniPlanAsync();
        Task<Tarife> GetTarifaAsync(string tarifa, DateTime? datum = null);
        Task<IEnumerable<Promene>> GetPromene();
        Task<IEnumerable<Promene>> GetFinPromene();
        Task<IEnumerable<Promene>> GetRobnePromene();
        IEnumerable<Kategorije> GetKategorije();
        IEnumerable<KategorijeExtended> GetKategorijeExt();
        IEnumerable<Kategorije> GetGrupe();
        IEnumerable<Objekti> GetObjekti();
        Task<IEnumerable<Objekti>> GetObjektiAsync();
        Objekti GetObjekat(string sifra);
        Task<IEnumerable<Tarife>> GetTarifeAsync(DateTime? datum = null);
        Task<IEnumerable<Artikli>> GetArtikliAsync(bool svi = false);
        Task<IEnumerable<ArtikalDobavljac>> GetArtikliDobavljacAsync(string dobavljac);
    }
}
