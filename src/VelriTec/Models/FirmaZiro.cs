/*
 * Reads up to four bank account and bank-name column pairs from the same Firma table that Firma
 * maps, and converts them into FirmaZiroRacun records. Only non-empty account numbers produce a
 * record, and records are numbered by their order among the filled slots.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models
{
	[Table("Firma")]
	public class FirmaZiro
	{
		[Key]
		[Column("Sifra")]
		public string Sifra { get; set; }
		// prvi ziro racun
		public string ZiroRacun { get; set; }
		// drugi ziro racun
		public string ZiroRacun1 { get; set; }
		// treci ziro racun
		public string ZiroRacun2 { get; set; }
		// cetvrti
		public string ZiroRacun3 { get; set; }
		public string Banka { get; set; }
		public string Banka1 { get; set; }
		public string Banka2 { get; set; }

		public string Banka3 { get; set; }

		/// <summary>
		/// Returns an empty list when all four accounts are empty. Example: if only ZiroRacun1 and
		/// ZiroRacun3 are filled, the results are ZiroRacun1 with Id 1 and ZiroRacun3 with Id 2.
		/// Each record is marked neither foreign-currency nor inactive.
		/// </summary>
		public IEnumerable<FirmaZiroRacun> GetFirmaZiroRacuni(int firmaId)
		{
			List<FirmaZiroRacun> result = new List<FirmaZiroRacun>();
			// Counts only filled slots, so Ids have no gaps when a slot is empty.
			int rb = 1;
			if (!string.IsNullOrEmpty(ZiroRacun))
			{
				FirmaZiroRacun rac = new FirmaZiroRacun()
				{
					Id = rb,
					BrojRacuna = ZiroRacun,
					Devizni = false,
					FirmaId = firmaId,
					NazivBanke = Banka,
					Pasivan = false
				};
				result.Add(rac);
				rb++;
			}
			if (!string.IsNullOrEmpty(ZiroRacun1))
			{
				FirmaZiroRacun rac = new FirmaZiroRacun()
				{
					Id = rb,
					BrojRacuna = ZiroRacun1,
					Devizni = false,
					FirmaId = firmaId,
					NazivBanke = Banka1,
					Pasivan = false
				};
				result.Add(rac);
				rb++;
			}
			if (!string.IsNullOrEmpty(ZiroRacun2))
			{
				FirmaZiroRacun rac = new FirmaZiroRacun()
				{
					Id = rb,
					BrojRacuna = ZiroRacun2,
					Devizni = false,
					FirmaId = firmaId,
					NazivBanke = Banka2,
					Pasivan = false
				};
				result.Add(rac);
				rb++;
			}
			if (!string.IsNullOrEmpty(ZiroRacun3))
			{
				FirmaZiroRacun rac = new FirmaZiroRacun()
				{
					Id = rb,
					BrojRacuna = ZiroRacun3,
					Devizni = false,
					FirmaId = firmaId,
					NazivBanke = Banka3,
					Pasivan = false
				};
				// No increment is needed because no slot follows.
				result.Add(rac);
			}
			return result;
		}
	}

	/// <summary>
	/// Redosled and SifraBanke keep their default values when records come from GetFirmaZiroRacuni.
	/// </summary>
	public class FirmaZiroRacun
	{
		public int Id { get; set; }
		public int? FirmaId { get; set; }
		public string NazivBanke { get; set; }
		public string BrojRacuna { get; set; }
		public int Redosled { get; set; }
		public string SifraBanke { get; set; }
		public bool Pasivan { get; set; }
		public bool Devizni { get; set; }

	}
}
