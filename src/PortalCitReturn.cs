using Norvovik.Taxis.Obrasci;

[System.Serializable()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
public partial class PortalCitReturn : object, System.ComponentModel.INotifyPropertyChanged, Norvovik.Taxis.Obrasci.IPortalCitReturn {
    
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

    private decimal iznos16Field;

    private decimal iznos17Field;

    private decimal iznos18Field;

    private decimal iznos19Field;

    private decimal iznos20Field;

    private decimal iznos21Field;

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

    private decimal iznos50Field;

    private decimal iznos51Field;

    private decimal iznos52Field;

    private decimal iznos53Field;

    private decimal iznos54Field;

    private decimal iznosPG1_1Field;

    private decimal iznosPG1_2Field;

    private decimal iznosPG1_21Field;

    private decimal iznosPG1_22Field;

    private decimal iznosPG1_23Field;

    private decimal iznosPG1_24Field;

    private decimal iznosPG1_25Field;

    private decimal iznosPG1_3Field;

    private decimal iznosPG2_1Field;

    private decimal iznosPG2_2Field;

    private decimal iznosPG2_21Field;

    private decimal iznosPG2_22Field;

    private decimal iznosPG2_23Field;

    private decimal iznosPG2_24Field;

    private decimal iznosPG2_25Field;

    private decimal iznosPG2_3Field;

    private string brojDokumentaOrgIdField;
    private int brojDokumentaRbrField;
    private bool brojDokumentaRbrFieldSpecified;

    private string brojDokumentaGodinaField;

    private string akcijaField;

    private PortalMessage messageField;

    private PortalMessage errorField;

    /// <remarks/>
    public string PIB {
        get {
            return this.pIBField;
        }
        set {
            this.pIBField = value;
            this.RaisePropertyChanged("PIB");
        }
    }
    
    /// <remarks/>
    public int Godina {
        get {
            return this.godinaField;
        }
        set {
            this.godinaField = value;
            this.RaisePropertyChanged("Godina");
        }
    }

    /// <remarks/>
    public System.DateTime Od {
        get {
            return this.odField;
        }
        set {
            this.odField = value;
            this.RaisePropertyChanged("Od");
        }
    }

    /// <remarks/>
    public System.DateTime Do {
        get {
            return this.doField;
        }
        set {
            this.doField = value;
            this.RaisePropertyChanged("Do");
        }
    }

    /// <remarks/>
    public bool Izmijenjena {
        get {
            return this.izmijenjenaField;
        }
        set {
            this.izmijenjenaField = value;
            this.RaisePropertyChanged("Izmijenjena");
        }
    }

    /// <remarks/>
    public string Naziv {
        get {
            return this.nazivField;
        }
        set {
            this.nazivField = value;
            this.RaisePropertyChanged("Naziv");
        }
    }

    /// <remarks/>
    public bool Rezident {
        get {
            return this.rezidentField;
        }
        set {
            this.rezidentField = value;
            this.RaisePropertyChanged("Rezident");
        }
    }

    /// <remarks/>
    public string Adresa {
        get {
            return this.adresaField;
        }
        set {
            this.adresaField = value;
            this.RaisePropertyChanged("Adresa");
        }
    }

    /// <remarks/>
    public string Telefon {
        get {
            return this.telefonField;
        }
        set {
            this.telefonField = value;
            this.RaisePropertyChanged("Telefon");
        }
    }

    /// <remarks/>
    public string OvlascenoLicePIB {
        get {
            return this.ovlascenoLicePIBField;
        }
        set {
            this.ovlascenoLicePIBField = value;
            this.RaisePropertyChanged("OvlascenoLicePIB");
        }
    }

    /// <remarks/>
    public string OvlascenoLicePrezimeIme {
        get {
            return this.ovlascenoLicePrezimeImeField;
        }
        set {
            this.ovlascenoLicePrezimeImeField = value;
            this.RaisePropertyChanged("OvlascenoLicePrezimeIme");
        }
    }

    /// <remarks/>
    public string KontaktEmail {
        get {
            return this.kontaktEmailField;
        }
        set {
            this.kontaktEmailField = value;
            this.RaisePropertyChanged("KontaktEmail");
        }
    }

    /// <remarks/>
    public string KontaktTelefon {
        get {
            return this.kontaktTelefonField;
        }
        set {
            this.kontaktTelefonField = value;
            this.RaisePropertyChanged("KontaktTelefon");
        }
    }

    /// <remarks/>
    public decimal Iznos1 {
        get {
            return this.iznos1Field;
        }
        set {
            this.iznos1Field = value;
            this.RaisePropertyChanged("Iznos1");
        }
    }

    /// <remarks/>
    public decimal Iznos2 {
        get {
            return this.iznos2Field;
        }
        set {
            this.iznos2Field = value;
            this.RaisePropertyChanged("Iznos2");
        }
    }

    /// <remarks/>
    public decimal Iznos3 {
        get {
            return this.iznos3Field;
        }
        set {
            this.iznos3Field = value;
            this.RaisePropertyChanged("Iznos3");
        }
    }

    /// <remarks/>
    public decimal Iznos4 {
        get {
            return this.iznos4Field;
        }
        set {
            this.iznos4Field = value;
            this.RaisePropertyChanged("Iznos4");
        }
    }

    /// <remarks/>
    public decimal Iznos5 {
        get {
            return this.iznos5Field;
        }
        set {
            this.iznos5Field = value;
            this.RaisePropertyChanged("Iznos5");
        }
    }

    /// <remarks/>
    public decimal Iznos6 {
        get {
            return this.iznos6Field;
        }
        set {
            this.iznos6Field = value;
            this.RaisePropertyChanged("Iznos6");
        }
    }

    /// <remarks/>
    public decimal Iznos7 {
        get {
            return this.iznos7Field;
        }
        set {
            this.iznos7Field = value;
            this.RaisePropertyChanged("Iznos7");
        }
    }

    /// <remarks/>
    public decimal Iznos8 {
        get {
            return this.iznos8Field;
        }
        set {
            this.iznos8Field = value;
            this.RaisePropertyChanged("Iznos8");
        }
    }

    /// <remarks/>
    public decimal Iznos9 {
        get {
            return this.iznos9Field;
        }
        set {
            this.iznos9Field = value;
            this.RaisePropertyChanged("Iznos9");
        }
    }

    /// <remarks/>
    public decimal Iznos10 {
        get {
            return this.iznos10Field;
        }
        set {
            this.iznos10Field = value;
            this.RaisePropertyChanged("Iznos10");
        }
    }

    /// <remarks/>
    public decimal Iznos11 {
        get {
            return this.iznos11Field;
        }
        set {
            this.iznos11Field = value;
            this.RaisePropertyChanged("Iznos11");
        }
    }

    /// <remarks/>
    public decimal Iznos12 {
        get {
            return this.iznos12Field;
        }
        set {
            this.iznos12Field = value;
            this.RaisePropertyChanged("Iznos12");
        }
    }

    /// <remarks/>
    public decimal Iznos13 {
        get {
            return this.iznos13Field;
        }
        set {
            this.iznos13Field = value;
            this.RaisePropertyChanged("Iznos13");
        }
    }

    /// <remarks/>
    public decimal Iznos14 {
        get {
            return this.iznos14Field;
        }
        set {
            this.iznos14Field = value;
            this.RaisePropertyChanged("Iznos14");
        }
    }

    /// <remarks/>
    public decimal Iznos15 {
        get {
            return this.iznos15Field;
        }
        set {
            this.iznos15Field = value;
            this.RaisePropertyChanged("Iznos15");
        }
    }

    /// <remarks/>
    public decimal Iznos16 {
        get {
            return this.iznos16Field;
        }
        set {
            this.iznos16Field = value;
            this.RaisePropertyChanged("Iznos16");
        }
    }

    /// <remarks/>
    public decimal Iznos17 {
        get {
            return this.iznos17Field;
        }
        set {
            this.iznos17Field = value;
            this.RaisePropertyChanged("Iznos17");
        }
    }

    /// <remarks/>
    public decimal Iznos18 {
        get {
            return this.iznos18Field;
        }
        set {
            this.iznos18Field = value;
            this.RaisePropertyChanged("Iznos18");
        }
    }

    /// <remarks/>
    public decimal Iznos19 {
        get {
            return this.iznos19Field;
        }
        set {
            this.iznos19Field = value;
            this.RaisePropertyChanged("Iznos19");
        }
    }

    /// <remarks/>
    public decimal Iznos20 {
        get {
            return this.iznos20Field;
        }
        set {
            this.iznos20Field = value;
            this.RaisePropertyChanged("Iznos20");
        }
    }

    /// <remarks/>
    public decimal Iznos21 {
        get {
            return this.iznos21Field;
        }
        set {
            this.iznos21Field = value;
            this.RaisePropertyChanged("Iznos21");
        }
    }

    /// <remarks/>
    public decimal Iznos22 {
        get {
            return this.iznos22Field;
        }
        set {
            this.iznos22Field = value;
            this.RaisePropertyChanged("Iznos22");
        }
    }

    /// <remarks/>
    public decimal Iznos23 {
        get {
            return this.iznos23Field;
        }
        set {
            this.iznos23Field = value;
            this.RaisePropertyChanged("Iznos23");
        }
    }

    /// <remarks/>
    public decimal Iznos24 {
        get {
            return this.iznos24Field;
        }
        set {
            this.iznos24Field = value;
            this.RaisePropertyChanged("Iznos24");
        }
    }

    /// <remarks/>
    public decimal Iznos25 {
        get {
            return this.iznos25Field;
        }
        set {
            this.iznos25Field = value;
            this.RaisePropertyChanged("Iznos25");
        }
    }

    /// <remarks/>
    public decimal Iznos26 {
        get {
            return this.iznos26Field;
        }
        set {
            this.iznos26Field = value;
            this.RaisePropertyChanged("Iznos26");
        }
    }

    /// <remarks/>
    public decimal Iznos27 {
        get {
            return this.iznos27Field;
        }
        set {
            this.iznos27Field = value;
            this.RaisePropertyChanged("Iznos27");
        }
    }

    /// <remarks/>
    public decimal Iznos28 {
        get {
            return this.iznos28Field;
        }
        set {
            this.iznos28Field = value;
            this.RaisePropertyChanged("Iznos28");
        }
    }

    /// <remarks/>
    public decimal Iznos29 {
        get {
            return this.iznos29Field;
        }
        set {
            this.iznos29Field = value;
            this.RaisePropertyChanged("Iznos29");
        }
    }

    /// <remarks/>
    public decimal Iznos30 {
        get {
            return this.iznos30Field;
        }
        set {
            this.iznos30Field = value;
            this.RaisePropertyChanged("Iznos30");
        }
    }

    /// <remarks/>
    public decimal Iznos31 {
        get {
            return this.iznos31Field;
        }
        set {
            this.iznos31Field = value;
            this.RaisePropertyChanged("Iznos31");
        }
    }

    /// <remarks/>
    public decimal Iznos32 {
        get {
            return this.iznos32Field;
        }
        set {
            this.iznos32Field = value;
            this.RaisePropertyChanged("Iznos32");
        }
    }

    /// <remarks/>
    public decimal Iznos33 {
        get {
            return this.iznos33Field;
        }
        set {
            this.iznos33Field = value;
            this.RaisePropertyChanged("Iznos33");
        }
    }

    /// <remarks/>
    public decimal Iznos34 {
        get {
            return this.iznos34Field;
        }
        set {
            this.iznos34Field = value;
            this.RaisePropertyChanged("Iznos34");
        }
    }

    /// <remarks/>
    public decimal Iznos35 {
        get {
            return this.iznos35Field;
        }
        set {
            this.iznos35Field = value;
            this.RaisePropertyChanged("Iznos35");
        }
    }

    /// <remarks/>
    public decimal Iznos36 {
        get {
            return this.iznos36Field;
        }
        set {
            this.iznos36Field = value;
            this.RaisePropertyChanged("Iznos36");
        }
    }

    /// <remarks/>
    public decimal Iznos37 {
        get {
            return this.iznos37Field;
        }
        set {
            this.iznos37Field = value;
            this.RaisePropertyChanged("Iznos37");
        }
    }

    /// <remarks/>
    public decimal Iznos38 {
        get {
            return this.iznos38Field;
        }
        set {
            this.iznos38Field = value;
            this.RaisePropertyChanged("Iznos38");
        }
    }

    /// <remarks/>
    public decimal Iznos39 {
        get {
            return this.iznos39Field;
        }
        set {
            this.iznos39Field = value;
            this.RaisePropertyChanged("Iznos39");
        }
    }

    /// <remarks/>
    public decimal Iznos40 {
        get {
            return this.iznos40Field;
        }
        set {
            this.iznos40Field = value;
            this.RaisePropertyChanged("Iznos40");
        }
    }

    /// <remarks/>
    public decimal Iznos41 {
        get {
            return this.iznos41Field;
        }
        set {
            this.iznos41Field = value;
            this.RaisePropertyChanged("Iznos41");
        }
    }

    /// <remarks/>
    public decimal Iznos42 {
        get {
            return this.iznos42Field;
        }
        set {
            this.iznos42Field = value;
            this.RaisePropertyChanged("Iznos42");
        }
    }

    /// <remarks/>
    public decimal Iznos43 {
        get {
            return this.iznos43Field;
        }
        set {
            this.iznos43Field = value;
            this.RaisePropertyChanged("Iznos43");
        }
    }

    /// <remarks/>
    public decimal Iznos44 {
        get {
            return this.iznos44Field;
        }
        set {
            this.iznos44Field = value;
            this.RaisePropertyChanged("Iznos44");
        }
    }

    /// <remarks/>
    public decimal Iznos45 {
        get {
            return this.iznos45Field;
        }
        set {
            this.iznos45Field = value;
            this.RaisePropertyChanged("Iznos45");
        }
    }

    /// <remarks/>
    public decimal Iznos46 {
        get {
            return this.iznos46Field;
        }
        set {
            this.iznos46Field = value;
            this.RaisePropertyChanged("Iznos46");
        }
    }

    /// <remarks/>
    public decimal Iznos47 {
        get {
            return this.iznos47Field;
        }
        set {
            this.iznos47Field = value;
            this.RaisePropertyChanged("Iznos47");
        }
    }

    /// <remarks/>
    public decimal Iznos48 {
        get {
            return this.iznos48Field;
        }
        set {
            this.iznos48Field = value;
            this.RaisePropertyChanged("Iznos48");
        }
    }

    /// <remarks/>
    public decimal Iznos49 {
        get {
            return this.iznos49Field;
        }
        set {
            this.iznos49Field = value;
            this.RaisePropertyChanged("Iznos49");
        }
    }

    /// <remarks/>
    public decimal Iznos50 {
        get {
            return this.iznos50Field;
        }
        set {
            this.iznos50Field = value;
            this.RaisePropertyChanged("Iznos50");
        }
    }

    /// <remarks/>
    public decimal Iznos51 {
        get {
            return this.iznos51Field;
        }
        set {
            this.iznos51Field = value;
            this.RaisePropertyChanged("Iznos51");
        }
    }

    /// <remarks/>
    public decimal Iznos52 {
        get {
            return this.iznos52Field;
        }
        set {
            this.iznos52Field = value;
            this.RaisePropertyChanged("Iznos52");
        }
    }

    /// <remarks/>
    public decimal Iznos53 {
        get {
            return this.iznos53Field;
        }
        set {
            this.iznos53Field = value;
            this.RaisePropertyChanged("Iznos53");
        }
    }

    /// <remarks/>
    public decimal Iznos54 {
        get {
            return this.iznos54Field;
        }
        set {
            this.iznos54Field = value;
            this.RaisePropertyChanged("Iznos54");
        }
    }

    /// <remarks/>
    public decimal IznosPG1_1 {
        get {
            return this.iznosPG1_1Field;
        }
        set {
            this.iznosPG1_1Field = value;
            this.RaisePropertyChanged("IznosPG1_1");
        }
    }

    /// <remarks/>
    public decimal IznosPG1_2 {
        get {
            return this.iznosPG1_2Field;
        }
        set {
            this.iznosPG1_2Field = value;
            this.RaisePropertyChanged("IznosPG1_2");
        }
    }

    /// <remarks/>
    public decimal IznosPG1_21 {
        get {
            return this.iznosPG1_21Field;
        }
        set {
            this.iznosPG1_21Field = value;
            this.RaisePropertyChanged("IznosPG1_21");
        }
    }

    /// <remarks/>
    public decimal IznosPG1_22 {
        get {
            return this.iznosPG1_22Field;
        }
        set {
            this.iznosPG1_22Field = value;
            this.RaisePropertyChanged("IznosPG1_22");
        }
    }

    /// <remarks/>
    public decimal IznosPG1_23 {
        get {
            return this.iznosPG1_23Field;
        }
        set {
            this.iznosPG1_23Field = value;
            this.RaisePropertyChanged("IznosPG1_23");
        }
    }

    /// <remarks/>
    public decimal IznosPG1_24 {
        get {
            return this.iznosPG1_24Field;
        }
        set {
            this.iznosPG1_24Field = value;
            this.RaisePropertyChanged("IznosPG1_24");
        }
    }

    /// <remarks/>
    public decimal IznosPG1_25 {
        get {
            return this.iznosPG1_25Field;
        }
        set {
            this.iznosPG1_25Field = value;
            this.RaisePropertyChanged("IznosPG1_25");
        }
    }

    /// <remarks/>
    public decimal IznosPG1_3 {
        get {
            return this.iznosPG1_3Field;
        }
        set {
            this.iznosPG1_3Field = value;
            this.RaisePropertyChanged("IznosPG1_3");
        }
    }

    /// <remarks/>
    public decimal IznosPG2_1 {
        get {
            return this.iznosPG2_1Field;
        }
        set {
            this.iznosPG2_1Field = value;
            this.RaisePropertyChanged("IznosPG2_1");
        }
    }

    /// <remarks/>
    public decimal IznosPG2_2 {
        get {
            return this.iznosPG2_2Field;
        }
        set {
            this.iznosPG2_2Field = value;
            this.RaisePropertyChanged("IznosPG2_2");
        }
    }

    /// <remarks/>
    public decimal IznosPG2_21 {
        get {
            return this.iznosPG2_21Field;
        }
        set {
            this.iznosPG2_21Field = value;
            this.RaisePropertyChanged("IznosPG2_21");
        }
    }

    /// <remarks/>
    public decimal IznosPG2_22 {
        get {
            return this.iznosPG2_22Field;
        }
        set {
            this.iznosPG2_22Field = value;
            this.RaisePropertyChanged("IznosPG2_22");
        }
    }

    /// <remarks/>
    public decimal IznosPG2_23 {
        get {
            return this.iznosPG2_23Field;
        }
        set {
            this.iznosPG2_23Field = value;
            this.RaisePropertyChanged("IznosPG2_23");
        }
    }

    /// <remarks/>
    public decimal IznosPG2_24 {
        get {
            return this.iznosPG2_24Field;
        }
        set {
            this.iznosPG2_24Field = value;
            this.RaisePropertyChanged("IznosPG2_24");
        }
    }

    /// <remarks/>
    public decimal IznosPG2_25 {
        get {
            return this.iznosPG2_25Field;
        }
        set {
            this.iznosPG2_25Field = value;
            this.RaisePropertyChanged("IznosPG2_25");
        }
    }

    /// <remarks/>
    public decimal IznosPG2_3 {
        get {
            return this.iznosPG2_3Field;
        }
        set {
            this.iznosPG2_3Field = value;
            this.RaisePropertyChanged("IznosPG2_3");
        }
    }

    /// <remarks/>
    public string BrojDokumentaOrgId {
        get {
            return this.brojDokumentaOrgIdField;
        }
        set {
            this.brojDokumentaOrgIdField = value;
            this.RaisePropertyChanged("BrojDokumentaOrgId");
        }
    }
    
    /// <remarks/>
    public int BrojDokumentaRbr {
        get {
            return this.brojDokumentaRbrField;
        }
        set {
            this.brojDokumentaRbrField = value;
            this.RaisePropertyChanged("BrojDokumentaRbr");
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool BrojDokumentaRbrSpecified {
        get {
            return this.brojDokumentaRbrFieldSpecified;
        }
        set {
            this.brojDokumentaRbrFieldSpecified = value;
            this.RaisePropertyChanged("BrojDokumentaRbrSpecified");
        }
    }
    
    /// <remarks/>
    public string BrojDokumentaGodina {
        get {
            return this.brojDokumentaGodinaField;
        }
        set {
            this.brojDokumentaGodinaField = value;
            this.RaisePropertyChanged("BrojDokumentaGodina");
        }
    }

    /// <remarks/>
    public string Akcija {
        get {
            return this.akcijaField;
        }
        set {
            this.akcijaField = value;
            this.RaisePropertyChanged("Akcija");
        }
    }

    /// <remarks/>
    public PortalMessage Message {
        get {
            return this.messageField;
        }
        set {
            this.messageField = value;
            this.RaisePropertyChanged("Message");
        }
    }

    /// <remarks/>
    public PortalMessage Error {
        get {
            return this.errorField;
        }
        set {
            this.errorField = value;
            this.RaisePropertyChanged("Error");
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
