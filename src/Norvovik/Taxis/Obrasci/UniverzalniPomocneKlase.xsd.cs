namespace Norvovik.Taxis.Obrasci {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class T_Zaglavlje : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string brojIskazaField;
        
        private string godinaField;
        
        private System.DateTime datumOdField;
        
        private System.DateTime datumDoField;
        
        private string nazivObveznikaField;
        
        private string sjedisteObveznikaField;
        
        private string sifraDjelatnostiField;
        
        private string maticniBrojField;
        
        private string liceKojeSastavljaIskaz_NazivField;
        
        private string liceKojeSastavljaIskaz_JMBGField;
        
        private string liceKojeSastavljaIskaz_EmailField;
        
        private string odgovornoLice_ImeField;
        
        private string odgovornoLice_PrezimeField;
        
        private string odgovornoLice_JMBGField;
        
        private bool konsolidovaniField;
        
        private T_TipPromjene tipPromjeneField;
        
        private T_MetodaIskaza metodaZaIskazOTokovimaGotovineField;
        
        private System.DateTime finansijskiIzvestajSastavljenNaDanField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BrojIskaza {
            get {
                return this.brojIskazaField;
            }
            set {
                this.brojIskazaField = value;
                this.RaisePropertyChanged("BrojIskaza");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string Godina {
            get {
                return this.godinaField;
            }
            set {
                this.godinaField = value;
                this.RaisePropertyChanged("Godina");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime DatumOd {
            get {
                return this.datumOdField;
            }
            set {
                this.datumOdField = value;
                this.RaisePropertyChanged("DatumOd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime DatumDo {
            get {
                return this.datumDoField;
            }
            set {
                this.datumDoField = value;
                this.RaisePropertyChanged("DatumDo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NazivObveznika {
            get {
                return this.nazivObveznikaField;
            }
            set {
                this.nazivObveznikaField = value;
                this.RaisePropertyChanged("NazivObveznika");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SjedisteObveznika {
            get {
                return this.sjedisteObveznikaField;
            }
            set {
                this.sjedisteObveznikaField = value;
                this.RaisePropertyChanged("SjedisteObveznika");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SifraDjelatnosti {
            get {
                return this.sifraDjelatnostiField;
            }
            set {
                this.sifraDjelatnostiField = value;
                this.RaisePropertyChanged("SifraDjelatnosti");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MaticniBroj {
            get {
                return this.maticniBrojField;
            }
            set {
                this.maticniBrojField = value;
                this.RaisePropertyChanged("MaticniBroj");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LiceKojeSastavljaIskaz_Naziv {
            get {
                return this.liceKojeSastavljaIskaz_NazivField;
            }
            set {
                this.liceKojeSastavljaIskaz_NazivField = value;
                this.RaisePropertyChanged("LiceKojeSastavljaIskaz_Naziv");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LiceKojeSastavljaIskaz_JMBG {
            get {
                return this.liceKojeSastavljaIskaz_JMBGField;
            }
            set {
                this.liceKojeSastavljaIskaz_JMBGField = value;
                this.RaisePropertyChanged("LiceKojeSastavljaIskaz_JMBG");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LiceKojeSastavljaIskaz_Email {
            get {
                return this.liceKojeSastavljaIskaz_EmailField;
            }
            set {
                this.liceKojeSastavljaIskaz_EmailField = value;
                this.RaisePropertyChanged("LiceKojeSastavljaIskaz_Email");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OdgovornoLice_Ime {
            get {
                return this.odgovornoLice_ImeField;
            }
            set {
                this.odgovornoLice_ImeField = value;
                this.RaisePropertyChanged("OdgovornoLice_Ime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OdgovornoLice_Prezime {
            get {
                return this.odgovornoLice_PrezimeField;
            }
            set {
                this.odgovornoLice_PrezimeField = value;
                this.RaisePropertyChanged("OdgovornoLice_Prezime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OdgovornoLice_JMBG {
            get {
                return this.odgovornoLice_JMBGField;
            }
            set {
                this.odgovornoLice_JMBGField = value;
                this.RaisePropertyChanged("OdgovornoLice_JMBG");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool Konsolidovani {
            get {
                return this.konsolidovaniField;
            }
            set {
                this.konsolidovaniField = value;
                this.RaisePropertyChanged("Konsolidovani");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public T_TipPromjene TipPromjene {
            get {
                return this.tipPromjeneField;
            }
            set {
                this.tipPromjeneField = value;
                this.RaisePropertyChanged("TipPromjene");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public T_MetodaIskaza MetodaZaIskazOTokovimaGotovine {
            get {
                return this.metodaZaIskazOTokovimaGotovineField;
            }
            set {
                this.metodaZaIskazOTokovimaGotovineField = value;
                this.RaisePropertyChanged("MetodaZaIskazOTokovimaGotovine");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime FinansijskiIzvestajSastavljenNaDan {
            get {
                return this.finansijskiIzvestajSastavljenNaDanField;
            }
            set {
                this.finansijskiIzvestajSastavljenNaDanField = value;
                this.RaisePropertyChanged("FinansijskiIzvestajSastavljenNaDan");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class T_Stavka : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string redniBrojField;
        
        private string napomenaField;
        
        private decimal iznos1Field;
        
        private bool iznos1FieldSpecified;
        
        private decimal iznos2Field;
        
        private bool iznos2FieldSpecified;
        
        private decimal iznos3Field;
        
        private bool iznos3FieldSpecified;
        
        private decimal iznos4Field;
        
        private bool iznos4FieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RedniBroj {
            get {
                return this.redniBrojField;
            }
            set {
                this.redniBrojField = value;
                this.RaisePropertyChanged("RedniBroj");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Napomena {
            get {
                return this.napomenaField;
            }
            set {
                this.napomenaField = value;
                this.RaisePropertyChanged("Napomena");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Iznos1 {
            get {
                return this.iznos1Field;
            }
            set {
                this.iznos1Field = value;
                this.RaisePropertyChanged("Iznos1");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Iznos1Specified {
            get {
                return this.iznos1FieldSpecified;
            }
            set {
                this.iznos1FieldSpecified = value;
                this.RaisePropertyChanged("Iznos1Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Iznos2 {
            get {
                return this.iznos2Field;
            }
            set {
                this.iznos2Field = value;
                this.RaisePropertyChanged("Iznos2");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Iznos2Specified {
            get {
                return this.iznos2FieldSpecified;
            }
            set {
                this.iznos2FieldSpecified = value;
                this.RaisePropertyChanged("Iznos2Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Iznos3 {
            get {
                return this.iznos3Field;
            }
            set {
                this.iznos3Field = value;
                this.RaisePropertyChanged("Iznos3");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Iznos3Specified {
            get {
                return this.iznos3FieldSpecified;
            }
            set {
                this.iznos3FieldSpecified = value;
                this.RaisePropertyChanged("Iznos3Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Iznos4 {
            get {
                return this.iznos4Field;
            }
            set {
                this.iznos4Field = value;
                this.RaisePropertyChanged("Iznos4");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Iznos4Specified {
            get {
                return this.iznos4FieldSpecified;
            }
            set {
                this.iznos4FieldSpecified = value;
                this.RaisePropertyChanged("Iznos4Specified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class T_StavkaPromeneKapitala : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string redniBroj2Field;
        
        private decimal iznos2Field;
        
        private bool iznos2FieldSpecified;
        
        private string redniBroj3Field;
        
        private decimal iznos3Field;
        
        private bool iznos3FieldSpecified;
        
        private string redniBroj4Field;
        
        private decimal iznos4Field;
        
        private bool iznos4FieldSpecified;
        
        private string redniBroj5Field;
        
        private decimal iznos5Field;
        
        private bool iznos5FieldSpecified;
        
        private string redniBroj6Field;
        
        private decimal iznos6Field;
        
        private bool iznos6FieldSpecified;
        
        private string redniBroj7Field;
        
        private decimal iznos7Field;
        
        private bool iznos7FieldSpecified;
        
        private string redniBroj8Field;
        
        private decimal iznos8Field;
        
        private bool iznos8FieldSpecified;
        
        private string redniBroj9Field;
        
        private decimal iznos9Field;
        
        private bool iznos9FieldSpecified;
        
        private string redniBroj10Field;
        
        private decimal iznos10Field;
        
        private bool iznos10FieldSpecified;
        
        private string redniBroj11Field;
        
        private decimal iznos11Field;
        
        private bool iznos11FieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RedniBroj2 {
            get {
                return this.redniBroj2Field;
            }
            set {
                this.redniBroj2Field = value;
                this.RaisePropertyChanged("RedniBroj2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Iznos2 {
            get {
                return this.iznos2Field;
            }
            set {
                this.iznos2Field = value;
                this.RaisePropertyChanged("Iznos2");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Iznos2Specified {
            get {
                return this.iznos2FieldSpecified;
            }
            set {
                this.iznos2FieldSpecified = value;
                this.RaisePropertyChanged("Iznos2Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RedniBroj3 {
            get {
                return this.redniBroj3Field;
            }
            set {
                this.redniBroj3Field = value;
                this.RaisePropertyChanged("RedniBroj3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Iznos3 {
            get {
                return this.iznos3Field;
            }
            set {
                this.iznos3Field = value;
                this.RaisePropertyChanged("Iznos3");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Iznos3Specified {
            get {
                return this.iznos3FieldSpecified;
            }
            set {
                this.iznos3FieldSpecified = value;
                this.RaisePropertyChanged("Iznos3Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RedniBroj4 {
            get {
                return this.redniBroj4Field;
            }
            set {
                this.redniBroj4Field = value;
                this.RaisePropertyChanged("RedniBroj4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Iznos4 {
            get {
                return this.iznos4Field;
            }
            set {
                this.iznos4Field = value;
                this.RaisePropertyChanged("Iznos4");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Iznos4Specified {
            get {
                return this.iznos4FieldSpecified;
            }
            set {
                this.iznos4FieldSpecified = value;
                this.RaisePropertyChanged("Iznos4Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RedniBroj5 {
            get {
                return this.redniBroj5Field;
            }
            set {
                this.redniBroj5Field = value;
                this.RaisePropertyChanged("RedniBroj5");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Iznos5 {
            get {
                return this.iznos5Field;
            }
            set {
                this.iznos5Field = value;
                this.RaisePropertyChanged("Iznos5");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Iznos5Specified {
            get {
                return this.iznos5FieldSpecified;
            }
            set {
                this.iznos5FieldSpecified = value;
                this.RaisePropertyChanged("Iznos5Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RedniBroj6 {
            get {
                return this.redniBroj6Field;
            }
            set {
                this.redniBroj6Field = value;
                this.RaisePropertyChanged("RedniBroj6");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Iznos6 {
            get {
                return this.iznos6Field;
            }
            set {
                this.iznos6Field = value;
                this.RaisePropertyChanged("Iznos6");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Iznos6Specified {
            get {
                return this.iznos6FieldSpecified;
            }
            set {
                this.iznos6FieldSpecified = value;
                this.RaisePropertyChanged("Iznos6Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RedniBroj7 {
            get {
                return this.redniBroj7Field;
            }
            set {
                this.redniBroj7Field = value;
                this.RaisePropertyChanged("RedniBroj7");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Iznos7 {
            get {
                return this.iznos7Field;
            }
            set {
                this.iznos7Field = value;
                this.RaisePropertyChanged("Iznos7");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Iznos7Specified {
            get {
                return this.iznos7FieldSpecified;
            }
            set {
                this.iznos7FieldSpecified = value;
                this.RaisePropertyChanged("Iznos7Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RedniBroj8 {
            get {
                return this.redniBroj8Field;
            }
            set {
                this.redniBroj8Field = value;
                this.RaisePropertyChanged("RedniBroj8");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Iznos8 {
            get {
                return this.iznos8Field;
            }
            set {
                this.iznos8Field = value;
                this.RaisePropertyChanged("Iznos8");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Iznos8Specified {
            get {
                return this.iznos8FieldSpecified;
            }
            set {
                this.iznos8FieldSpecified = value;
                this.RaisePropertyChanged("Iznos8Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RedniBroj9 {
            get {
                return this.redniBroj9Field;
            }
            set {
                this.redniBroj9Field = value;
                this.RaisePropertyChanged("RedniBroj9");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Iznos9 {
            get {
                return this.iznos9Field;
            }
            set {
                this.iznos9Field = value;
                this.RaisePropertyChanged("Iznos9");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Iznos9Specified {
            get {
                return this.iznos9FieldSpecified;
            }
            set {
                this.iznos9FieldSpecified = value;
                this.RaisePropertyChanged("Iznos9Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RedniBroj10 {
            get {
                return this.redniBroj10Field;
            }
            set {
                this.redniBroj10Field = value;
                this.RaisePropertyChanged("RedniBroj10");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Iznos10 {
            get {
                return this.iznos10Field;
            }
            set {
                this.iznos10Field = value;
                this.RaisePropertyChanged("Iznos10");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Iznos10Specified {
            get {
                return this.iznos10FieldSpecified;
            }
            set {
                this.iznos10FieldSpecified = value;
                this.RaisePropertyChanged("Iznos10Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RedniBroj11 {
            get {
                return this.redniBroj11Field;
            }
            set {
                this.redniBroj11Field = value;
                this.RaisePropertyChanged("RedniBroj11");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Iznos11 {
            get {
                return this.iznos11Field;
            }
            set {
                this.iznos11Field = value;
                this.RaisePropertyChanged("Iznos11");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Iznos11Specified {
            get {
                return this.iznos11FieldSpecified;
            }
            set {
                this.iznos11FieldSpecified = value;
                this.RaisePropertyChanged("Iznos11Specified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
