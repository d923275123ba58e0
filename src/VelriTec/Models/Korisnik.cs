/*
 * Stores a user record keyed by a string Id, with a tenant id, contact details, an optional
 * inactive flag and its permissions. The length attributes limit each text field.
 */
using VelriTec.Domain;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace VelriTec.Models
{
	public class Korisnik: IEntity<string>
	{
		[StringLength(40), Key]
		public string Id { get; set; }
		[StringLength(40)]
		public string TenantId { get; set; }
		[StringLength(40)]
		public string UserName { get; set; }
		[StringLength(50)]
		public string Email { get; set; }
		[StringLength(15)]
		public string Ime { get; set; }
		[StringLength(15)]
		public string Prezime { get; set; }
		[StringLength(40)]
		public string Telefon { get; set; }
		public bool? Pasivan { get; set; }
		/// <summary>
		/// Starts as an empty list, so permissions can be added to a new user without a null check.
		/// </summary>
		public virtual ICollection<KorisnikDozvola> Dozvole { get; set; } = new List<KorisnikDozvola>();


	}
}
