/*
 * Maps the table "Partneri" with the string code Partner as its required key. Several properties
 * are renamed onto differently named columns: NazivFirme, Ulica, RegBroj and Partner2. Both
 * constructors set Otpremnica to an empty HashSet, so the collection is never null on a newly
 * built object.
 */
namespace VelriTec.Models {
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Partneri")]
    public class Partneri {
        /// <summary>
        /// Required together with Key makes the string code the mandatory primary key, mapped as
        /// column "Partner" at key position 1.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        [Key]
        [Column("Partner", Order = 1)]
        public string Partner { get; set; }

        [Column("NazivFirme", Order = 2)]
        public string Naziv { get; set; }

        public string Mesto { get; set; }

        public string BrojPoste { get; set; }

        [Column("Ulica")]
        public string Adresa { get; set; }

        public string Ugovor { get; set; }

        public string Pib { get; set; }

        [Column("RegBroj")]
        public string Pdv { get; set; }

        [Column("Partner2")]
        public string PartnerGk { get; set; }

        public bool? Dobavljac { get; set; }
        public bool? Kupac { get; set; }

        public int? Tip { get; set; }

        public string ZiroRacun { get; set; }

        /// <summary>
        /// Otpremnica is a HashSet, so adding the same instance twice keeps one entry.
        /// </summary>
        public virtual ICollection<Otpremnica> Otpremnica { get; set; }

        public Partneri() {
            this.Otpremnica = new HashSet<Otpremnica>();
        }


        /// <summary>
        /// Only the code, name, place, tax number and optional address are set here; adresa
        /// defaults to null. Ugovor, Pdv, PartnerGk, Tip, ZiroRacun, Kupac and Dobavljac stay null.
        /// </summary>
        public Partneri(string partner, string naziv, string mesto, string pib, string adresa=null) {
            Partner   = partner;
            Naziv     = naziv;
            Mesto     = mesto;
            Pib       = pib;
            Adresa    = adresa;
            Otpremnica = new HashSet<Otpremnica>();
        }
    }
}
