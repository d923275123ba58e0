/*
 * Declares a report header, covering period, year, taxpayer and responsible persons, the
 * consolidation flag, change type and cash-flow method, together with two enums whose Description
 * texts GetEnumDescription can read.
 */
using System;
using System.ComponentModel;
using Norvovik.Taxis.Obrasci;

namespace Norvovik.Taxis.Model
{
    public interface IZaglavljeIzvestaja
    {
        string BrojZahtjeva { get; set; }
        int Godina { get; set; }
        DateTime DatumOd { get; set; }
        DateTime DatumDo { get; set; }
        string NazivObveznika { get; set; }
        string SjedisteObveznika { get; set; }
        string SifraDjelatnosti { get; set; }
        string MaticniBroj { get; set; }
        string LiceKojeSastavljaIskazNaziv { get; set; }
        string LiceKojeSastavljaIskazJmbg { get; set; }
        string LiceKojeSastavljaIskazEmail { get; set; }
        string OdgovornoLiceIme { get; set; }
        string OdgovornoLicePrezime { get; set; }
        string OdgovornoLiceJmbg { get; set; }
        bool Konsolidovani { get; set; }
        TipPromjene TipPromjene { get; set; }
        MetodaTokovaGotovine MetodaZaIskazOTokovimaGotovine { get; set; }
        DateTime FinansijskiIzvestajSastavljenNaDan { get; set; }
    }

    /// <summary>
    /// Values start at 1, so default(MetodaTokovaGotovine), which is 0, has no member, and its
    /// description lookup yields an empty string.
    /// </summary>
    public enum MetodaTokovaGotovine
    {
        [Description("Direktna metoda")]
        DirektnaMetoda = 1,
        [Description("Indirektna metoda")]
        IndirektnaMetoda = 2
    }

    /// <summary>
    /// Each value after Nema takes its number from T_TipPromjene, whose members run 0 to 5 in
    /// declaration order. Casting between the two enums by integer therefore keeps matching names,
    /// and Nema is 0 like T_TipPromjene.Nema.
    /// </summary>
    public enum TipPromjene
    {
        [Description("")]
        Nema = 0,
        [Description("Statusna promjena")]
        StatusnaPromjena = (int)T_TipPromjene.StatusnaPromjena,
        [Description("Stečaj")]
        Stecaj = (int)T_TipPromjene.Stecaj,
        [Description("Likvidacija")]
        Likvidacija = (int)T_TipPromjene.Likvidacija,
        [Description("Novoosnovani")]
        Novoosnovani = (int)T_TipPromjene.Novoosnovani,
        [Description("Novokonsolidovani")]
        Novokonsolidovani = (int)T_TipPromjene.Novokonsolidovani
    }
}
