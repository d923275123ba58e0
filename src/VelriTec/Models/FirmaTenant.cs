/*
 * Links a company to a tenant through their two keys.
 */
using System;

namespace VelriTec.Models
{
	public class FirmaTenant
	{
		public int FirmaId { get; set; }
		public Guid TenantId { get; set; }
		public virtual Firma Firma { get; set; }
		public virtual Tenant Tenant { get; set; }
	}
}
