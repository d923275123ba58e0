/*
 * The header of a report as the forms read it. Dapper fills it straight from BilansZaglavlje rows,
 * so each property carries the name of its column; BrojZahtjeva has no column and stays empty
 * unless set.
 */
using System;

namespace Norvovik.Taxis.Model
{
    /// <summary>
    /// Field for field the same set of columns as BilansZaglavlje, plus BrojZahtjeva; a column
    /// added to one class must also be added to the other and to both conversion methods, or the
    /// round trip drops it.
    /// </summary>
    public class ZaglavljeIzvestaja : IZaglavljeIzvestaja
    {
        /// <summary>
        /// The BilansZaglavlje key, copied back by ToBilansZaglavlje so the rebuilt header stands
        /// for the same row.
        /// </summary>
        public int Id { get; set; }

        public int FirmaId { get; set; }

        /// <summary>
        /// ToBilansZaglavlje does not copy this value, so it is lost when the header goes back to
        /// BilansZaglavlje.
        /// </summary>
        public string BrojZahtjeva { get; set; }

        public int Godina { get; set; }

        public DateTime DatumOd { get; set; }

        public DateTime DatumDo { get; set; }

        public string NazivObveznika { get; set; }

        public string SjedisteObveznika { get; set; }

        public string SifraDjelatnosti { get; set; }

        public string MaticniBroj { get; set; }

        public string LiceKojeSastavljaIskazNaziv { get; set; }

        public string LiceKojeSastavljaIskazJmbg { get; set; }

        public string LiceKojeSastavljaIskazEmail { get; set; }

        public string OdgovornoLiceIme { get; set; }

        public string OdgovornoLicePrezime { get; set; }

        public string OdgovornoLiceJmbg { get; set; }

        public bool Konsolidovani { get; set; }

        public TipPromjene TipPromjene { get; set; }

        /// <summary>
        /// Read exactly as stored; nothing here applies the direct-method default that
        /// BilansZaglavlje(int) sets, so a zero column stays zero.
        /// </summary>
        public MetodaTokovaGotovine MetodaZaIskazOTokovimaGotovine { get; set; }

        public DateTime FinansijskiIzvestajSastavljenNaDan { get; set; }

        public string Adresa { get; set; }

        public string Telefon { get; set; }

        public string KontaktTelefon { get; set; }

        public string KontaktEmail { get; set; }

        public bool Rezident { get; set; }

        /// <summary>
        /// Uses the parameterless BilansZaglavlje constructor, so the whole-year date defaults are
        /// not applied and the dates are taken as they stand. Izmijenjena stays false and
        /// BilansStavke stays null, so the caller must attach any lines it wants stored with the
        /// header.
        /// </summary>
        public BilansZaglavlje ToBilansZaglavlje()
        {
            return new BilansZaglavlje
            {
                Id = Id,
                FirmaId = FirmaId,
                Godina = Godina,
                DatumOd = DatumOd,
                DatumDo = DatumDo,
                NazivObveznika = NazivObveznika,
                SjedisteObveznika = SjedisteObveznika,
                SifraDjelatnosti = SifraDjelatnosti,
                MaticniBroj = MaticniBroj,
                LiceKojeSastavljaIskazNaziv = LiceKojeSastavljaIskazNaziv,
                LiceKojeSastavljaIskazJmbg = LiceKojeSastavljaIskazJmbg,
                LiceKojeSastavljaIskazEmail = LiceKojeSastavljaIskazEmail,
                OdgovornoLiceIme = OdgovornoLiceIme,
                OdgovornoLicePrezime = OdgovornoLicePrezime,
                OdgovornoLiceJmbg = OdgovornoLiceJmbg,
                Konsolidovani = Konsolidovani,
                TipPromjene = TipPromjene,
                MetodaZaIskazOTokovimaGotovine = MetodaZaIskazOTokovimaGotovine,
                FinansijskiIzvestajSastavljenNaDan = FinansijskiIzvestajSastavljenNaDan,
                Adresa = Adresa,
                Telefon = Telefon,
                KontaktTelefon = KontaktTelefon,
                KontaktEmail = KontaktEmail,
                Rezident = Rezident
            };
        }
    }
}
