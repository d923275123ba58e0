/*
 * Virman collection that notifies listeners when items are added, removed or replaced.
 */
using System.Collections.ObjectModel;

namespace VelriTec.Models
{
    public class VirmanLista : ObservableCollection<Virman>
    {
        public VirmanLista()
        { }
    }
}
