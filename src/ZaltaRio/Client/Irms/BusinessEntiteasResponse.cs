using System.Collections.Generic;

namespace ZaltaRio.Client.Irms
{
    /// <summary>
    /// Stranica rezultata pretrage poreskih obveznika po PIB-u (api/business-entities).
    /// </summary>
    public class BusinessEntiteasResponse
    {
        public IEnumerable<BusinessEntityResponse> Results { get; set; }
    }
}
