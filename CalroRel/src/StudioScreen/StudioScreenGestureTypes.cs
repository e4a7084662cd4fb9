namespace StudioScreen {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PointType {
        
        private string xField;
        
        private string yField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RotateAngleType {
        
        private string angleField;
        
        private PointType relativeOriginField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Angle {
            get {
                return this.angleField;
            }
            set {
                this.angleField = value;
            }
        }
        
        public PointType RelativeOrigin {
            get {
                return this.relativeOriginField;
            }
            set {
                this.relativeOriginField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PointLimitType {
        
        private string xField;
        
        private string yField;
        
        private string pointIndexField;
        
        public string X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        public string Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string PointIndex {
            get {
                return this.pointIndexField;
            }
            set {
                this.pointIndexField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ElementStyleChangeLimitType {
        
        private string changeLimitField;
        
        private string operatorField;
        
        private string elementStyleIndexField;
        
        public string ChangeLimit {
            get {
                return this.changeLimitField;
            }
            set {
                this.changeLimitField = value;
            }
        }
        
        public string Operator {
            get {
                return this.operatorField;
            }
            set {
                this.operatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ElementStyleIndex {
            get {
                return this.elementStyleIndexField;
            }
            set {
                this.elementStyleIndexField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TextStyleChangeLimitType {
        
        private string changeLimitField;
        
        private string operatorField;
        
        private FontType fontField;
        
        private BlinkType blinkField;
        
        private bool blinkFieldSpecified;
        
        public string ChangeLimit {
            get {
                return this.changeLimitField;
            }
            set {
                this.changeLimitField = value;
            }
        }
        
        public string Operator {
            get {
                return this.operatorField;
            }
            set {
                this.operatorField = value;
            }
        }
        
        public FontType Font {
            get {
                return this.fontField;
            }
            set {
                this.fontField = value;
            }
        }
        
        public BlinkType Blink {
            get {
                return this.blinkField;
            }
            set {
                this.blinkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BlinkSpecified {
            get {
                return this.blinkFieldSpecified;
            }
            set {
                this.blinkFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FontType {
        
        private string nameField;
        
        private string styleField;
        
        private byte gdiCharSetField;
        
        private bool gdiCharSetFieldSpecified;
        
        private string sizeInPointsField;
        
        private ColorType fontColorField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Style {
            get {
                return this.styleField;
            }
            set {
                this.styleField = value;
            }
        }
        
        public byte GdiCharSet {
            get {
                return this.gdiCharSetField;
            }
            set {
                this.gdiCharSetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GdiCharSetSpecified {
            get {
                return this.gdiCharSetFieldSpecified;
            }
            set {
                this.gdiCharSetFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string SizeInPoints {
            get {
                return this.sizeInPointsField;
            }
            set {
                this.sizeInPointsField = value;
            }
        }
        
        public ColorType FontColor {
            get {
                return this.fontColorField;
            }
            set {
                this.fontColorField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LineStyleChangeLimitType {
        
        private string changeLimitField;
        
        private string operatorField;
        
        private ColorType lineColorField;
        
        private string lineWeightField;
        
        private string linePatternField;
        
        private BlinkType blinkField;
        
        private bool blinkFieldSpecified;
        
        public string ChangeLimit {
            get {
                return this.changeLimitField;
            }
            set {
                this.changeLimitField = value;
            }
        }
        
        public string Operator {
            get {
                return this.operatorField;
            }
            set {
                this.operatorField = value;
            }
        }
        
        public ColorType LineColor {
            get {
                return this.lineColorField;
            }
            set {
                this.lineColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string LineWeight {
            get {
                return this.lineWeightField;
            }
            set {
                this.lineWeightField = value;
            }
        }
        
        public string LinePattern {
            get {
                return this.linePatternField;
            }
            set {
                this.linePatternField = value;
            }
        }
        
        public BlinkType Blink {
            get {
                return this.blinkField;
            }
            set {
                this.blinkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BlinkSpecified {
            get {
                return this.blinkFieldSpecified;
            }
            set {
                this.blinkFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FillStyleChangeLimitType {
        
        private string changeLimitField;
        
        private string operatorField;
        
        private ColorExType colorField;
        
        private BlinkType blinkField;
        
        private bool blinkFieldSpecified;
        
        public string ChangeLimit {
            get {
                return this.changeLimitField;
            }
            set {
                this.changeLimitField = value;
            }
        }
        
        public string Operator {
            get {
                return this.operatorField;
            }
            set {
                this.operatorField = value;
            }
        }
        
        public ColorExType Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        public BlinkType Blink {
            get {
                return this.blinkField;
            }
            set {
                this.blinkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BlinkSpecified {
            get {
                return this.blinkFieldSpecified;
            }
            set {
                this.blinkFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ColorExType {
        
        private ColorExTypeStyle styleField;
        
        private ColorType colorField;
        
        private ColorType endField;
        
        public ColorExTypeStyle Style {
            get {
                return this.styleField;
            }
            set {
                this.styleField = value;
            }
        }
        
        public ColorType Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        public ColorType End {
            get {
                return this.endField;
            }
            set {
                this.endField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ColorLimitType {
        
        private string changeLimitField;
        
        private string operatorField;
        
        private ColorExType colorField;
        
        private BlinkType blinkField;
        
        private bool blinkFieldSpecified;
        
        public string ChangeLimit {
            get {
                return this.changeLimitField;
            }
            set {
                this.changeLimitField = value;
            }
        }
        
        public string Operator {
            get {
                return this.operatorField;
            }
            set {
                this.operatorField = value;
            }
        }
        
        public ColorExType Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        public BlinkType Blink {
            get {
                return this.blinkField;
            }
            set {
                this.blinkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BlinkSpecified {
            get {
                return this.blinkFieldSpecified;
            }
            set {
                this.blinkFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class KeyType {
        
        private string itemField;
        
        private SpecialKeyType shiftField;
        
        private bool shiftFieldSpecified;
        
        private SpecialKeyType altField;
        
        private bool altFieldSpecified;
        
        private SpecialKeyType ctrlField;
        
        private bool ctrlFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("Key")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        public SpecialKeyType Shift {
            get {
                return this.shiftField;
            }
            set {
                this.shiftField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShiftSpecified {
            get {
                return this.shiftFieldSpecified;
            }
            set {
                this.shiftFieldSpecified = value;
            }
        }
        
        public SpecialKeyType Alt {
            get {
                return this.altField;
            }
            set {
                this.altField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AltSpecified {
            get {
                return this.altFieldSpecified;
            }
            set {
                this.altFieldSpecified = value;
            }
        }
        
        public SpecialKeyType Ctrl {
            get {
                return this.ctrlField;
            }
            set {
                this.ctrlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CtrlSpecified {
            get {
                return this.ctrlFieldSpecified;
            }
            set {
                this.ctrlFieldSpecified = value;
            }
        }
    }
}
