/*
 * One line item of an Otpremnica in the table "OtpremnicaStavka". It is tied to its header by
 * OtpremnicaId and to an Artikli by Sifra. Only the parameterless constructor fills defaults.
 */
namespace VelriTec.Models {
    using VelriTec.Domain;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("OtpremnicaStavka")]
    public class OtpremnicaStavka : IEntity<int> {
        [Key]
        [Column(Order = 1)]
        public int Id { get; set; }

        public int OtpremnicaId { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.ForeignKey("Artikli")]
        [InverseProperty("Sifra")]
        public int Sifra { get; set; }

        public decimal? Poruceno { get; set; }

        public decimal Kolicina { get; set; }

        public int? Paketa { get; set; }

        public decimal Cena { get; set; }

        public decimal NabCena { get; set; }

        public decimal? Rabat { get; set; }

        public string Napomena { get; set; }

        public decimal? Stopa { get; set; }

        public string Tarifa { get; set; }

        public DateTime? SysDatum { get; set; }

        public virtual Artikli Artikli { get; set; }
        public virtual Otpremnica Otpremnica { get; set; }

        /// <summary>
        /// A new item starts with Poruceno, Kolicina and Rabat at 0, Stopa at 21, Tarifa at "P1",
        /// and SysDatum set to the local time of creation.
        /// </summary>
        public OtpremnicaStavka() {
            Poruceno = 0;
            Kolicina = 0;
            Rabat = 0;
            Stopa = 21;
            Tarifa = "P1";
            SysDatum = DateTime.Now;
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one. Poruceno, Rabat, Stopa, Tarifa
        /// and SysDatum therefore stay null, and Kolicina stays 0.
        /// </summary>
        public OtpremnicaStavka(int id) {
            this.Id = id;
        }

        #region IEntity Membri

        public object[] GetKeys() {
            return new object[] {Id};
        }

        #endregion


        /// <summary>
        /// IsTransient is not an override here; it fills the IEntity&lt;int&gt; member. An Id of 0
        /// means the item has no stored key yet.
        /// </summary>
        public bool IsTransient() {
            return Id == default(int);
        }
    }

}
