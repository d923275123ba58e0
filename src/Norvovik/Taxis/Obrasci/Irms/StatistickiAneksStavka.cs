using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Norvovik.Taxis.Obrasci.Irms
{
    [Serializable]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.8.3928.0")]
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true)]
    public class StatistickiAneksStavka : INotifyPropertyChanged
    {
        private string redniBrojField;
        private decimal? iznos1Field;
        private decimal? iznos2Field;
        private string napomenaBrojField;
        private string pozicijaField;
        private string grupaRacunaField;
        private string identifierField;

        public string RedniBroj
        {
            get { return redniBrojField; }
            set { redniBrojField = value; RaisePropertyChanged("RedniBroj"); }
        }
        public decimal? Iznos1
        {
            get { return iznos1Field; }
            set { iznos1Field = value; RaisePropertyChanged("Iznos1"); }
        }
        public decimal? Iznos2
        {
            get { return iznos2Field; }
            set { iznos2Field = value; RaisePropertyChanged("Iznos2"); }
        }
        public string NapomenaBroj
        {
            get { return napomenaBrojField; }
            set { napomenaBrojField = value; RaisePropertyChanged("NapomenaBroj"); }
        }
        public string Pozicija
        {
            get { return pozicijaField; }
            set { pozicijaField = value; RaisePropertyChanged("Pozicija"); }
        }
        public string GrupaRacuna
        {
            get { return grupaRacunaField; }
            set { grupaRacunaField = value; RaisePropertyChanged("GrupaRacuna"); }
        }
        public string identifier
        {
            get { return identifierField; }
            set { identifierField = value; RaisePropertyChanged("identifier"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(String propertyName)
        {
            var p = PropertyChanged;
            if (p != null)
                p(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
