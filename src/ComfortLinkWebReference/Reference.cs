#pragma warning disable 1591

namespace CmfrtLnk.ComfortLinkWebReference {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(userContextTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(comfortLinkUserContextTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(comfortLinkMt940EsrQueryTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(comfortLinkMt571QueryTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(comfortLinkDtaOutputTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mtEsrDocumentOutputTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(inputTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(outputTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(baseMt940EsrQueryTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(dtaUploadInputTO))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/")]
    public abstract partial class abstractTO {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(baseMt940EsrQueryTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(comfortLinkMt940EsrQueryTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(comfortLinkMt571QueryTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(dtaUploadInputTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(userContextTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(comfortLinkUserContextTO))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/")]
    public partial class inputTO : abstractTO {
    }
}

#pragma warning restore 1591
