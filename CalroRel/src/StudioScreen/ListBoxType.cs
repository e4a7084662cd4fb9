namespace StudioScreen {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ListBoxType : ObjectBase {
        private ListBoxTypeValueType valueTypeField;
        
        private bool valueTypeFieldSpecified;
        
        private MessageType[] messagesField;
        
        private string userEnableField;
        
        private string controlEnableField;
        
        private string readSearchTagField;
        
        private string writeTagField;
        
        private string scrollbarRowField;
        
        private string scrollbarPageField;
        
        private string scrollbarStartEndField;
        
        private string scrollbarListWrapField;
        
        private string requireEnterForSelectionField;

        private string eSignField;

        private ColorType highLightField;

        private ColorType colorsBackgroundField;

        private ColorType colorsBorderField;
        
        /// <remarks/>
        public ListBoxTypeValueType ValueType {
            get {
                return this.valueTypeField;
            }
            set {
                this.valueTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueTypeSpecified {
            get {
                return this.valueTypeFieldSpecified;
            }
            set {
                this.valueTypeFieldSpecified = value;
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
        
        /// <remarks/>
        public string UserEnable {
            get {
                return this.userEnableField;
            }
            set {
                this.userEnableField = value;
            }
        }
        
        /// <remarks/>
        public string ControlEnable {
            get {
                return this.controlEnableField;
            }
            set {
                this.controlEnableField = value;
            }
        }
        
        /// <remarks/>
        public string ReadSearchTag {
            get {
                return this.readSearchTagField;
            }
            set {
                this.readSearchTagField = value;
            }
        }
        
        /// <remarks/>
        public string WriteTag {
            get {
                return this.writeTagField;
            }
            set {
                this.writeTagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ScrollbarRow {
            get {
                return this.scrollbarRowField;
            }
            set {
                this.scrollbarRowField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ScrollbarPage {
            get {
                return this.scrollbarPageField;
            }
            set {
                this.scrollbarPageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ScrollbarStartEnd {
            get {
                return this.scrollbarStartEndField;
            }
            set {
                this.scrollbarStartEndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ScrollbarListWrap {
            get {
                return this.scrollbarListWrapField;
            }
            set {
                this.scrollbarListWrapField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string RequireEnterForSelection {
            get {
                return this.requireEnterForSelectionField;
            }
            set {
                this.requireEnterForSelectionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string ESign {
            get {
                return this.eSignField;
            }
            set {
                this.eSignField = value;
            }
        }

        /// <remarks/>
        public ColorType HighLight {
            get {
                return this.highLightField;
            }
            set {
                this.highLightField = value;
            }
        }

        /// <remarks/>
        public ColorType ColorsBackground {
            get {
                return this.colorsBackgroundField;
            }
            set {
                this.colorsBackgroundField = value;
            }
        }

        /// <remarks/>
        public ColorType ColorsBorder {
            get {
                return this.colorsBorderField;
            }
            set {
                this.colorsBorderField = value;
            }
        }
    }
}
