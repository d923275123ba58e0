// IOPPD (urn:IOPD_V1_0.xsd) elements; the element names follow the Izvjestaj data set that 011 fills them from.
namespace VelriTec.Plate.Obrasci {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("IzvjestajDoprinosZbogNezaposljavanjaInvalida", Namespace="urn:IOPD_V1_0.xsd", AnonymousType=true)]
    public class IzvjestajDoprinosZbogNezaposljavanjaInvalida : System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Backing field of UkupanBrojZaposlenih. The XmlSerializer writes the public property, not
        /// this field, and because of IsNullable=true a null here goes out as an element marked
        /// xsi:nil.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<int> _ukupanBrojZaposlenih;
        
        /// <summary>
        /// Holds BrojZaposlenihInvalida. Like every field of this class, it stays null until its
        /// setter stores a different value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<int> _brojZaposlenihInvalida;
        
        /// <summary>
        /// Holds Stopa. Being a decimal, it keeps the scale it was set with, and that scale shows
        /// in the XML text.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _stopa;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _osnovica;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _iznos;
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            // Called only after the field is written, so a handler that reads the property sees
            // the new value. With no subscriber, the null-conditional call does nothing. The
            // setters pass the property name, such as UkupanBrojZaposlenih, so handlers never see
            // the XML element name.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Ukupan broj zaposlenih")]
        [System.Xml.Serialization.XmlElementAttribute("UkupanBrojZaposlenih", IsNullable=true)]
        public System.Nullable<int> UkupanBrojZaposlenih {
            get {
                return this._ukupanBrojZaposlenih;
            }
            set {
                // Nullable Equals counts two nulls as equal and otherwise compares the values.
                // Setting the same number or null again therefore stores nothing and raises no
                // event.
                if ((this._ukupanBrojZaposlenih.Equals(value) != true)) {
                    this._ukupanBrojZaposlenih = value;
                    this.OnPropertyChanged("UkupanBrojZaposlenih");
                }
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Broj zaposlenih invalida")]
        [System.Xml.Serialization.XmlElementAttribute("BrojZaposlenihInvalida", IsNullable=true)]
        public System.Nullable<int> BrojZaposlenihInvalida {
            get {
                return this._brojZaposlenihInvalida;
            }
            set {
                if ((this._brojZaposlenihInvalida.Equals(value) != true)) {
                    this._brojZaposlenihInvalida = value;
                    this.OnPropertyChanged("BrojZaposlenihInvalida");
                }
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Stopa doprinosa")]
        [System.Xml.Serialization.XmlElementAttribute("Stopa", IsNullable=true)]
        public System.Nullable<decimal> Stopa {
            get {
                return this._stopa;
            }
            set {
                // Decimal equality ignores scale. With Stopa at 10.0, setting 10.00 counts as
                // equal, so the field keeps 10.0 and that is what the XML shows.
                if ((this._stopa.Equals(value) != true)) {
                    this._stopa = value;
                    this.OnPropertyChanged("Stopa");
                }
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Osnovica doprinosa")]
        [System.Xml.Serialization.XmlElementAttribute("Osnovica", IsNullable=true)]
        public System.Nullable<decimal> Osnovica {
            get {
                return this._osnovica;
            }
            set {
                // The same rule holds for Osnovica: if it holds 1500, setting 1500.00 leaves 1500
                // stored and raises nothing.
                if ((this._osnovica.Equals(value) != true)) {
                    this._osnovica = value;
                    this.OnPropertyChanged("Osnovica");
                }
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Iznos doprinosa")]
        [System.Xml.Serialization.XmlElementAttribute("Iznos", IsNullable=true)]
        public System.Nullable<decimal> Iznos {
            get {
                return this._iznos;
            }
            set {
                // Iznos is stored as given; this class does not compute it from Stopa and
                // Osnovica.
                if ((this._iznos.Equals(value) != true)) {
                    this._iznos = value;
                    this.OnPropertyChanged("Iznos");
                }
            }
        }
    }
}
