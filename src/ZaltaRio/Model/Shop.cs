/*
 * Holds one shop's company, location, tax and till details plus a decimal deposit as a bindable
 * model. Each property setter stores the value in its private backing field, then calls
 * OnPropertyChanged with the property's name so listeners such as data-bound views can reread it.
 * No validation or equality check is done, so every assignment raises the event, even an unchanged
 * value.
 */
using System;
using System.ComponentModel;

namespace ZaltaRio.Model
{
    /// <summary>
    /// Serializable marks the instance fields, the backing fields below included, for runtime
    /// serialization; DataObject marks the type as a data source for designer tools.
    /// </summary>
    [Serializable]
    [DataObject]
    public class Shop : INotifyPropertyChanged
    {
        private string _companyName;
        private string _companyAddress;
        private string _shopName;
        private string _shopAddress;
        private string _phoneNumber;
        private string _taxNumber;
        private string _businessUnitCode;
        private string _tcrCode;
        private string _operaterCode;
        private string _city;
        private string _kasa;
        private string _objekat;
        /// <summary>
        /// Decimal keeps money amounts exact in base ten, so 0.1 + 0.2 gives exactly 0.3.
        /// </summary>
        private decimal _depozit;

        public string CompanyName { get => _companyName;
            set 
            { 
                _companyName = value;
                // The literal must match the property name exactly, because listeners match on it;
                // renaming a property without its literal leaves bound views stale, and this holds
                // for every setter.
                OnPropertyChanged("CompanyName");
            } 
        }
        public string CompanyAddress { get => _companyAddress;
            set
            {
                _companyAddress = value;
                OnPropertyChanged("CompanyAddress");
            } 
        }
        public string City
        {
            get => _city; set
            {
                _city = value;
                OnPropertyChanged("City");
            }   }
        public string ShopName
        {
            get => _shopName; set
            {
                _shopName = value;
                OnPropertyChanged("ShopName");
            }
        }
        public string ShopAddress
        {
            get => _shopAddress; set
            {
                _shopAddress = value;
                OnPropertyChanged("ShopAddress");
            }
        }
        public string PhoneNumber
        {
            get => _phoneNumber; set
            {
                _phoneNumber = value;
                OnPropertyChanged("PhoneNumber");
            }
        }
        public string TaxNumber
        {
            get => _taxNumber; set
            {
                _taxNumber = value;
                OnPropertyChanged("TaxNumber");
            }
        }
        public string BusinessUnitCode
        {
            get => _businessUnitCode; set
            {
                _businessUnitCode = value;
                OnPropertyChanged("BusinessUnitCode");
            }
        }
        public string TcrCode
        {
            get => _tcrCode; set
            {
                _tcrCode = value;
                OnPropertyChanged("TcrCode");
            }
        }
        public string OperaterCode
        {
            get => _operaterCode; set
            {
                _operaterCode = value;
                OnPropertyChanged("OperaterCode");
            }
        }
        public string Kasa
        {
            get => _kasa; set
            {
                _kasa = value;
                OnPropertyChanged("Kasa");
            }
        }
        public string Objekat
        {
            get => _objekat;
            set
            {
                _objekat = value;
                OnPropertyChanged("Objekat");
            }
        }
        public decimal Depozit
        {
            get => _depozit;
            set
            {
                _depozit = value;
                OnPropertyChanged("Depozit");
            }
        }

        private void OnPropertyChanged(string ime)
        {
            // PropertyChanged is null until something subscribes, so this check lets properties be
            // set before any binding attaches without a NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(ime));
            }
        }

        /// <summary>
        /// Raised only through OnPropertyChanged, always with this instance as the sender.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
