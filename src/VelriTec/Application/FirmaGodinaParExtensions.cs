/*
 * Adds extension-method syntax for parsing a string into a FirmaGodinaPar; every check and failure
 * on bad or null input is left to FirmaGodinaPar.Parse.
 */
namespace VelriTec.Application
{
    public static class FirmaGodinaParExtensions
    {
        /// <summary>
        /// "šifra-godina" kao FirmaGodinaPar (FirmaGodinaPar.Parse).
        /// </summary>
        public static FirmaGodinaPar ParseFirmaGodina(this string fg)
        {
            return FirmaGodinaPar.Parse(fg);
        }
    }
}
