using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Norvovik.Taxis.Obrasci.Irms {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class BilansUspjeha2aStavka : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string redniBrojField;
        
        private decimal iznos1Field;
        
        private decimal iznos2Field;
        
        private string napomenaBrojField;
        
        private string pozicijaField;
        
        private string grupaRacunaField;
        
        /// <remarks/>
        public string RedniBroj {
            get {
                return this.redniBrojField;
            }
            set {
                this.redniBrojField = value;
                this.RaisePropertyChanged("RedniBroj");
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
        public string NapomenaBroj {
            get {
                return this.napomenaBrojField;
            }
            set {
                this.napomenaBrojField = value;
                this.RaisePropertyChanged("NapomenaBroj");
            }
        }
        
        /// <remarks/>
        public string Pozicija {
            get {
                return this.pozicijaField;
            }
            set {
                this.pozicijaField = value;
                this.RaisePropertyChanged("Pozicija");
            }
        }
        
        /// <remarks/>
        public string GrupaRacuna {
            get {
                return this.grupaRacunaField;
            }
            set {
                this.grupaRacunaField = value;
                this.RaisePropertyChanged("GrupaRacuna");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class IskazOTokovimaGotovineStavka : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string redniBrojField;
        
        private decimal iznos1Field;
        
        private decimal iznos2Field;
        
        private string pozicijaField;
        
        /// <remarks/>
        public string RedniBroj {
            get {
                return this.redniBrojField;
            }
            set {
                this.redniBrojField = value;
                this.RaisePropertyChanged("RedniBroj");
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
        public string Pozicija {
            get {
                return this.pozicijaField;
            }
            set {
                this.pozicijaField = value;
                this.RaisePropertyChanged("Pozicija");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class TokoviGotovine3aStavka : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string redniBrojField;
        
        private decimal iznos1Field;
        
        private decimal iznos2Field;
        
        private string pozicijaField;
        
        /// <remarks/>
        public string RedniBroj {
            get {
                return this.redniBrojField;
            }
            set {
                this.redniBrojField = value;
                this.RaisePropertyChanged("RedniBroj");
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
        public string Pozicija {
            get {
                return this.pozicijaField;
            }
            set {
                this.pozicijaField = value;
                this.RaisePropertyChanged("Pozicija");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class IskazOPromenamaKapitalaStavka : object, System.ComponentModel.INotifyPropertyChanged {
        
        private decimal pozicijaField;
        
        private string opisField;
        
        private ushort redniBr2Field;
        
        private decimal iznos2Field;
        
        private ushort redniBr3Field;
        
        private decimal iznos3Field;
        
        private ushort redniBr4Field;
        
        private decimal iznos4Field;
        
        private ushort redniBr5Field;
        
        private decimal iznos5Field;
        
        private ushort redniBr6Field;
        
        private decimal iznos6Field;
        
        private ushort redniBr7Field;
        
        private decimal iznos7Field;
        
        private ushort redniBr8Field;
        
        private decimal iznos8Field;
        
        private ushort redniBr9Field;
        
        private decimal iznos9Field;
        
        private ushort redniBr10Field;
        
        private decimal iznos10Field;
        
        private ushort redniBr11Field;
        
        private decimal iznos11Field;
        
        /// <remarks/>
        public decimal Pozicija {
            get {
                return this.pozicijaField;
            }
            set {
                this.pozicijaField = value;
                this.RaisePropertyChanged("Pozicija");
            }
        }
        
        /// <remarks/>
        public string Opis {
            get {
                return this.opisField;
            }
            set {
                this.opisField = value;
                this.RaisePropertyChanged("Opis");
            }
        }
        
        /// <remarks/>
        public ushort RedniBr2 {
            get {
                return this.redniBr2Field;
            }
            set {
                this.redniBr2Field = value;
                this.RaisePropertyChanged("RedniBr2");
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
        public ushort RedniBr3 {
            get {
                return this.redniBr3Field;
            }
            set {
                this.redniBr3Field = value;
                this.RaisePropertyChanged("RedniBr3");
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
        public ushort RedniBr4 {
            get {
                return this.redniBr4Field;
            }
            set {
                this.redniBr4Field = value;
                this.RaisePropertyChanged("RedniBr4");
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
        public ushort RedniBr5 {
            get {
                return this.redniBr5Field;
            }
            set {
                this.redniBr5Field = value;
                this.RaisePropertyChanged("RedniBr5");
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
        public ushort RedniBr6 {
            get {
                return this.redniBr6Field;
            }
            set {
                this.redniBr6Field = value;
                this.RaisePropertyChanged("RedniBr6");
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
        public ushort RedniBr7 {
            get {
                return this.redniBr7Field;
            }
            set {
                this.redniBr7Field = value;
                this.RaisePropertyChanged("RedniBr7");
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
        public ushort RedniBr8 {
            get {
                return this.redniBr8Field;
            }
            set {
                this.redniBr8Field = value;
                this.RaisePropertyChanged("RedniBr8");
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
        public ushort RedniBr9 {
            get {
                return this.redniBr9Field;
            }
            set {
                this.redniBr9Field = value;
                this.RaisePropertyChanged("RedniBr9");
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
        public ushort RedniBr10 {
            get {
                return this.redniBr10Field;
            }
            set {
                this.redniBr10Field = value;
                this.RaisePropertyChanged("RedniBr10");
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
        public ushort RedniBr11 {
            get {
                return this.redniBr11Field;
            }
            set {
                this.redniBr11Field = value;
                this.RaisePropertyChanged("RedniBr11");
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class StatistickiAneksStavka : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string redniBrojField;
        
        private decimal iznos1Field;
        
        private decimal iznos2Field;
        
        private string napomenaBrojField;
        
        private string pozicijaField;
        
        private string grupaRacunaField;
        
        /// <remarks/>
        public string RedniBroj {
            get {
                return this.redniBrojField;
            }
            set {
                this.redniBrojField = value;
                this.RaisePropertyChanged("RedniBroj");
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
        public string NapomenaBroj {
            get {
                return this.napomenaBrojField;
            }
            set {
                this.napomenaBrojField = value;
                this.RaisePropertyChanged("NapomenaBroj");
            }
        }
        
        /// <remarks/>
        public string Pozicija {
            get {
                return this.pozicijaField;
            }
            set {
                this.pozicijaField = value;
                this.RaisePropertyChanged("Pozicija");
            }
        }
        
        /// <remarks/>
        public string GrupaRacuna {
            get {
                return this.grupaRacunaField;
            }
            set {
                this.grupaRacunaField = value;
                this.RaisePropertyChanged("GrupaRacuna");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ObracunAmortizacijeStavka : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string grupaField;
        
        private decimal iznos2Field;
        
        private decimal iznos3Field;
        
        private decimal iznos4Field;
        
        private decimal iznos5Field;
        
        private decimal iznos6Field;
        
        private decimal iznos7Field;
        
        private decimal iznos8Field;
        
        /// <remarks/>
        public string Grupa {
            get {
                return this.grupaField;
            }
            set {
                this.grupaField = value;
                this.RaisePropertyChanged("Grupa");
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class FinansikskiIskaziIrms : FinansijskiIskazi {
        
        private T_Zaglavlje zaglavljeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlIgnore]
        public T_Zaglavlje Zaglavlje {
            get {
                return this.zaglavljeField;
            }
            set {
                this.zaglavljeField = value;
                this.RaisePropertyChanged("Zaglavlje");
            }
        }
    }
}
