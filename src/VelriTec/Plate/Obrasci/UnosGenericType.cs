namespace VelriTec.Plate.Obrasci {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "3.0.1221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:IOPD_V1_0.xsd")]
    public class UnosGenericType : object, System.ComponentModel.INotifyPropertyChanged {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _unosPib;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _unosPrezimeIIme;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<int> _unosOsnovId;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _index;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _unosOsnov;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<System.DateTime> _unosPeriodOd;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<System.DateTime> _unosPeriodDo;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _unosBrutoOsnov;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _unosTeretOsiguranikaPorez;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _unosTeretOsiguranikaPio;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _unosTeretOsiguranikaRfzo;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _unosTeretOsiguranikaZzz;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _unosTeretIsplatiocaPio;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _unosTeretIsplatiocaRfzo;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _unosTeretIsplatiocaZzz;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _unosTeretIsplatiocaFondRada;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            var handler = PropertyChanged;
            if (handler != null) {
                var arguments = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                handler(this, arguments);
            }
        }

        [System.ComponentModel.DescriptionAttribute("PIB lica")]
        [System.ComponentModel.DataAnnotations.RegularExpressionAttribute("[0-9]{13}|[0-9]{8}")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-PIB")]
        public string UnosPib {
            get {
                return this._unosPib;
            }
            set {
                if ((this._unosPib == value)) {
                    return;
                }
                if (((this._unosPib == null) 
                            || ((value == null) 
                            || (this._unosPib.Equals(value) != true)))) {
                    this._unosPib = value;
                    this.OnPropertyChanged("UnosPib");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Prezime i ime lica")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-PrezimeIIme")]
        public string UnosPrezimeIIme {
            get {
                return this._unosPrezimeIIme;
            }
            set {
                if ((this._unosPrezimeIIme == value)) {
                    return;
                }
                if (((this._unosPrezimeIIme == null) 
                            || ((value == null) 
                            || (this._unosPrezimeIIme.Equals(value) != true)))) {
                    this._unosPrezimeIIme = value;
                    this.OnPropertyChanged("UnosPrezimeIIme");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Šifra osnova za obračun u šifarniku")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-OsnovID", IsNullable=true)]
        public System.Nullable<int> UnosOsnovId {
            get {
                return this._unosOsnovId;
            }
            set {
                if ((this._unosOsnovId.Equals(value) != true)) {
                    this._unosOsnovId = value;
                    this.OnPropertyChanged("UnosOsnovId");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Redni broj reda")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Index {
            get {
                return this._index;
            }
            set {
                if ((this._index == value)) {
                    return;
                }
                if (((this._index == null) 
                            || ((value == null) 
                            || (this._index.Equals(value) != true)))) {
                    this._index = value;
                    this.OnPropertyChanged("Index");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Osnov za obračun")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-Osnov")]
        public string UnosOsnov {
            get {
                return this._unosOsnov;
            }
            set {
                if ((this._unosOsnov == value)) {
                    return;
                }
                if (((this._unosOsnov == null) 
                            || ((value == null) 
                            || (this._unosOsnov.Equals(value) != true)))) {
                    this._unosOsnov = value;
                    this.OnPropertyChanged("UnosOsnov");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Početak perioda obračuna")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-PeriodOd", IsNullable=true, DataType="dateTime")]
        public System.Nullable<System.DateTime> UnosPeriodOd {
            get {
                return this._unosPeriodOd;
            }
            set {
                if ((this._unosPeriodOd.Equals(value) != true)) {
                    this._unosPeriodOd = value;
                    this.OnPropertyChanged("UnosPeriodOd");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Kraj period obračuna")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-PeriodDo", IsNullable=true, DataType="dateTime")]
        public System.Nullable<System.DateTime> UnosPeriodDo {
            get {
                return this._unosPeriodDo;
            }
            set {
                if ((this._unosPeriodDo.Equals(value) != true)) {
                    this._unosPeriodDo = value;
                    this.OnPropertyChanged("UnosPeriodDo");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Bruto iznos osnovice za obračun za jednu vrstu prihoda")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-BrutoOsnov", IsNullable=true)]
        public System.Nullable<decimal> UnosBrutoOsnov {
            get {
                return this._unosBrutoOsnov;
            }
            set {
                if ((this._unosBrutoOsnov.Equals(value) != true)) {
                    this._unosBrutoOsnov = value;
                    this.OnPropertyChanged("UnosBrutoOsnov");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Iznos obračunatog poreza na teret osiguranika")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-TeretOsiguranikaPorez", IsNullable=true)]
        public System.Nullable<decimal> UnosTeretOsiguranikaPorez {
            get {
                return this._unosTeretOsiguranikaPorez;
            }
            set {
                if ((this._unosTeretOsiguranikaPorez.Equals(value) != true)) {
                    this._unosTeretOsiguranikaPorez = value;
                    this.OnPropertyChanged("UnosTeretOsiguranikaPorez");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Iznos obračunanog doprinosa za PIO na teret osiguranika")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-TeretOsiguranikaPIO", IsNullable=true)]
        public System.Nullable<decimal> UnosTeretOsiguranikaPio {
            get {
                return this._unosTeretOsiguranikaPio;
            }
            set {
                if ((this._unosTeretOsiguranikaPio.Equals(value) != true)) {
                    this._unosTeretOsiguranikaPio = value;
                    this.OnPropertyChanged("UnosTeretOsiguranikaPio");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Iznos obračunanog doprinosa za RFZO na teret osiguranika")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-TeretOsiguranikaRFZO", IsNullable=true)]
        public System.Nullable<decimal> UnosTeretOsiguranikaRfzo {
            get {
                return this._unosTeretOsiguranikaRfzo;
            }
            set {
                if ((this._unosTeretOsiguranikaRfzo.Equals(value) != true)) {
                    this._unosTeretOsiguranikaRfzo = value;
                    this.OnPropertyChanged("UnosTeretOsiguranikaRfzo");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Iznos obračunanog doprinosa za ZZZ na teret osiguranika")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-TeretOsiguranikaZZZ", IsNullable=true)]
        public System.Nullable<decimal> UnosTeretOsiguranikaZzz {
            get {
                return this._unosTeretOsiguranikaZzz;
            }
            set {
                if ((this._unosTeretOsiguranikaZzz.Equals(value) != true)) {
                    this._unosTeretOsiguranikaZzz = value;
                    this.OnPropertyChanged("UnosTeretOsiguranikaZzz");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Iznos obračunanog doprinosa za PIO na teret isplatioca")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-TeretIsplatiocaPIO", IsNullable=true)]
        public System.Nullable<decimal> UnosTeretIsplatiocaPio {
            get {
                return this._unosTeretIsplatiocaPio;
            }
            set {
                if ((this._unosTeretIsplatiocaPio.Equals(value) != true)) {
                    this._unosTeretIsplatiocaPio = value;
                    this.OnPropertyChanged("UnosTeretIsplatiocaPio");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Iznos obračunanog doprinosa za RFZO na teret isplatioca")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-TeretIsplatiocaRFZO", IsNullable=true)]
        public System.Nullable<decimal> UnosTeretIsplatiocaRfzo {
            get {
                return this._unosTeretIsplatiocaRfzo;
            }
            set {
                if ((this._unosTeretIsplatiocaRfzo.Equals(value) != true)) {
                    this._unosTeretIsplatiocaRfzo = value;
                    this.OnPropertyChanged("UnosTeretIsplatiocaRfzo");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Iznos obračunanog doprinosa za ZZZ na teret isplatioca")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-TeretIsplatiocaZZZ", IsNullable=true)]
        public System.Nullable<decimal> UnosTeretIsplatiocaZzz {
            get {
                return this._unosTeretIsplatiocaZzz;
            }
            set {
                if ((this._unosTeretIsplatiocaZzz.Equals(value) != true)) {
                    this._unosTeretIsplatiocaZzz = value;
                    this.OnPropertyChanged("UnosTeretIsplatiocaZzz");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Iznos obračunanog doprinosa za Fond rada na teret isplatioca")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Unos-TeretIsplatiocaFondRada", IsNullable=true)]
        public System.Nullable<decimal> UnosTeretIsplatiocaFondRada {
            get {
                return this._unosTeretIsplatiocaFondRada;
            }
            set {
                if ((this._unosTeretIsplatiocaFondRada.Equals(value) != true)) {
                    this._unosTeretIsplatiocaFondRada = value;
                    this.OnPropertyChanged("UnosTeretIsplatiocaFondRada");
                }
            }
        }
    }
}
