using System.ComponentModel;

namespace Norvovik.Taxis.Obrasci.Irms
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class PR_PDV_2025 : INotifyPropertyChanged
    {
        private string pIBField;

        private int mjesecField;

        private bool mjesecFieldSpecified;

        private int godinaField;

        private bool godinaFieldSpecified;

        private string nazivField;

        private string sifraDjelatnostiField;

        private string adresaField;

        private bool bezTransakcijaField;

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

        private decimal iznos21AField;

        private decimal iznos21BField;

        private decimal iznos22Field;

        private decimal iznos23AField;

        private decimal iznos23BField;

        private decimal iznos24Field;

        private decimal iznos25Field;

        private decimal iznos26Field;

        private decimal iznos27Field;

        private decimal iznos28Field;

        private decimal iznos29Field;

        private bool zahtjevamPovracajField;

        /// <remarks/>
        public string PIB
        {
            get
            {
                return pIBField;
            }
            set
            {
                pIBField = value;
                RaisePropertyChanged("PIB");
            }
        }

        /// <remarks/>
        public int Mjesec
        {
            get
            {
                return mjesecField;
            }
            set
            {
                mjesecField = value;
                RaisePropertyChanged("Mjesec");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MjesecSpecified
        {
            get
            {
                return mjesecFieldSpecified;
            }
            set
            {
                mjesecFieldSpecified = value;
                RaisePropertyChanged("MjesecSpecified");
            }
        }

        /// <remarks/>
        public int Godina
        {
            get
            {
                return godinaField;
            }
            set
            {
                godinaField = value;
                RaisePropertyChanged("Godina");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GodinaSpecified
        {
            get
            {
                return godinaFieldSpecified;
            }
            set
            {
                godinaFieldSpecified = value;
                RaisePropertyChanged("GodinaSpecified");
            }
        }

        /// <remarks/>
        public string Naziv
        {
            get
            {
                return nazivField;
            }
            set
            {
                nazivField = value;
                RaisePropertyChanged("Naziv");
            }
        }

        /// <remarks/>
        public string SifraDjelatnosti
        {
            get
            {
                return sifraDjelatnostiField;
            }
            set
            {
                sifraDjelatnostiField = value;
                RaisePropertyChanged("SifraDjelatnosti");
            }
        }

        /// <remarks/>
        public string Adresa
        {
            get
            {
                return adresaField;
            }
            set
            {
                adresaField = value;
                RaisePropertyChanged("Adresa");
            }
        }

        /// <remarks/>
        public bool BezTransakcija
        {
            get { return bezTransakcijaField; }
            set
            {
                bezTransakcijaField = value;
                RaisePropertyChanged("BezTransakcija");
            }
        }

        /// <remarks/>
        public decimal Iznos10
        {
            get
            {
                return iznos10Field;
            }
            set
            {
                iznos10Field = value;
                RaisePropertyChanged("Iznos10");
            }
        }

        public void ZaokruziIznose()
        {
            iznos10Field = System.Math.Round(iznos10Field, 2);
            iznos11Field = System.Math.Round(iznos11Field, 2);
            iznos12Field = System.Math.Round(iznos12Field, 2);
            iznos13Field = System.Math.Round(iznos13Field, 2);
            iznos14Field = System.Math.Round(iznos14Field, 2);
            iznos15Field = System.Math.Round(iznos15Field, 2);
            iznos16Field = System.Math.Round(iznos16Field, 2);
            iznos17Field = System.Math.Round(iznos17Field, 2);
            iznos18Field = System.Math.Round(iznos18Field, 2);
            iznos19Field = System.Math.Round(iznos19Field, 2);
            iznos20Field = System.Math.Round(iznos20Field, 2);
            iznos21AField = System.Math.Round(iznos21AField, 2);
            iznos21BField = System.Math.Round(iznos21BField, 2);
            iznos22Field = System.Math.Round(iznos22Field, 2);
            iznos23AField = System.Math.Round(iznos23AField, 2);
            iznos23BField = System.Math.Round(iznos23BField, 2);
            iznos24Field = System.Math.Round(iznos24Field, 2);
            iznos25Field = System.Math.Round(iznos25Field, 2);
            iznos26Field = System.Math.Round(iznos26Field, 2);
            iznos27Field = System.Math.Round(iznos27Field, 2);
            iznos28Field = System.Math.Round(iznos28Field, 2);
            iznos29Field = System.Math.Round(iznos29Field, 2);
        }
        /// <remarks/>
        public decimal Iznos11
        {
            get
            {
                return iznos11Field;
            }
            set
            {
                iznos11Field = value;
                RaisePropertyChanged("Iznos11");
            }
        }

        /// <remarks/>
        public decimal Iznos12
        {
            get
            {
                return iznos12Field;
            }
            set
            {
                iznos12Field = value;
                RaisePropertyChanged("Iznos12");
            }
        }

        /// <remarks/>
        public decimal Iznos13
        {
            get
            {
                return iznos13Field;
            }
            set
            {
                iznos13Field = value;
                RaisePropertyChanged("Iznos13");
            }
        }

        /// <remarks/>
        public decimal Iznos14
        {
            get
            {
                return iznos14Field;
            }
            set
            {
                iznos14Field = value;
                RaisePropertyChanged("Iznos14");
            }
        }

        /// <remarks/>
        public decimal Iznos15
        {
            get
            {
                return iznos15Field;
            }
            set
            {
                iznos15Field = value;
                RaisePropertyChanged("Iznos15");
            }
        }

        /// <remarks/>
        public decimal Iznos16
        {
            get
            {
                return iznos16Field;
            }
            set
            {
                iznos16Field = value;
                RaisePropertyChanged("Iznos16");
            }
        }

        /// <remarks/>
        public decimal Iznos17
        {
            get
            {
                return iznos17Field;
            }
            set
            {
                iznos17Field = value;
                RaisePropertyChanged("Iznos17");
            }
        }

        /// <remarks/>
        public decimal Iznos18
        {
            get
            {
                return iznos18Field;
            }
            set
            {
                iznos18Field = value;
                RaisePropertyChanged("Iznos18");
            }
        }

        /// <remarks/>
        public decimal Iznos19
        {
            get
            {
                return iznos19Field;
            }
            set
            {
                iznos19Field = value;
                RaisePropertyChanged("Iznos19");
            }
        }

        /// <remarks/>
        public decimal Iznos20
        {
            get
            {
                return iznos20Field;
            }
            set
            {
                iznos20Field = value;
                RaisePropertyChanged("Iznos20");
            }
        }

        /// <remarks/>
        public decimal Iznos21A
        {
            get
            {
                return iznos21AField;
            }
            set
            {
                iznos21AField = value;
                RaisePropertyChanged("Iznos21A");
            }
        }

        /// <remarks/>
        public decimal Iznos21B
        {
            get
            {
                return iznos21BField;
            }
            set
            {
                iznos21BField = value;
                RaisePropertyChanged("Iznos21B");
            }
        }

        /// <remarks/>
        public decimal Iznos22
        {
            get
            {
                return iznos22Field;
            }
            set
            {
                iznos22Field = value;
                RaisePropertyChanged("Iznos22");
            }
        }

        /// <remarks/>
        public decimal Iznos23A
        {
            get
            {
                return iznos23AField;
            }
            set
            {
                iznos23AField = value;
                RaisePropertyChanged("Iznos23A");
            }
        }

        /// <remarks/>
        public decimal Iznos23B
        {
            get
            {
                return iznos23BField;
            }
            set
            {
                iznos23BField = value;
                RaisePropertyChanged("Iznos23B");
            }
        }

        /// <remarks/>
        public decimal Iznos24
        {
            get
            {
                return iznos24Field;
            }
            set
            {
                iznos24Field = value;
                RaisePropertyChanged("Iznos24");
            }
        }

        /// <remarks/>
        public decimal Iznos25
        {
            get
            {
                return iznos25Field;
            }
            set
            {
                iznos25Field = value;
                RaisePropertyChanged("Iznos25");
            }
        }

        /// <remarks/>
        public decimal Iznos26
        {
            get
            {
                return iznos26Field;
            }
            set
            {
                iznos26Field = value;
                RaisePropertyChanged("Iznos26");
            }
        }

        /// <remarks/>
        public decimal Iznos27
        {
            get
            {
                return iznos27Field;
            }
            set
            {
                iznos27Field = value;
                RaisePropertyChanged("Iznos27");
            }
        }

        /// <remarks/>
        public decimal Iznos28
        {
            get
            {
                return iznos28Field;
            }
            set
            {
                iznos28Field = value;
                RaisePropertyChanged("Iznos28");
            }
        }

        /// <remarks/>
        public decimal Iznos29
        {
            get
            {
                return iznos29Field;
            }
            set
            {
                iznos29Field = value;
                RaisePropertyChanged("Iznos29");
            }
        }

        /// <remarks/>
        public bool ZahtjevamPovracaj
        {
            get
            {
                return zahtjevamPovracajField;
            }
            set
            {
                zahtjevamPovracajField = value;
                RaisePropertyChanged("ZahtjevamPovracaj");
            }
        }

        /// <remarks/>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            var changed = PropertyChanged;
            if (changed != null)
                changed(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
