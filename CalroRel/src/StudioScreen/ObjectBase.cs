namespace StudioScreen {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GroupType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RadioButtonType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TrendControlType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EllipseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomWidgetType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SymbolType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LinkedSymbolType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LinkedPictureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ComboBoxType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CheckRadioBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpenPolygonType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ButtonType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextBoxType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RoundedRectangleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GridControlType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RectangleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClosedPolygonType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CheckBoxType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineType))]
    public class ObjectBase {
        
        private PositionType positionField;
        
        private string hintField;
        
        private object itemField;
        
        private ColorExType backgroundField;
        
        private FontType fontField;
        
        private bool translateField;

        private bool translateFieldSpecified;
        
        private string tabOrderField;
        
        private AnimationBase[] animationsListField;
        
        /// <remarks/>
        public PositionType Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
        
        /// <remarks/>
        public string Hint {
            get {
                return this.hintField;
            }
            set {
                this.hintField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Border", typeof(BorderType))]
        [System.Xml.Serialization.XmlElementAttribute("Pen", typeof(PenType))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        public ColorExType Background {
            get {
                return this.backgroundField;
            }
            set {
                this.backgroundField = value;
            }
        }
        
        /// <remarks/>
        public FontType Font {
            get {
                return this.fontField;
            }
            set {
                this.fontField = value;
            }
        }
        
        /// <remarks/>
        public bool Translate {
            get {
                return this.translateField;
            }
            set {
                this.translateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TranslateSpecified {
            get {
                return this.translateFieldSpecified;
            }
            set {
                this.translateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string TabOrder {
            get {
                return this.tabOrderField;
            }
            set {
                this.tabOrderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Animation", IsNullable=false)]
        public AnimationBase[] AnimationsList {
            get {
                return this.animationsListField;
            }
            set {
                this.animationsListField = value;
            }
        }
    }
}
