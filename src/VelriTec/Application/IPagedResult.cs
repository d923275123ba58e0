/*
 * Describes a list of reference-type items plus a separate total count.
 */
using System.Collections.Generic;

namespace VelriTec.Application
{
    public interface IPagedResult<T> where T: class
    {
        IReadOnlyList<T> Items { get; set; }
        int TotalCount { get; set; }
    }
}
