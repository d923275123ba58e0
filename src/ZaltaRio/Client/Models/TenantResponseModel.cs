/*
 * Holds the answer to a tenant lookup by name: whether it succeeded, the TenantId and the Name.
 */
namespace ZaltaRio.Client.Models
{
    /// <summary>
    /// Odgovor multi-tenancy/tenants/by-name.
    /// </summary>
    public class TenantResponseModel
    {
        public bool Success { get; set; }
        public string TenantId { get; set; }
        public string Name { get; set; }
    }
}
