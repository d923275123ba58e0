/*
 * Adds paging to the document filter, defaulting to page 1 with 500 items.
 */
namespace VelriTec.Application
{
    public class PagedDokumentInput : DokumentFilter
    {
        public int Page { get; set; } = 1;

        public int Size { get; set; } = 500;
    }
}
