/*
 * Holds an optional start and end date; either may be null.
 */
using System;

namespace Fiskalizacija.VerifyInvoice
{
    public class SupplyDateOrPeriod
    {
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
    }
}
