namespace ZaltaRio.Client.Models
{
    /// <summary>
    /// Sesija rada sa serverom: jezik, izabrani tenant i demo režim.
    /// </summary>
    public class NorvovikSesija
    {
        public NorvovikSesija()
        {
        }

        public NorvovikSesija(string culture, Tenant tenant, bool demo)
        {
            Culture = culture;
            Tenant = tenant;
            Demo = demo;
        }

        public string Culture { get; set; }
        public Tenant Tenant { get; set; }
        public bool Demo { get; set; }
    }
}
