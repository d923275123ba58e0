/*
 * Maps a header to `RacunU0` and lines to `RacunU`. The lines keep a stored gross price.
 */
using VelriTec.Models;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models
{
    [Table("RacunU0")]
    public class Racunu0 : Faktura
    {
        /// <summary>
        /// Lines live in `StavkeRac`, separate from the inherited `Stavke` collection.
        /// </summary>
        public IList<Racunu> StavkeRac { get; set; }= new List<Racunu>();
    }

    [Table("RacunU")]
    public class Racunu : FakturaStavka, IFakturaStavka
    {
        /// <summary>
        /// Replaces the lazy calculation with a plain property, so the value is whatever was
        /// assigned or loaded, and 0 by default.
        /// </summary>
        public override decimal CenaSaPdv { get; set; }
    }
}
