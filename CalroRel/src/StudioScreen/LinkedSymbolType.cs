namespace StudioScreen {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LinkedSymbolType : ObjectBase {
        private LinkedSymbolPropertyType[] propertiesField;
        
        private string sourceSymbolNameField;
        
        private bool useLinkedSizeField;
        
        private bool useLinkedSizeFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Property", IsNullable=false)]
        public LinkedSymbolPropertyType[] Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        
        /// <remarks/>
        public string SourceSymbolName {
            get {
                return this.sourceSymbolNameField;
            }
            set {
                this.sourceSymbolNameField = value;
            }
        }
        
        /// <remarks/>
        public bool UseLinkedSize {
            get {
                return this.useLinkedSizeField;
            }
            set {
                this.useLinkedSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseLinkedSizeSpecified {
            get {
                return this.useLinkedSizeFieldSpecified;
            }
            set {
                this.useLinkedSizeFieldSpecified = value;
            }
        }
    }
}
