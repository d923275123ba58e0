using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;
using System;
using AutoMapper;
using System.Runtime.CompilerServices;
using VelriTec.Models;

namespace VelriTec.Models.Virmani;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute("pmtorderrq", Namespace="", IsNullable=false)]
public class pmtorderrq : System.ComponentModel.INotifyPropertyChanged {
    
    private pmtorderrqPmtorder[] pmtorderField;

    private string countField;

    [System.Xml.Serialization.XmlElementAttribute("pmtorder")]
    public pmtorderrqPmtorder[] pmtorder {
        get {
            return this.pmtorderField;
        }
        set {
            this.pmtorderField = value;
            this.RaisePropertyChanged("pmtorder");
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
    public string count {
        get {
            return this.countField;
        }
        set {
            this.countField = value;
            this.RaisePropertyChanged("count");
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
