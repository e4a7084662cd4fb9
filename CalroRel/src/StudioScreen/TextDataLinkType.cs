namespace StudioScreen {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TextDataLinkType : AnimationBase {
        
        private string tagExpressionField;
        
        private OutputFormatType formatField;
        
        private bool formatFieldSpecified;
        
        private bool inputEnabledField;
        
        private bool inputEnabledFieldSpecified;
        
        private string minField;
        
        private string maxField;
        
        private string disableField;
        
        private bool passwordField;
        
        private bool passwordFieldSpecified;
        
        private bool autoSizeField;
        
        private bool autoSizeFieldSpecified;
        
        private bool eSignField;
        
        private bool eSignFieldSpecified;
        
        private bool requireConfirmationField;
        
        private bool requireConfirmationFieldSpecified;
        
        private VirtualKeyboardType virtualKeyboardField;
        
        private bool virtualKeyboardFieldSpecified;
        
        public string TagExpression {
            get {
                return this.tagExpressionField;
            }
            set {
                this.tagExpressionField = value;
            }
        }
        
        public OutputFormatType Format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FormatSpecified {
            get {
                return this.formatFieldSpecified;
            }
            set {
                this.formatFieldSpecified = value;
            }
        }
        
        public bool InputEnabled {
            get {
                return this.inputEnabledField;
            }
            set {
                this.inputEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InputEnabledSpecified {
            get {
                return this.inputEnabledFieldSpecified;
            }
            set {
                this.inputEnabledFieldSpecified = value;
            }
        }
        
        public string Min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }
        
        public string Max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }
        
        public string Disable {
            get {
                return this.disableField;
            }
            set {
                this.disableField = value;
            }
        }
        
        public bool Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PasswordSpecified {
            get {
                return this.passwordFieldSpecified;
            }
            set {
                this.passwordFieldSpecified = value;
            }
        }
        
        public bool AutoSize {
            get {
                return this.autoSizeField;
            }
            set {
                this.autoSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoSizeSpecified {
            get {
                return this.autoSizeFieldSpecified;
            }
            set {
                this.autoSizeFieldSpecified = value;
            }
        }
        
        public bool ESign {
            get {
                return this.eSignField;
            }
            set {
                this.eSignField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ESignSpecified {
            get {
                return this.eSignFieldSpecified;
            }
            set {
                this.eSignFieldSpecified = value;
            }
        }
        
        public bool RequireConfirmation {
            get {
                return this.requireConfirmationField;
            }
            set {
                this.requireConfirmationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequireConfirmationSpecified {
            get {
                return this.requireConfirmationFieldSpecified;
            }
            set {
                this.requireConfirmationFieldSpecified = value;
            }
        }
        
        public VirtualKeyboardType VirtualKeyboard {
            get {
                return this.virtualKeyboardField;
            }
            set {
                this.virtualKeyboardField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VirtualKeyboardSpecified {
            get {
                return this.virtualKeyboardFieldSpecified;
            }
            set {
                this.virtualKeyboardFieldSpecified = value;
            }
        }
    }
}
