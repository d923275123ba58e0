/*
 * Carries a company's code, name, place, address and two tax numbers. StringLength attributes cap
 * the lengths for validation. It also holds its bank accounts and a list of years.
 */
using VelriTec.Models;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace VelriTec.Application
{
    public class FirmaDto
    {
        public int Id { get; set; }

        [StringLength(10)]
        public string Sifra { get; set; }

        [StringLength(100)]
        public string Naziv { get; set; }

        [StringLength(15)]
        public string Mesto { get; set; }
        public string Adresa { get; set; }

        [StringLength(13)]
        public string Pib { get; set; }

        [StringLength(13)]
        public string Pdv { get; set; }

        public ICollection<FirmaZiroRacun> ZiroRacuni { get; set; }
        /// <summary>
        /// Starts as an empty list, so years can be added at once; ZiroRacuni has no initializer
        /// and can be null.
        /// </summary>
        public ICollection<GodinaDto> Godine { get; set; } = new List<GodinaDto>();
    }
}
