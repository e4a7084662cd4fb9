namespace StudioScreen {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class MessageType {
        
        private string stateField;
        
        private string messageField;
        
        private string valueField;
        
        private ColorType textForegroundField;
        
        private ColorType textBackgroundField;
        
        private bool textBlinkField;
        
        private bool textBlinkFieldSpecified;
        
        private ColorType rectangleForegroundField;
        
        private ColorType rectangleBackgroundField;
        
        private bool rectangleBlinkField;
        
        private bool rectangleBlinkFieldSpecified;
        
        private string graphicFileField;
        
        private ColorType transparentField;
        
        private bool enableTransparentField;
        
        private bool enableTransparentFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public ColorType TextForeground {
            get {
                return this.textForegroundField;
            }
            set {
                this.textForegroundField = value;
            }
        }
        
        public ColorType TextBackground {
            get {
                return this.textBackgroundField;
            }
            set {
                this.textBackgroundField = value;
            }
        }
        
        public bool TextBlink {
            get {
                return this.textBlinkField;
            }
            set {
                this.textBlinkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TextBlinkSpecified {
            get {
                return this.textBlinkFieldSpecified;
            }
            set {
                this.textBlinkFieldSpecified = value;
            }
        }
        
        public ColorType RectangleForeground {
            get {
                return this.rectangleForegroundField;
            }
            set {
                this.rectangleForegroundField = value;
            }
        }
        
        public ColorType RectangleBackground {
            get {
                return this.rectangleBackgroundField;
            }
            set {
                this.rectangleBackgroundField = value;
            }
        }
        
        public bool RectangleBlink {
            get {
                return this.rectangleBlinkField;
            }
            set {
                this.rectangleBlinkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RectangleBlinkSpecified {
            get {
                return this.rectangleBlinkFieldSpecified;
            }
            set {
                this.rectangleBlinkFieldSpecified = value;
            }
        }
        
        public string GraphicFile {
            get {
                return this.graphicFileField;
            }
            set {
                this.graphicFileField = value;
            }
        }
        
        public ColorType Transparent {
            get {
                return this.transparentField;
            }
            set {
                this.transparentField = value;
            }
        }
        
        public bool EnableTransparent {
            get {
                return this.enableTransparentField;
            }
            set {
                this.enableTransparentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableTransparentSpecified {
            get {
                return this.enableTransparentFieldSpecified;
            }
            set {
                this.enableTransparentFieldSpecified = value;
            }
        }
    }
}
