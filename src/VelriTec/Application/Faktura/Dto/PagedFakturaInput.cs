/*
 * Adds paging to the invoice filter, defaulting to page 1 of 500 rows.
 */
namespace VelriTec.Application.Faktura.Dto
{
    public class PagedFakturaInput : FakturaFilter
    {
        public int Page { get; set; } = 1;

        public int Size { get; set; } = 500;
    }
}
