namespace ZaltaRio.Client.Irms
{
    /// <summary>
    /// Poreski obveznik iz pretrage; TaxpayerId vodi do detalja (api/business-entity/{id}).
    /// </summary>
    public class BusinessEntityResponse
    {
        public int TaxpayerId { get; set; }
        public string IdentificationNumber { get; set; }
        public string FullName { get; set; }
    }
}
