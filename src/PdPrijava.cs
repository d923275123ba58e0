using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public partial class PdPrijava : System.ComponentModel.INotifyPropertyChanged
{
    private PD_Stavka[] stavkeField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Stavke", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public PD_Stavka[] Stavke
    {
        get
        {
            return this.stavkeField;
        }
        set
        {
            this.stavkeField = value;
            this.RaisePropertyChanged("Stavke");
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
