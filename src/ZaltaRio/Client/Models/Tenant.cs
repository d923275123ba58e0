namespace ZaltaRio.Client.Models
{
    /// <summary>
    /// Tenant (firma) na serveru; Id je GUID u obliku teksta.
    /// </summary>
    public class Tenant
    {
        public Tenant()
        {
        }

        public Tenant(string id, string name, bool aktivan, string pib)
        {
            Id = id;
            Name = name;
            Aktivan = aktivan;
            Pib = pib;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public bool Aktivan { get; set; }
        public string Pib { get; set; }
    }
}
