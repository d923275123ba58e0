/*
 * Holds the fields of a Pdv prijava record: identification, period and contact strings, numbered
 * decimal amounts and two namespace strings.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models.Pdv
{
    public class PdvPrijavaDto
    {
        public int Id { get; set; }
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

        /// <summary>
        /// Kept as a string, not a bool, like IzmijenjenaMjesecnaPrijava and ZahtjevamPovracaj.
        /// </summary>
        public string BezTransakcija { get; set; }

        /// <summary>
        /// Amount fields numbered 10 to 25, with 18 split into 18A and 18B; each starts at 0.
        /// </summary>
        public decimal Iznos10 { get; set; }
        public decimal Iznos11 { get; set; }
        public decimal Iznos12 { get; set; }
        public decimal Iznos13 { get; set; }
        public decimal Iznos14 { get; set; }
        public decimal Iznos15 { get; set; }
        public decimal Iznos16 { get; set; }
        public decimal Iznos17 { get; set; }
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
        /// NotMapped, so Entity Framework gives Xsi and Xsd no column.
        /// </summary>
        [NotMapped]
        public string Xsi { get; set; }
        [NotMapped]
        public string Xsd { get; set; }
    }
}
