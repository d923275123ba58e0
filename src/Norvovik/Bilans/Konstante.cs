/*
 * Holds fixed SQL text for the bilans_arh, bilans_arh_stavka and BilansZaglavlje tables, title
 * strings, and two enums. The SELECT constants rename columns through aliases so result columns
 * carry names such as Id, FirmaId and DatumOd. Each SELECT ends with its table name and a trailing
 * space, so any text appended after it stays separate from that name.
 */
namespace Norvovik.Bilans
{
    public static class Konstante
    {
        /// <summary>
        /// Adds eleven columns to bilans_arh in one statement; SQL Server rejects a second run once
        /// any of these columns already exists.
        /// </summary>
        public const string BILANS_ARH_STRUKTURA2 = "ALTER TABLE dbo.bilans_arh ADD " +
            "Godina nvarchar(4) NULL, " +
            "Datum datetime, " +
            "LiceKojeSastavljaIskazEmail nvarchar(50), " +
            "LiceKojeSastavljaIskazJmbg nvarchar(13), " +
            "LiceKojeSastavljaIskazNaziv nvarchar(50), " +
            "Konsolidovani bit, " +
            "MetodaZaIskazOTokovimaGotovine int, " +
            "OdgovornoLiceIme nvarchar(50), " +
            "OdgovornoLiceJmbg nvarchar(13), " +
            "OdgovornoLicePrezime nvarchar(50), " +
            "TipPromene int";

        public const string BILANS_ZAGLAVLJE = "SELECT Id, FirmaId, BrojZahtjeva, Godina, DatumOd, DatumDo, NazivObveznika, SjedisteObveznika, SifraDjelatnosti, MaticniBroj, " +
            "LiceKojeSastavljaIskazNaziv, LiceKojeSastavljaIskazJmbg, LiceKojeSastavljaIskazEmail, OdgovornoLiceIme, OdgovornoLicePrezime , OdgovornoLiceJmbg, Konsolidovani, TipPromene, " +
            "MetodaZaIskazOTokovimaGotovine, FinansijskiIzvestajSastavljenNaDan " +
            "FROM BilansZaglavlje ";
        /// <summary>
        /// Aliases the snake_case columns so that this query and BILANS_ZAGLAVLJE both return
        /// FirmaId, DatumOd, DatumDo, MaticniBroj and SjedisteObveznika under the same names.
        /// </summary>
        public const string BILANS_ARH_SQL = "SELECT bilans_arh_id AS Id, cp_preduzece_id as FirmaId, fk_kp_kontni_plan_id as KontniPlanId, datum_od as DatumOd, datum_do as DatumDo, name as Naziv, naslov as Naslov, " +
            "maticni_broj as MaticniBroj, sifra_delatnosti as SifraDelatnosti, pib as Pib, naziv as NazivObveznika, vrsta_posla as VrstaPosla, sediste as SjedisteObveznika, Godina FROM bilans_arh ";
        /// <summary>
        /// AOP comes back as RedniBroj and v1 to v4 as Iznos1 to Iznos4, while bilans_arh_id links
        /// each row to its parent bilans_arh record.
        /// </summary>
        public const string BILANS_ARH_STAVKA_SQL = "SELECT bilans_arh_stavka_id as Id, bilans_arh_id as BilansArhId, opis as Opis, AOP as RedniBroj, grupa_racuna as GrupaRacuna, napomena as Napomena, pozicija as Pozicija, " +
            "nivo as Nivo, col1 as Col1, col2 as Col2, col3 as Col3, col4 as Col4, v1 as Iznos1, v2 as Iznos2, v3 as Iznos3, v4 as Iznos4, name as Naziv, naslov as Naslov FROM bilans_arh_stavka ";

        public const string BILANS_STANJA = "BILANS STANJA";
        public const string BILANS_USPEHA = "BILANS USPJEHA";
        public const string STATISTICKI_ANEKS = "Statistički aneks";
        public const string CASH_FLOW_DIRECT = "ISKAZ O TOKOVIMA GOTOVINE - primjenom direktne metode";
        public const string CASH_FLOW_INDIRECT = "ISKAZ O TOKOVIMA GOTOVINE (primjenom indirektne metode)";
    }

    /// <summary>
    /// Explicit numbers keep each member's integer value fixed even if members are reordered or
    /// added.
    /// </summary>
    public enum OblikEnum
    {
        Ad = 0,
        Doo = 1,
        Kd = 2,
        Od = 3,
        Dsd = 4,
        Preduzetnik = 5,
        Ostalo = 6
    }

    public enum VelicinaEnum
    {
        Malo = 0,
        Srednje = 1,
        Veliko = 2
    }
}
