namespace CyvaRex;
using System;

public class StockCountChangedEto
{
	public Guid ProductId { get; set; }

	public int NewCount { get; set; }
}
