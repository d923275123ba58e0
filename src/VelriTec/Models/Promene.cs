/*
 * Maps the table "VrstePromena": a short key, a name, several nullable flags, and the numbering
 * settings Duzina and Prefiks. DajDokument uses those two settings to build the document number
 * that follows a given previous number.
 */
using System;
using System.Text.RegularExpressions;

namespace VelriTec.Models {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("VrstePromena")]
    public class Promene {
       

        [Key]
        [Column("Promena")]
        public short Id { get; set; }

        [Column("OpisPromene")]
        public string Naziv { get; set; }

        public string Ui { get; set; }

        [Column("KnjigaPDV")]
        public bool? Pdv { get; set; }

        [Column("KnjigaTK")]
        public bool? Tk { get; set; }

        [Column("KFinansijsko")]
        public bool? Fin { get; set; }

        public bool? Interni { get; set; }

        public short? Duzina { get; set; }

        public string Prefiks { get; set; }

        /// <summary>
        /// For example, with Prefiks "R" and Duzina 6, br "R00041" strips no characters (Prefiks
        /// length - 1 = 0), reduces to "00041", parses as 41 and increments to 42, giving "R" +
        /// "00042" = "R00042". With objekat "01", the prefix becomes "01-R", which pads to 2
        /// characters and gives "01-R42".
        /// </summary>
        public string DajDokument(string br, string objekat = null)
        {
            // A null br skips parsing, so the result carries the number 1.
            var idDec = 1L;
            var duzina = this.Duzina ?? 6;
            var prfx = "";
            
            if (br != null)
            {
                // Only the text after the first '-' is kept. For "A-B-C", dok becomes "B".
                var dd = br.Split('-');
                var dok = br;
                if (dd.Length > 1) dok = dd[1];

                duzina = this.Duzina ?? 6;
                // This removes Prefiks.Length - 1 leading characters, capped at the string length
                // so Substring does not throw. A null Prefiks makes the check false.
                if (this.Prefiks?.Length > 0) dok = dok.Substring(Math.Min(this.Prefiks.Length - 1, dok.Length));

                // All non-digit characters are dropped. Without this, any leftover letters would
                // make TryParse fail and restart the count.
                dok = Regex.Replace(dok, "[^0-9]", "");

                // If parsing fails, the sequence starts again from 1.
                if (long.TryParse(dok, out idDec)) idDec++;
                else idDec = 1;
            }

            // This writes "" back into Prefiks on the entity itself, so a null Prefiks is replaced
            // as a side effect of the call.
            if (string.IsNullOrEmpty(this.Prefiks)) this.Prefiks = "";
            prfx = this.Prefiks;
            if (!string.IsNullOrEmpty(objekat))
            {
                prfx = objekat + "-" + this.Prefiks;
            }

            // If the prefix is as long as the width or longer, the number is not padded.
            return prfx + idDec.ToString().PadLeft(Math.Max(duzina - prfx.Length, 0), '0');
        }
    }
}
