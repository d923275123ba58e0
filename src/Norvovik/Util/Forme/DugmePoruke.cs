/*
 * Pairs a button caption with the DialogResult that the message window returns when that button is
 * pressed. Both values are fixed at construction.
 */
using System.Windows.Forms;

namespace Norvovik.Util.Forme
{
    /// <summary>
    /// Dugme u prozoru poruke: tekst na dugmetu i rezultat koji prozor vraća.
    /// </summary>
    public sealed class DugmePoruke
    {
        public DugmePoruke(string tekst, DialogResult rezultat)
        {
            Tekst = tekst;
            Rezultat = rezultat;
        }

        public string Tekst { get; }

        public DialogResult Rezultat { get; }
    }
}
