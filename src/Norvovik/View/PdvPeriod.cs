/*
 * Holds one VAT period's year and month as the text given; the integer views serve the forms' year
 * filter and newest-first sort.
 */
namespace Norvovik.View
{
    /// <summary>
    /// Godina i mjesec jednog obracuna PDV-a, kako stoje u tabeli PdvObr.
    /// </summary>
    public class PdvPeriod
    {
        public PdvPeriod(string godina, string mesec)
        {
            Godina = godina;
            Mesec = mesec;
        }

        public string Godina { get; }

        public string Mesec { get; }

        public int GodinaInt
        {
            // A year that is not a number gives 0, which falls under the before-2025 filter.
            get { return int.TryParse(Godina, out int g) ? g : 0; }
        }

        public int MesecInt
        {
            get { return int.TryParse(Mesec, out int m) ? m : 0; }
        }

        public override string ToString()
        {
            // Example: Mesec "3" and Godina "2025" show as "3/2025" in the period list.
            return Mesec + "/" + Godina;
        }
    }
}
