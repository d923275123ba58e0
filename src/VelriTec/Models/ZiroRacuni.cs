/*
 * Pairs a partner code with a bank id, an account number and a description. No key or table
 * attribute is declared.
 */
namespace VelriTec.Models {
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class ZiroRacuni {
        public string Partner { get; set; }

        public int IdBanke { get; set; }

        public string ZiroRacun { get; set; }

        public string Opis { get; set; }
    }
}
