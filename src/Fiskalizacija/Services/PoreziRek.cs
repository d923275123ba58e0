/*
 * Immutable summary of one tax-rate group holding the rate, an optional exemption type, amount,
 * VAT amount, base and line count. All values are set once in the constructor, and instances
 * compare by value.
 */
using Fiskalizacija.Efi;

namespace Fiskalizacija.Services
{
    /// <summary>
    /// Rekapitulacija poreza po stopi
    /// </summary>
    internal class PoreziRek
    {
        public decimal VR { get; }
        public ExemptFromVATSType? EX { get; }
        public decimal Iznos { get; }
        public decimal IznosPdv { get; }
        public decimal Osnovica { get; }
        public int BrojStavki { get; }

        public PoreziRek(decimal vR, ExemptFromVATSType? eX, bool exSpecified, decimal iznos, decimal iznosPdv, decimal osnovica, int brojStavki)
        {
            VR = vR;
            // EX is kept only when a value is present and exSpecified is true; otherwise it stays
            // null. Two summaries that differ only in an unspecified exemption therefore compare
            // equal.
            if (eX.HasValue & exSpecified)
                EX = eX.Value;
            Iznos = iznos;
            IznosPdv = iznosPdv;
            Osnovica = osnovica;
            BrojStavki = brojStavki;
        }

        /// <summary>
        /// Compares all six properties. Decimals compare by value, so 12 and 12.00 count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is PoreziRek other &&
                   VR == other.VR &&
                   EX == other.EX &&
                   Iznos == other.Iznos &&
                   IznosPdv == other.IznosPdv &&
                   Osnovica == other.Osnovica &&
                   BrojStavki == other.BrojStavki;
        }

        public override int GetHashCode()
        {
            // Mixes in the hash of each property that Equals compares, so equal instances hash the
            // same. Unchecked lets the multiplications wrap on overflow instead of throwing.
            unchecked
            {
                int hashCode = -1693608988;
                hashCode = hashCode * -1521134295 + VR.GetHashCode();
                hashCode = hashCode * -1521134295 + EX.GetHashCode();
                hashCode = hashCode * -1521134295 + Iznos.GetHashCode();
                hashCode = hashCode * -1521134295 + IznosPdv.GetHashCode();
                hashCode = hashCode * -1521134295 + Osnovica.GetHashCode();
                hashCode = hashCode * -1521134295 + BrojStavki.GetHashCode();
                return hashCode;
            }
        }
    }
}
