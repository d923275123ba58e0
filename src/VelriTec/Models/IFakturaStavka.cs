/*
 * The shape of an invoice line item: price with and without VAT, rate and tariff, two discounts,
 * quantity, amount, and article, account and store codes. Also an enumeration of partner account
 * kinds.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VelriTec.DapperEx;
using VelriTec.Domain;
using VelriTec.Models.NorvovikSys;
using VelriTec.Models.Fakture;

namespace VelriTec.Models
{
    public interface IFakturaStavka
    {
        /// <summary>
        /// Cena is nullable but CenaSaPdv is not, so an item can hold a VAT-inclusive price without
        /// a base price.
        /// </summary>
        decimal? Cena { get; set; }
        decimal CenaSaPdv { get; set; }
        int FakturaId { get; set; }
        int Id { get; set; }
        decimal? Iznos { get; set; }
        decimal? Kolicina { get; set; }
        string Opis { get; set; }
        decimal? Rabat { get; set; }
        decimal? RabatEx { get; set; }
        int RedBroj { get; set; }
        int? Sifra { get; set; }
        decimal? Stopa { get; set; }
        string Tarifa { get; set; }
        string Artikal { get; set; }
        string Konto { get; set; }
        string Objekat { get; set; }

    /// <summary>
    /// Takes the price as a parameter instead of reading Cena, so a caller can price a value other
    /// than the stored one. The result is non-nullable even for a null input.
    /// </summary>
    decimal GetCenaSaPdv( decimal? stavkaCena);
    }

    /// <summary>
    /// Values start at 1, so default(TipKontaPartnera), which is 0, matches no named member.
    /// </summary>
    public enum TipKontaPartnera
    {
        Roba       = 1,
        Kupac      = 2,
        /// <summary>Konto troška koji dobavljač ima na ulaznim računima.</summary>
        DobavljacRacun = 3,
        Dobavljac  = 4,
        Trosak     = 5,
        Prihod     = 6
    }
}
