/*
 * A plain record of settable properties: a key, a start date and an optional end date, three
 * flags, company, unit and operator codes, a year and a company id. Clone makes a field-by-field
 * copy of all of them except Id.
 */
using Norvovik.Util;
using System;

namespace Norvovik.Model.PrimaTech
{
    /// <summary>
    /// All members are virtual, so a subclass can override any of them, including Clone.
    /// </summary>
    public class Apps
    {
        public virtual int Id { get; set; }
        public virtual string ApUser { get; set; }

        public virtual Guid? AppKey { get; set; }
        public virtual DateTime StartDate { get; set; }
        public virtual DateTime? EndDate { get; set; }
        public virtual bool IsActive { get; set; }
        /// <summary>
        /// IsActive and Aktivan are separate flags, and nothing here keeps them in step, so they
        /// can disagree.
        /// </summary>
        public virtual bool Aktivan { get; set; }
        public virtual bool Migracija { get; set; }
        public virtual string CompanyName { get; set; }
        public virtual string CompanyAddress { get; set; }
        public virtual string VATNumber { get; set; }
        public virtual string BusinessUnitCode { get; set; }
        public virtual string SoftwareCode { get; set; }
        public virtual string TCRCode { get; set; }
        public virtual string OperatorName { get; set; }
        public virtual string OperatorCode { get; set; }
        public virtual int Godina { get; set; }
        public virtual int IdFirma { get; set; }

        /// <summary>
        /// Id is not copied, so the clone keeps the default 0 and stands as a new record.
        /// </summary>
        public virtual Apps Clone()
        {
            // Every copied property is a value type or a string, so the copy shares no mutable
            // object with the source, and later edits to either one leave the other unchanged.
            return new Apps
            {
                ApUser = this.ApUser,
                AppKey = this.AppKey,
                StartDate = this.StartDate,
                EndDate = this.EndDate,
                IsActive = this.IsActive,
                Aktivan = this.Aktivan,
                Migracija = this.Migracija,
                CompanyName = this.CompanyName,
                CompanyAddress = this.CompanyAddress,
                VATNumber = this.VATNumber,
                BusinessUnitCode = this.BusinessUnitCode,
                SoftwareCode = this.SoftwareCode,
                TCRCode = this.TCRCode,
                OperatorName = this.OperatorName,
                OperatorCode = this.OperatorCode,
                Godina = this.Godina,
                IdFirma = this.IdFirma
            };
        }
    }
}
