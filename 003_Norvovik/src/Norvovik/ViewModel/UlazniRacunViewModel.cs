/*
 * An incoming invoice as the article import sees it: the facility it is booked to, the supplier,
 * and its lines, on which PoveziArtikleNaRacun writes the matched article code and price.
 */
using System.Collections.ObjectModel;

namespace Norvovik.ViewModel
{
    public class UlazniRacunViewModel
    {
        public string Objekat { get; set; }
        public string Partner { get; set; }
        public ObservableCollection<StavkeViewModel> Stavke { get; set; } = new ObservableCollection<StavkeViewModel>();
    }
}
