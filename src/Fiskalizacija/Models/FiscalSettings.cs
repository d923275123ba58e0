/*
 * Holds the fiscal identity used when issuing bills: business unit, operator, TCR and tax number.
 * It also holds software codes, a default deposit, demo and VAT-payer flags and an optional
 * validity window. The four identity codes can be passed to the constructor. Software codes can be
 * set through the setter methods, which reject null, or directly through the public properties,
 * which do not.
 */
using System;

namespace Fiskalizacija.Models
{
    /// <summary>
    /// Fiscal Settings
    /// </summary>
    public class FiscalSettings
    {
        public FiscalSettings()
        {

        }

        /// <summary>
        /// Stores the arguments as given, with no checks, so null or empty values are accepted.
        /// </summary>
        public FiscalSettings(string businessUnitCode, string operaterCode, string tcrCode, string pib)
        {
            BusinessUnitCode=businessUnitCode;
            OperaterCode=operaterCode;
            TcrCode=tcrCode;
            Pib=pib;
        }
        /// <summary>
        /// Fiscal settings description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Software code
        /// </summary>
        public string SoftwareCode { get; set; }
        public string SoftwarePrCode { get; set; }
        public string SoftwareMaintCode { get; set; }
        /// <summary>
        /// Bussines unit code
        /// Identifikator poslovnog prostora
        /// </summary>
        public string BusinessUnitCode { get; set; }
        /// <summary>
        /// Operater code
        /// </summary>
        public string OperaterCode { get; set; }
        /// <summary>
        /// TCR code
        /// </summary>
        public string TcrCode { get; set; }
        /// <summary>
        /// Pib
        /// </summary>
        public string Pib { get; set; }
        /// <summary>
        /// Particulacy for pib - Indetification of object 
        /// </summary>
        public string Objekat { get; set; }
        public string Kasa { get; set; }
        public decimal DepositDefault { get; set; }
        public bool? IsNotVatPayer { get; set; }
        public bool? Demo { get; set; }
        public DateTime? ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }

        /// <summary>
        /// Sets only SoftwareCode, so SoftwarePrCode and SoftwareMaintCode keep their earlier
        /// values. An empty string passes the null check.
        /// </summary>
        public void SetSoftwareCode(string softwareCode)
        {
            if (softwareCode == null)
                throw new ArgumentNullException(nameof(softwareCode));
            SoftwareCode = softwareCode;
        }

        /// <summary>
        /// All three arguments are checked before any property is assigned. A null in any one of
        /// them therefore throws and leaves all three codes unchanged.
        /// </summary>
        public void SetSoftware(string softwareCode, string softwarePrCode, string softwareMaintCode)
        {
            if (softwareCode == null)
                throw new ArgumentNullException(nameof(softwareCode));
            if (softwarePrCode == null)
                throw new ArgumentNullException(nameof(softwarePrCode));
            if (softwareMaintCode == null)
                throw new ArgumentNullException(nameof(softwareMaintCode));
            SoftwareCode = softwareCode;
            SoftwarePrCode = softwarePrCode;
            SoftwareMaintCode = softwareMaintCode;
        }
    }
}
