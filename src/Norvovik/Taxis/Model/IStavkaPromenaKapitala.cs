/*
 * Defines a row with ten parallel column groups, numbered 2 through 11, each made of an AOP code,
 * a formula string and a nullable amount, plus the row's description and position.
 */
namespace Norvovik.Taxis.Model
{
    public interface IStavkaPromenaKapitala
    {
        /// <summary>
        /// Members are listed alphabetically, so 10 and 11 come before 2; the AOP, Formula and
        /// Iznos members for column n all share the suffix n.
        /// </summary>
        string AOP10 { get; set; }
        string AOP11 { get; set; }
        string AOP2 { get; set; }
        string AOP3 { get; set; }
        string AOP4 { get; set; }
        string AOP5 { get; set; }
        string AOP6 { get; set; }
        string AOP7 { get; set; }
        string AOP8 { get; set; }
        string AOP9 { get; set; }
        string Formula10 { get; set; }
        string Formula11 { get; set; }
        string Formula2 { get; set; }
        string Formula3 { get; set; }
        string Formula4 { get; set; }
        string Formula5 { get; set; }
        string Formula6 { get; set; }
        string Formula7 { get; set; }
        string Formula8 { get; set; }
        string Formula9 { get; set; }
        decimal? Iznos10 { get; set; }
        decimal? Iznos11 { get; set; }
        decimal? Iznos2 { get; set; }
        decimal? Iznos3 { get; set; }
        decimal? Iznos4 { get; set; }
        decimal? Iznos5 { get; set; }
        decimal? Iznos6 { get; set; }
        decimal? Iznos7 { get; set; }
        decimal? Iznos8 { get; set; }
        decimal? Iznos9 { get; set; }
        string Opis { get; set; }
        string Pozicija { get; set; }
    }
}
