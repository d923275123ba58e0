using Dapper.Contrib.Extensions;

namespace Norvovik.Taxis.Model
{
    [Table("BilansStavkaObracunAmortizacije")]
    public class BilansStavkaObracunAmortizacije : IStavkaPromenaKapitala
    {
        public string AOP10 { get; set; }
        public string AOP11 { get; set; }
        public string AOP2 { get; set; }
        public string AOP3 { get; set; }
        public string AOP4 { get; set; }
        public string AOP5 { get; set; }
        public string AOP6 { get; set; }
        public string AOP7 { get; set; }
        public string AOP8 { get; set; }
        public string AOP9 { get; set; }
        public int BilansZaglavljeId { get; set; }
        public string Formula10 { get; set; }
        public string Formula11 { get; set; }
        public string Formula2 { get; set; }
        public string Formula3 { get; set; }
        public string Formula4 { get; set; }
        public string Formula5 { get; set; }
        public string Formula6 { get; set; }
        public string Formula7 { get; set; }
        public string Formula8 { get; set; }
        public string Formula9 { get; set; }
        [Key]
        public int Id { get; set; }
        public decimal? Iznos10 { get; set; }
        public decimal? Iznos11 { get; set; }
        public decimal? Iznos2 { get; set; }
        public decimal? Iznos3 { get; set; }
        public decimal? Iznos4 { get; set; }
        public decimal? Iznos5 { get; set; }
        public decimal? Iznos6 { get; set; }
        public decimal? Iznos7 { get; set; }
        public decimal? Iznos8 { get; set; }
        public decimal? Iznos9 { get; set; }
        public string Opis { get; set; }
        public string Pozicija { get; set; }
        public int Tip { get; set; }
    }
}
