/*
 * Maps a row with its key in column "Record", partner and date fields, and a set of amount
 * columns. A Troskovi collection of Ura1 rows hangs off it. The constructor sets every amount and
 * Protokol to 0 and Placen to false, so a new row carries zeros rather than nulls.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VelriTec.Models;

namespace VelriTec.Models
{
    public class Ura
    {
        /// <summary>
        /// Protokol is nullable but starts at 0, so a row created here stores 0 unless the caller
        /// clears it.
        /// </summary>
        public Ura()
        {
            Placen = false;
            IznosRn = 0;
            Osnovica = 0;
            PorUku = 0;
            PorOdbi = 0;
            PorNeodbi = 0;
            Protokol = 0;
            OsnovicaOs = 0;
            OsnovicaNs = 0;
            OsnovicaSs = 0;
            PdvOs = 0;
            PdvNs = 0;
            PdvSs = 0;
            Osnovica0 = 0;
        }

        /// <summary>
        /// The Column attribute maps Id to "Record" at key position 1, and the key is an int.
        /// </summary>
        [Key]
        [Column("Record", Order = 1)]
        public int Id { get; set; }

        public int Tip { get; set; }

        public int RedBroj { get; set; }

        public string Dokument { get; set; }

        public System.DateTime Datum { get; set; }

        public string Partner { get; set; }

        /// <summary>
        /// PartnerNaziv maps the column "Naziv".
        /// </summary>
        [Column("Naziv")]
        public string PartnerNaziv { get; set; }

        public string Pib { get; set; }

        public string Napomena { get; set; }

        public bool Placen { get; set; }

        public decimal IznosRn { get; set; }

        public decimal Osnovica { get; set; }

        public decimal PorUku { get; set; }

        public decimal PorOdbi { get; set; }

        public decimal PorNeodbi { get; set; }

        public int? Protokol { get; set; }

        public string Konto { get; set; }

        public string Nalog { get; set; }

        public string Objekat { get; set; }

        public System.DateTime? Dospece { get; set; }

        public int? Operater { get; set; }

        public string KontoKd { get; set; }

        public decimal OsnovicaOs { get; set; }

        public decimal OsnovicaNs { get; set; }

        public decimal OsnovicaSs { get; set; }

        public decimal PdvOs { get; set; }

        public decimal PdvNs { get; set; }

        public decimal PdvSs { get; set; }

        public decimal Osnovica0 { get; set; }

        /// <summary>
        /// DatumPrijema and DatumFakture are nullable, while Datum is non-nullable and defaults to
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime? DatumPrijema { get; set; }

        public System.DateTime? DatumFakture { get; set; }

        public string Ikof { get; set; }

        public string BrojFiskalRacuna { get; set; }

        /// <summary>
        /// Troskovi starts as an empty List, so a new instance can be enumerated without a null
        /// check. Because it is typed as IEnumerable, items are changed by assigning a new
        /// sequence.
        /// </summary>
        public virtual IEnumerable<Ura1> Troskovi { get; set; } = new List<Ura1>();
    }
}
