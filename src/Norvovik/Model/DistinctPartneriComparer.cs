using VelriTec.Models;
using System.Collections.Generic;

namespace Norvovik.Model
{
    public class DistinctPartneriComparer : IEqualityComparer<Partneri>
    {
        /// <summary>
        /// Two partners are equal only when code, name and PIB are all equal.
        /// </summary>
        public bool Equals(Partneri x, Partneri y)
        {
            return x.Partner == y.Partner && x.Naziv == y.Naziv && x.Pib == y.Pib;
        }

        public int GetHashCode(Partneri obj)
        {
            // The hash is built from all three compared fields; a null name or PIB hashes as zero.
            return obj.Partner.GetHashCode() ^ EqualityComparer<object>.Default.GetHashCode(obj.Naziv) ^ EqualityComparer<object>.Default.GetHashCode(obj.Pib);
        }
    }
}
