/*
 * Describes a tax rate with its ledger accounts and derives the share of a VAT-inclusive amount
 * that is VAT. For Stopa 20, PreracunataStopa is 2000 / 120 ≈ 16.6667 percent, and
 * PreracunataStopa2 gives 0.166667 as a fraction.
 */
using System;

namespace VelriTec.Application.Sifarnici.Dto
{
    public class TarifaDto
    {
        public string Tarifa { get; set; }
        public string Naziv { get; set; }
        public decimal Stopa { get; set; }
        public string KontoUlazniPdv { get; set; }
        public string KontoIzlazniPdv { get; set; }
        public string KontoUkalkulisaniPdv { get; set; }

        /// <summary>
        /// Preracunata stopa u procente za "samo" ukalkulisani PDV 
        /// </summary>
        public decimal PreracunataStopa => Stopa * 100 / (Stopa + 100);
        // ReSharper disable once IdentifierTypo
        public decimal PreracunataStopa2 => Math.Round(Stopa / (Stopa / 100 + 1) / 100, 6);
        public string SifraNaziv => $"{Tarifa} {Stopa:n1} {Naziv}";
    }
}
