/*
 * BindingList that a grid can sort by clicking a column header: the items are ordered by the
 * column's property and the list reports the change with a Reset.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VelriTec
{
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool _sortirano;
        private ListSortDirection _smjer;
        private PropertyDescriptor _osobina;

        public SortableBindingList()
        {
        }

        /// <summary>
        /// ToList copies the input into a new List&lt;T&gt; that the BindingList wraps, so later
        /// changes to the source sequence do not show here; a null sequence throws.
        /// </summary>
        public SortableBindingList(IEnumerable<T> lista)
            : base(lista.ToList())
        {
        }

        protected override bool SupportsSortingCore => true;

        protected override bool IsSortedCore => _sortirano;

        protected override ListSortDirection SortDirectionCore => _smjer;

        protected override PropertyDescriptor SortPropertyCore => _osobina;

        /// <summary>
        /// OrderBy compares the boxed property values with the default comparer, so the values must
        /// implement IComparable or the sort throws. Nulls come first when ascending, and equal
        /// values keep their order because the sort is stable.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            List<T> stavke = Items.ToList();
            stavke = direction == ListSortDirection.Ascending
                ? stavke.OrderBy(x => prop.GetValue(x)).ToList()
                : stavke.OrderByDescending(x => prop.GetValue(x)).ToList();
            // The inner Items list is refilled directly, so no per-item change event fires; only
            // the single Reset below reaches bound grids.
            Items.Clear();
            foreach (T stavka in stavke)
                Items.Add(stavka);

            _osobina = prop;
            _smjer = direction;
            _sortirano = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            _sortirano = false;
            _osobina = null;
        }
    }
}
