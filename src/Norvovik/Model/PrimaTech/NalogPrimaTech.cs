/*
 * Turns one order and its postings into a PrometBrWsDataModel. The header gets rounded debit and
 * credit totals, a balance and a posting count. Each posting is mapped to a PrometDataModel,
 * falling back to the order's reference and text when its own are null. A second pass renumbers
 * the postings, gives them the order date and blanks partner and analytics for the listed account
 * prefixes. A null posting list gives zero totals and null Stavki and Stavke.
 */
using VelriTec.Models.Gk;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Norvovik.Model.PrimaTech
{
    /// <summary>
    /// Mapped to table "Nalog" through the Table attribute; IdNalog is a string key.
    /// </summary>
    [Table("Nalog")]
    public class NalogPrimaTech
    {
        public virtual int IdApp { get; set; }
        [Key]
        public virtual string IdNalog { get; set; }
        public virtual string Nalog { get; set; }
        public virtual int? IdObjekat { get; set; }
        public virtual int Rbr { get; set; }
        public virtual DateTime Datum { get; set; }
        public virtual DateTime? DatumFakture { get; set; }
        public virtual DateTime? DatumValute { get; set; }
        public virtual string Referenca { get; set; }
        public virtual string Opis { get; set; }
        public virtual int IdVrstaNaloga { get; set; }
        /// <summary>
        /// Cast to short for the result's Vrsta, while each posting keeps its own Promena.
        /// </summary>
        public virtual int Promena { get; set; }
        public virtual IList<StavkaNalogaPrimaTech> StavkeNaloga { get; set; }

        public PrometBrWsDataModel ToPrometBrDataModel()
        {
            // Saldo is taken from the unrounded sums and only then rounded, so it can differ from
            // UkupnoDuguje minus UkupnoPotrazuje by a cent. For example, debits of 1.015 and
            // credits of 0.005 round to 1.02 and 0.00, yet Saldo is 1.010 rounded to 1.01. Each
            // posting's Valuta is the order's DatumValute, and Knjizeno is always true.
            var prom = new PrometBrWsDataModel()
            {
                Nalog = this.Nalog,
                IdNalog = this.IdNalog,
                Referenca = this.Referenca,
                Opis = this.Opis,
                DatumNaloga = this.Datum,
                Vrsta = (short)this.Promena,
                Knjizeno = true,
                UkupnoDuguje = decimal.Round((StavkeNaloga?.Sum(s => s.Duguje)) ?? 0, 2),
                UkupnoPotrazuje = decimal.Round((StavkeNaloga?.Sum(s => s.Potrazuje)) ?? 0, 2),
                Saldo = decimal.Round(StavkeNaloga == null ? 0 : StavkeNaloga.Sum(s => s.Duguje) - StavkeNaloga.Sum(s => s.Potrazuje), 2),
                Stavki = this.StavkeNaloga?.Count,
                Stavke = this.StavkeNaloga?.Select(s => new PrometDataModel()
                {
                    Nalog = this.Nalog,
                    RedBroj = s.Rbr,
                    Konto = s.Konto,
                    Partner = s.Partner,
                    Datum = s.Datum,
                    Dokument = s.Referenca ?? this.Referenca,
                    Opis = s.Opis ?? this.Opis,
                    Duguje = s.Duguje,
                    Potrazuje = s.Potrazuje,
                    Promena = s.Promena,
                    DatumDnevnika = s.DatumDnevnika,
                    RJ = s.Rj,
                    Valuta = this.DatumValute
                }).ToList()
            };
            // Overwrites Rbr and DatumDnevnika from the mapping above: postings are renumbered
            // 1..n in list order and all take the order date.
            var i = 1;
            foreach (var stavka in prom.Stavke ?? Enumerable.Empty<PrometDataModel>())
            {
                stavka.DatumDnevnika = prom.DatumNaloga;
                stavka.RedBroj = i++;

                // For accounts starting with these two digits, the partner and analytics are
                // cleared. A Konto shorter than two characters, or null, throws in Substring.
                var sintetike = new List<string>() { "24", "45", "27", "47" };
                if (sintetike.Contains(stavka.Konto.Substring(0, 2)))
                {
                    stavka.Partner = null;
                    stavka.Analitika = null;
                }
            }

            // Stavke entries are changed in place by the loop, so the returned object already
            // holds the renumbered and blanked postings.
            return prom;
        }
    }
}
