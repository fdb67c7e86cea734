#pragma warning disable 1591

namespace CmfrtLnk.ComfortLinkWebReference {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ComfortLinkImplServiceSoapBinding", Namespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/")]
    public partial class ComfortLinkImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public ComfortLinkImplService() {
            this.Url = global::CmfrtLnk.Properties.Settings.Default.CmfrtLnk_ComfortLinkWebReference_ComfortLinkImplService;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/", ResponseNamespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mtEsrDocumentOutputTO getMT940File([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] comfortLinkUserContextTO arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] comfortLinkMt940EsrQueryTO arg1) {
            object[] results = this.Invoke("getMT940File", new object[] {
                        arg0,
                        arg1});
            return ((mtEsrDocumentOutputTO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/", ResponseNamespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mtEsrDocumentOutputTO getESRFile([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] comfortLinkUserContextTO arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] comfortLinkMt940EsrQueryTO arg1) {
            object[] results = this.Invoke("getESRFile", new object[] {
                        arg0,
                        arg1});
            return ((mtEsrDocumentOutputTO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/", ResponseNamespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public comfortLinkDtaOutputTO uploadDtaFile([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] comfortLinkUserContextTO arg0, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] dtaUploadInputTO arg1) {
            object[] results = this.Invoke("uploadDtaFile", new object[] {
                        arg0,
                        arg1});
            return ((comfortLinkDtaOutputTO)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/", ResponseNamespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void logout() {
            this.Invoke("logout", new object[0]);
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/")]
    public partial class comfortLinkMt940EsrQueryTO : baseMt940EsrQueryTO {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(comfortLinkMt940EsrQueryTO))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/")]
    public partial class baseMt940EsrQueryTO : inputTO {
        
        private string accountNumberField;
        
        private documentFetchedQueryType documentFetchedQueryTypeField;
        
        private bool documentFetchedQueryTypeSpecifiedField;
        
        private System.DateTime fromDateField;
        
        private bool fromDateSpecifiedField;
        
        private System.DateTime toDateField;
        
        private bool toDateSpecifiedField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string accountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public documentFetchedQueryType documentFetchedQueryType {
            get {
                return this.documentFetchedQueryTypeField;
            }
            set {
                this.documentFetchedQueryTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool documentFetchedQueryTypeSpecified {
            get {
                return this.documentFetchedQueryTypeSpecifiedField;
            }
            set {
                this.documentFetchedQueryTypeSpecifiedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime fromDate {
            get {
                return this.fromDateField;
            }
            set {
                this.fromDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fromDateSpecified {
            get {
                return this.fromDateSpecifiedField;
            }
            set {
                this.fromDateSpecifiedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime toDate {
            get {
                return this.toDateField;
            }
            set {
                this.toDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool toDateSpecified {
            get {
                return this.toDateSpecifiedField;
            }
            set {
                this.toDateSpecifiedField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/")]
    public partial class comfortLinkMt571QueryTO : inputTO {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/")]
    public partial class dtaUploadInputTO : inputTO {
        
        private byte[] dtaDataField;
        
        private string fileNameField;
        
        private adviceOptionType adviceOptionField;
        
        private bool adviceOptionSpecifiedField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")]
        public byte[] dtaData {
            get {
                return this.dtaDataField;
            }
            set {
                this.dtaDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public adviceOptionType adviceOption {
            get {
                return this.adviceOptionField;
            }
            set {
                this.adviceOptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool adviceOptionSpecified {
            get {
                return this.adviceOptionSpecifiedField;
            }
            set {
                this.adviceOptionSpecifiedField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/")]
    public partial class comfortLinkUserContextTO : userContextTO {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(comfortLinkUserContextTO))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/")]
    public partial class userContextTO : inputTO {
        
        private string clientAgentNameField;
        
        private string languageField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string clientAgentName {
            get {
                return this.clientAgentNameField;
            }
            set {
                this.clientAgentNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/")]
    public partial class mtEsrDocumentOutputTO : outputTO {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/")]
    public partial class comfortLinkDtaOutputTO : outputTO {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mtEsrDocumentOutputTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(comfortLinkDtaOutputTO))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/")]
    public partial class outputTO : abstractTO {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/")]
    public enum documentFetchedQueryType {
        
        /// <remarks/>
        FETCHED,
        
        /// <remarks/>
        NOT_FETCHED,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.ws.ibanking.server.dratevia.torlevex.veltatec.ch/")]
    public enum adviceOptionType {
        
        /// <remarks/>
        NO_ADVICE,
        
        /// <remarks/>
        DETAIL_ADVICE_SINGLE,
        
        /// <remarks/>
        DETAIL_ADVICE_COLLECTIVE,
        
        /// <remarks/>
        COLLECTIVE_ADVICE,
    }
}

#pragma warning restore 1591
