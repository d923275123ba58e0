/*
 * Holds one posting line of a journal entry, mapped to the "NalogaStavka" table. It carries the
 * parent entry's id and type, posting dates, debit and credit amounts, account and partner text,
 * and optional account and partner ids.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Norvovik.Model.PrimaTech
{
    [Table("NalogaStavka")]
    public class StavkaNalogaPrimaTech
    {
        /// <summary>
        /// Starts as Guid.Empty, so a new line has an empty key until one is assigned.
        /// </summary>
        [Key]
        public virtual Guid Id { get; set; } = Guid.Empty;
        public virtual Guid IdNalog { get; set; }
        public virtual int IdVrstaNaloga { get; set; }
        public virtual int Promena { get; set; }
        public virtual string Nalog { get; set; }
        public virtual DateTime Datum { get; set; }
        public virtual DateTime DatumDnevnika { get; set; }
        /// <summary>
        /// Nullable, so a line with no due date keeps null instead of a default date.
        /// </summary>
        public virtual DateTime? DatumValute { get; set; }
        public virtual decimal Duguje { get; set; }
        public virtual decimal Potrazuje { get; set; }
        public virtual string Konto { get; set; }
        public virtual string Partner { get; set; }
        public virtual string Opis { get; set; }
        public virtual string Referenca { get; set; }
        public virtual int IdKonto { get; set; } = 0;
        public virtual string OznakaKonta { get; set; }
        public virtual int Rbr { get; set; } = 0;
        public virtual string Rj { get; set; }
        /// <summary>
        /// Null means no partner record is linked to the line.
        /// </summary>
        public virtual Guid? IdKomitent { get; set; } = null;
    }
}
