/*
 * Maps the yearly header of the financial statements and the PD return of one firm to the
 * BilansZaglavlje table through Dapper.Contrib. The columns are the ones TaxisContext inserts and
 * updates; Izmijenjena, OdgovornoLicePrezimeIme and BilansStavke are not stored.
 */
using System;
using System.Collections.Generic;
using Dapper.Contrib.Extensions;

namespace Norvovik.Taxis.Model
{
    [Table("BilansZaglavlje")]
    public class BilansZaglavlje
    {
        public BilansZaglavlje()
        {
        }

        /// <summary>
        /// A header for the whole business year: the period runs from 1 January to 31 December and
        /// the statements are dated on its last day, so a new header always has valid dates; the cash
        /// flow method starts as the direct one (0 is no method).
        /// </summary>
        public BilansZaglavlje(int godina)
        {
            Godina = godina;
            DatumOd = new DateTime(godina, 1, 1);
            DatumDo = new DateTime(godina, 12, 31);
            FinansijskiIzvestajSastavljenNaDan = DatumDo;
            MetodaZaIskazOTokovimaGotovine = MetodaTokovaGotovine.DirektnaMetoda;
            Rezident = true;
        }

        [Key]
        public int Id { get; set; }

        public int FirmaId { get; set; }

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

        public MetodaTokovaGotovine MetodaZaIskazOTokovimaGotovine { get; set; }

        public DateTime FinansijskiIzvestajSastavljenNaDan { get; set; }

        public string Adresa { get; set; }

        public string Telefon { get; set; }

        public string KontaktTelefon { get; set; }

        public string KontaktEmail { get; set; }

        public bool Rezident { get; set; }

        /// <summary>
        /// Marks an amended return; it is set on the screen and not stored.
        /// </summary>
        [Write(false)]
        public bool Izmijenjena { get; set; }

        /// <summary>
        /// Surname, a space, then first name, as the returns expect it; null when neither is set,
        /// so callers can fall back to the firm's director.
        /// </summary>
        [Write(false)]
        public string OdgovornoLicePrezimeIme
        {
            get
            {
                if (string.IsNullOrEmpty(OdgovornoLicePrezime) && string.IsNullOrEmpty(OdgovornoLiceIme))
                    return null;
                return ((OdgovornoLicePrezime ?? "") + " " + (OdgovornoLiceIme ?? "")).Trim();
            }
        }

        [Write(false)]
        public IList<BilansStavka> BilansStavke { get; set; }

        public ZaglavljeIzvestaja ToZaglavljeIzvestaja()
        {
            return new ZaglavljeIzvestaja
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
