/*
 * Per-category counter that DajSifre keeps while it hands out article codes: the category and the
 * last id given in it.
 */
using VelriTec.Models;

namespace Norvovik.Services
{
    internal class ArtKateg
    {
        public int KategorijaId { get; set; }
        public KategorijeExtended Kategorija { get; set; }
        public int Brojac { get; set; }
        public int SledeciBroj { get; set; }
    }
}
