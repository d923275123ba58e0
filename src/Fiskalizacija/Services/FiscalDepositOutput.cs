/*
 * Property bag for a deposit result: change time, fiscalized flag and FCDC.
 */
using System;

namespace Fiskalizacija.Services
{
    public class FiscalDepositOutput
    {
        public DateTime ChangeDateTime { get; set; }
        public bool Fiscalized { get; set; }
        public string FCDC { get; set; }
    }
}
