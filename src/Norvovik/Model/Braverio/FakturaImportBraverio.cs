/*
 * Imported invoice header stored in the AgFaktureImportBraverio table, with its lines in Stavke;
 * SetDokument fills the prefix, partner and document number from InvNumb.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Norvovik.Model.Braverio
{
    [Table("AgFaktureImportBraverio")]
    public class FakturaImportBraverio
    {
        public int Id { get; set; }

        public int Autonumli { get; set; }

        public string Tourop { get; set; }

        public DateTime InvDate { get; set; }

        public string InvType { get; set; }

        public int InvNumb { get; set; }

        /// <summary>
        /// The default is taken at construction: today's date at midnight, while DatumImporta gets
        /// the current time.
        /// </summary>
        public DateTime DatumFakture { get; set; } = DateTime.Today;

        public decimal TotalAmount { get; set; }

        public decimal IznosNorvovik { get; set; }

        public string Prefix { get; set; }

        public string Partner { get; set; }

        public int Broj { get; set; }

        public string Dokument { get; set; }

        /// <summary>
        /// Objekat of the invoice lines; the header is always posted under "40" as well.
        /// </summary>
        [NotMapped]
        public string Objekat { get; set; } = "40";

        /// <summary>
        /// The internal setter lets only code in this assembly change the flag.
        /// </summary>
        public bool Import { get; internal set; }

        public DateTime DatumImporta { get; set; } = DateTime.Now;

        public List<FakturaImportBraverioStavka> Stavke { get; set; } = new List<FakturaImportBraverioStavka>();

        public void SetDokument(string prefix, string partner)
        {
            Prefix = prefix;
            // Pads InvNumb to at least four digits after the prefix: prefix KP with 37 gives
            // KP0037, with 12345 gives KP12345, so InvNumb must be set before the call.
            Dokument = String.Format("{0}{1:0000}", prefix, InvNumb);
            Partner = partner;
        }
    }
}
