/*
 * Settings of one store and its company: names, addresses, contacts, tax number, unit, TCR,
 * internal and software codes, deposit default and validity start.
 */
using System;
using Newtonsoft.Json;

namespace ZaltaRio.Client.Apis
{
    public class StoreSettingDto
    {
        public string CompanyName { get; set; }

        public string CompanyAddress { get; set; }

        public string CompanyTown { get; set; }

        public string StoreName { get; set; }

        public string StoreOwner { get; set; }

        public string StoreAddress { get; set; }

        public string Email { get; set; }

        public string Mobile { get; set; }

        public string TaxNumber { get; set; }

        public string BusinessUnitCode { get; set; }

        public string TcrCode { get; set; }

        public string InternalCode { get; set; }

        public string SoftwareCode { get; set; }

        public decimal DepositDefault { get; set; }

        /// <summary>
        /// Nullable flags, so an absent value stays distinct from false.
        /// </summary>
        public bool? Demo { get; set; }

        public bool? IsNotVatPayer { get; set; }

        /// <summary>
        /// Not nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime ValidFrom { get; set; }

        public string OperaterCode { get; set; }
    }
}
