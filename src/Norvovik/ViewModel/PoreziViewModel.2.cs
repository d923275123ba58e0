/*
 * Holds one tax line with its base, rate and tax, and splits the tax into deductible and
 * non-deductible parts when Proc is set. The split uses Porez at that moment, so Porez must be set
 * before Proc; later changes to Porez do not recompute it.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Norvovik.ViewModel
{
    public class PoreziViewModel
    {
        private decimal _neOdbiProc;
        public decimal Osnovica { get; set; }
        public decimal Stopa { get; set; }
        public decimal Porez { get; set; }
        [Display(Name = "Neodbiti porez Procenat")]
        public decimal Proc
        {
            get => _neOdbiProc;
            set
            {
                // Proc 0 puts the whole tax in PorOdbi; above 100 does the same and resets Proc to
                // 0. For Porez 1000 and Proc 20, PorNeOdbi = 200.00 and PorOdbi = 800.00. A
                // negative value is stored but changes neither part, and setting 0 on a new
                // instance does nothing.
                if (value == _neOdbiProc) return;
                _neOdbiProc = value;
                if (value == 0)
                {
                    PorNeOdbi = 0;
                    PorOdbi = Porez;
                    return;
                }
                if (value > 100)
                {
                    PorNeOdbi = 0;
                    PorOdbi = Porez;
                    _neOdbiProc = 0;
                    return;
                }

                if (value > 0)
                {
                    PorNeOdbi = Decimal.Round(Porez * (value / 100), 2);
                    PorOdbi = Porez - PorNeOdbi;
                }

            }
        }
        public decimal PorOdbi { get; set; }
        public decimal PorNeOdbi { get; set; }
        public string Konto { get; set; }
        public string Tarifa { get; set; }
    }
}
