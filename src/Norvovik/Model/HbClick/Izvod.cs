/*
 * One parsed statement: the header record, the totals record and the item records between them, in
 * file order.
 */
using System.Collections.Generic;

namespace Norvovik.Model.HbClick
{
    public class Izvod
    {
        public IzvodZaglavlje? Zaglavlje { get; set; }
        public IzvodZbir? Zbir { get; set; }

        public IList<IzvodStavka> Stavke { get; set; } = new List<IzvodStavka>();
    }
}
