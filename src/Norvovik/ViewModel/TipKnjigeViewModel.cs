/*
 * Pairs a 16-bit ledger book type number with its title, without change notification.
 */
using System;

namespace Norvovik.ViewModel
{
    public class TipKnjigeViewModel
    {
        public Int16 TipKnjige { get; set; }
        public string Naziv { get; set; }
    }
}
