using System;

namespace Norvovik.Taxis.Obrasci.Irms
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class FinansijskiIskazi : object, System.ComponentModel.INotifyPropertyChanged
    {

        private FinansijskiIskaziZaglavlje zaglavljeField;

        private BilanStanjaStavka[] bilanStanjaField;

        private BilanUspjehaStavka[] bilanUspjehaField;

        private IskazOTokovimaGotovineStavka[] iskazOTokovimaGotovineField;

        private TokoviGotovine3aStavka[] tokoviGotovine3aField;

        private IskazOPromenamaKapitalaStavka[] iskazOPromenamaKapitalaField;

        private StatistickiAneksStavka[] statistickiAneksField;

        private ObracunAmortizacijeStavka[] obracunAmortizacijeField;

        public FinansijskiIskaziZaglavlje Zaglavlje
        {
            get
            {
                return this.zaglavljeField;
            }
            set
            {
                this.zaglavljeField = value;
                this.RaisePropertyChanged("Zaglavlje");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Stavka", IsNullable = false)]
        public BilanStanjaStavka[] BilanStanja
        {
            get
            {
                return this.bilanStanjaField;
            }
            set
            {
                this.bilanStanjaField = value;
                this.RaisePropertyChanged("BilanStanja");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Stavka", IsNullable = false)]
        public BilanUspjehaStavka[] BilanUspjeha
        {
            get
            {
                return this.bilanUspjehaField;
            }
            set
            {
                this.bilanUspjehaField = value;
                this.RaisePropertyChanged("BilanUspjeha");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Stavka", IsNullable = false)]
        public IskazOTokovimaGotovineStavka[] IskazOTokovimaGotovine
        {
            get
            {
                return this.iskazOTokovimaGotovineField;
            }
            set
            {
                this.iskazOTokovimaGotovineField = value;
                this.RaisePropertyChanged("IskazOTokovimaGotovine");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Stavka", IsNullable = false)]
        public TokoviGotovine3aStavka[] TokoviGotovine3a
        {
            get
            {
                return this.tokoviGotovine3aField;
            }
            set
            {
                this.tokoviGotovine3aField = value;
                this.RaisePropertyChanged("TokoviGotovine3a");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Stavka", IsNullable = false)]
        public IskazOPromenamaKapitalaStavka[] IskazOPromenamaKapitala
        {
            get
            {
                return this.iskazOPromenamaKapitalaField;
            }
            set
            {
                this.iskazOPromenamaKapitalaField = value;
                this.RaisePropertyChanged("IskazOPromenamaKapitala");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Stavka", IsNullable = false)]
        public StatistickiAneksStavka[] StatistickiAneks
        {
            get
            {
                return this.statistickiAneksField;
            }
            set
            {
                this.statistickiAneksField = value;
                this.RaisePropertyChanged("StatistickiAneks");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Stavka", IsNullable = false)]
        public ObracunAmortizacijeStavka[] ObracunAmortizacije
        {
            get
            {
                return this.obracunAmortizacijeField;
            }
            set
            {
                this.obracunAmortizacijeField = value;
                this.RaisePropertyChanged("ObracunAmortizacije");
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
