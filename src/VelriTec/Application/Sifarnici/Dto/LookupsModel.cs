/*
 * Bundles lookup lists into one object: categories, objects, customers, tariffs and change lists.
 * Promene has an internal setter, so only code in the same assembly can assign it.
 */
using System.Collections.Generic;

namespace VelriTec.Application.Sifarnici.Dto
{
    public class LookupsModel
    {
        public IEnumerable<KategorijaDto> Kategorije { get; set; }
        public IEnumerable<ObjekatDto> Objekti { get; set; }
        public IEnumerable<KupacDto> Kupci { get; set; }
        public IEnumerable<TarifaDto> Tarife { get; set; }
        public IEnumerable<PromenaDto> FinPromene { get; set; }
        public IEnumerable<PromenaDto> RobPromene { get; set; }
        public PromeneListe Promene { get; internal set; }
    }
}
