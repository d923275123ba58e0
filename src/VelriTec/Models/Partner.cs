/*
 * Flat property bag for partner data. It carries no table, key or column attribute. Its names
 * NazivFirme, Ulica, RegBroj and Partner2 are the column names that Partneri maps under other
 * property names. Nullable members leave "no value" distinct from zero or false.
 */
namespace  VelriTec.Models {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class Partner {
        /// <summary>
        /// Id is an int, while Sifra is a separate string code. Nothing in this class links the
        /// two.
        /// </summary>
        public int Id { get; set; }
        public string Sifra { get; set; }
        public string NazivFirme { get; set; }
        public string Mesto { get; set; }
        public string BrojPoste { get; set; }
        public string Ulica { get; set; }
        public string Broj { get; set; }
        public string ZiroRacun { get; set; }
        public string Pozivni { get; set; }
        public string Telefon { get; set; }
        public string Fax { get; set; }
        public string Mobilni { get; set; }
        public string eMail { get; set; }
        public string KontaktOsoba { get; set; }
        public string MaticniBroj { get; set; }
        public string RegBr0 { get; set; }
        /// <summary>
        /// Rok is a short?, so it holds at most 32767.
        /// </summary>
        public short? Rok { get; set; }
        /// <summary>
        /// Popust is a float?, a binary floating-point value, unlike the decimal amounts Limit,
        /// PrometPG and Provizija.
        /// </summary>
        public float? Popust { get; set; }
        public string Izjava { get; set; }
        public DateTime? DatumIzjave { get; set; }
        public string Ugovor { get; set; }
        public string SifDel { get; set; }
        public string PIB { get; set; }
        public string Komerc { get; set; }
        public string Depozit { get; set; }
        public string RegBroj { get; set; }
        public int? Tip { get; set; }
        public string Kategorija { get; set; }
        public string Partner2 { get; set; }
        /// <summary>
        /// These four flags are bool?, so null, false and true are three distinct states. Checks
        /// such as == true treat null as false.
        /// </summary>
        public bool? Kupac { get; set; }
        public bool? Dobavljac { get; set; }
        public bool? Proizvodjac { get; set; }
        public bool? Poslovnica { get; set; }
        public int? Bonitet { get; set; }
        public decimal? Limit { get; set; }
        /// <summary>
        /// These three are byte? values, each limited to 0 through 255.
        /// </summary>
        public byte? PravoPovrata { get; set; }
        public byte? Karton { get; set; }
        public byte? Garancija { get; set; }
        public string Putnik { get; set; }
        public int? Udaljen { get; set; }
        public string Putnik1 { get; set; }
        public decimal? PrometPG { get; set; }
        public decimal? PlaniraniPromet { get; set; }
        /// <summary>
        /// SysDatum is a nullable date with no default set here.
        /// </summary>
        public DateTime? SysDatum { get; set; }
        public int? Lokacija { get; set; }
        public string Ruta { get; set; }
        public int? SifraObjekta { get; set; }
        public string KontoK { get; set; }
        public string KontoD { get; set; }
        public bool? MobileOrders { get; set; }
        public decimal? Provizija { get; set; }
        public string Opstina { get; set; }
    }
}
