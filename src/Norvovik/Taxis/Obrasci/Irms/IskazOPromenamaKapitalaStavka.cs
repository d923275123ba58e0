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
    public class IskazOPromenamaKapitalaStavka : INotifyPropertyChanged
    {
        private string pozicijaField;
        private string opisField;
        private ushort redniBr2Field;
        private decimal? iznos2Field;
        private ushort redniBr3Field;
        private decimal? iznos3Field;
        private ushort redniBr4Field;
        private decimal? iznos4Field;
        private ushort redniBr5Field;
        private decimal? iznos5Field;
        private ushort redniBr6Field;
        private decimal? iznos6Field;
        private ushort redniBr7Field;
        private decimal? iznos7Field;
        private ushort redniBr8Field;
        private decimal? iznos8Field;
        private ushort redniBr9Field;
        private decimal? iznos9Field;
        private ushort redniBr10Field;
        private decimal? iznos10Field;
        private ushort redniBr11Field;
        private decimal? iznos11Field;
        private string identifierField;

        public string Pozicija
        {
            get { return pozicijaField; }
            set { pozicijaField = value; RaisePropertyChanged("Pozicija"); }
        }
        public string Opis
        {
            get { return opisField; }
            set { opisField = value; RaisePropertyChanged("Opis"); }
        }
        public ushort RedniBr2
        {
            get { return redniBr2Field; }
            set { redniBr2Field = value; RaisePropertyChanged("RedniBr2"); }
        }
        public decimal? Iznos2
        {
            get { return iznos2Field; }
            set { iznos2Field = value; RaisePropertyChanged("Iznos2"); }
        }
        public ushort RedniBr3
        {
            get { return redniBr3Field; }
            set { redniBr3Field = value; RaisePropertyChanged("RedniBr3"); }
        }
        public decimal? Iznos3
        {
            get { return iznos3Field; }
            set { iznos3Field = value; RaisePropertyChanged("Iznos3"); }
        }
        public ushort RedniBr4
        {
            get { return redniBr4Field; }
            set { redniBr4Field = value; RaisePropertyChanged("RedniBr4"); }
        }
        public decimal? Iznos4
        {
            get { return iznos4Field; }
            set { iznos4Field = value; RaisePropertyChanged("Iznos4"); }
        }
        public ushort RedniBr5
        {
            get { return redniBr5Field; }
            set { redniBr5Field = value; RaisePropertyChanged("RedniBr5"); }
        }
        public decimal? Iznos5
        {
            get { return iznos5Field; }
            set { iznos5Field = value; RaisePropertyChanged("Iznos5"); }
        }
        public ushort RedniBr6
        {
            get { return redniBr6Field; }
            set { redniBr6Field = value; RaisePropertyChanged("RedniBr6"); }
        }
        public decimal? Iznos6
        {
            get { return iznos6Field; }
            set { iznos6Field = value; RaisePropertyChanged("Iznos6"); }
        }
        public ushort RedniBr7
        {
            get { return redniBr7Field; }
            set { redniBr7Field = value; RaisePropertyChanged("RedniBr7"); }
        }
        public decimal? Iznos7
        {
            get { return iznos7Field; }
            set { iznos7Field = value; RaisePropertyChanged("Iznos7"); }
        }
        public ushort RedniBr8
        {
            get { return redniBr8Field; }
            set { redniBr8Field = value; RaisePropertyChanged("RedniBr8"); }
        }
        public decimal? Iznos8
        {
            get { return iznos8Field; }
            set { iznos8Field = value; RaisePropertyChanged("Iznos8"); }
        }
        public ushort RedniBr9
        {
            get { return redniBr9Field; }
            set { redniBr9Field = value; RaisePropertyChanged("RedniBr9"); }
        }
        public decimal? Iznos9
        {
            get { return iznos9Field; }
            set { iznos9Field = value; RaisePropertyChanged("Iznos9"); }
        }
        public ushort RedniBr10
        {
            get { return redniBr10Field; }
            set { redniBr10Field = value; RaisePropertyChanged("RedniBr10"); }
        }
        public decimal? Iznos10
        {
            get { return iznos10Field; }
            set { iznos10Field = value; RaisePropertyChanged("Iznos10"); }
        }
        public ushort RedniBr11
        {
            get { return redniBr11Field; }
            set { redniBr11Field = value; RaisePropertyChanged("RedniBr11"); }
        }
        public decimal? Iznos11
        {
            get { return iznos11Field; }
            set { iznos11Field = value; RaisePropertyChanged("Iznos11"); }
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
