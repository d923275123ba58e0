/*
 * Holds one cost allocation row: amount, account, name, object and description. Each setter uses
 * ObservableObject.SetProperty, which raises change events only when the value actually differs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Norvovik.ViewModel
{
    public class RasporedTroskaViewModel : ObservableObject
    {
        private string _konto;
        private string _naziv;
        private string _objekat;
        private decimal _iznos;
        private string _opis;
        public decimal Iznos
        {
            get { return _iznos; }
            set { SetProperty(ref _iznos, value); }
        }

        /// <summary>
        /// Konto is required and at most 10 characters, and Objekat at most 6. The setters accept
        /// any value, so these limits apply only where a DataAnnotations validator checks the
        /// object.
        /// </summary>
        [MaxLength(10)]
        [Required]
        public string Konto
        {
            get { return _konto; }
            set { SetProperty(ref _konto, value); }
        }

        public string Naziv
        {
            get { return _naziv; }
            set { SetProperty(ref _naziv, value); }
        }

        [MaxLength(6)]
        public string Objekat
        {
            get { return _objekat; }
            set { SetProperty(ref _objekat, value); }
        }

        public string Opis
        {
            get { return _opis; }
            set { SetProperty(ref _opis, value); }
        }
    }
}
