/*
 * Plain settable data holder with no logic. Demo and IsNotVatPayer are bool?, so null stays
 * distinct from false. DepositDefault is a decimal and is 0 when not set.
 */
namespace Fiskalizacija.Models
{
    /// <summary>
    /// Podaci za registraciju (ili odjavu) naplatnog uređaja (ENU/TCR).
    /// </summary>
    public class RegisterTcrInput
    {
        public string Pib { get; set; }
        public string BusinessUnitCode { get; set; }
        public string SoftwareCode { get; set; }
        public string SoftwareMaintCode { get; set; }
        public string InternalCode { get; set; }
        public string Description { get; set; }
        public decimal DepositDefault { get; set; }
        public bool? Demo { get; set; }
        public bool? IsNotVatPayer { get; set; }
        public bool StampCertificate { get; set; }
    }
}
