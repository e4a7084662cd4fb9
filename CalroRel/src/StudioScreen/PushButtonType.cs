namespace StudioScreen {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PushButtonType : ObjectBase {
        private PushButtonTypeType typeField;
        
        private bool typeFieldSpecified;
        
        private PushButtonTypeState stateField;
        
        private bool stateFieldSpecified;
        
        private string tagExpressionField;
        
        private string indicatorField;
        
        private string disableField;
        
        private string resetField;
        
        private bool eSignField;
        
        private bool eSignFieldSpecified;
        
        private bool enableTranlationField;
        
        private bool enableTranlationFieldSpecified;
        
        private string securityField;
        
        private KeyType keyField;
        
        private PushButtonTypeStyle styleField;
        
        private bool styleFieldSpecified;
        
        private PushButtonTypeEffect effectField;
        
        private bool effectFieldSpecified;
        
        private AlignType alignField;
        
        private bool alignFieldSpecified;
        
        private ColorType buttonColorField;
        
        private ColorType legendPlateColorField;
        
        private ColorType openColorField;
        
        private BlinkType openBlinkField;
        
        private bool openBlinkFieldSpecified;
        
        private string openCaptionField;
        
        private FontType openFontField;
        
        private BlinkType openTextBlinkField;
        
        private bool openTextBlinkFieldSpecified;
        
        private string openWriteValueField;
        
        private ColorType closeColorField;
        
        private BlinkType closeBlinkField;
        
        private bool closeBlinkFieldSpecified;
        
        private string closeCaptionField;
        
        private FontType closeFontField;
        
        private BlinkType closeTextBlinkField;
        
        private bool closeTextBlinkFieldSpecified;
        
        private string closeWriteValueField;
        
        private bool autoFormatField;
        
        private bool autoFormatFieldSpecified;
        
        /// <remarks/>
        public PushButtonTypeType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public PushButtonTypeState State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StateSpecified {
            get {
                return this.stateFieldSpecified;
            }
            set {
                this.stateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string TagExpression {
            get {
                return this.tagExpressionField;
            }
            set {
                this.tagExpressionField = value;
            }
        }
        
        /// <remarks/>
        public string Indicator {
            get {
                return this.indicatorField;
            }
            set {
                this.indicatorField = value;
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
        public string Reset {
            get {
                return this.resetField;
            }
            set {
                this.resetField = value;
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
        public bool EnableTranlation {
            get {
                return this.enableTranlationField;
            }
            set {
                this.enableTranlationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableTranlationSpecified {
            get {
                return this.enableTranlationFieldSpecified;
            }
            set {
                this.enableTranlationFieldSpecified = value;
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
        public KeyType Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public PushButtonTypeStyle Style {
            get {
                return this.styleField;
            }
            set {
                this.styleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StyleSpecified {
            get {
                return this.styleFieldSpecified;
            }
            set {
                this.styleFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public PushButtonTypeEffect Effect {
            get {
                return this.effectField;
            }
            set {
                this.effectField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EffectSpecified {
            get {
                return this.effectFieldSpecified;
            }
            set {
                this.effectFieldSpecified = value;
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
        public ColorType ButtonColor {
            get {
                return this.buttonColorField;
            }
            set {
                this.buttonColorField = value;
            }
        }
        
        /// <remarks/>
        public ColorType LegendPlateColor {
            get {
                return this.legendPlateColorField;
            }
            set {
                this.legendPlateColorField = value;
            }
        }
        
        /// <remarks/>
        public ColorType OpenColor {
            get {
                return this.openColorField;
            }
            set {
                this.openColorField = value;
            }
        }
        
        /// <remarks/>
        public BlinkType OpenBlink {
            get {
                return this.openBlinkField;
            }
            set {
                this.openBlinkField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OpenBlinkSpecified {
            get {
                return this.openBlinkFieldSpecified;
            }
            set {
                this.openBlinkFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string OpenCaption {
            get {
                return this.openCaptionField;
            }
            set {
                this.openCaptionField = value;
            }
        }
        
        /// <remarks/>
        public FontType OpenFont {
            get {
                return this.openFontField;
            }
            set {
                this.openFontField = value;
            }
        }
        
        /// <remarks/>
        public BlinkType OpenTextBlink {
            get {
                return this.openTextBlinkField;
            }
            set {
                this.openTextBlinkField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OpenTextBlinkSpecified {
            get {
                return this.openTextBlinkFieldSpecified;
            }
            set {
                this.openTextBlinkFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string OpenWriteValue {
            get {
                return this.openWriteValueField;
            }
            set {
                this.openWriteValueField = value;
            }
        }
        
        /// <remarks/>
        public ColorType CloseColor {
            get {
                return this.closeColorField;
            }
            set {
                this.closeColorField = value;
            }
        }
        
        /// <remarks/>
        public BlinkType CloseBlink {
            get {
                return this.closeBlinkField;
            }
            set {
                this.closeBlinkField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CloseBlinkSpecified {
            get {
                return this.closeBlinkFieldSpecified;
            }
            set {
                this.closeBlinkFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string CloseCaption {
            get {
                return this.closeCaptionField;
            }
            set {
                this.closeCaptionField = value;
            }
        }
        
        /// <remarks/>
        public FontType CloseFont {
            get {
                return this.closeFontField;
            }
            set {
                this.closeFontField = value;
            }
        }
        
        /// <remarks/>
        public BlinkType CloseTextBlink {
            get {
                return this.closeTextBlinkField;
            }
            set {
                this.closeTextBlinkField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CloseTextBlinkSpecified {
            get {
                return this.closeTextBlinkFieldSpecified;
            }
            set {
                this.closeTextBlinkFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string CloseWriteValue {
            get {
                return this.closeWriteValueField;
            }
            set {
                this.closeWriteValueField = value;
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
    }
}
