namespace ZaltaRio.Client.Irms
{
    /// <summary>
    /// Detalji poreskog obveznika: naziv, sjedište, adresa i kontakt.
    /// </summary>
    public class BusinessEntityDetailsResponse
    {
        public string FullName { get; set; }
        public string City { get; set; }
        public string Address { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
    }
}
