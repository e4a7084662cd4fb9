namespace StudioScreen {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CommandEventType {
        
        private object itemField;
        
        private ItemChoiceType itemElementNameField;
        
        [System.Xml.Serialization.XmlElementAttribute("BuiltInScript", typeof(CommandEventTypeBuiltInScript))]
        [System.Xml.Serialization.XmlElementAttribute("CloseScreen", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("OpenScreen", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("ResetTag", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("SetTag", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("ToggleTag", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("VBScript", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }
}
