using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class PD_Stavka : System.ComponentModel.INotifyPropertyChanged
{
    private string gRUPAField;

    private string pOZICIJAField;

    private string aOPField;

    private string bOLDField;

    private string iTALICField;

    private string fORMULAField;

    private string fORMATField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string GRUPA
    {
        get
        {
            return this.gRUPAField;
        }
        set
        {
            this.gRUPAField = value;
            this.RaisePropertyChanged("GRUPA");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string POZICIJA
    {
        get
        {
            return this.pOZICIJAField;
        }
        set
        {
            this.pOZICIJAField = value;
            this.RaisePropertyChanged("POZICIJA");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string AOP
    {
        get
        {
            return this.aOPField;
        }
        set
        {
            this.aOPField = value;
            this.RaisePropertyChanged("AOP");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string BOLD
    {
        get
        {
            return this.bOLDField;
        }
        set
        {
            this.bOLDField = value;
            this.RaisePropertyChanged("BOLD");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ITALIC
    {
        get
        {
            return this.iTALICField;
        }
        set
        {
            this.iTALICField = value;
            this.RaisePropertyChanged("ITALIC");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FORMULA
    {
        get
        {
            return this.fORMULAField;
        }
        set
        {
            this.fORMULAField = value;
            this.RaisePropertyChanged("FORMULA");
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FORMAT
    {
        get
        {
            return this.fORMATField;
        }
        set
        {
            this.fORMATField = value;
            this.RaisePropertyChanged("FORMAT");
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
