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
    public class FinansijskiIskaziZaglavlje : INotifyPropertyChanged
    {
        private string brojIskazaField;
        private string godinaField;
        private DateTime? datumOdField;
        private DateTime? datumDoField;
        private string nazivObveznikaField;
        private string sjedisteObveznikaField;
        private string sifraDjelatnostiField;
        private string maticniBrojField;
        private string tipPromjeneField;
        private string konsolidovaniField;
        private string liceKojeSastavljaIskaz_NazivField;
        private string liceKojeSastavljaIskaz_JMBGField;
        private string liceKojeSastavljaIskaz_EmailField;
        private string odgovornoLice_ImeField;
        private string odgovornoLice_PrezimeField;
        private string odgovornoLice_JMBGField;
        private DateTime? finansijskiIzvestajSastavljenNaDanField;

        public string BrojIskaza
        {
            get { return brojIskazaField; }
            set { brojIskazaField = value; RaisePropertyChanged("BrojIskaza"); }
        }
        public string Godina
        {
            get { return godinaField; }
            set { godinaField = value; RaisePropertyChanged("Godina"); }
        }
        public DateTime? DatumOd
        {
            get { return datumOdField; }
            set { datumOdField = value; RaisePropertyChanged("DatumOd"); }
        }
        public DateTime? DatumDo
        {
            get { return datumDoField; }
            set { datumDoField = value; RaisePropertyChanged("DatumDo"); }
        }
        public string NazivObveznika
        {
            get { return nazivObveznikaField; }
            set { nazivObveznikaField = value; RaisePropertyChanged("NazivObveznika"); }
        }
        public string SjedisteObveznika
        {
            get { return sjedisteObveznikaField; }
            set { sjedisteObveznikaField = value; RaisePropertyChanged("SjedisteObveznika"); }
        }
        public string SifraDjelatnosti
        {
            get { return sifraDjelatnostiField; }
            set { sifraDjelatnostiField = value; RaisePropertyChanged("SifraDjelatnosti"); }
        }
        public string MaticniBroj
        {
            get { return maticniBrojField; }
            set { maticniBrojField = value; RaisePropertyChanged("MaticniBroj"); }
        }
        public string TipPromjene
        {
            get { return tipPromjeneField; }
            set { tipPromjeneField = value; RaisePropertyChanged("TipPromjene"); }
        }
        public string Konsolidovani
        {
            get { return konsolidovaniField; }
            set { konsolidovaniField = value; RaisePropertyChanged("Konsolidovani"); }
        }
        public string LiceKojeSastavljaIskaz_Naziv
        {
            get { return liceKojeSastavljaIskaz_NazivField; }
            set { liceKojeSastavljaIskaz_NazivField = value; RaisePropertyChanged("LiceKojeSastavljaIskaz_Naziv"); }
        }
        public string LiceKojeSastavljaIskaz_JMBG
        {
            get { return liceKojeSastavljaIskaz_JMBGField; }
            set { liceKojeSastavljaIskaz_JMBGField = value; RaisePropertyChanged("LiceKojeSastavljaIskaz_JMBG"); }
        }
        public string LiceKojeSastavljaIskaz_Email
        {
            get { return liceKojeSastavljaIskaz_EmailField; }
            set { liceKojeSastavljaIskaz_EmailField = value; RaisePropertyChanged("LiceKojeSastavljaIskaz_Email"); }
        }
        public string OdgovornoLice_Ime
        {
            get { return odgovornoLice_ImeField; }
            set { odgovornoLice_ImeField = value; RaisePropertyChanged("OdgovornoLice_Ime"); }
        }
        public string OdgovornoLice_Prezime
        {
            get { return odgovornoLice_PrezimeField; }
            set { odgovornoLice_PrezimeField = value; RaisePropertyChanged("OdgovornoLice_Prezime"); }
        }
        public string OdgovornoLice_JMBG
        {
            get { return odgovornoLice_JMBGField; }
            set { odgovornoLice_JMBGField = value; RaisePropertyChanged("OdgovornoLice_JMBG"); }
        }
        public DateTime? FinansijskiIzvestajSastavljenNaDan
        {
            get { return finansijskiIzvestajSastavljenNaDanField; }
            set { finansijskiIzvestajSastavljenNaDanField = value; RaisePropertyChanged("FinansijskiIzvestajSastavljenNaDan"); }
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
