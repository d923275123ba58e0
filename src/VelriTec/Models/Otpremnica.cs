/*
 * Document header entity for the table "Otpremnica". Its line items live in Stavke, and it has
 * navigation properties to Promene, Partneri and Objekti. Both constructors create an empty Stavke
 * list, so callers can add items without a null check. Iznos and IznosNabavna are not stored in
 * the database; they hold only what a caller passes to SetIznosi. IsTransient treats an Id of 0 as
 * not yet saved.
 */
namespace VelriTec.Models {
    using VelriTec.Domain;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Otpremnica")]
    public class Otpremnica : Entity<int>, IFirmaGodina {
        /// <summary>
        /// PromenaId is a short? so that it matches the short key Promene.Id. It feeds the Promena
        /// navigation property.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.ForeignKey("Promena")]
        [InverseProperty("Id")]
        public short? PromenaId { get; set; }

        public int? Broj { get; set; }

        public int? FirmaId { get; set; }

        public short Godina { get; set; }

        public int? Protokol { get; set; }

        [StringLength(25)]
        public string Dokument { get; set; }

        /// <summary>
        /// Objekat is the key value behind the Magacin navigation property, which is an Objekti.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.ForeignKey("Magacin")]
        [InverseProperty("Sifra")]
        public string Objekat { get; set; }

        [Column("U_Objekat")]
        public string UObjekat { get; set; }

        public DateTime? Datum { get; set; }

        public string Partner { get; set; }

        public string Naslov { get; set; }

        public string Opis { get; set; }

        public short? Status { get; set; }

        public string Overio { get; set; }

        public string Operater { get; set; }

        public string Potpis { get; set; }

        public DateTime? SysDatum { get; set; }

        /// <summary>
        /// Iznos is not persisted and has a protected setter. After a load it reads 0 until
        /// SetIznosi is called or a derived class sets it.
        /// </summary>
        [NotMapped]
        public virtual decimal Iznos { get; protected set; }

        [NotMapped]
        public virtual decimal IznosNabavna { get; protected set; }


        public virtual Promene Promena { get; set; }
        public virtual ICollection<OtpremnicaStavka> Stavke { get; set; }
        public virtual Partneri Partneri { get; set; }
        public virtual Objekti Magacin { get; set; }

        public Otpremnica() {
            Stavke = new List<OtpremnicaStavka>();
        }

        public Otpremnica(int id) {
            Id = id;
            Stavke = new List<OtpremnicaStavka>();
        }

        /// <summary>
        /// PromeniId overwrites the key. A non-zero id makes IsTransient return false.
        /// </summary>
        public void PromeniId(int id) {
            Id = id;
        }

        /// <summary>
        /// Both totals are replaced together and nothing recomputes them from Stavke. For example,
        /// SetIznosi(100m, 80m) leaves Iznos = 100 and IznosNabavna = 80, whatever the items
        /// contain.
        /// </summary>
        public void SetIznosi(decimal iznos, decimal iznosNabavna) {
            Iznos         = iznos;
            IznosNabavna = iznosNabavna;
        }

        #region IEntity Membri

        /// <summary>
        /// GetKeys returns the single key value in an array, which matches a one-column key.
        /// </summary>
        public object[] GetKeys() {
            return new object[] {Id};
        }

        #endregion

        public override bool IsTransient() {
            return Id == default(int);
        }
    }
}
