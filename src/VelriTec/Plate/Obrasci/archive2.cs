namespace VelriTec.Plate.Obrasci {
    using System;
    using System.Xml.Serialization;
    using System.Collections.ObjectModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "3.0.1221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("Izvjestaj", Namespace="urn:IOPD_V1_0.xsd", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute("Izvjestaj", Namespace="urn:IOPD_V1_0.xsd")]
    [System.ComponentModel.DescriptionAttribute("Izvejštaj o obračunanim porezima i doprinosima")]
    public class Izvjestaj : object, System.ComponentModel.INotifyPropertyChanged {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private IzvjestajZaglavlje _zaglavlje;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private IzvjestajPoslodavac _poslodavac;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private IzvjestajUkupno _ukupno;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private Collection<UnosGenericType> _pojedinacniObracun;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private IzvjestajDoprinosZbogNezaposljavanjaInvalida _doprinosZbogNezaposljavanjaInvalida;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            var handler = PropertyChanged;
            if (handler != null) {
                var arguments = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                handler(this, arguments);
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Zaglavlje")]
        public IzvjestajZaglavlje Zaglavlje {
            get {
                return this._zaglavlje;
            }
            set {
                if ((object.ReferenceEquals(this._zaglavlje, value) == true)) {
                    return;
                }
                if (((this._zaglavlje == null) 
                            || ((value == null) 
                            || (this._zaglavlje.Equals(value) != true)))) {
                    this._zaglavlje = value;
                    this.OnPropertyChanged("Zaglavlje");
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Poslodavac")]
        public IzvjestajPoslodavac Poslodavac {
            get {
                return this._poslodavac;
            }
            set {
                if ((object.ReferenceEquals(this._poslodavac, value) == true)) {
                    return;
                }
                if (((this._poslodavac == null) 
                            || ((value == null) 
                            || (this._poslodavac.Equals(value) != true)))) {
                    this._poslodavac = value;
                    this.OnPropertyChanged("Poslodavac");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Sume pojedinačnih iznosa")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Ukupno")]
        public IzvjestajUkupno Ukupno {
            get {
                return this._ukupno;
            }
            set {
                if ((object.ReferenceEquals(this._ukupno, value) == true)) {
                    return;
                }
                if (((this._ukupno == null) 
                            || ((value == null) 
                            || (this._ukupno.Equals(value) != true)))) {
                    this._ukupno = value;
                    this.OnPropertyChanged("Ukupno");
                }
            }
        }

        [System.ComponentModel.DescriptionAttribute("Pojedinačni obračun poreza i doprinosa")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlArrayAttribute("PojedinacniObracun")]
        [System.Xml.Serialization.XmlArrayItemAttribute("Unos", Namespace="urn:IOPD_V1_0.xsd")]
        public System.Collections.ObjectModel.Collection<UnosGenericType> PojedinacniObracun {
            get {
                return this._pojedinacniObracun;
            }
            private set {
                if ((object.ReferenceEquals(this._pojedinacniObracun, value) == true)) {
                    return;
                }
                if (((this._pojedinacniObracun == null) 
                            || ((value == null) 
                            || (System.Linq.Enumerable.SequenceEqual(this._pojedinacniObracun, value) != true)))) {
                    this._pojedinacniObracun = value;
                    this.OnPropertyChanged("PojedinacniObracun");
                }
            }
        }
        
        public Izvjestaj() {
            this._pojedinacniObracun = new System.Collections.ObjectModel.Collection<UnosGenericType>();
        }
        
        [System.ComponentModel.DescriptionAttribute("Obračun doprinosa zbog nezapošljavanje invalida")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("DoprinosZbogNezaposljavanjaInvalida")]
        public IzvjestajDoprinosZbogNezaposljavanjaInvalida DoprinosZbogNezaposljavanjaInvalida {
            get {
                return this._doprinosZbogNezaposljavanjaInvalida;
            }
            set {
                if ((object.ReferenceEquals(this._doprinosZbogNezaposljavanjaInvalida, value) == true)) {
                    return;
                }
                if (((this._doprinosZbogNezaposljavanjaInvalida == null) 
                            || ((value == null) 
                            || (this._doprinosZbogNezaposljavanjaInvalida.Equals(value) != true)))) {
                    this._doprinosZbogNezaposljavanjaInvalida = value;
                    this.OnPropertyChanged("DoprinosZbogNezaposljavanjaInvalida");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "3.0.1221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("IzvjestajZaglavlje", Namespace="urn:IOPD_V1_0.xsd", AnonymousType=true)]
    public class IzvjestajZaglavlje : object, System.ComponentModel.INotifyPropertyChanged {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private int _obracunskiPeriodMjesec;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private int _obracunskiPeriod;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private int _obracunskiPeriodGodina;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private bool _tipUnosa;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private IzvjestajZaglavljeOperacija _operacija;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private IzvjestajZaglavljePodnosilac _podnosilac;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private IzvjestajZaglavljeSluzbenik _sluzbenik;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            var handler = PropertyChanged;
            if (handler != null) {
                var arguments = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                handler(this, arguments);
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int ObracunskiPeriodMjesec {
            get {
                return this._obracunskiPeriodMjesec;
            }
            set {
                if ((this._obracunskiPeriodMjesec.Equals(value) != true)) {
                    this._obracunskiPeriodMjesec = value;
                    this.OnPropertyChanged("ObracunskiPeriodMjesec");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ObracunskiPeriodMjesecSpecified {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int ObracunskiPeriod {
            get {
                return this._obracunskiPeriod;
            }
            set {
                if ((this._obracunskiPeriod.Equals(value) != true)) {
                    this._obracunskiPeriod = value;
                    this.OnPropertyChanged("ObracunskiPeriod");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ObracunskiPeriodSpecified {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int ObracunskiPeriodGodina {
            get {
                return this._obracunskiPeriodGodina;
            }
            set {
                if ((this._obracunskiPeriodGodina.Equals(value) != true)) {
                    this._obracunskiPeriodGodina = value;
                    this.OnPropertyChanged("ObracunskiPeriodGodina");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ObracunskiPeriodGodinaSpecified {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public bool TipUnosa {
            get {
                return this._tipUnosa;
            }
            set {
                if ((this._tipUnosa.Equals(value) != true)) {
                    this._tipUnosa = value;
                    this.OnPropertyChanged("TipUnosa");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipUnosaSpecified {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("Operacija")]
        public IzvjestajZaglavljeOperacija Operacija {
            get {
                return this._operacija;
            }
            set {
                if ((object.ReferenceEquals(this._operacija, value) == true)) {
                    return;
                }
                if (((this._operacija == null) 
                            || ((value == null) 
                            || (this._operacija.Equals(value) != true)))) {
                    this._operacija = value;
                    this.OnPropertyChanged("Operacija");
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Podnosilac")]
        public IzvjestajZaglavljePodnosilac Podnosilac {
            get {
                return this._podnosilac;
            }
            set {
                if ((object.ReferenceEquals(this._podnosilac, value) == true)) {
                    return;
                }
                if (((this._podnosilac == null) 
                            || ((value == null) 
                            || (this._podnosilac.Equals(value) != true)))) {
                    this._podnosilac = value;
                    this.OnPropertyChanged("Podnosilac");
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Sluzbenik")]
        public IzvjestajZaglavljeSluzbenik Sluzbenik {
            get {
                return this._sluzbenik;
            }
            set {
                if ((object.ReferenceEquals(this._sluzbenik, value) == true)) {
                    return;
                }
                if (((this._sluzbenik == null) 
                            || ((value == null) 
                            || (this._sluzbenik.Equals(value) != true)))) {
                    this._sluzbenik = value;
                    this.OnPropertyChanged("Sluzbenik");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "3.0.1221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("IzvjestajZaglavljeOperacija", Namespace="urn:IOPD_V1_0.xsd", AnonymousType=true)]
    public class IzvjestajZaglavljeOperacija : object, System.ComponentModel.INotifyPropertyChanged {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _sifra;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _naziv;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            var handler = PropertyChanged;
            if (handler != null) {
                var arguments = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                handler(this, arguments);
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Sifra {
            get {
                return this._sifra;
            }
            set {
                if ((this._sifra == value)) {
                    return;
                }
                if (((this._sifra == null) 
                            || ((value == null) 
                            || (this._sifra.Equals(value) != true)))) {
                    this._sifra = value;
                    this.OnPropertyChanged("Sifra");
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Naziv {
            get {
                return this._naziv;
            }
            set {
                if ((this._naziv == value)) {
                    return;
                }
                if (((this._naziv == null) 
                            || ((value == null) 
                            || (this._naziv.Equals(value) != true)))) {
                    this._naziv = value;
                    this.OnPropertyChanged("Naziv");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "3.0.1221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("IzvjestajZaglavljePodnosilac", Namespace="urn:IOPD_V1_0.xsd", AnonymousType=true)]
    public class IzvjestajZaglavljePodnosilac : object, System.ComponentModel.INotifyPropertyChanged {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _podnosilacPib;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _podnosilacNaziv;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            var handler = PropertyChanged;
            if (handler != null) {
                var arguments = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                handler(this, arguments);
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Podnosilac-PIB")]
        public string PodnosilacPib {
            get {
                return this._podnosilacPib;
            }
            set {
                if ((this._podnosilacPib == value)) {
                    return;
                }
                if (((this._podnosilacPib == null) 
                            || ((value == null) 
                            || (this._podnosilacPib.Equals(value) != true)))) {
                    this._podnosilacPib = value;
                    this.OnPropertyChanged("PodnosilacPib");
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Podnosilac-Naziv")]
        public string PodnosilacNaziv {
            get {
                return this._podnosilacNaziv;
            }
            set {
                if ((this._podnosilacNaziv == value)) {
                    return;
                }
                if (((this._podnosilacNaziv == null) 
                            || ((value == null) 
                            || (this._podnosilacNaziv.Equals(value) != true)))) {
                    this._podnosilacNaziv = value;
                    this.OnPropertyChanged("PodnosilacNaziv");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "3.0.1221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("IzvjestajZaglavljeSluzbenik", Namespace="urn:IOPD_V1_0.xsd", AnonymousType=true)]
    public class IzvjestajZaglavljeSluzbenik : object, System.ComponentModel.INotifyPropertyChanged {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _sluzbenikBrojDokumenta;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private string _sluzbenikPrezimeIIme;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.DateTime _sluzbenikDatumPrijema;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.DateTime _sluzbenikDatumRegistracije;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            var handler = PropertyChanged;
            if (handler != null) {
                var arguments = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                handler(this, arguments);
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Sluzbenik-BrojDokumenta")]
        public string SluzbenikBrojDokumenta {
            get {
                return this._sluzbenikBrojDokumenta;
            }
            set {
                if ((this._sluzbenikBrojDokumenta == value)) {
                    return;
                }
                if (((this._sluzbenikBrojDokumenta == null) 
                            || ((value == null) 
                            || (this._sluzbenikBrojDokumenta.Equals(value) != true)))) {
                    this._sluzbenikBrojDokumenta = value;
                    this.OnPropertyChanged("SluzbenikBrojDokumenta");
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Sluzbenik-PrezimeIIme")]
        public string SluzbenikPrezimeIIme {
            get {
                return this._sluzbenikPrezimeIIme;
            }
            set {
                if ((this._sluzbenikPrezimeIIme == value)) {
                    return;
                }
                if (((this._sluzbenikPrezimeIIme == null) 
                            || ((value == null) 
                            || (this._sluzbenikPrezimeIIme.Equals(value) != true)))) {
                    this._sluzbenikPrezimeIIme = value;
                    this.OnPropertyChanged("SluzbenikPrezimeIIme");
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Sluzbenik-DatumPrijema", DataType="dateTime")]
        public System.DateTime SluzbenikDatumPrijema {
            get {
                return this._sluzbenikDatumPrijema;
            }
            set {
                if ((this._sluzbenikDatumPrijema.Equals(value) != true)) {
                    this._sluzbenikDatumPrijema = value;
                    this.OnPropertyChanged("SluzbenikDatumPrijema");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SluzbenikDatumPrijemaSpecified {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("Sluzbenik-DatumRegistracije", DataType="dateTime")]
        public System.DateTime SluzbenikDatumRegistracije {
            get {
                return this._sluzbenikDatumRegistracije;
            }
            set {
                if ((this._sluzbenikDatumRegistracije.Equals(value) != true)) {
                    this._sluzbenikDatumRegistracije = value;
                    this.OnPropertyChanged("SluzbenikDatumRegistracije");
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SluzbenikDatumRegistracijeSpecified {
            get;
            set;
        }
    }
}
