/*
 * Contract for article import: it exposes new, existing and all article lists plus categories,
 * assigns codes, writes articles, shows them for an incoming or outgoing invoice view model, and
 * links articles to an invoice.
 */

using Norvovik.Izvestaji;
using Norvovik.Util;
using Norvovik.ViewModel;
using VelriTec;
using VelriTec.Models;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace Norvovik.Services
{
    internal interface IArtikliImportService
    {
        List<Artikli> NoviArtikli { get; }
        List<Artikli> PostojeciArtikli { get; }
        List<Artikli> SviArtikli { get; }
        List<KategorijeExtended> Kategorije { get; }
        IEnumerable<Artikli> ArtikliLista { get; }
        Task DajSifre(List<Artikli> lista);
        void PoveziArtikleNaRacun();
        /// <summary>
        /// Both Prikaz overloads may return null instead of a list.
        /// </summary>
        Task<IEnumerable<Artikli>?> Prikaz(UlazniRacunViewModel racunVm);
        Task<IEnumerable<Artikli>?> Prikaz(IzlazniRacunViewModel racunVm);
        Task UpisArtikala(List<Artikli> lista);
    }
}
