using System;

namespace Norvovik.Taxis.Obrasci
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class PortalVatReturn : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string pIBField;

        private int mjesecField;

        private int godinaField;

        private bool izmijenjenaMjesecnaPrijavaField;

        private string nazivField;

        private string sifraDjelatnostiField;

        private string adresaField;

        private string telefonField;

        private string ovlascenoLicePIBField;

        private string ovlascenoLicePrezimeImeField;

        private string kontaktEmailField;

        private string kontaktTelefonField;

        private System.Nullable<System.DateTime> datumLikvidacijePrestankaField;

        private bool datumLikvidacijePrestankaFieldSpecified;

        private string pdvRegistracioniBrojField;

        private decimal procenatOpsteStopeField;

        private bool procenatOpsteStopeFieldSpecified;

        private decimal procenatPosebneStopeField;

        private bool procenatPosebneStopeFieldSpecified;

        private decimal procenatPausalneNadoknadeField;

        private bool procenatPausalneNadoknadeFieldSpecified;

        private bool bezTransakcijaField;

        private decimal iznos10Field;

        private decimal iznos11Field;

        private decimal iznos12Field;

        private decimal iznos13Field;

        private decimal iznos14Field;

        private decimal iznos15Field;

        private decimal iznos16Field;

        private decimal iznos17Field;

        private decimal iznos18AField;

        private decimal iznos18BField;

        private decimal iznos19Field;

        private decimal iznos20Field;

        private decimal iznos21Field;

        private decimal iznos22Field;

        private decimal iznos23Field;

        private decimal iznos24Field;

        private decimal iznos25Field;

        private bool zahtjevamPovracajField;

        private string brojDokumentaOrgIdField;

        private int brojDokumentaRbrField;

        private bool brojDokumentaRbrFieldSpecified;

        private string brojDokumentaGodinaField;

        private string akcijaField;

        private PortalMessage messageField;

        public string PIB
        {
            get
            {
                return this.pIBField;
            }
            set
            {
                this.pIBField = value;
                this.RaisePropertyChanged("PIB");
            }
        }

        public int Mjesec
        {
            get
            {
                return this.mjesecField;
            }
            set
            {
                this.mjesecField = value;
                this.RaisePropertyChanged("Mjesec");
            }
        }

        public int Godina
        {
            get
            {
                return this.godinaField;
            }
            set
            {
                this.godinaField = value;
                this.RaisePropertyChanged("Godina");
            }
        }

        public bool IzmijenjenaMjesecnaPrijava
        {
            get
            {
                return this.izmijenjenaMjesecnaPrijavaField;
            }
            set
            {
                this.izmijenjenaMjesecnaPrijavaField = value;
                this.RaisePropertyChanged("IzmijenjenaMjesecnaPrijava");
            }
        }

        public string Naziv
        {
            get
            {
                return this.nazivField;
            }
            set
            {
                this.nazivField = value;
                this.RaisePropertyChanged("Naziv");
            }
        }

        public string SifraDjelatnosti
        {
            get
            {
                return this.sifraDjelatnostiField;
            }
            set
            {
                this.sifraDjelatnostiField = value;
                this.RaisePropertyChanged("SifraDjelatnosti");
            }
        }

        public string Adresa
        {
            get
            {
                return this.adresaField;
            }
            set
            {
                this.adresaField = value;
                this.RaisePropertyChanged("Adresa");
            }
        }

        public string Telefon
        {
            get
            {
                return this.telefonField;
            }
            set
            {
                this.telefonField = value;
                this.RaisePropertyChanged("Telefon");
            }
        }

        public string OvlascenoLicePIB
        {
            get
            {
                return this.ovlascenoLicePIBField;
            }
            set
            {
                this.ovlascenoLicePIBField = value;
                this.RaisePropertyChanged("OvlascenoLicePIB");
            }
        }

        public string OvlascenoLicePrezimeIme
        {
            get
            {
                return this.ovlascenoLicePrezimeImeField;
            }
            set
            {
                this.ovlascenoLicePrezimeImeField = value;
                this.RaisePropertyChanged("OvlascenoLicePrezimeIme");
            }
        }

        public string KontaktEmail
        {
            get
            {
                return this.kontaktEmailField;
            }
            set
            {
                this.kontaktEmailField = value;
                this.RaisePropertyChanged("KontaktEmail");
            }
        }

        public string KontaktTelefon
        {
            get
            {
                return this.kontaktTelefonField;
            }
            set
            {
                this.kontaktTelefonField = value;
                this.RaisePropertyChanged("KontaktTelefon");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DatumLikvidacijePrestanka
        {
            get
            {
                return this.datumLikvidacijePrestankaField;
            }
            set
            {
                this.datumLikvidacijePrestankaField = value;
                this.RaisePropertyChanged("DatumLikvidacijePrestanka");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatumLikvidacijePrestankaSpecified
        {
            get
            {
                return this.datumLikvidacijePrestankaFieldSpecified;
            }
            set
            {
                this.datumLikvidacijePrestankaFieldSpecified = value;
                this.RaisePropertyChanged("DatumLikvidacijePrestankaSpecified");
            }
        }

        public string PdvRegistracioniBroj
        {
            get
            {
                return this.pdvRegistracioniBrojField;
            }
            set
            {
                this.pdvRegistracioniBrojField = value;
                this.RaisePropertyChanged("PdvRegistracioniBroj");
            }
        }

        public decimal ProcenatOpsteStope
        {
            get
            {
                return this.procenatOpsteStopeField;
            }
            set
            {
                this.procenatOpsteStopeField = value;
                this.RaisePropertyChanged("ProcenatOpsteStope");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcenatOpsteStopeSpecified
        {
            get
            {
                return this.procenatOpsteStopeFieldSpecified;
            }
            set
            {
                this.procenatOpsteStopeFieldSpecified = value;
                this.RaisePropertyChanged("ProcenatOpsteStopeSpecified");
            }
        }

        public decimal ProcenatPosebneStope
        {
            get
            {
                return this.procenatPosebneStopeField;
            }
            set
            {
                this.procenatPosebneStopeField = value;
                this.RaisePropertyChanged("ProcenatPosebneStope");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcenatPosebneStopeSpecified
        {
            get
            {
                return this.procenatPosebneStopeFieldSpecified;
            }
            set
            {
                this.procenatPosebneStopeFieldSpecified = value;
                this.RaisePropertyChanged("ProcenatPosebneStopeSpecified");
            }
        }

        public decimal ProcenatPausalneNadoknade
        {
            get
            {
                return this.procenatPausalneNadoknadeField;
            }
            set
            {
                this.procenatPausalneNadoknadeField = value;
                this.RaisePropertyChanged("ProcenatPausalneNadoknade");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcenatPausalneNadoknadeSpecified
        {
            get
            {
                return this.procenatPausalneNadoknadeFieldSpecified;
            }
            set
            {
                this.procenatPausalneNadoknadeFieldSpecified = value;
                this.RaisePropertyChanged("ProcenatPausalneNadoknadeSpecified");
            }
        }

        public bool BezTransakcija
        {
            get
            {
                return this.bezTransakcijaField;
            }
            set
            {
                this.bezTransakcijaField = value;
                this.RaisePropertyChanged("BezTransakcija");
            }
        }

        public decimal Iznos10
        {
            get
            {
                return this.iznos10Field;
            }
            set
            {
                this.iznos10Field = value;
                this.RaisePropertyChanged("Iznos10");
            }
        }

        public decimal Iznos11
        {
            get
            {
                return this.iznos11Field;
            }
            set
            {
                this.iznos11Field = value;
                this.RaisePropertyChanged("Iznos11");
            }
        }

        public decimal Iznos12
        {
            get
            {
                return this.iznos12Field;
            }
            set
            {
                this.iznos12Field = value;
                this.RaisePropertyChanged("Iznos12");
            }
        }

        public decimal Iznos13
        {
            get
            {
                return this.iznos13Field;
            }
            set
            {
                this.iznos13Field = value;
                this.RaisePropertyChanged("Iznos13");
            }
        }

        public decimal Iznos14
        {
            get
            {
                return this.iznos14Field;
            }
            set
            {
                this.iznos14Field = value;
                this.RaisePropertyChanged("Iznos14");
            }
        }

        public decimal Iznos15
        {
            get
            {
                return this.iznos15Field;
            }
            set
            {
                this.iznos15Field = value;
                this.RaisePropertyChanged("Iznos15");
            }
        }

        public decimal Iznos16
        {
            get
            {
                return this.iznos16Field;
            }
            set
            {
                this.iznos16Field = value;
                this.RaisePropertyChanged("Iznos16");
            }
        }

        public decimal Iznos17
        {
            get
            {
                return this.iznos17Field;
            }
            set
            {
                this.iznos17Field = value;
                this.RaisePropertyChanged("Iznos17");
            }
        }

        public decimal Iznos18A
        {
            get
            {
                return this.iznos18AField;
            }
            set
            {
                this.iznos18AField = value;
                this.RaisePropertyChanged("Iznos18A");
            }
        }

        public decimal Iznos18B
        {
            get
            {
                return this.iznos18BField;
            }
            set
            {
                this.iznos18BField = value;
                this.RaisePropertyChanged("Iznos18B");
            }
        }

        public decimal Iznos19
        {
            get
            {
                return this.iznos19Field;
            }
            set
            {
                this.iznos19Field = value;
                this.RaisePropertyChanged("Iznos19");
            }
        }

        public decimal Iznos20
        {
            get
            {
                return this.iznos20Field;
            }
            set
            {
                this.iznos20Field = value;
                this.RaisePropertyChanged("Iznos20");
            }
        }

        public decimal Iznos21
        {
            get
            {
                return this.iznos21Field;
            }
            set
            {
                this.iznos21Field = value;
                this.RaisePropertyChanged("Iznos21");
            }
        }

        public decimal Iznos22
        {
            get
            {
                return this.iznos22Field;
            }
            set
            {
                this.iznos22Field = value;
                this.RaisePropertyChanged("Iznos22");
            }
        }

        public decimal Iznos23
        {
            get
            {
                return this.iznos23Field;
            }
            set
            {
                this.iznos23Field = value;
                this.RaisePropertyChanged("Iznos23");
            }
        }

        public decimal Iznos24
        {
            get
            {
                return this.iznos24Field;
            }
            set
            {
                this.iznos24Field = value;
                this.RaisePropertyChanged("Iznos24");
            }
        }

        public decimal Iznos25
        {
            get
            {
                return this.iznos25Field;
            }
            set
            {
                this.iznos25Field = value;
                this.RaisePropertyChanged("Iznos25");
            }
        }

        public bool ZahtjevamPovracaj
        {
            get
            {
                return this.zahtjevamPovracajField;
            }
            set
            {
                this.zahtjevamPovracajField = value;
                this.RaisePropertyChanged("ZahtjevamPovracaj");
            }
        }

        public string BrojDokumentaOrgId
        {
            get
            {
                return this.brojDokumentaOrgIdField;
            }
            set
            {
                this.brojDokumentaOrgIdField = value;
                this.RaisePropertyChanged("BrojDokumentaOrgId");
            }
        }

        public int BrojDokumentaRbr
        {
            get
            {
                return this.brojDokumentaRbrField;
            }
            set
            {
                this.brojDokumentaRbrField = value;
                this.RaisePropertyChanged("BrojDokumentaRbr");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BrojDokumentaRbrSpecified
        {
            get
            {
                return this.brojDokumentaRbrFieldSpecified;
            }
            set
            {
                this.brojDokumentaRbrFieldSpecified = value;
                this.RaisePropertyChanged("BrojDokumentaRbrSpecified");
            }
        }

        public string BrojDokumentaGodina
        {
            get
            {
                return this.brojDokumentaGodinaField;
            }
            set
            {
                this.brojDokumentaGodinaField = value;
                this.RaisePropertyChanged("BrojDokumentaGodina");
            }
        }

        public string Akcija
        {
            get
            {
                return this.akcijaField;
            }
            set
            {
                this.akcijaField = value;
                this.RaisePropertyChanged("Akcija");
            }
        }

        public PortalMessage Message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
                this.RaisePropertyChanged("Message");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PortalMessage : object, System.ComponentModel.INotifyPropertyChanged
    {

        private bool showField;

        private bool showFieldSpecified;

        private string messageField;

        public bool Show
        {
            get
            {
                return this.showField;
            }
            set
            {
                this.showField = value;
                this.RaisePropertyChanged("Show");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowSpecified
        {
            get
            {
                return this.showFieldSpecified;
            }
            set
            {
                this.showFieldSpecified = value;
                this.RaisePropertyChanged("ShowSpecified");
            }
        }

        public string Message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
                this.RaisePropertyChanged("Message");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
