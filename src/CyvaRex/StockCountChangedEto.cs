/*
 * Message announcing a product's new stock count, keyed by product id.
 */
using System;

namespace CyvaRex;

public class StockCountChangedEto
{
    public Guid ProductId { get; set; }
    public int NewCount { get; set; }
}
