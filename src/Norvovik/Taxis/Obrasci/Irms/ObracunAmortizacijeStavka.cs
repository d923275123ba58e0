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
    public class ObracunAmortizacijeStavka : INotifyPropertyChanged
    {
        private string grupaField;
        private decimal? iznos2Field;
        private decimal? iznos3Field;
        private decimal? iznos4Field;
        private decimal? iznos5Field;
        private decimal? iznos6Field;
        private decimal? iznos7Field;
        private decimal? iznos8Field;
        private string identifierField;

        public string Grupa
        {
            get { return grupaField; }
            set { grupaField = value; RaisePropertyChanged("Grupa"); }
        }
        public decimal? Iznos2
        {
            get { return iznos2Field; }
            set { iznos2Field = value; RaisePropertyChanged("Iznos2"); }
        }
        public decimal? Iznos3
        {
            get { return iznos3Field; }
            set { iznos3Field = value; RaisePropertyChanged("Iznos3"); }
        }
        public decimal? Iznos4
        {
            get { return iznos4Field; }
            set { iznos4Field = value; RaisePropertyChanged("Iznos4"); }
        }
        public decimal? Iznos5
        {
            get { return iznos5Field; }
            set { iznos5Field = value; RaisePropertyChanged("Iznos5"); }
        }
        public decimal? Iznos6
        {
            get { return iznos6Field; }
            set { iznos6Field = value; RaisePropertyChanged("Iznos6"); }
        }
        public decimal? Iznos7
        {
            get { return iznos7Field; }
            set { iznos7Field = value; RaisePropertyChanged("Iznos7"); }
        }
        public decimal? Iznos8
        {
            get { return iznos8Field; }
            set { iznos8Field = value; RaisePropertyChanged("Iznos8"); }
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
