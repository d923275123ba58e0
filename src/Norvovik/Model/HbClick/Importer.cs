/*
 * Parses a fixed-width statement text file into an Izvod: the first line is the header, the last
 * line is the totals, and each line between them is an item. The result is kept in a private
 * field.
 */
using System.IO;

namespace Norvovik.Model.HbClick
{
    public class Importer
    {
        Izvod? _izvod;
        public void ImportFajl(string imeFajla)
        {
            if (!File.Exists(imeFajla))
            {
                return;
            }
            // An empty file throws on the header, and a one-line file uses that line as both
            // header and totals.
            var linije = File.ReadAllLines(imeFajla);
            Izvod result = new Izvod
            {
                Zaglavlje = new Model.HbClick.IzvodZaglavlje(linije[0]),
                Zbir = new Model.HbClick.IzvodZbir(linije[linije.Length - 1])
            };
            for (int i = 1; i < linije.Length-1; ++i)
            {
                result.Stavke.Add(new Model.HbClick.IzvodStavka(linije[i]));
            }
            _izvod = result;

        }
    }
}
