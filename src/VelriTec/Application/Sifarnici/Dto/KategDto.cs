/*
 * Carries a category's id, code and name, with an optional FirmaId.
 */
using VelriTec.Models;

namespace VelriTec.Application.Sifarnici.Dto
{
    public class KategDto
    {
        public int Id { get; set; }
        public int? FirmaId { get; set; }
        public string Sifra { get; set; }
        public string Naziv { get; set; }
    }
}
