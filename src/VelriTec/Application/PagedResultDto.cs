/*
 * Holds one page of items together with a total count.
 */
using System.Collections.Generic;

namespace VelriTec.Application
{
    public class PagedResultDto<T> : IPagedResult<T> where T : class
    {
        public IReadOnlyList<T> Items { get; set; }

        public int TotalCount { get; set; }
    }
}
