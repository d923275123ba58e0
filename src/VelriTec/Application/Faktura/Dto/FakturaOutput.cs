/*
 * Wraps one page of invoices with a total count and a summed amount, satisfying IFakturaOutput.
 */
using System.Collections.Generic;
using System.Linq;

namespace VelriTec.Application.Faktura.Dto
{
    public class FakturaOutput : IFakturaOutput
    {
        public FakturaOutput()
        {
        }

        /// <summary>
        /// ToList runs a deferred query once here; Iznos defaults to 0 when not passed.
        /// </summary>
        public FakturaOutput(IEnumerable<FakturaDto> items, int totalCount, decimal iznos = 0M)
        {
            Items = items.ToList();
            TotalCount = totalCount;
            Iznos = iznos;
        }
        /// <summary>
        /// Iznos is not taken from the paged result and stays 0.
        /// </summary>
        public FakturaOutput(PagedResultDto<FakturaDto> pagedResult)
        {
            Items = pagedResult.Items;
            TotalCount = pagedResult.TotalCount;
        }
        public IReadOnlyList<FakturaDto> Items { get; set; }
        public int TotalCount { get; set; }

        public void SetItems(IEnumerable<FakturaDto> items)
        {
            Items = items.ToList();
        }
        public decimal Iznos { get; set; }
    }
}
