/*
 * Holds one business partner's editable fields as plain strings with no validation: code, name,
 * place, address, tax number, bank account, VAT number and cost account. Every setter raises
 * PropertyChanged after assigning, so bound views refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Norvovik.ViewModel
{
    public class PartnerViewModel : INotifyPropertyChanged
    {
        private string _sifra;
        private string _naziv;
        private string _mesto;
        private string _adresa;
        private string _pib;
        private string _ziroRacun;
        private string _pdvBroj;
        private string _kontoTroska;

        public string Sifra
        {
            get { return _sifra; }
            set
            {
                _sifra = value;
                OnPropertyChanged("Sifra");
            }
        }

        public string Naziv
        {
            get { return _naziv; }
            set
            {
                _naziv = value;
                OnPropertyChanged("Naziv");
            }
        }

        public string Mesto
        {
            get { return _mesto; }
            set
            {
                _mesto = value;
                OnPropertyChanged("Mesto");
            }
        }

        public string Adresa
        {
            get { return _adresa; }
            set
            {
                _adresa = value;
                OnPropertyChanged("Adresa");
            }
        }

        public string Pib
        {
            get { return _pib; }
            set
            {
                _pib = value;
                OnPropertyChanged("Pib");
            }
        }

        public string ZiroRacun
        {
            get { return _ziroRacun; }
            set
            {
                _ziroRacun = value;
                OnPropertyChanged("ZiroRacun");
            }
        }

        public string KontoTroska
        {
            get { return _kontoTroska; }
            set
            {
                _kontoTroska = value;
                OnPropertyChanged("KontoTroska");
            }
        }

        public string PdvBroj
        {
            get { return _pdvBroj; }
            set
            {
                _pdvBroj = value;
                OnPropertyChanged("PdvBroj");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Setters pass their names explicitly; a call without an argument gets the caller's member
        /// name through CallerMemberName. The event fires even when the new value equals the old
        /// one, and nothing is raised when no handler is attached.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
