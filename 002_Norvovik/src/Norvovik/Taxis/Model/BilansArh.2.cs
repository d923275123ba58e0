using System;
using System.Collections.Generic;

namespace Norvovik.Taxis.Model
{
    public class BilansArh
    {
        public int Id { get; set; }
        public int? FirmaId { get; set; }
        public int? KontniPlanId { get; set; }
        public string Godina { get; set; }
        public DateTime DatumOd { get; set; }
        public DateTime DatumDo { get; set; }
        public DateTime Datum { get; set; }
        public string Naziv { get; set; }
        public string Naslov { get; set; }
        public string MaticniBroj { get; set; }
        public string SifraDelatnosti { get; set; }
        public string Pib { get; set; }
        public string VrstaPosla { get; set; }
        public string NazivObveznika { get; set; }
        public string SjedisteObveznika { get; set; }
        public bool Konsolidovani { get; set; }
        public string LiceKojeSastavljaIskazEmail { get; set; }
        public string LiceKojeSastavljaIskazJmbg { get; set; }
        public string LiceKojeSastavljaIskazNaziv { get; set; }
        public int MetodaZaIskazOTokovimaGotovine { get; set; }
        public string OdgovornoLiceIme { get; set; }
        public string OdgovornoLiceJmbg { get; set; }
        public string OdgovornoLicePrezime { get; set; }
        public string SifraDjelatnosti { get; set; }
        public int TipPromjene { get; set; }

        public virtual ICollection<BilansArhStavka> BilansArhStavka { get; set; }

        public BilansArh()
        {
            BilansArhStavka = new List<BilansArhStavka>();
        }
    }
}
