/*
 * Property bag for a bill cancellation result: the bill, a timestamp, a fiscalized flag, two codes
 * and error details.
 */
using Fiskalizacija.Models;
using System;

namespace Fiskalizacija.Services
{
    public class CancelBillOutput
    {
        public BillDto Bill { get; set; }
        public DateTime Date { get; set; }
        public bool Fiskalized { get; set; }

        public string Ikof { get; set; }
        public string Jikr { get; set; }
        public string ErrorMessage { get; set; }
        public int ErrorCode { get; set; }
    }
}
