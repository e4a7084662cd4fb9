namespace StudioScreen {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class FontType {
        
        private string nameField;
        
        private string styleField;
        
        private byte gdiCharSetField;

        private bool gdiCharSetFieldSpecified;
        
        private string sizeInPointsField;
        
        private ColorType fontColorField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Style {
            get {
                return this.styleField;
            }
            set {
                this.styleField = value;
            }
        }
        
        /// <remarks/>
        public byte GdiCharSet {
            get {
                return this.gdiCharSetField;
            }
            set {
                this.gdiCharSetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GdiCharSetSpecified {
            get {
                return this.gdiCharSetFieldSpecified;
            }
            set {
                this.gdiCharSetFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string SizeInPoints {
            get {
                return this.sizeInPointsField;
            }
            set {
                this.sizeInPointsField = value;
            }
        }
        
        /// <remarks/>
        public ColorType FontColor {
            get {
                return this.fontColorField;
            }
            set {
                this.fontColorField = value;
            }
        }
    }
}
