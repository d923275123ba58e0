/*
 * Stores each line's values exactly as assigned; nothing here derives totals, tax or discount from
 * other fields, so callers must keep them consistent. Nine properties raise PropertyChanged
 * through OnPropertyChanged from their setters, while Id, Unit, the unit prices, Rebate,
 * RebateReducing, PriceBeforeVat, VatRate and ExemptFromVat are plain auto-properties, so a bound
 * view sees their new values only when it rereads them.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Norvovik.ViewModel
{
    public class StavkeViewModel : INotifyPropertyChanged
    {
        public int Id { get; set; }

        private string _name;
        public string Name
        {
            get => _name;
            // Raises the event on every assignment, even when the new value equals the old one.
            set
            {
                _name = value;
                OnPropertyChanged();
            }
        }
        private string _code;
        public string Code
        {
            get => _code;
            set
            {
                _code = value;
                OnPropertyChanged();
            }
        }
        private string _artikal;
        public string Artikal
        {
            get => _artikal;
            set
            {
                _artikal = value;
                OnPropertyChanged();
            }
        }
        private string _tarifa;
        public string Tarifa
        {
            get => _tarifa;
            set
            {
                _tarifa = value;
                OnPropertyChanged();
            }
        }

        private int _sifra;
        public int Sifra
        {
            get => _sifra;
            set
            {
                _sifra = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// From here on, properties without a backing field send no change notice.
        /// </summary>
        public string Unit { get; set; }
        private decimal _quantity;
        public decimal Quantity
        {
            get => _quantity;
            set
            {
                _quantity = value;
                OnPropertyChanged();
            }
        }

        public decimal UnitPriceBeforeVat { get; set; }
        public decimal UnitPriceAfterVat { get; set; }
        /// <summary>
        /// Rebate and VatRate are nullable, so unlike the other amounts they can hold no value at
        /// all.
        /// </summary>
        public decimal? Rebate { get; set; }
        public bool RebateReducing { get; set; }
        public decimal PriceBeforeVat { get; set; }
        public decimal? VatRate { get; set; }
        private decimal? _vatAmount;
        public decimal? VatAmount
        {
            get => _vatAmount;
            set
            {
                _vatAmount = value;
                OnPropertyChanged();
            }
        }

        private decimal _priceAfterVat;
        public decimal PriceAfterVat
        {
            get => _priceAfterVat;
            set
            {
                _priceAfterVat = value;
                OnPropertyChanged();
            }
        }
        public string ExemptFromVat { get; set; }
        private decimal _cena;
        public decimal Cena
        {
            get => _cena;
            set
            {
                _cena = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills propertyName with the calling setter's name, so setting Quantity
        /// raises an event for "Quantity"; with no subscribers the null-conditional call does
        /// nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "") => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
