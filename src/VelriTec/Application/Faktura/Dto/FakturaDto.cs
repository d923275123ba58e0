/*
 * Holds an invoice header with its customer, company and line items as plain settable properties.
 * Defaults mean a new instance already has a date, zero amounts, fixed codes and an empty line
 * list.
 */
using System;
using System.Collections.Generic;
using VelriTec.Application.Sifarnici.Dto;

namespace VelriTec.Application.Faktura.Dto
{
    public class FakturaDto
    {
        public int Id { get; set; }
        public string Dokument { get; set; }
        /// <summary>
        /// Evaluated at construction, so each instance gets its creation time; Valuta is not
        /// derived from Datum or Dana here.
        /// </summary>
        public DateTime? Datum { get; set; } = DateTime.Now;
        public Int16? Dana { get; set; } = 0;
        public DateTime? Valuta { get; set; }
        public string Partner { get; set; } = "000";
        public decimal? Iznos { get; set; } = 0.0M;
        public int? Placanje { get; set; } = 1;
        public string Objekat { get; set; }
        public int? Protokol { get; set; } = 0;
        public bool Knjizeno { get; set; } = false;
        /// <summary>
        /// 225 falls in the 220–228 band that PromeneListe puts into FakturePromene.
        /// </summary>
        public int? Promena { get; set; } = 225;
        public string Naslov { get; set; }
        public string TekstPre { get; set; }
        public string TekstPosle { get; set; }
        public string NacinOtpreme { get; set; }
        public string Opis { get; set; }
        public Int16? TipkPdv { get; set; } = 1;
        public Int16? TipuPdv { get; set; } = 1;
        public string Putnik { get; set; }
        public virtual KupacDto Kupac { get; set; }
        public virtual FirmaDto Firma { get; set; }
        /// <summary>
        /// Starts empty so callers can add lines without a null check.
        /// </summary>
        public virtual ICollection<FakturaStavkaDto> Stavke { get; set; } = new List<FakturaStavkaDto>();
    }
}
