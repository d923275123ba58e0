/*
 * Holds one VAT return as a mapped record. Taxpayer and contact details are strings, and so are
 * the period fields Mjesec and Godina. Each numbered return field is a separate decimal, and two
 * properties stay only on the in-memory object.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Application.Pdv
{
    public class PdvPrijava
    {
        /// <summary>
        /// The Key attribute makes Id the record's primary key.
        /// </summary>
        [Key] public int Id { get; set; }
        public string Pib { get; set; }
        public string Mjesec { get; set; }
        public string Godina { get; set; }
        public string IzmijenjenaMjesecnaPrijava { get; set; }
        public string Naziv { get; set; }
        public string SifraDjelatnosti { get; set; }
        public string Adresa { get; set; }
        public string Telefon { get; set; }
        public string OvlascenoLicePib { get; set; }
        public string OvlascenoLicePrezimeIme { get; set; }
        public string KontaktTelefon { get; set; }
        public string PdvRegistracioniBroj { get; set; }
        public string BezTransakcija { get; set; }
        /// <summary>
        /// Non-nullable decimals, so an unfilled numbered field reads as 0 rather than missing.
        /// </summary>
        public decimal Iznos10 { get; set; }
        public decimal Iznos11 { get; set; }
        public decimal Iznos12 { get; set; }
        public decimal Iznos13 { get; set; }
        public decimal Iznos14 { get; set; }
        public decimal Iznos15 { get; set; }
        public decimal Iznos16 { get; set; }
        public decimal Iznos17 { get; set; }
        /// <summary>
        /// Field 18 is split into two amounts, 18A and 18B, unlike every other numbered field.
        /// </summary>
        public decimal Iznos18A { get; set; }
        public decimal Iznos18B { get; set; }
        public decimal Iznos19 { get; set; }
        public decimal Iznos20 { get; set; }
        public decimal Iznos21 { get; set; }
        public decimal Iznos22 { get; set; }
        public decimal Iznos23 { get; set; }
        public decimal Iznos24 { get; set; }
        public decimal Iznos25 { get; set; }
        public string ZahtjevamPovracaj { get; set; }

        /// <summary>
        /// NotMapped keeps Xsi and Xsd out of the stored columns, so they exist only on the object.
        /// </summary>
        [NotMapped]
        public string Xsi { get; set; }
        
        [NotMapped]
        public string Xsd { get; set; }
    }
}
