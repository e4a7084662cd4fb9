namespace StudioScreen {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CommandType : AnimationBase {
        
        private CommandEventType onDownField;
        
        private CommandEventType onWhileField;
        
        private CommandEventType onUpField;
        
        private CommandEventType onRightDownField;
        
        private CommandEventType onRightUpField;
        
        private CommandEventType onDoubleClickField;
        
        private CommandEventType onTouchField;
        
        private CommandEventType onTouchStartField;
        
        private CommandEventType onTouchDeltaField;
        
        private CommandEventType onTouchCompleteField;
        
        private bool enableFocusField;

        private bool enableFocusFieldSpecified;
        
        private bool forceField;

        private bool forceFieldSpecified;
        
        private bool beepField;

        private bool beepFieldSpecified;
        
        private bool releaseField;

        private bool releaseFieldSpecified;
        
        private bool requireConfirmationField;

        private bool requireConfirmationFieldSpecified;
        
        private bool eSignField;

        private bool eSignFieldSpecified;
        
        private bool keyOnlyField;

        private bool keyOnlyFieldSpecified;
        
        private string disableField;
        
        private KeyType keyField;
        
        /// <remarks/>
        public CommandEventType OnDown {
            get {
                return this.onDownField;
            }
            set {
                this.onDownField = value;
            }
        }
        
        /// <remarks/>
        public CommandEventType OnWhile {
            get {
                return this.onWhileField;
            }
            set {
                this.onWhileField = value;
            }
        }
        
        /// <remarks/>
        public CommandEventType OnUp {
            get {
                return this.onUpField;
            }
            set {
                this.onUpField = value;
            }
        }
        
        /// <remarks/>
        public CommandEventType OnRightDown {
            get {
                return this.onRightDownField;
            }
            set {
                this.onRightDownField = value;
            }
        }
        
        /// <remarks/>
        public CommandEventType OnRightUp {
            get {
                return this.onRightUpField;
            }
            set {
                this.onRightUpField = value;
            }
        }
        
        /// <remarks/>
        public CommandEventType OnDoubleClick {
            get {
                return this.onDoubleClickField;
            }
            set {
                this.onDoubleClickField = value;
            }
        }
        
        /// <remarks/>
        public CommandEventType OnTouch {
            get {
                return this.onTouchField;
            }
            set {
                this.onTouchField = value;
            }
        }
        
        /// <remarks/>
        public CommandEventType OnTouchStart {
            get {
                return this.onTouchStartField;
            }
            set {
                this.onTouchStartField = value;
            }
        }
        
        /// <remarks/>
        public CommandEventType OnTouchDelta {
            get {
                return this.onTouchDeltaField;
            }
            set {
                this.onTouchDeltaField = value;
            }
        }
        
        /// <remarks/>
        public CommandEventType OnTouchComplete {
            get {
                return this.onTouchCompleteField;
            }
            set {
                this.onTouchCompleteField = value;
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
        public bool Beep {
            get {
                return this.beepField;
            }
            set {
                this.beepField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BeepSpecified {
            get {
                return this.beepFieldSpecified;
            }
            set {
                this.beepFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Release {
            get {
                return this.releaseField;
            }
            set {
                this.releaseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReleaseSpecified {
            get {
                return this.releaseFieldSpecified;
            }
            set {
                this.releaseFieldSpecified = value;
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
        public bool KeyOnly {
            get {
                return this.keyOnlyField;
            }
            set {
                this.keyOnlyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KeyOnlySpecified {
            get {
                return this.keyOnlyFieldSpecified;
            }
            set {
                this.keyOnlyFieldSpecified = value;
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
