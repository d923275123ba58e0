/*
 * Carries a decimal amount and an item count, set either through the two-argument constructor or
 * assigned afterwards.
 */
namespace VelriTec.Application
{
    public class DokumentZbir : IDokumentZbir
    {
        public DokumentZbir()
        {
        }

        public DokumentZbir(decimal iznos, int totalCount)
        {
            Iznos = iznos;
            TotalCount = totalCount;
        }

        public decimal Iznos { get; set; }
        public int TotalCount { get;  set; }
    }
}
