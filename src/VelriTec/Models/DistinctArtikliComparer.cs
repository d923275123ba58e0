/*
 * Compares Artikli by Id, NazivArtikla, Artikal and SifraKodDobavljaca, for use in operations such
 * as Distinct.
 */
using System.Collections.Generic;

namespace VelriTec.Models
{
	public class DistinctArtikliComparer : IEqualityComparer<Artikli>
	{
		public bool Equals(Artikli x, Artikli y)
		{
			return x.Id == y.Id &&
				   x.NazivArtikla == y.NazivArtikla &&
				   x.Artikal == y.Artikal &&
				   x.SifraKodDobavljaca == y.SifraKodDobavljaca;
		}

		public int GetHashCode(Artikli obj)
		{
			// XORs the same four fields Equals checks, with null strings counted as 0, so equal
			// items get equal hashes.
			return obj.Id.GetHashCode() ^
				   (obj.NazivArtikla?.GetHashCode() ?? 0) ^
				   (obj.Artikal?.GetHashCode() ?? 0) ^
				   (obj.SifraKodDobavljaca?.GetHashCode() ?? 0);
		}
	}
}
