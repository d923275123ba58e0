/*
 * Persistence models for an invoice header and its line items. `Faktura` holds the header columns
 * and a collection of `FakturaStavka` rows that share its number through `FakturaId`. Each line
 * computes its gross unit price from `Cena` and `Stopa` on demand. A null `Stopa` counts as 21 in
 * that calculation. Header subclasses in other files map the same shape onto their own tables and
 * swap in their own line types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models
{
    #region Faktura

    public class Faktura
    {
        /// <summary>
        /// Starts a new invoice with the current time as its date, zero days and zero amount, and
        /// not posted. The remaining values are fixed starting codes that callers may overwrite.
        /// </summary>
        public Faktura()
        {
            Id = 0;
            Datum = DateTime.Now;
            Dana = 0;
            Partner = "000";
            Iznos = decimal.Zero;
            Placanje = 1;
            Protokol = 0;
            Knjizeno = false;
            Promena = 225;
            TipkPdv = 1;
            TipuPdv = 1;
        }

        /// <summary>
        /// The key is stored in the `Broj` column, which the line items reference through
        /// `FakturaId`.
        /// </summary>
        [Key]
        [Required]
        [Column("Broj", Order = 1)]
        public int Id { get; set; }
        public string Dokument { get; set; }
        public DateTime? Datum { get; set; }
        public short? Dana { get; set; }
        public DateTime? Valuta { get; set; }
        public string Partner { get; set; }
        public decimal? Iznos { get; set; }
        public int? Placanje { get; set; }
        public string Objekat { get; set; }
        public int? Protokol { get; set; }
        public bool Knjizeno { get; set; }
        public int? Promena { get; set; }
        public string Naslov { get; set; }
        public string TekstPre { get; set; }
        public string TekstPosle { get; set; }
        public string NacinOtpreme { get; set; }
        public string Opis { get; set; }
        public short? TipkPdv { get; set; }
        public short? TipuPdv { get; set; }
        public string Putnik { get; set; }
        public string Konto { get; set; }
        public bool? SaPorezom { get; set; }

        /// <summary>
        /// `Kupac` and `Firma` are not mapped, so they stay null unless the calling code fills
        /// them.
        /// </summary>
        [NotMapped]
        public virtual Partneri Kupac { get; set; }

        [NotMapped]
        public virtual Firma Firma { get; set; }

        public string Ikof { get; set; }
        public string Jikr { get; set; }

        public string QrCode { get; set; }
        public string BuCode { get; set; }
        public string TcrCode { get; set; }
        public string OperaterCode { get; set; }
        public DateTime? DatumFiskal { get; set; }
        public int BrojNoCash { get; set; }
        public int BrojCash { get; set; }
        public string InvNum { get; set; }
        public string IkofRef { get; set; }

        /// <summary>
        /// Starts as an empty list so lines can be added to a new invoice without a null check.
        /// </summary>
        public virtual ICollection<FakturaStavka> Stavke { get; set; } = new List<FakturaStavka>();

    }

    /// <summary>
    /// Lines map to the `Racun` table with a composite key of `Broj` and `RedBroj`. `Id` is not
    /// part of that key.
    /// </summary>
    [Table("Racun")]
    public class FakturaStavka : IFakturaStavka
    {
        public int Id { get; set; }

        [Key]
        [Required]
        [Column("Broj", Order = 1)]
        public int FakturaId { get; set; }

        [Key]
        [Required]
        [Column("RedBroj", Order = 2)]
        public int RedBroj { get; set; }

        public int? Sifra { get; set; }
        public decimal? Kolicina { get; set; }
        public decimal? Cena { get; set; }

        public decimal? Iznos { get; set; }
        public decimal? Rabat { get; set; }
        public decimal? RabatEx { get; set; }
        public string Tarifa { get; set; }
        public decimal? Stopa { get; set; }

        public string Opis { get; set; }

        public FakturaStavka()
        {
            FakturaId = 0;
            RedBroj = 0;
            Sifra = 0;
            Rabat = decimal.Zero;
            Stopa = decimal.Zero;
        }

        public virtual string Artikal { get; set; }
        public virtual string Konto { get; set; }
        public virtual string Objekat { get; set; }

        private decimal _cenaSaPdv;

        /// <summary>
        /// The gross price is computed lazily and then cached in `_cenaSaPdv`. It is only
        /// recomputed while the cached value is zero, so later changes to `Cena` or `Stopa` do not
        /// refresh it. Example: `Cena` 100 with a null `Stopa` gives 100 × 1.21 = 121.0000.
        /// </summary>
        public virtual decimal CenaSaPdv
        {
            get
            {
                if (_cenaSaPdv == decimal.Zero)
                {
                    _cenaSaPdv = Math.Round(Cena.GetValueOrDefault()*(decimal.One+Stopa.GetValueOrDefault(21)/100),4, MidpointRounding.AwayFromZero);
                    // Adding a zero with four decimals makes the decimal's scale at least four, so
                    // 121 is kept and printed as 121.0000.
                    _cenaSaPdv += 0.0000M;
                }

                return _cenaSaPdv;
            }
            set => _cenaSaPdv = value;
        }

        /// <summary>
        /// Unlike `CenaSaPdv`, this uses the passed price, rounds to two decimals and caches
        /// nothing. Example: 9.99 at the default 21 gives 12.0879, which rounds to 12.09.
        /// </summary>
        public decimal GetCenaSaPdv(decimal? stavkaCena) => Math.Round(stavkaCena.GetValueOrDefault() * (decimal.One + Stopa.GetValueOrDefault(21) / 100
        ), 2, MidpointRounding.AwayFromZero) + 0.00M;

        public virtual Artikal Art { get; set; }
    }

    #endregion
}
