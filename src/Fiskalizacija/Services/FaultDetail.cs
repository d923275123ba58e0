namespace Fiskalizacija.Services
{
    public class FaultDetail
    {
        /// <summary>
        /// Error code described in WSDL documents
        /// </summary>
        public int Code { get; set; }
        /// <summary>
        /// Request and response identifiers kept alongside the fault code.
        /// </summary>
        public string RequestUUID { get; set; }
        public string ResponseUUID { get; set; }
    }
}
