/*
 * Maps the table "PartneriKonta": one account code per partner with a type. Assigning Tip copies
 * the account code into the one of five read-only properties that matches that type. The order of
 * calls matters. Konto must be set before Tip, because only the Tip setter copies it, and setting
 * Konto later does not refresh the copies. The enum TipKontaPartnera is declared in
 * VelriTec.Domain at the end of the file.
 */
using VelriTec.Models;
using System.ComponentModel.DataAnnotations.Schema;
using VelriTec.Domain;

namespace VelriTec.Models {


    [Table("PartneriKonta")]
    public class PartnerKonto {
        private TipKontaPartnera _tip;
        private string _konto;

        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }

        public string Partner { get; set; }

        /// <summary>
        /// The Konto setter only stores the value. It does not touch KontoKupac through KontoRoba.
        /// </summary>
        public string Konto {
            get { return _konto; }
            set {
                _konto = value;
            }
        }

        public TipKontaPartnera Tip {
            get { return _tip; }
            set {
                _tip = value;
                // If Konto is null, empty or whitespace, only _tip changes. Copies made earlier
                // keep their old values.
                if (string.IsNullOrWhiteSpace(_konto)) return;

                // For example, with Konto "K1", setting Tip to Dobavljac sets KontoDobavljac to
                // "K1" and leaves the other four unchanged. Setting Tip again to Kupac fills
                // KontoKupac too, so more than one copy can be filled.
                if (Tip == TipKontaPartnera.Kupac) KontoKupac = _konto;
                else if (Tip == TipKontaPartnera.Dobavljac) KontoDobavljac = _konto;
                else if (Tip == TipKontaPartnera.Trosak) KontoTrosak = _konto;
                else if (Tip == TipKontaPartnera.Prihod) KontoPrihod = _konto;
                else if (Tip == TipKontaPartnera.Roba) KontoRoba = _konto;
            }
        } 

        /// <summary>
        /// These five properties have private setters; only the Tip setter writes them.
        /// </summary>
        public string KontoKupac { get; private set; }

        public string KontoDobavljac { get; private set; }

        public string KontoTrosak { get; private set; }

        public string KontoPrihod { get; private set; }

        public string KontoRoba { get; private set; }

        public string Objekat { get; set; }

    }
}

namespace VelriTec.Domain {

    /// <summary>
    /// The enum has no explicit values, so Kupac through Roba are 0 through 4. Tip defaults to
    /// Kupac.
    /// </summary>
    public enum TipKontaPartnera {
        Kupac,
        Dobavljac,
        Trosak,
        Prihod,
        Roba
    }
}
