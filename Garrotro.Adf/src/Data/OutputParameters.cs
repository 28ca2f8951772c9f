/*
 * XML-serializable types for the SOAP header that the SQL data service sends back after a command.
 * MasterWebServiceAdapter reads this header from the proxy after each call. Each OutputParameter
 * in Values names a command parameter and carries its new value. SqlExceptionInfo, when present,
 * holds base64 text for an exception that the adapter rethrows. The namespace in the attributes
 * must match the service's namespace for the header to bind.
 */
namespace Garrotro.Adf.Data {

[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:seltatia-ru:adf:sqldataservice")]
public partial class OutputParameter {
    
    private string nameField;
    
    private object valueField;
    
    /// <summary>
    /// When true, the adapter writes DBNull.Value and ignores Value. This keeps a database null
    /// distinct from an absent value.
    /// </summary>
    private bool isDbNullField;
    
    public string Name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    public object Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
    
    public bool IsDbNull {
        get {
            return this.isDbNullField;
        }
        set {
            this.isDbNullField = value;
        }
    }
}

[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:seltatia-ru:adf:sqldataservice")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="urn:seltatia-ru:adf:sqldataservice", IsNullable=false)]
public partial class OutputParameters : System.Web.Services.Protocols.SoapHeader {
    
    private OutputParameter[] valuesField;
    
    private System.Xml.XmlNode sqlExceptionInfoField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    /// <summary>
    /// Items cannot be null, so every entry is written as an element without a nil marker.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
    public OutputParameter[] Values {
        get {
            return this.valuesField;
        }
        set {
            this.valuesField = value;
        }
    }
    
    public System.Xml.XmlNode SqlExceptionInfo {
        get {
            return this.sqlExceptionInfoField;
        }
        set {
            this.sqlExceptionInfoField = value;
        }
    }
    
    /// <summary>
    /// Keeps attributes on the header element that match no member, so they survive
    /// deserialization.
    /// </summary>
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }
}

}
