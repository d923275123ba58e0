/*
 * FakturaPodloga is an Entity Framework table entity for an invoice template: a header with
 * defaults and a list of FakturaPodlogaStavka rows. Two static factories build fixed in-memory
 * templates of the PremaUplati type. Each factory returns a new instance with hard-coded Ids whose
 * items point back through FakturaPodlogaId, so callers can change the result without affecting
 * later calls.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models.Fakture
{
    [Table("FakturaPodloga")]
    public class FakturaPodloga
    {
        [Key]
        public int Id { get; set; }
        [StringLength(100)]
        public string Naziv { get; set; }
        public TipPodlogeEnum Tip { get; set; }
        /// <summary>
        /// Defaults to a shared constant, so templates built with an object initializer that omits
        /// Promena all get the same change type.
        /// </summary>
        public int Promena { get; set; } = Norvovik.Util.Konstante.PR_IZLAZNI_RACUN;
        /// <summary>
        /// Defaults to "40" but has no length limit here, while the item-level Objekat column
        /// allows at most 3 characters.
        /// </summary>
        public string Objekat { get; set; } = "40";
        public bool NeAktivna { get; set; }
        public decimal Iznos { get; set; }
        /// <summary>
        /// Rok plaćanja u danima; null znači podrazumijevanih 10 dana.
        /// </summary>
        public int? RokPlacanja { get; set; }
        /// <summary>
        /// Starts as an empty list so the factories can call Add at once; virtual lets Entity
        /// Framework substitute a lazy-loading proxy when that is enabled.
        /// </summary>
        public virtual List<FakturaPodlogaStavka> Stavke { get; set; } = new List<FakturaPodlogaStavka>();

        /// <summary>
        /// Id 3 is fixed, and the item's FakturaPodlogaId repeats it by hand, so changing one means
        /// changing the other.
        /// </summary>
        public static FakturaPodloga GetPodlogaUplatePretplata()
        {
            FakturaPodloga p = new FakturaPodloga { Id = 3, Naziv = "Fakture po uplatama", NeAktivna = false, Tip = TipPodlogeEnum.PremaUplati };
            // CenaSaPdv is stored, not computed: 60 at a Stopa of 21 gives 60 × 1.21 = 72.60, so
            // editing Cena or Stopa needs CenaSaPdv updated too.
            var s = new FakturaPodlogaStavka
            {
                Id = 1,
                RedBroj = 1,
                Sifra = 2089,
                Artikal = "U36",
                Naziv = "Pretplata za fiskalizaciju preko knjigovodstvenog servisa 2023 godina",
                Tarifa = "P1",
                Stopa = 21,
                Cena = 60,
                CenaSaPdv = 72.60M,
                FakturaPodlogaId = 3,
                Kolicina = 1,
                Rabat = 0,
            };
            p.Stavke.Add(s);
            return p;
        }

        /// <summary>
        /// Builds template 4 with two items that each cost 30, or 30 × 1.21 = 36.30 with VAT.
        /// RedBroj 1 and 2 follow the order in which the items are added.
        /// </summary>
        public static FakturaPodloga GetPodlogaUplateSertifikat()
        {
            FakturaPodloga p = new FakturaPodloga { Id = 4, Naziv = "Fakture za sertifikat po uplatama", NeAktivna = false, Tip = TipPodlogeEnum.PremaUplati };
            var s1 = new FakturaPodlogaStavka
            {
                Id = 1,
                RedBroj = 1,
                Sifra = 2079,
                Artikal = "U26",
                Naziv = "Sertifikat CoreSign EFI",
                Tarifa = "P1",
                Stopa = 21,
                Cena = 30,
                CenaSaPdv = 36.30M,
                FakturaPodlogaId = 4,
                Kolicina = 1,
                Rabat = 0,
            };
            var s2 = new FakturaPodlogaStavka
            {
                Id = 2,
                RedBroj = 2,
                Sifra = 2081,
                Artikal = "U28",
                Stopa = 21,
                Naziv = "Izrada Sertifikat i registracija na portal SEP",
                Tarifa = "P1",
                Cena = 30,
                CenaSaPdv = 36.30M,
                FakturaPodlogaId = 4,
                Kolicina = 1,
                Rabat = 0,
            };
            p.Stavke.Add(s1);
            p.Stavke.Add(s2);
            return p;
        }
    }
}
