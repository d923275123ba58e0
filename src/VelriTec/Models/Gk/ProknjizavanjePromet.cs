/*
 * These classes carry general-ledger postings. A PrometDataModel is one line. A PrometBrDataModel
 * is a journal entry (nalog) header that holds its totals and a list of those lines.
 * PrometBrWsDataModel adds an identifier, a reference and a description. The totals are plain
 * stored properties, separate from Stavke, so whoever fills the lines must also set UkupnoDuguje,
 * UkupnoPotrazuje, Saldo and Stavki to match.
 */
using VelriTec.Models.Fakture;
using System;
using System.Collections.Generic;

namespace VelriTec.Models.Gk
{
    public class PrometDataModel
    {
        /// <summary>
        /// A parameterless constructor lets object initializers and serializers that need one
        /// create instances.
        /// </summary>
        public PrometDataModel() { }
        /// <summary>
        /// Sets 15 properties. Dnevnik stays 0, and ZATV, Izvod, Operater, Ios, Putnik, AcNalog and
        /// Uplata stay null, so callers using this constructor must set those separately.
        /// </summary>
        public PrometDataModel(string nalog, int redBroj, int? analitika, string rJ, string konto, string partner, string dokument, DateTime? datum, int? promena, string opis, decimal? duguje, decimal? potrazuje, DateTime? valuta, DateTime? datumDnevnika, int? protokol)
        {
            Nalog = nalog;
            RedBroj = redBroj;
            Analitika = analitika;
            RJ = rJ;
            Konto = konto;
            Partner = partner;
            Dokument = dokument;
            Datum = datum;
            Promena = promena;
            Opis = opis;
            Duguje = duguje;
            Potrazuje = potrazuje;
            Valuta = valuta;
            DatumDnevnika = datumDnevnika;
            Protokol = protokol;
        }
        public string Nalog { get; set; }
        public int RedBroj { get; set; }
        public int Dnevnik { get; set; }
        public string RJ { get; set; }
        public string Konto { get; set; }
        public string Partner { get; set; }
        public int? Analitika { get; set; } = null;
        public string Dokument { get; set; } = null;
        public DateTime? Datum { get; set; }
        public int? Promena { get; set; }
        public string Opis { get; set; } = null;
        /// <summary>
        /// Duguje and Potrazuje are nullable, so a missing amount (null) stays distinct from an
        /// explicit 0.
        /// </summary>
        public decimal? Duguje { get; set; } = null;
        public decimal? Potrazuje { get; set; } = null;
        public DateTime? Valuta { get; set; } = null;
        public DateTime? DatumDnevnika { get; set; } = null;
        public int? Protokol { get; set; } = null;

        public bool? ZATV { get; set; } = null;
        public string Izvod { get; set; } = null;
        public int? Operater { get; set; } = null;
        public int? Ios { get; set; } = null;
        public string Putnik { get; set; } = null;

        public string AcNalog { get; set; } = null;
        public decimal? Uplata { get; set; } = null;
    }

    public class PrometBrDataModel
    {
        /// <summary>
        /// Members are virtual so PrometBrWsDataModel or proxies can override them.
        /// </summary>
        public virtual string Nalog { get; set; }
        public virtual short Vrsta { get; set; }
        public virtual bool Knjizeno { get; set; }
        public virtual DateTime? DatumNaloga { get; set; }
        public virtual decimal? UkupnoDuguje { get; set; }
        public virtual decimal? UkupnoPotrazuje { get; set; }
        public virtual decimal? Saldo { get; set; }
        public virtual int? Stavki { get; set; }
        /// <summary>
        /// Starts empty, so lines can be added without a null check.
        /// </summary>
        public virtual List<PrometDataModel> Stavke { get; set; } = new List<PrometDataModel>();
    }

    public class PrometBrWsDataModel : PrometBrDataModel
    {
        public virtual string IdNalog { get; set; }
        public virtual string Referenca { get; set; }
        public virtual string Opis { get; set; }
    }
}
