/*
 * Holds one business partner's record: a Guid id, a long partner number, name, address, tax and
 * bank details, a rebate percentage, a number of days to the due date and a type id. Every
 * property is virtual and can be overridden.
 */
using System;

namespace Norvovik.Model.PrimaTech
{
    public class Komitent
    {
        /// <summary>
        /// IdApp, Id and KomitentId are three separate identifiers, and nothing in this class ties
        /// them together.
        /// </summary>
        public virtual int IdApp { get; set; }
        public virtual Guid Id { get; set; }
        public virtual long KomitentId { get; set; }
        public virtual string Naziv { get; set; }
        public virtual string Grad { get; set; }
        public virtual string Adresa { get; set; }
        public virtual string Pib { get; set; }
        public virtual string RegPdv { get; set; }
        public virtual string Email { get; set; }
        public virtual string TelFax { get; set; }
        public virtual string Banka { get; set; }
        public virtual string ZR { get; set; }
        public virtual decimal RabatProcenat { get; set; }
        public virtual int BrojDanaValute { get; set; }
        public virtual int IdTipKomitenta { get; set; }
    }
}
