/*
 * Holds delivery-note headers and their line items as plain objects. A header keeps its totals and
 * an item set, and each item carries the header's number in Broj. Nothing here computes the totals
 * or links items to a header.
 */
using System.Collections.Generic;
using System;

namespace Norvovik.Izvestaji.Model
{
    public class OtpremnicaStavka
    {
        /// <summary>
        /// Only this class's key is marked, with the fully qualified Dapper.Contrib attribute.
        /// </summary>
        [Dapper.Contrib.Extensions.Key]
        public int RedBroj { get; set; }
        public int Broj { get; set; }
        public int Sifra { get; set; }
        public decimal Kolicina { get; set; }
        public decimal Cena { get; set; }
        public decimal NabCena { get; set; }
        public decimal Rabat { get; set; }
        public decimal Stopa { get; set; }
        public string Tarifa { get; set; }
    }

    public class Otpremnica
    {
        /// <summary>
        /// Notes start selected, so code that reads this flag includes a new note until it is
        /// cleared.
        /// </summary>
        public bool Selektovano { get; set; }
        public string Dokument { get; set; }
        public DateTime Datum { get; set; }
        public string Partner { get; set; }
        public string NazivKupca { get; set; }
        public PlacanjeNorvovikEnum Placanje { get; set; }
        public bool Placeno { get; set; }
        public int Broj { get; set; }

        public decimal IznosRabat { get; set; }
        public decimal Iznos { get; set; }
        public decimal IznosSaPdv { get; set; }
        public decimal IznosPdv { get; set; }
        public ICollection<OtpremnicaStavka> Stavke { get; set; }

        public Otpremnica()
        {
            Selektovano = true;
            // A HashSet compares items by reference, so two equal-looking items can both be added.
            Stavke = new HashSet<OtpremnicaStavka>();
        }
    }
}
