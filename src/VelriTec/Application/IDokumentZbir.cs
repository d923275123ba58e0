/*
 * Pairs a summed amount with a record count for document totals.
 */
namespace VelriTec.Application
{
    public interface IDokumentZbir
    {
        decimal Iznos { get; set; }
        int TotalCount { get; set; }
    }
}
