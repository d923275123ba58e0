/*
 * Declares a report line with position, ordinal, account group, formula, note, bold setting and
 * four nullable amount columns.
 */
namespace Norvovik.Taxis.Model
{
    public interface IStavkaIzvestaja
    {
        string BoldProperties { get; set; }
        string Formula { get; set; }
        string GrupaRacuna { get; set; }
        decimal? Iznos1 { get; set; }
        decimal? Iznos2 { get; set; }
        decimal? Iznos3 { get; set; }
        decimal? Iznos4 { get; set; }
        string Napomena { get; set; }
        string Pozicija { get; set; }
        string RedniBroj { get; set; }
    }
}
