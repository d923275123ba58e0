// IOPPD (urn:IOPD_V1_0.xsd) elements; the element names follow the Izvjestaj data set that 011 fills them from.
namespace VelriTec.Plate.Obrasci {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("IzvjestajUkupnoTeretOsiguraonika", Namespace="urn:IOPD_V1_0.xsd", AnonymousType=true)]
    public class IzvjestajUkupnoTeretOsiguraonika : System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Backing field of TeretOsiguraonikaPorez. The serializer reads the public property
        /// instead, and since the element is declared IsNullable=true, null is written as a nil
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _teretOsiguraonikaPorez;
        
        /// <summary>
        /// Holds TeretOsiguraonikaPio, which is null until set, like the other three fields of this
        /// class.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _teretOsiguraonikaPio;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _teretOsiguraonikaRfzo;
        
        /// <summary>
        /// Holds TeretOsiguraonikaZzz. Nothing in this class ties the four amounts to each other or
        /// to a total.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _teretOsiguraonikaZzz;
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            // Runs after the field has changed, so handlers read the new value. Each setter of the
            // four amounts goes through it, so a subclass can override it to see every change.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Porez na teret osiguranika")]
        [System.Xml.Serialization.XmlElementAttribute("TeretOsiguraonika-Porez", IsNullable=true)]
        public System.Nullable<decimal> TeretOsiguraonikaPorez {
            // Read by the XmlSerializer for the element TeretOsiguraonika-Porez. The dashed name
            // comes from the attribute, because a C# identifier cannot hold the dash.
            get {
                return this._teretOsiguraonikaPorez;
            }
            set {
                // Nullable Equals treats two nulls as equal and otherwise compares the decimal
                // values. Re-setting 120.50 when 120.50 is held, or null when null is held, stores
                // nothing and raises no event.
                if ((this._teretOsiguraonikaPorez.Equals(value) != true)) {
                    this._teretOsiguraonikaPorez = value;
                    // Passes the property name, not the element name TeretOsiguraonika-Porez, so
                    // handlers must compare against C# names.
                    this.OnPropertyChanged("TeretOsiguraonikaPorez");
                }
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Doprinos za PIO na teret osiguranika")]
        [System.Xml.Serialization.XmlElementAttribute("TeretOsiguraonika-PIO", IsNullable=true)]
        public System.Nullable<decimal> TeretOsiguraonikaPio {
            get {
                return this._teretOsiguraonikaPio;
            }
            set {
                if ((this._teretOsiguraonikaPio.Equals(value) != true)) {
                    this._teretOsiguraonikaPio = value;
                    this.OnPropertyChanged("TeretOsiguraonikaPio");
                }
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Doprinos za RFZO na teret osiguranika")]
        [System.Xml.Serialization.XmlElementAttribute("TeretOsiguraonika-RFZO", IsNullable=true)]
        public System.Nullable<decimal> TeretOsiguraonikaRfzo {
            get {
                return this._teretOsiguraonikaRfzo;
            }
            set {
                // Decimal equality ignores trailing zeros. Changing 80.0 to 80.00 is not a change,
                // so the field keeps 80.0 and the XML shows that scale.
                if ((this._teretOsiguraonikaRfzo.Equals(value) != true)) {
                    this._teretOsiguraonikaRfzo = value;
                    this.OnPropertyChanged("TeretOsiguraonikaRfzo");
                }
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Doprinos za ZZZ na teret osiguranika")]
        [System.Xml.Serialization.XmlElementAttribute("TeretOsiguraonika-ZZZ", IsNullable=true)]
        public System.Nullable<decimal> TeretOsiguraonikaZzz {
            get {
                return this._teretOsiguraonikaZzz;
            }
            set {
                if ((this._teretOsiguraonikaZzz.Equals(value) != true)) {
                    this._teretOsiguraonikaZzz = value;
                    this.OnPropertyChanged("TeretOsiguraonikaZzz");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("IzvjestajUkupnoTeretIsplatioca", Namespace="urn:IOPD_V1_0.xsd", AnonymousType=true)]
    public class IzvjestajUkupnoTeretIsplatioca : System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Backing field of TeretIsplatiocaPio. This class mirrors
        /// IzvjestajUkupnoTeretOsiguraonika, with the same null handling and notification, but has
        /// a FondRada amount in place of the tax amount.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _teretIsplatiocaPio;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _teretIsplatiocaRfzo;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _teretIsplatiocaZzz;
        
        /// <summary>
        /// Holds TeretIsplatiocaFondRada, the fourth amount, which has no counterpart in the class
        /// for the insured.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _teretIsplatiocaFondRada;
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            // Each of the two classes has its own PropertyChanged event, so a listener on one does
            // not hear changes to the other.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Doprinos za PIO na teret isplatioca")]
        [System.Xml.Serialization.XmlElementAttribute("TeretIsplatioca-PIO", IsNullable=true)]
        public System.Nullable<decimal> TeretIsplatiocaPio {
            // Serialized as TeretIsplatioca-PIO. A null value still produces the element, marked
            // nil, rather than leaving it out.
            get {
                return this._teretIsplatiocaPio;
            }
            set {
                // Only a value that differs from the stored one is stored and announced, and that
                // includes a change from null to 0, because 0 and null are not equal.
                if ((this._teretIsplatiocaPio.Equals(value) != true)) {
                    this._teretIsplatiocaPio = value;
                    this.OnPropertyChanged("TeretIsplatiocaPio");
                }
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Doprinos za RFZO na teret isplatioca")]
        [System.Xml.Serialization.XmlElementAttribute("TeretIsplatioca-RFZO", IsNullable=true)]
        public System.Nullable<decimal> TeretIsplatiocaRfzo {
            get {
                return this._teretIsplatiocaRfzo;
            }
            set {
                if ((this._teretIsplatiocaRfzo.Equals(value) != true)) {
                    this._teretIsplatiocaRfzo = value;
                    this.OnPropertyChanged("TeretIsplatiocaRfzo");
                }
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Doprinos za ZZZ na teret isplatioca")]
        [System.Xml.Serialization.XmlElementAttribute("TeretIsplatioca-ZZZ", IsNullable=true)]
        public System.Nullable<decimal> TeretIsplatiocaZzz {
            get {
                return this._teretIsplatiocaZzz;
            }
            set {
                if ((this._teretIsplatiocaZzz.Equals(value) != true)) {
                    this._teretIsplatiocaZzz = value;
                    // Raised after the field holds the new value, under the property name
                    // TeretIsplatiocaZzz.
                    this.OnPropertyChanged("TeretIsplatiocaZzz");
                }
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Doprinos za Fond rada na teret isplatioca")]
        [System.Xml.Serialization.XmlElementAttribute("TeretIsplatioca-FondRada", IsNullable=true)]
        public System.Nullable<decimal> TeretIsplatiocaFondRada {
            get {
                return this._teretIsplatiocaFondRada;
            }
            set {
                // Follows the same compare-then-store rule as the other setters. Decimal
                // comparison ignores scale, so 0.00 over 0 is no change.
                if ((this._teretIsplatiocaFondRada.Equals(value) != true)) {
                    this._teretIsplatiocaFondRada = value;
                    this.OnPropertyChanged("TeretIsplatiocaFondRada");
                }
            }
        }
    }
}
