/*
 * Pairs a code with a year held as text of at most four characters.
 */
using System.ComponentModel.DataAnnotations;

namespace VelriTec.Application
{
    public class GodinaDto
    {
        [StringLength(10)]
        public string Sifra { get; set; }

        [StringLength(4)]
        public string Godina { get; set; }
    }
}
