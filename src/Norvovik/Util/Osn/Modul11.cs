/*
 * Control digit check (modulo 11) of a tax number: the 8-digit PIB of a company (weights 8..2 on
 * the first seven digits) or the 13-digit personal number used as PIB (weights 7..2, 7..2 on the
 * first twelve). The control digit is 11 minus the remainder of the weighted sum, and 0 when that
 * gives 10 or 11; the last digit of the number must equal it.
 */
using System.Linq;

namespace Norvovik.Util.Osn
{
    public static class Modul11
    {
        private static readonly int[] TeziniPib = { 8, 7, 6, 5, 4, 3, 2 };

        private static readonly int[] TeziniJmbg = { 7, 6, 5, 4, 3, 2, 7, 6, 5, 4, 3, 2 };

        /// <summary>
        /// True kad je kontrolna cifra ispravna. kontrola je izračunata kontrolna cifra, ili -1
        /// kad broj nema 8 ili 13 cifara.
        /// </summary>
        public static bool ValidirajPIB(string pib, out int kontrola)
        {
            kontrola = -1;
            string broj = (pib ?? "").Trim();
            if (!broj.All(c => c >= '0' && c <= '9'))
                return false;
            int[] tezini = broj.Length == 8 ? TeziniPib : broj.Length == 13 ? TeziniJmbg : null;
            if (tezini == null)
                return false;

            int zbir = 0;
            for (int i = 0; i < tezini.Length; i++)
                zbir += (broj[i] - '0') * tezini[i];
            kontrola = 11 - zbir % 11;
            if (kontrola > 9)
                kontrola = 0;
            return kontrola == broj[broj.Length - 1] - '0';
        }
    }
}
