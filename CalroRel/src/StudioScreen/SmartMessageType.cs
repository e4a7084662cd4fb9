namespace StudioScreen {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SmartMessageType : ObjectBase {
        private string readTagExpressionField;
        
        private string hideBorderField;
        
        private string borderWeightField;
        
        private AlignType alignField;
        
        private bool alignFieldSpecified;
        
        private MessageType[] messagesField;
        
        /// <remarks/>
        public string ReadTagExpression {
            get {
                return this.readTagExpressionField;
            }
            set {
                this.readTagExpressionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string HideBorder {
            get {
                return this.hideBorderField;
            }
            set {
                this.hideBorderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string BorderWeight {
            get {
                return this.borderWeightField;
            }
            set {
                this.borderWeightField = value;
            }
        }
        
        /// <remarks/>
        public AlignType Align {
            get {
                return this.alignField;
            }
            set {
                this.alignField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlignSpecified {
            get {
                return this.alignFieldSpecified;
            }
            set {
                this.alignFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Message", IsNullable=false)]
        public MessageType[] Messages {
            get {
                return this.messagesField;
            }
            set {
                this.messagesField = value;
            }
        }
    }
}
