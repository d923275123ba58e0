/*
 * Models for calculation documents, one abstract header and two concrete pairs. `Kalkulacija` with
 * `KalkulacijaStavka` maps to `KalkMP0`/`KalkMp`, and `KalkulacijaVp` with `KalkulacijaVpStavka`
 * maps to `Kalk0`/`Kalk`. Each line validates its own input and derives its purchase price,
 * selling price, tax amounts and margin in `Izracunaj`. The `vp` flag selects the variant without
 * embedded tax.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models
{
    /// <summary>
    /// Header columns shared by both calculation tables. It has no table of its own.
    /// </summary>
    public abstract class KalkulacijaBase
    {
        protected KalkulacijaBase()
        {
        }

        [Key]
        [Required]
        [Column("Broj", Order = 1)]
        public int Id { get; set; }
        public string Dokument { get; set; }
        public DateTime? Datum { get; set; }
        public string Partner { get; set; }
        public string BrFakture { get; set; }
        public DateTime? DatumFakture { get; set; }
        public DateTime? Dospece { get; set; }
        public string Objekat { get; set; }

        [Column("U_Objekat")]
        public string UObjekat { get; set; }
        public bool Komision { get; set; }
        public bool Knjizeno { get; set; }
        public decimal? Iznos { get; set; }

        public decimal? IznosZtr { get; set; }
        public string DobavljacZtr { get; set; }
        public string FakturaZtr { get; set; }

        [Column("sif_val")]
        public string SifVal { get; set; }
        public float? Kurs { get; set; }
        public string Konto1 { get; set; }
        public int? Protokol { get; set; }
        public int? Promena { get; set; }
        public bool CeneFazno { get; set; }
        public int? Placanje { get; set; }
        public short? TipkPdv { get; set; }
        public short? TipuPdv { get; set; }
        public decimal? IznosPdv { get; set; }
        public decimal? StopaPdv { get; set; }
        public int? Operater { get; set; }
        public byte? Placeno { get; set; }
        public string Opis { get; set; }
        public decimal? StopaPdv2 { get; set; }
        public decimal? IznosPdv2 { get; set; }
        public decimal? StopaPdv3 { get; set; }
        public decimal? IznosPdv3 { get; set; }
        public virtual string Ikof { get; set; }
        public virtual Promene VrstaPromene { get; set; }
    }

    [Table("KalkMP0")]
    public class Kalkulacija : KalkulacijaBase
    {
        public virtual ICollection<KalkulacijaStavka> Stavke { get; set; } = new List<KalkulacijaStavka>();
    }

    [Table("Kalk0")]
    public class KalkulacijaVp : KalkulacijaBase
    {
        public virtual ICollection<KalkulacijaVpStavka> Stavke { get; set; } = new List<KalkulacijaVpStavka>();
    }

    [Table("Kalk")]
    public class KalkulacijaVpStavka : KalkulacijaStavka
    {
    }

    [Table("KalkMp")]
    public class KalkulacijaStavka 
    {
        /// <summary>
        /// Composite key: `RedBroj` (the line number) comes first, then `Broj` links the line to
        /// its header.
        /// </summary>
        [Key]
        [Column("RedBroj", Order = 1)]
        public int Id { get; set; }

        [Key]
        [Column("Broj", Order = 2)]
        public int KalkulacijaId { get; set; }
        public int? Sifra { get; set; }
        public string Tarifa { get; set; }
        public decimal? Kolicina { get; set; }
        public decimal? FakCena { get; set; }
        public decimal? Rabat { get; set; }
        public decimal? MarzaPr { get; set; }
        public decimal? ZavTrosak { get; set; }
        public decimal? ZavTrosakPr { get; set; }
        
        public decimal? NabCena { get; set; }
        public decimal? Marza { get; set; }

        public decimal? Cena { get; set; }

        public decimal? Taksa { get; set; }
        public decimal? Stopa { get; set; }
        public decimal? Republicki { get; set; }

        [Column("r_izn")]
        public decimal? RIzn { get; set; }

        [Column("pdr_izn")]
        public decimal? PdrIzn { get; set; }
        public bool Knjizeno { get; set; }
        public int? Protokol { get; set; }

        [Column("StopaPDV")]
        public decimal? StopaPdv { get; set; }
        public int? Operater { get; set; }
        public decimal? NCena { get; set; }

        public string Naziv { get; set; }
        public string Jm { get; set; }
        public string Barkod { get; set; }
        public string Artikal { get; set; }
        public decimal? KCena { get; set; }
        public decimal? KKolicina { get; set; }
        public decimal? ProdCenaMag { get; set; }

        public virtual Artikli Artikli { get; set; }

        /// <summary>
        /// Converts a rate added on top of a price into the share of the gross price, as a
        /// percentage. Example: `Stopa` 21 gives 2100 / 121 ≈ 17.355.
        /// </summary>
        [NotMapped]
        public decimal PreracunataStopa => Stopa.GetValueOrDefault() * 100 / (Stopa.GetValueOrDefault() + 100);

        /// <summary>
        /// Gives the same share as a fraction rounded to six places. Example: 21 gives 0.173554,
        /// which `Izracunaj` uses to extract tax from a gross amount.
        /// </summary>
        [NotMapped]
        public decimal PreracunataStopa2 => Math.Round(Stopa.GetValueOrDefault() / (Stopa.GetValueOrDefault() / 100 + 1M) / 100, 6);

        /// <summary>
        /// The multiplier that adds the rate to a net price. Example: 21 gives 1.21.
        /// </summary>
        [NotMapped]
        public decimal StopaPr => Math.Round(Stopa.GetValueOrDefault() / 100 + 1M, 6);

        /// <summary>
        /// Checks the tariff, the invoice price and the item code. Any failure ends in a single
        /// `ValidationException` with a general message. A null `FakCena` passes, because the
        /// lifted comparison with 0 is false.
        /// </summary>
        public void Validiraj()
        {
            List<ValidationResult> errorResults = new List<ValidationResult>();
            if (string.IsNullOrEmpty(Tarifa))
                errorResults.Add(new ValidationResult($"Neispravna Tarifa poreza na artiklu {Sifra} {Naziv}"));
            if (FakCena == 0)
                errorResults.Add(new ValidationResult($"Fakturna Cijena ne sme biti 0 na artiklu {Sifra} {Naziv}"));
            if (Sifra.GetValueOrDefault() == 0)
                errorResults.Add(new ValidationResult("Šifra artikla mora biti uneta"));

            if (errorResults.Count > 0)
                throw new ValidationException("Neispravan red kalkulacije");

        }

        /// <summary>
        /// Fills `NabCena`, possibly `Cena`, `RIzn`, `PdrIzn`, `Marza` and `MarzaPr` from quantity,
        /// invoice price, discount and cost fields. Example (not `vp`): `FakCena` 10, `Kolicina` 5,
        /// `Rabat` 10, `Stopa` 21, `Cena` 0 and no costs give `NabCena` 9.0000, `Cena` 10.89,
        /// `RIzn` 9.45, and `Marza` and `MarzaPr` both 0.
        /// </summary>
        public void Izracunaj(bool vp=false)
        {
            // Without a quantity, the discount is applied to the unit price directly. This stays
            // null if `FakCena` or `Rabat` is null.
            if (Kolicina.GetValueOrDefault() == 0)
            {
                NabCena = FakCena * (decimal.One - Rabat / 100);
            }

            else

            {
                NabCena = Math.Round((FakCena.GetValueOrDefault() * Kolicina.GetValueOrDefault()*(decimal.One-Rabat.GetValueOrDefault()/100 )) / Kolicina.GetValueOrDefault(), 4);
            }

            // Only an explicit 0 triggers this; a null `Cena` is left alone. The derived price
            // adds dependent costs, plus tax outside `vp` mode, and resets the margin fields
            // before they are recomputed below.
            if (Cena == 0)
            {
                Cena = vp ? NabCena + ZavTrosak.GetValueOrDefault() : Math.Round((NabCena.GetValueOrDefault() + ZavTrosak.GetValueOrDefault()) * StopaPr,2);
                Marza = 0;
                MarzaPr = 0;
            }
            var maloprodajna = Kolicina.GetValueOrDefault() * Cena.GetValueOrDefault();
            var nabavnaSaRabatom = Kolicina.GetValueOrDefault() * NabCena.GetValueOrDefault();

            var zavtr = nabavnaSaRabatom * (ZavTrosakPr.GetValueOrDefault() / 100);

            // In `vp` mode `RIzn` is not touched, so it keeps any earlier value.
            if (!vp)
            {
                RIzn = Math.Round(maloprodajna * PreracunataStopa2, 2);
            }

            PdrIzn = Math.Round(nabavnaSaRabatom * (StopaPdv.GetValueOrDefault() / 100),2);

            if (vp)
            {
                Marza = maloprodajna - nabavnaSaRabatom - zavtr;
            }
            else
            {
                Marza = (maloprodajna - RIzn - nabavnaSaRabatom) - zavtr;
            }

            // A zero purchase total would divide by zero, so the margin percent is forced to 0 and
            // the method stops.
            if (nabavnaSaRabatom == 0)
            {
                MarzaPr = 0;
                return;
            }

            MarzaPr = Math.Round(Marza.GetValueOrDefault() * 100 / (nabavnaSaRabatom + zavtr), 2);

            // Margins under one unit in absolute value report 0%. For example, a margin of 0.50 on
            // a cost of 2 computes 25%, which is then dropped to 0.
            if (Math.Abs(Marza.GetValueOrDefault()) < 1) MarzaPr = 0;
        }

    }
}
