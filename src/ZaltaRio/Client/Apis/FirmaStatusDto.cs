/*
 * Firm status for a tenant: name, place, a message, pib, whether it is active, its Dug amount and
 * an optional ValidanDo date.
 */
using System;
namespace ZaltaRio.Client.Apis
{
    public class FirmaStatusDto
    {
        public string TenantId { get; set; }

        public string FirmaNaziv { get; set; }

        public string FirmaMesto { get; set; }

        public string Poruka { get; set; }

        public string Pib { get; set; }

        public bool Aktivna { get; set; }

        public decimal Dug { get; set; }

        public DateTime? ValidanDo { get; set; }

    }
}
