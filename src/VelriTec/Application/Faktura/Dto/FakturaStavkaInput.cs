/*
 * Pairs one invoice line with an object code; only Objekat is marked required for validation.
 */
using System.ComponentModel.DataAnnotations;

namespace VelriTec.Application.Faktura.Dto
{
    public class FakturaStavkaInput
    {
        public int Id { get; set; }
        [Required] public string Objekat { get; set; }
        public FakturaStavkaDto StavkaDto { get; set; }
    }
}
