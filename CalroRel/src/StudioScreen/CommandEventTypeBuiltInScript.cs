namespace StudioScreen {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class CommandEventTypeBuiltInScript {
        
        private BuiltInCommandLineType[] lineField;
        
        [System.Xml.Serialization.XmlElementAttribute("Line")]
        public BuiltInCommandLineType[] Line {
            get {
                return this.lineField;
            }
            set {
                this.lineField = value;
            }
        }
    }
}
