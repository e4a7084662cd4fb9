namespace StudioScreen {
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RadioButtonType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CheckBoxType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckRadioBase : ObjectBase {
        private string captionField;
        
        private string tagField;
        
        private string trueValueField;
        
        private string disableField;
        
        private bool triStateField;
        
        private bool triStateFieldSpecified;
        
        private string triStateValueField;
        
        private string feedbackField;
        
        private bool enableTranslationField;
        
        private bool enableTranslationFieldSpecified;
        
        private bool enableFocusField;
        
        private bool enableFocusFieldSpecified;
        
        private bool autoFormatField;
        
        private bool autoFormatFieldSpecified;
        
        private bool autoGrayoutField;
        
        private bool autoGrayoutFieldSpecified;
        
        private bool pushLikeField;
        
        private bool pushLikeFieldSpecified;
        
        private bool forceField;
        
        private bool forceFieldSpecified;
        
        private string securityField;
        
        private bool eSignField;
        
        private bool eSignFieldSpecified;
        
        private bool requireConfirmationField;
        
        private bool requireConfirmationFieldSpecified;

        private KeyType keyField;

        /// <remarks/>
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
        
        /// <remarks/>
        public string Tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
            }
        }
        
        /// <remarks/>
        public string TrueValue {
            get {
                return this.trueValueField;
            }
            set {
                this.trueValueField = value;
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
        public bool TriState {
            get {
                return this.triStateField;
            }
            set {
                this.triStateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TriStateSpecified {
            get {
                return this.triStateFieldSpecified;
            }
            set {
                this.triStateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string TriStateValue {
            get {
                return this.triStateValueField;
            }
            set {
                this.triStateValueField = value;
            }
        }
        
        /// <remarks/>
        public string Feedback {
            get {
                return this.feedbackField;
            }
            set {
                this.feedbackField = value;
            }
        }
        
        /// <remarks/>
        public bool EnableTranslation {
            get {
                return this.enableTranslationField;
            }
            set {
                this.enableTranslationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableTranslationSpecified {
            get {
                return this.enableTranslationFieldSpecified;
            }
            set {
                this.enableTranslationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool EnableFocus {
            get {
                return this.enableFocusField;
            }
            set {
                this.enableFocusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableFocusSpecified {
            get {
                return this.enableFocusFieldSpecified;
            }
            set {
                this.enableFocusFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool AutoFormat {
            get {
                return this.autoFormatField;
            }
            set {
                this.autoFormatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoFormatSpecified {
            get {
                return this.autoFormatFieldSpecified;
            }
            set {
                this.autoFormatFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool AutoGrayout {
            get {
                return this.autoGrayoutField;
            }
            set {
                this.autoGrayoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoGrayoutSpecified {
            get {
                return this.autoGrayoutFieldSpecified;
            }
            set {
                this.autoGrayoutFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool PushLike {
            get {
                return this.pushLikeField;
            }
            set {
                this.pushLikeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PushLikeSpecified {
            get {
                return this.pushLikeFieldSpecified;
            }
            set {
                this.pushLikeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Force {
            get {
                return this.forceField;
            }
            set {
                this.forceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForceSpecified {
            get {
                return this.forceFieldSpecified;
            }
            set {
                this.forceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Security {
            get {
                return this.securityField;
            }
            set {
                this.securityField = value;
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
        
        /// <remarks/>
        public bool RequireConfirmation {
            get {
                return this.requireConfirmationField;
            }
            set {
                this.requireConfirmationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequireConfirmationSpecified {
            get {
                return this.requireConfirmationFieldSpecified;
            }
            set {
                this.requireConfirmationFieldSpecified = value;
            }
        }

        /// <remarks/>
        public KeyType Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }
}
