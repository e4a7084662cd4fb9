namespace StudioScreen {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HyperLinkType : AnimationBase {
        
        private string uRLField;
        
        private string disableField;
        
        private bool eSignField;

        private bool eSignFieldSpecified;
        
        /// <remarks/>
        public string URL {
            get {
                return this.uRLField;
            }
            set {
                this.uRLField = value;
            }
        }
        
        /// <remarks/>
        public string Disable {
            get {
                return this.disableField;
            }
            set {
                this.disableField = value;
            }
        }
        
        /// <remarks/>
        public bool ESign {
            get {
                return this.eSignField;
            }
            set {
                this.eSignField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ESignSpecified {
            get {
                return this.eSignFieldSpecified;
            }
            set {
                this.eSignFieldSpecified = value;
            }
        }
    }
}
