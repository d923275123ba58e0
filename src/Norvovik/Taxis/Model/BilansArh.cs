/*
 * Describes one archived balance sheet: the filer, the responsible persons, the reporting period
 * and its line items. Header data sits in flat properties, while the BilansArhStavka collection
 * holds the rows, each pointing back here through BilansArhId and its BilansArh property.
 */
using System;
using System.Collections.Generic;

namespace Norvovik.Taxis.Model
{
    public class BilansArh
    {
        public int Id { get; set; }
        /// <summary>
        /// Both ids are nullable, so an archive can exist with FirmaId or KontniPlanId unset.
        /// </summary>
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

        /// <summary>
        /// The constructor creates an empty list, so items can be added to a new archive without a
        /// null check.
        /// </summary>
        public BilansArh()
        {
            BilansArhStavka = new List<BilansArhStavka>();
        }

    }
}
