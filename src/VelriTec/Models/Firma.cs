/*
 * Maps a company row from the Firma table, keyed by the string Sifra rather than Id, with related
 * bank accounts and year records. The Memorandum image is loaded from the file path in Slika only
 * after PrikazSlika has switched display on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;

namespace VelriTec.Models
{
	[Table("Firma")]
	public class Firma
	{
		public int Id { get; set; }

		[Key]
		public string Sifra { get; set; }
		[Column("Firma")]
		public string Naziv { get; set; }
		public string Mesto { get; set; }
		public string Adresa { get; set; }
		public string Telefon { get; set; }
		public string Fax { get; set; }
		public string Pib { get; set; }
		[Column("RegBroj")]
		public string Pdv { get; set; }
		[Column("email")]
		public string Email { get; set; }
		public string Slika { get; set; }
		/// <summary>
		/// Starts false, so Memorandum returns null until PrikazSlika() or PrikazSlika(true) is
		/// called.
		/// </summary>
		private bool _prikazSlika;
		public void PrikazSlika(bool prikaz = true)
		{
			_prikazSlika = prikaz;
		}
		/// <summary>
		/// Reads the whole file at the Slika path on every get; returns null when Slika is null,
		/// display is off or the file does not exist.
		/// </summary>
		public byte[] Memorandum
		{
			get
			{
				if (Slika != null)
				{
					try
					{
						if (!_prikazSlika)
						{
							return null;
						}
						if (File.Exists(Slika))
						{
							return File.ReadAllBytes(Slika);
						}
					}
					catch (Exception e)
					{
						// Any read error is written to the console and then rethrown to the
						// caller.
						Console.WriteLine(e);
						throw;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Starts as an empty list, so a new Firma never has null collections.
		/// </summary>
		public virtual IList<FirmaZiroRacun> ZiroRacuni { get; set; } = new List<FirmaZiroRacun>();
		public virtual ICollection<Godine> Godine { get; set; } = new List<Godine>();

	}
}
