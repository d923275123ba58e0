namespace Norvovik.Taxis.Obrasci.Irms {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class PD : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string pIBField;
        
        private int godinaField;
        
        private System.DateTime odField;
        
        private System.DateTime doField;
        
        private bool izmijenjenaField;
        
        private string nazivField;
        
        private bool rezidentField;
        
        private string adresaField;
        
        private string telefonField;
        
        private string ovlascenoLicePIBField;
        
        private string ovlascenoLicePrezimeImeField;
        
        private string kontaktEmailField;
        
        private string kontaktTelefonField;
        
        private string konsOdobrenoField;
        
        private string konsPIBField;
        
        private string konsNazivField;
        
        private string konsBrojRjesenjaField;
        
        private System.Nullable<System.DateTime> konsDatumRjesenjaField;
        
        private bool konsDatumRjesenjaFieldSpecified;
        
        private string poreskiPeriodOdField;
        
        private string poreskiPeriodDoField;
        
        private decimal iznos1Field;
        
        private decimal iznos2Field;
        
        private decimal iznos3Field;
        
        private decimal iznos4Field;
        
        private decimal iznos5Field;
        
        private decimal iznos6Field;
        
        private decimal iznos7Field;
        
        private decimal iznos8Field;
        
        private decimal iznos9Field;
        
        private decimal iznos10Field;
        
        private decimal iznos11Field;
        
        private decimal iznos12Field;
        
        private decimal iznos13Field;
        
        private decimal iznos14Field;
        
        private decimal iznos15Field;
        
        private decimal iznos15aField;
        
        private decimal iznos15bField;
        
        private decimal iznos16Field;
        
        private decimal iznos17Field;
        
        private decimal iznos18Field;
        
        private decimal iznos18aField;
        
        private decimal iznos18bField;
        
        private decimal iznos18cField;
        
        private decimal iznos19Field;
        
        private decimal iznos20Field;
        
        private decimal iznos21Field;
        
        private decimal iznos21aField;
        
        private decimal iznos21bField;
        
        private decimal iznos22Field;
        
        private decimal iznos23Field;
        
        private decimal iznos24Field;
        
        private decimal iznos25Field;
        
        private decimal iznos26Field;
        
        private decimal iznos27Field;
        
        private decimal iznos28Field;
        
        private decimal iznos29Field;
        
        private decimal iznos30Field;
        
        private decimal iznos31Field;
        
        private decimal iznos32Field;
        
        private decimal iznos33Field;
        
        private decimal iznos34Field;
        
        private decimal iznos35Field;
        
        private decimal iznos36Field;
        
        private decimal iznos37Field;
        
        private decimal iznos38Field;
        
        private decimal iznos39Field;
        
        private decimal iznos40Field;
        
        private decimal iznos41Field;
        
        private decimal iznos42Field;
        
        private decimal iznos43Field;
        
        private decimal iznos44Field;
        
        private decimal iznos45Field;
        
        private decimal iznos46Field;
        
        private decimal iznos47Field;
        
        private decimal iznos48Field;
        
        private decimal iznos49Field;
        
        private decimal iznos49aField;
        
        private decimal iznos49bField;
        
        private decimal iznos50Field;
        
        private decimal iznos51Field;
        
        private decimal iznos51aField;
        
        private decimal iznos51bField;
        
        private decimal iznos51cField;
        
        private decimal iznos52Field;
        
        private decimal iznos53Field;
        
        private decimal iznos54Field;
        
        private decimal iznos55Field;
        
        private decimal iznos55aField;
        
        private decimal iznos55bField;
        
        private decimal iznos55cField;
        
        private decimal iznos56Field;
        
        private decimal iznos56aField;
        
        private decimal iznos56bField;
        
        private decimal iznos57Field;
        
        private decimal iznos58Field;
        
        private decimal iznos59Field;
        
        private decimal iznosPG1_1Field;
        
        private decimal iznosPG1_2Field;
        
        private decimal iznosPG1_3Field;
        
        private decimal iznosPG1_21Field;
        
        private decimal iznosPG1_22Field;
        
        private decimal iznosPG1_23Field;
        
        private decimal iznosPG1_24Field;
        
        private decimal iznosPG1_25Field;
        
        private decimal iznosPG2_1Field;
        
        private decimal iznosPG2_2Field;
        
        private decimal iznosPG2_3Field;
        
        private decimal iznosPG2_21Field;
        
        private decimal iznosPG2_22Field;
        
        private decimal iznosPG2_23Field;
        
        private decimal iznosPG2_24Field;
        
        private decimal iznosPG2_25Field;
        
        [System.Xml.Serialization.XmlIgnore()]
        public string PIB {
            get {
                return this.pIBField;
            }
            set {
                this.pIBField = value;
                this.RaisePropertyChanged("PIB");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public int Godina {
            get {
                return this.godinaField;
            }
            set {
                this.godinaField = value;
                this.RaisePropertyChanged("Godina");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public System.DateTime Od {
            get {
                return this.odField;
            }
            set {
                this.odField = value;
                this.RaisePropertyChanged("Od");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public System.DateTime Do {
            get {
                return this.doField;
            }
            set {
                this.doField = value;
                this.RaisePropertyChanged("Do");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public bool Izmijenjena {
            get {
                return this.izmijenjenaField;
            }
            set {
                this.izmijenjenaField = value;
                this.RaisePropertyChanged("Izmijenjena");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string Naziv {
            get {
                return this.nazivField;
            }
            set {
                this.nazivField = value;
                this.RaisePropertyChanged("Naziv");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public bool Rezident {
            get {
                return this.rezidentField;
            }
            set {
                this.rezidentField = value;
                this.RaisePropertyChanged("Rezident");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string Adresa {
            get {
                return this.adresaField;
            }
            set {
                this.adresaField = value;
                this.RaisePropertyChanged("Adresa");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string Telefon {
            get {
                return this.telefonField;
            }
            set {
                this.telefonField = value;
                this.RaisePropertyChanged("Telefon");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string OvlascenoLicePIB {
            get {
                return this.ovlascenoLicePIBField;
            }
            set {
                this.ovlascenoLicePIBField = value;
                this.RaisePropertyChanged("OvlascenoLicePIB");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string OvlascenoLicePrezimeIme {
            get {
                return this.ovlascenoLicePrezimeImeField;
            }
            set {
                this.ovlascenoLicePrezimeImeField = value;
                this.RaisePropertyChanged("OvlascenoLicePrezimeIme");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string KontaktEmail {
            get {
                return this.kontaktEmailField;
            }
            set {
                this.kontaktEmailField = value;
                this.RaisePropertyChanged("KontaktEmail");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string KontaktTelefon {
            get {
                return this.kontaktTelefonField;
            }
            set {
                this.kontaktTelefonField = value;
                this.RaisePropertyChanged("KontaktTelefon");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string KonsOdobreno {
            get {
                return this.konsOdobrenoField;
            }
            set {
                this.konsOdobrenoField = value;
                this.RaisePropertyChanged("KonsOdobreno");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string KonsPIB {
            get {
                return this.konsPIBField;
            }
            set {
                this.konsPIBField = value;
                this.RaisePropertyChanged("KonsPIB");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string KonsNaziv {
            get {
                return this.konsNazivField;
            }
            set {
                this.konsNazivField = value;
                this.RaisePropertyChanged("KonsNaziv");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string KonsBrojRjesenja {
            get {
                return this.konsBrojRjesenjaField;
            }
            set {
                this.konsBrojRjesenjaField = value;
                this.RaisePropertyChanged("KonsBrojRjesenja");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> KonsDatumRjesenja {
            get {
                return this.konsDatumRjesenjaField;
            }
            set {
                this.konsDatumRjesenjaField = value;
                this.RaisePropertyChanged("KonsDatumRjesenja");
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public bool KonsDatumRjesenjaSpecified {
            get {
                return this.konsDatumRjesenjaFieldSpecified;
            }
            set {
                this.konsDatumRjesenjaFieldSpecified = value;
                this.RaisePropertyChanged("KonsDatumRjesenjaSpecified");
            }
        }
        
        public string PoreskiPeriodOd {
            get {
                return this.poreskiPeriodOdField;
            }
            set {
                this.poreskiPeriodOdField = value;
                this.RaisePropertyChanged("PoreskiPeriodOd");
            }
        }
        
        public string PoreskiPeriodDo {
            get {
                return this.poreskiPeriodDoField;
            }
            set {
                this.poreskiPeriodDoField = value;
                this.RaisePropertyChanged("PoreskiPeriodDo");
            }
        }
        
        public decimal Iznos1 {
            get {
                return this.iznos1Field;
            }
            set {
                this.iznos1Field = value;
                this.RaisePropertyChanged("Iznos1");
            }
        }
        
        public decimal Iznos2 {
            get {
                return this.iznos2Field;
            }
            set {
                this.iznos2Field = value;
                this.RaisePropertyChanged("Iznos2");
            }
        }
        
        public decimal Iznos3 {
            get {
                return this.iznos3Field;
            }
            set {
                this.iznos3Field = value;
                this.RaisePropertyChanged("Iznos3");
            }
        }
        
        public decimal Iznos4 {
            get {
                return this.iznos4Field;
            }
            set {
                this.iznos4Field = value;
                this.RaisePropertyChanged("Iznos4");
            }
        }
        
        public decimal Iznos5 {
            get {
                return this.iznos5Field;
            }
            set {
                this.iznos5Field = value;
                this.RaisePropertyChanged("Iznos5");
            }
        }
        
        public decimal Iznos6 {
            get {
                return this.iznos6Field;
            }
            set {
                this.iznos6Field = value;
                this.RaisePropertyChanged("Iznos6");
            }
        }
        
        public decimal Iznos7 {
            get {
                return this.iznos7Field;
            }
            set {
                this.iznos7Field = value;
                this.RaisePropertyChanged("Iznos7");
            }
        }
        
        public decimal Iznos8 {
            get {
                return this.iznos8Field;
            }
            set {
                this.iznos8Field = value;
                this.RaisePropertyChanged("Iznos8");
            }
        }
        
        public decimal Iznos9 {
            get {
                return this.iznos9Field;
            }
            set {
                this.iznos9Field = value;
                this.RaisePropertyChanged("Iznos9");
            }
        }
        
        public decimal Iznos10 {
            get {
                return this.iznos10Field;
            }
            set {
                this.iznos10Field = value;
                this.RaisePropertyChanged("Iznos10");
            }
        }
        
        public decimal Iznos11 {
            get {
                return this.iznos11Field;
            }
            set {
                this.iznos11Field = value;
                this.RaisePropertyChanged("Iznos11");
            }
        }
        
        public decimal Iznos12 {
            get {
                return this.iznos12Field;
            }
            set {
                this.iznos12Field = value;
                this.RaisePropertyChanged("Iznos12");
            }
        }
        
        public decimal Iznos13 {
            get {
                return this.iznos13Field;
            }
            set {
                this.iznos13Field = value;
                this.RaisePropertyChanged("Iznos13");
            }
        }
        
        public decimal Iznos14 {
            get {
                return this.iznos14Field;
            }
            set {
                this.iznos14Field = value;
                this.RaisePropertyChanged("Iznos14");
            }
        }
        
        public decimal Iznos15 {
            get {
                return this.iznos15Field;
            }
            set {
                this.iznos15Field = value;
                this.RaisePropertyChanged("Iznos15");
            }
        }
        
        public decimal Iznos15a {
            get {
                return this.iznos15aField;
            }
            set {
                this.iznos15aField = value;
                this.RaisePropertyChanged("Iznos15a");
            }
        }
        
        public decimal Iznos15b {
            get {
                return this.iznos15bField;
            }
            set {
                this.iznos15bField = value;
                this.RaisePropertyChanged("Iznos15b");
            }
        }
        
        public decimal Iznos16 {
            get {
                return this.iznos16Field;
            }
            set {
                this.iznos16Field = value;
                this.RaisePropertyChanged("Iznos16");
            }
        }
        
        public decimal Iznos17 {
            get {
                return this.iznos17Field;
            }
            set {
                this.iznos17Field = value;
                this.RaisePropertyChanged("Iznos17");
            }
        }
        
        public decimal Iznos18 {
            get {
                return this.iznos18Field;
            }
            set {
                this.iznos18Field = value;
                this.RaisePropertyChanged("Iznos18");
            }
        }
        
        public decimal Iznos18a {
            get {
                return this.iznos18aField;
            }
            set {
                this.iznos18aField = value;
                this.RaisePropertyChanged("Iznos18a");
            }
        }
        
        public decimal Iznos18b {
            get {
                return this.iznos18bField;
            }
            set {
                this.iznos18bField = value;
                this.RaisePropertyChanged("Iznos18b");
            }
        }
        
        public decimal Iznos18c {
            get {
                return this.iznos18cField;
            }
            set {
                this.iznos18cField = value;
                this.RaisePropertyChanged("Iznos18c");
            }
        }
        
        public decimal Iznos19 {
            get {
                return this.iznos19Field;
            }
            set {
                this.iznos19Field = value;
                this.RaisePropertyChanged("Iznos19");
            }
        }
        
        public decimal Iznos20 {
            get {
                return this.iznos20Field;
            }
            set {
                this.iznos20Field = value;
                this.RaisePropertyChanged("Iznos20");
            }
        }
        
        public decimal Iznos21 {
            get {
                return this.iznos21Field;
            }
            set {
                this.iznos21Field = value;
                this.RaisePropertyChanged("Iznos21");
            }
        }
        
        public decimal Iznos21a {
            get {
                return this.iznos21aField;
            }
            set {
                this.iznos21aField = value;
                this.RaisePropertyChanged("Iznos21a");
            }
        }
        
        public decimal Iznos21b {
            get {
                return this.iznos21bField;
            }
            set {
                this.iznos21bField = value;
                this.RaisePropertyChanged("Iznos21b");
            }
        }
        
        public decimal Iznos22 {
            get {
                return this.iznos22Field;
            }
            set {
                this.iznos22Field = value;
                this.RaisePropertyChanged("Iznos22");
            }
        }
        
        public decimal Iznos23 {
            get {
                return this.iznos23Field;
            }
            set {
                this.iznos23Field = value;
                this.RaisePropertyChanged("Iznos23");
            }
        }
        
        public decimal Iznos24 {
            get {
                return this.iznos24Field;
            }
            set {
                this.iznos24Field = value;
                this.RaisePropertyChanged("Iznos24");
            }
        }
        
        public decimal Iznos25 {
            get {
                return this.iznos25Field;
            }
            set {
                this.iznos25Field = value;
                this.RaisePropertyChanged("Iznos25");
            }
        }
        
        public decimal Iznos26 {
            get {
                return this.iznos26Field;
            }
            set {
                this.iznos26Field = value;
                this.RaisePropertyChanged("Iznos26");
            }
        }
        
        public decimal Iznos27 {
            get {
                return this.iznos27Field;
            }
            set {
                this.iznos27Field = value;
                this.RaisePropertyChanged("Iznos27");
            }
        }
        
        public decimal Iznos28 {
            get {
                return this.iznos28Field;
            }
            set {
                this.iznos28Field = value;
                this.RaisePropertyChanged("Iznos28");
            }
        }
        
        public decimal Iznos29 {
            get {
                return this.iznos29Field;
            }
            set {
                this.iznos29Field = value;
                this.RaisePropertyChanged("Iznos29");
            }
        }
        
        public decimal Iznos30 {
            get {
                return this.iznos30Field;
            }
            set {
                this.iznos30Field = value;
                this.RaisePropertyChanged("Iznos30");
            }
        }
        
        public decimal Iznos31 {
            get {
                return this.iznos31Field;
            }
            set {
                this.iznos31Field = value;
                this.RaisePropertyChanged("Iznos31");
            }
        }
        
        public decimal Iznos32 {
            get {
                return this.iznos32Field;
            }
            set {
                this.iznos32Field = value;
                this.RaisePropertyChanged("Iznos32");
            }
        }
        
        public decimal Iznos33 {
            get {
                return this.iznos33Field;
            }
            set {
                this.iznos33Field = value;
                this.RaisePropertyChanged("Iznos33");
            }
        }
        
        public decimal Iznos34 {
            get {
                return this.iznos34Field;
            }
            set {
                this.iznos34Field = value;
                this.RaisePropertyChanged("Iznos34");
            }
        }
        
        public decimal Iznos35 {
            get {
                return this.iznos35Field;
            }
            set {
                this.iznos35Field = value;
                this.RaisePropertyChanged("Iznos35");
            }
        }
        
        public decimal Iznos36 {
            get {
                return this.iznos36Field;
            }
            set {
                this.iznos36Field = value;
                this.RaisePropertyChanged("Iznos36");
            }
        }
        
        public decimal Iznos37 {
            get {
                return this.iznos37Field;
            }
            set {
                this.iznos37Field = value;
                this.RaisePropertyChanged("Iznos37");
            }
        }
        
        public decimal Iznos38 {
            get {
                return this.iznos38Field;
            }
            set {
                this.iznos38Field = value;
                this.RaisePropertyChanged("Iznos38");
            }
        }
        
        public decimal Iznos39 {
            get {
                return this.iznos39Field;
            }
            set {
                this.iznos39Field = value;
                this.RaisePropertyChanged("Iznos39");
            }
        }
        
        public decimal Iznos40 {
            get {
                return this.iznos40Field;
            }
            set {
                this.iznos40Field = value;
                this.RaisePropertyChanged("Iznos40");
            }
        }
        
        public decimal Iznos41 {
            get {
                return this.iznos41Field;
            }
            set {
                this.iznos41Field = value;
                this.RaisePropertyChanged("Iznos41");
            }
        }
        
        public decimal Iznos42 {
            get {
                return this.iznos42Field;
            }
            set {
                this.iznos42Field = value;
                this.RaisePropertyChanged("Iznos42");
            }
        }
        
        public decimal Iznos43 {
            get {
                return this.iznos43Field;
            }
            set {
                this.iznos43Field = value;
                this.RaisePropertyChanged("Iznos43");
            }
        }
        
        public decimal Iznos44 {
            get {
                return this.iznos44Field;
            }
            set {
                this.iznos44Field = value;
                this.RaisePropertyChanged("Iznos44");
            }
        }
        
        public decimal Iznos45 {
            get {
                return this.iznos45Field;
            }
            set {
                this.iznos45Field = value;
                this.RaisePropertyChanged("Iznos45");
            }
        }
        
        public decimal Iznos46 {
            get {
                return this.iznos46Field;
            }
            set {
                this.iznos46Field = value;
                this.RaisePropertyChanged("Iznos46");
            }
        }
        
        public decimal Iznos47 {
            get {
                return this.iznos47Field;
            }
            set {
                this.iznos47Field = value;
                this.RaisePropertyChanged("Iznos47");
            }
        }
        
        public decimal Iznos48 {
            get {
                return this.iznos48Field;
            }
            set {
                this.iznos48Field = value;
                this.RaisePropertyChanged("Iznos48");
            }
        }
        
        public decimal Iznos49 {
            get {
                return this.iznos49Field;
            }
            set {
                this.iznos49Field = value;
                this.RaisePropertyChanged("Iznos49");
            }
        }
        
        public decimal Iznos49a {
            get {
                return this.iznos49aField;
            }
            set {
                this.iznos49aField = value;
                this.RaisePropertyChanged("Iznos49a");
            }
        }
        
        public decimal Iznos49b {
            get {
                return this.iznos49bField;
            }
            set {
                this.iznos49bField = value;
                this.RaisePropertyChanged("Iznos49b");
            }
        }
        
        public decimal Iznos50 {
            get {
                return this.iznos50Field;
            }
            set {
                this.iznos50Field = value;
                this.RaisePropertyChanged("Iznos50");
            }
        }
        
        public decimal Iznos51 {
            get {
                return this.iznos51Field;
            }
            set {
                this.iznos51Field = value;
                this.RaisePropertyChanged("Iznos51");
            }
        }
        
        public decimal Iznos51a {
            get {
                return this.iznos51aField;
            }
            set {
                this.iznos51aField = value;
                this.RaisePropertyChanged("Iznos51a");
            }
        }
        
        public decimal Iznos51b {
            get {
                return this.iznos51bField;
            }
            set {
                this.iznos51bField = value;
                this.RaisePropertyChanged("Iznos51b");
            }
        }
        
        public decimal Iznos51c {
            get {
                return this.iznos51cField;
            }
            set {
                this.iznos51cField = value;
                this.RaisePropertyChanged("Iznos51c");
            }
        }
        
        public decimal Iznos52 {
            get {
                return this.iznos52Field;
            }
            set {
                this.iznos52Field = value;
                this.RaisePropertyChanged("Iznos52");
            }
        }
        
        public decimal Iznos53 {
            get {
                return this.iznos53Field;
            }
            set {
                this.iznos53Field = value;
                this.RaisePropertyChanged("Iznos53");
            }
        }
        
        public decimal Iznos54 {
            get {
                return this.iznos54Field;
            }
            set {
                this.iznos54Field = value;
                this.RaisePropertyChanged("Iznos54");
            }
        }
        
        public decimal Iznos55 {
            get {
                return this.iznos55Field;
            }
            set {
                this.iznos55Field = value;
                this.RaisePropertyChanged("Iznos55");
            }
        }
        
        public decimal Iznos55a {
            get {
                return this.iznos55aField;
            }
            set {
                this.iznos55aField = value;
                this.RaisePropertyChanged("Iznos55a");
            }
        }
        
        public decimal Iznos55b {
            get {
                return this.iznos55bField;
            }
            set {
                this.iznos55bField = value;
                this.RaisePropertyChanged("Iznos55b");
            }
        }
        
        public decimal Iznos55c {
            get {
                return this.iznos55cField;
            }
            set {
                this.iznos55cField = value;
                this.RaisePropertyChanged("Iznos55c");
            }
        }
        
        public decimal Iznos56 {
            get {
                return this.iznos56Field;
            }
            set {
                this.iznos56Field = value;
                this.RaisePropertyChanged("Iznos56");
            }
        }
        
        public decimal Iznos56a {
            get {
                return this.iznos56aField;
            }
            set {
                this.iznos56aField = value;
                this.RaisePropertyChanged("Iznos56a");
            }
        }
        
        public decimal Iznos56b {
            get {
                return this.iznos56bField;
            }
            set {
                this.iznos56bField = value;
                this.RaisePropertyChanged("Iznos56b");
            }
        }
        
        public decimal Iznos57 {
            get {
                return this.iznos57Field;
            }
            set {
                this.iznos57Field = value;
                this.RaisePropertyChanged("Iznos57");
            }
        }
        
        public decimal Iznos58 {
            get {
                return this.iznos58Field;
            }
            set {
                this.iznos58Field = value;
                this.RaisePropertyChanged("Iznos58");
            }
        }
        
        public decimal Iznos59 {
            get {
                return this.iznos59Field;
            }
            set {
                this.iznos59Field = value;
                this.RaisePropertyChanged("Iznos59");
            }
        }
        
        public decimal IznosPG1_1 {
            get {
                return this.iznosPG1_1Field;
            }
            set {
                this.iznosPG1_1Field = value;
                this.RaisePropertyChanged("IznosPG1_1");
            }
        }
        
        public decimal IznosPG1_2 {
            get {
                return this.iznosPG1_2Field;
            }
            set {
                this.iznosPG1_2Field = value;
                this.RaisePropertyChanged("IznosPG1_2");
            }
        }
        
        public decimal IznosPG1_3 {
            get {
                return this.iznosPG1_3Field;
            }
            set {
                this.iznosPG1_3Field = value;
                this.RaisePropertyChanged("IznosPG1_3");
            }
        }
        
        public decimal IznosPG1_21 {
            get {
                return this.iznosPG1_21Field;
            }
            set {
                this.iznosPG1_21Field = value;
                this.RaisePropertyChanged("IznosPG1_21");
            }
        }
        
        public decimal IznosPG1_22 {
            get {
                return this.iznosPG1_22Field;
            }
            set {
                this.iznosPG1_22Field = value;
                this.RaisePropertyChanged("IznosPG1_22");
            }
        }
        
        public decimal IznosPG1_23 {
            get {
                return this.iznosPG1_23Field;
            }
            set {
                this.iznosPG1_23Field = value;
                this.RaisePropertyChanged("IznosPG1_23");
            }
        }
        
        public decimal IznosPG1_24 {
            get {
                return this.iznosPG1_24Field;
            }
            set {
                this.iznosPG1_24Field = value;
                this.RaisePropertyChanged("IznosPG1_24");
            }
        }
        
        public decimal IznosPG1_25 {
            get {
                return this.iznosPG1_25Field;
            }
            set {
                this.iznosPG1_25Field = value;
                this.RaisePropertyChanged("IznosPG1_25");
            }
        }
        
        public decimal IznosPG2_1 {
            get {
                return this.iznosPG2_1Field;
            }
            set {
                this.iznosPG2_1Field = value;
                this.RaisePropertyChanged("IznosPG2_1");
            }
        }
        
        public decimal IznosPG2_2 {
            get {
                return this.iznosPG2_2Field;
            }
            set {
                this.iznosPG2_2Field = value;
                this.RaisePropertyChanged("IznosPG2_2");
            }
        }
        
        public decimal IznosPG2_3 {
            get {
                return this.iznosPG2_3Field;
            }
            set {
                this.iznosPG2_3Field = value;
                this.RaisePropertyChanged("IznosPG2_3");
            }
        }
        
        public decimal IznosPG2_21 {
            get {
                return this.iznosPG2_21Field;
            }
            set {
                this.iznosPG2_21Field = value;
                this.RaisePropertyChanged("IznosPG2_21");
            }
        }
        
        public decimal IznosPG2_22 {
            get {
                return this.iznosPG2_22Field;
            }
            set {
                this.iznosPG2_22Field = value;
                this.RaisePropertyChanged("IznosPG2_22");
            }
        }
        
        public decimal IznosPG2_23 {
            get {
                return this.iznosPG2_23Field;
            }
            set {
                this.iznosPG2_23Field = value;
                this.RaisePropertyChanged("IznosPG2_23");
            }
        }
        
        public decimal IznosPG2_24 {
            get {
                return this.iznosPG2_24Field;
            }
            set {
                this.iznosPG2_24Field = value;
                this.RaisePropertyChanged("IznosPG2_24");
            }
        }
        
        public decimal IznosPG2_25 {
            get {
                return this.iznosPG2_25Field;
            }
            set {
                this.iznosPG2_25Field = value;
                this.RaisePropertyChanged("IznosPG2_25");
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
