using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models
{
    /// <summary>
    /// Article row of the Artikli table. Id is the Sifra column; the repositories select
    /// "sifra as Id, Kategorija as KategorijaId, Grupa as GrupaId".
    /// </summary>
    [Table("Artikli")]
    public class Artikli
    {
        public Artikli()
        {
        }

        public Artikli(int id, string artikal, string nazivArtikla, string jm, string tarifa)
        {
            Id = id;
            Artikal = artikal;
            NazivArtikla = nazivArtikla;
            Jm = jm;
            Tarifa = tarifa;
        }

        [Key]
        [Column("Sifra")]
        public int Id { get; set; }
        public string Artikal { get; set; }
        public string NazivArtikla { get; set; }
        public string Jm { get; set; }
        public string Tarifa { get; set; }
        public decimal? Pakovanje { get; set; }
        public string Barkod { get; set; }
        public string Dobavljac { get; set; }
        public string SifraKodDobavljaca { get; set; }
        public string Sastav { get; set; }
        public float? Tezina { get; set; }
        public float? NetoTezina { get; set; }
        public float? TrPak { get; set; }
        public decimal? Cena { get; set; }
        public decimal? FakCena { get; set; }
        public decimal? Rabat { get; set; }
        public decimal? NabCena { get; set; }
        public decimal? VpCena { get; set; }
        public decimal? MpCena { get; set; }
        [Column("Kategorija")]
        public int? KategorijaId { get; set; }
        [Column("Grupa")]
        public int? GrupaId { get; set; }
        public string ZemljaUvoza { get; set; }
    }

    /// <summary>
    /// Short view of an article for invoice lines (FakturaStavka.Art).
    /// </summary>
    [Table("Artikli")]
    public class Artikal
    {
        [Key]
        [Column("Sifra")]
        public int Id { get; set; }
        [Column("Artikal")]
        public string Code { get; set; }
        [Column("NazivArtikla")]
        public string Naziv { get; set; }
        public string Jm { get; set; }
        public string Tarifa { get; set; }
        public decimal? Pakovanje { get; set; }
        public string Barkod { get; set; }
    }

    /// <summary>
    /// Article code, name and bar code.
    /// </summary>
    public class Barkodovi
    {
        public int Id { get; set; }
        public string Naziv { get; set; }
        public string Barkod { get; set; }
    }

    /// <summary>
    /// The supplier's own code and name for one of our articles.
    /// </summary>
    [Table("ArtikliDobavljac")]
    public class ArtikalDobavljac
    {
        [Key]
        public int Id { get; set; }
        public int? Sifra { get; set; }
        public string Dobavljac { get; set; }
        public string SifraKodDobavljaca { get; set; }
        public string NazivKodDobavljaca { get; set; }
    }

    /// <summary>
    /// Article with its revenue account.
    /// </summary>
    public class ArtikalKonto
    {
        public int Id { get; set; }
        public string Artikal { get; set; }
        public string NazivArtikla { get; set; }
        public string Konto { get; set; }
        public string Tarifa { get; set; }
    }

    /// <summary>
    /// A new article number in a category (ArtikliRepository.NewId). Artikal is the category's
    /// prefix followed by the number padded with zeros to the category's code length.
    /// </summary>
    public class ArtikalGeneratorId
    {
        public ArtikalGeneratorId(int id, KategorijeExtended kategorija)
        {
            Id = id;
            string prefiks = kategorija?.Prefiks ?? "";
            int duzina = kategorija?.Duzina ?? 0;
            Artikal = prefiks + id.ToString().PadLeft(System.Math.Max(0, duzina - prefiks.Length), '0');
        }

        public int Id { get; }
        public string Artikal { get; }
    }
}
