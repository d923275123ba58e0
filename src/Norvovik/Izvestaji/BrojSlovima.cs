/*
 * Iznos slovima za polje "Slovima" na fakturi: cio dio riječima (crnogorski, bez razmaka, npr.
 * 2534,56 = "dvijehiljadepetstotridesetčetiri") i pare kao xx/100.
 */
using System;

namespace Norvovik.Izvestaji
{
    /// <summary>
    /// Spells an amount for an invoice. The sign becomes "minus ", the whole part is split into
    /// three-digit groups, Grupa spells each group and Oblik picks the noun form that follows it.
    /// The cents come last as xx/100.
    /// </summary>
    public static class BrojSlovima
    {
        private static readonly string[] Jedinice = { "", "jedan", "dva", "tri", "četiri", "pet", "šest", "sedam", "osam", "devet",
            "deset", "jedanaest", "dvanaest", "trinaest", "četrnaest", "petnaest", "šesnaest", "sedamnaest", "osamnaest", "devetnaest" };
        private static readonly string[] Desetice = { "", "", "dvadeset", "trideset", "četrdeset", "pedeset", "šezdeset", "sedamdeset", "osamdeset", "devedeset" };
        private static readonly string[] Stotine = { "", "sto", "dvjesta", "trista", "četiristo", "petsto", "šeststo", "sedamsto", "osamsto", "devetsto" };

        public static string Slovima(decimal iznos)
        {
            string znak = iznos < 0 ? "minus " : "";
            // Rounds to cents first, half away from zero, so 0,005 becomes 0,01 and pare always
            // falls in 0 to 99.
            iznos = Math.Round(Math.Abs(iznos), 2, MidpointRounding.AwayFromZero);
            long cio = (long)Math.Truncate(iznos);
            int pare = (int)((iznos - cio) * 100);

            // Example: 2534,56 gives milijarde 0, milioni 0, hiljade 2, ostatak 534 and pare 56.
            long milijarde = cio / 1000000000;
            long milioni = cio / 1000000 % 1000;
            long hiljade = cio / 1000 % 1000;
            long ostatak = cio % 1000;

            string rijeci = "";
            if (milijarde > 0)
                rijeci += Grupa(milijarde, true) + Oblik(milijarde, "milijarda", "milijarde", "milijardi");
            if (milioni > 0)
                rijeci += Grupa(milioni, false) + Oblik(milioni, "milion", "miliona", "miliona");
            // One thousand is spelled "hiljadu", not "jednahiljada".
            if (hiljade == 1)
                rijeci += "hiljadu";
            else if (hiljade > 0)
                rijeci += Grupa(hiljade, true) + Oblik(hiljade, "hiljada", "hiljade", "hiljada");
            rijeci += Grupa(ostatak, false);
            // Only a whole part of zero leaves this empty, so 0,56 gives "nula i 56/100".
            if (rijeci.Length == 0)
                rijeci = "nula";

            return string.Format("{0}{1} i {2:00}/100", znak, rijeci, pare);
        }

        /// <summary>
        /// Broj od 0 do 999 riječima; zenski daje "jedna" i "dvije" (hiljade, milijarde).
        /// </summary>
        private static string Grupa(long broj, bool zenski)
        {
            long s = broj / 100;
            long d = broj % 100;
            string rez = Stotine[s];
            // Below 20 the rest is a single word; 534 takes the other branch and gives "petsto" +
            // "trideset" + "četiri".
            if (d < 20)
            {
                rez += Jedinica(d, zenski);
            }
            else
            {
                rez += Desetice[d / 10] + Jedinica(d % 10, zenski);
            }
            return rez;
        }

        private static string Jedinica(long j, bool zenski)
        {
            if (zenski && j == 1) return "jedna";
            if (zenski && j == 2) return "dvije";
            return Jedinice[j];
        }

        /// <summary>
        /// Chooses the form by the last two digits. 11 to 14 take the third form; otherwise a final
        /// 1 takes the first and a final 2 to 4 the second. So 21 gives "milion", 22 gives
        /// "miliona" and 12 gives "miliona".
        /// </summary>
        private static string Oblik(long broj, string jedan, string dvaDoCetiri, string ostali)
        {
            long d = broj % 100;
            if (d >= 11 && d <= 14) return ostali;
            if (broj % 10 == 1) return jedan;
            if (broj % 10 >= 2 && broj % 10 <= 4) return dvaDoCetiri;
            return ostali;
        }
    }
}
