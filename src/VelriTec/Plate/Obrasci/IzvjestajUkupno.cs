using System;
using System.ComponentModel;

namespace VelriTec.Plate.Obrasci {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "3.0.1221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("IzvjestajUkupno", Namespace="urn:IOPD_V1_0.xsd", AnonymousType=true)]
    public class IzvjestajUkupno : System.ComponentModel.INotifyPropertyChanged {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<uint> _ukupnoBrojLica;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Nullable<decimal> _ukupnoBrutoIznos;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private IzvjestajUkupnoTeretOsiguraonika _teretOsiguraonika;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private IzvjestajUkupnoTeretIsplatioca _teretIsplatioca;
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Broj lica za koje se podnosi izvještaj")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Ukupno-BrojLica", IsNullable=true)]
        public System.Nullable<uint> UkupnoBrojLica {
            get {
                return this._ukupnoBrojLica;
            }
            set {
                if ((this._ukupnoBrojLica.Equals(value) != true)) {
                    this._ukupnoBrojLica = value;
                    this.OnPropertyChanged("UkupnoBrojLica");
                }
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Suma svih pojedinačnih bruto iznosa")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Ukupno-BrutoIznos", IsNullable=true)]
        public System.Nullable<decimal> UkupnoBrutoIznos {
            get {
                return this._ukupnoBrutoIznos;
            }
            set {
                if ((this._ukupnoBrutoIznos.Equals(value) != true)) {
                    this._ukupnoBrutoIznos = value;
                    this.OnPropertyChanged("UkupnoBrutoIznos");
                }
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Sume pojedinačnih iznosa koji su na teret osiguranika")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("TeretOsiguraonika")]
        public IzvjestajUkupnoTeretOsiguraonika TeretOsiguraonika {
            get {
                return this._teretOsiguraonika;
            }
            set {
                if ((this._teretOsiguraonika == value)) {
                    return;
                }
                if (((this._teretOsiguraonika == null) 
                            || ((value == null) 
                            || (this._teretOsiguraonika.Equals(value) != true)))) {
                    this._teretOsiguraonika = value;
                    this.OnPropertyChanged("TeretOsiguraonika");
                }
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.Description("Sume pojedinačnih iznosa koji su na teret isplatioca")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("TeretIsplatioca")]
        public IzvjestajUkupnoTeretIsplatioca TeretIsplatioca {
            get {
                return this._teretIsplatioca;
            }
            set {
                if ((this._teretIsplatioca == value)) {
                    return;
                }
                if (((this._teretIsplatioca == null) 
                            || ((value == null) 
                            || (this._teretIsplatioca.Equals(value) != true)))) {
                    this._teretIsplatioca = value;
                    this.OnPropertyChanged("TeretIsplatioca");
                }
            }
        }
    }
}
