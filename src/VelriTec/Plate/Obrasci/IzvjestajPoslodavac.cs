namespace VelriTec.Plate.Obrasci {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "3.0.1221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("IzvjestajPoslodavac", Namespace="urn:IOPD_V1_0.xsd", AnonymousType=true)]
    public class IzvjestajPoslodavac : System.ComponentModel.INotifyPropertyChanged {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _poslodavacPib;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _poslodavacNaziv;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _poslodavacTelefon;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _poslodavacEmail;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _poslodavacPunNaziv;
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Poslodavac-PIB")]
        public string PoslodavacPib {
            get {
                return this._poslodavacPib;
            }
            set {
                if ((this._poslodavacPib == value)) {
                    return;
                }
                if (((this._poslodavacPib == null) 
                            || ((value == null) 
                            || (this._poslodavacPib.Equals(value) != true)))) {
                    this._poslodavacPib = value;
                    this.OnPropertyChanged("PoslodavacPib");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Poslodavac-Naziv")]
        public string PoslodavacNaziv {
            get {
                return this._poslodavacNaziv;
            }
            set {
                if ((this._poslodavacNaziv == value)) {
                    return;
                }
                if (((this._poslodavacNaziv == null) 
                            || ((value == null) 
                            || (this._poslodavacNaziv.Equals(value) != true)))) {
                    this._poslodavacNaziv = value;
                    this.OnPropertyChanged("PoslodavacNaziv");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Poslodavac-Telefon")]
        public string PoslodavacTelefon {
            get {
                return this._poslodavacTelefon;
            }
            set {
                if ((this._poslodavacTelefon == value)) {
                    return;
                }
                if (((this._poslodavacTelefon == null) 
                            || ((value == null) 
                            || (this._poslodavacTelefon.Equals(value) != true)))) {
                    this._poslodavacTelefon = value;
                    this.OnPropertyChanged("PoslodavacTelefon");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Poslodavac-Email")]
        public string PoslodavacEmail {
            get {
                return this._poslodavacEmail;
            }
            set {
                if ((this._poslodavacEmail == value)) {
                    return;
                }
                if (((this._poslodavacEmail == null) 
                            || ((value == null) 
                            || (this._poslodavacEmail.Equals(value) != true)))) {
                    this._poslodavacEmail = value;
                    this.OnPropertyChanged("PoslodavacEmail");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Poslodavac-PunNaziv")]
        public string PoslodavacPunNaziv {
            get {
                return this._poslodavacPunNaziv;
            }
            set {
                if ((this._poslodavacPunNaziv == value)) {
                    return;
                }
                if (((this._poslodavacPunNaziv == null) 
                            || ((value == null) 
                            || (this._poslodavacPunNaziv.Equals(value) != true)))) {
                    this._poslodavacPunNaziv = value;
                    this.OnPropertyChanged("PoslodavacPunNaziv");
                }
            }
        }
    }
}
