namespace StudioScreen {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationDisableType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationTooltipType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationBooleanUserInput))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationElementStyleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationStringUserInput))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationTextStyleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationAnalogUserInput))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationPositionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserInputAnimationBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationFillStyleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationLineStyleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationPointType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationColorType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextDataLinkType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BargraphType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HyperLinkType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CommandType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RotationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AlarmBorderType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResizeType))]
    public partial class AnimationBase {
        
        private bool gestureEnableField;
        
        private bool gestureEnableFieldSpecified;
        
        private bool gestureInertiaField;
        
        private bool gestureInertiaFieldSpecified;
        
        private string gestureDisableField;
        
        private string securityField;
        
        public bool GestureEnable {
            get {
                return this.gestureEnableField;
            }
            set {
                this.gestureEnableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GestureEnableSpecified {
            get {
                return this.gestureEnableFieldSpecified;
            }
            set {
                this.gestureEnableFieldSpecified = value;
            }
        }
        
        public bool GestureInertia {
            get {
                return this.gestureInertiaField;
            }
            set {
                this.gestureInertiaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GestureInertiaSpecified {
            get {
                return this.gestureInertiaFieldSpecified;
            }
            set {
                this.gestureInertiaFieldSpecified = value;
            }
        }
        
        public string GestureDisable {
            get {
                return this.gestureDisableField;
            }
            set {
                this.gestureDisableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Security {
            get {
                return this.securityField;
            }
            set {
                this.securityField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AnimationDisableType : AnimationBase {
        
        private string referenceField;
        
        private string trueValueField;
        
        public string Reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
            }
        }
        
        public string TrueValue {
            get {
                return this.trueValueField;
            }
            set {
                this.trueValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationStringUserInput))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationBooleanUserInput))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationAnalogUserInput))]
    public partial class UserInputAnimationBase : AnimationBase {
        
        private string referenceField;
        
        private string messageToUserField;
        
        private string shortcutField;
        
        private bool inputOnlyField;
        
        private bool inputOnlyFieldSpecified;
        
        public string Reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
            }
        }
        
        public string MessageToUser {
            get {
                return this.messageToUserField;
            }
            set {
                this.messageToUserField = value;
            }
        }
        
        public string Shortcut {
            get {
                return this.shortcutField;
            }
            set {
                this.shortcutField = value;
            }
        }
        
        public bool InputOnly {
            get {
                return this.inputOnlyField;
            }
            set {
                this.inputOnlyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InputOnlySpecified {
            get {
                return this.inputOnlyFieldSpecified;
            }
            set {
                this.inputOnlyFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AnimationStringUserInput : UserInputAnimationBase {
        
        private bool useKeypadField;
        
        private bool useKeypadFieldSpecified;
        
        private bool echoCharactersField;
        
        private bool echoCharactersFieldSpecified;
        
        private bool passwordReplcementField;
        
        private bool passwordReplcementFieldSpecified;
        
        private string passwordReplcementCharField;
        
        private bool encryptField;
        
        private bool encryptFieldSpecified;
        
        public bool UseKeypad {
            get {
                return this.useKeypadField;
            }
            set {
                this.useKeypadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseKeypadSpecified {
            get {
                return this.useKeypadFieldSpecified;
            }
            set {
                this.useKeypadFieldSpecified = value;
            }
        }
        
        public bool EchoCharacters {
            get {
                return this.echoCharactersField;
            }
            set {
                this.echoCharactersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EchoCharactersSpecified {
            get {
                return this.echoCharactersFieldSpecified;
            }
            set {
                this.echoCharactersFieldSpecified = value;
            }
        }
        
        public bool PasswordReplcement {
            get {
                return this.passwordReplcementField;
            }
            set {
                this.passwordReplcementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PasswordReplcementSpecified {
            get {
                return this.passwordReplcementFieldSpecified;
            }
            set {
                this.passwordReplcementFieldSpecified = value;
            }
        }
        
        public string PasswordReplcementChar {
            get {
                return this.passwordReplcementCharField;
            }
            set {
                this.passwordReplcementCharField = value;
            }
        }
        
        public bool Encrypt {
            get {
                return this.encryptField;
            }
            set {
                this.encryptField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EncryptSpecified {
            get {
                return this.encryptFieldSpecified;
            }
            set {
                this.encryptFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AnimationAnalogUserInput : UserInputAnimationBase {
        
        private bool restrictValuesField;
        
        private bool restrictValuesFieldSpecified;
        
        private string minimunField;
        
        private string maximunField;
        
        private bool useKeypadField;
        
        private bool useKeypadFieldSpecified;
        
        public bool RestrictValues {
            get {
                return this.restrictValuesField;
            }
            set {
                this.restrictValuesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RestrictValuesSpecified {
            get {
                return this.restrictValuesFieldSpecified;
            }
            set {
                this.restrictValuesFieldSpecified = value;
            }
        }
        
        public string Minimun {
            get {
                return this.minimunField;
            }
            set {
                this.minimunField = value;
            }
        }
        
        public string Maximun {
            get {
                return this.maximunField;
            }
            set {
                this.maximunField = value;
            }
        }
        
        public bool UseKeypad {
            get {
                return this.useKeypadField;
            }
            set {
                this.useKeypadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseKeypadSpecified {
            get {
                return this.useKeypadFieldSpecified;
            }
            set {
                this.useKeypadFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AnimationBooleanUserInput : UserInputAnimationBase {
        
        private string promptTrueMessageField;
        
        private string promptFalseMessageField;
        
        private string displayTrueMessageField;
        
        private string displayFalseMessageField;
        
        public string PromptTrueMessage {
            get {
                return this.promptTrueMessageField;
            }
            set {
                this.promptTrueMessageField = value;
            }
        }
        
        public string PromptFalseMessage {
            get {
                return this.promptFalseMessageField;
            }
            set {
                this.promptFalseMessageField = value;
            }
        }
        
        public string DisplayTrueMessage {
            get {
                return this.displayTrueMessageField;
            }
            set {
                this.displayTrueMessageField = value;
            }
        }
        
        public string DisplayFalseMessage {
            get {
                return this.displayFalseMessageField;
            }
            set {
                this.displayFalseMessageField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AlarmBorderType : AnimationBase {
        
        private string inAlarmSourceField;
        
        private string ackedSourceField;
        
        private string modeSourceField;
        
        private string severitySourceField;
        
        private string shelvedSourceField;
        
        private string showAlarmIndicatorField;
        
        public string InAlarmSource {
            get {
                return this.inAlarmSourceField;
            }
            set {
                this.inAlarmSourceField = value;
            }
        }
        
        public string AckedSource {
            get {
                return this.ackedSourceField;
            }
            set {
                this.ackedSourceField = value;
            }
        }
        
        public string ModeSource {
            get {
                return this.modeSourceField;
            }
            set {
                this.modeSourceField = value;
            }
        }
        
        public string SeveritySource {
            get {
                return this.severitySourceField;
            }
            set {
                this.severitySourceField = value;
            }
        }
        
        public string ShelvedSource {
            get {
                return this.shelvedSourceField;
            }
            set {
                this.shelvedSourceField = value;
            }
        }
        
        public string ShowAlarmIndicator {
            get {
                return this.showAlarmIndicatorField;
            }
            set {
                this.showAlarmIndicatorField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RotationType : AnimationBase {
        
        private string tagExpressionField;
        
        private string rangeMinimumField;
        
        private string rangeMaximumField;
        
        private string startField;
        
        private string endField;
        
        private RotationTypeReference referenceField;
        
        private bool referenceFieldSpecified;
        
        private string offSetXAxisField;
        
        private string offSetYAxisField;
        
        private bool counterClockwiseField;
        
        private bool counterClockwiseFieldSpecified;
        
        private string angleOffSetField;
        
        private bool useElleLixAlgorithmField;
        
        private bool useElleLixAlgorithmFieldSpecified;
        
        public string TagExpression {
            get {
                return this.tagExpressionField;
            }
            set {
                this.tagExpressionField = value;
            }
        }
        
        public string RangeMinimum {
            get {
                return this.rangeMinimumField;
            }
            set {
                this.rangeMinimumField = value;
            }
        }
        
        public string RangeMaximum {
            get {
                return this.rangeMaximumField;
            }
            set {
                this.rangeMaximumField = value;
            }
        }
        
        public string Start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
            }
        }
        
        public string End {
            get {
                return this.endField;
            }
            set {
                this.endField = value;
            }
        }
        
        public RotationTypeReference Reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReferenceSpecified {
            get {
                return this.referenceFieldSpecified;
            }
            set {
                this.referenceFieldSpecified = value;
            }
        }
        
        public string OffSetXAxis {
            get {
                return this.offSetXAxisField;
            }
            set {
                this.offSetXAxisField = value;
            }
        }
        
        public string OffSetYAxis {
            get {
                return this.offSetYAxisField;
            }
            set {
                this.offSetYAxisField = value;
            }
        }
        
        public bool CounterClockwise {
            get {
                return this.counterClockwiseField;
            }
            set {
                this.counterClockwiseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CounterClockwiseSpecified {
            get {
                return this.counterClockwiseFieldSpecified;
            }
            set {
                this.counterClockwiseFieldSpecified = value;
            }
        }
        
        public string AngleOffSet {
            get {
                return this.angleOffSetField;
            }
            set {
                this.angleOffSetField = value;
            }
        }
        
        public bool UseElleLixAlgorithm {
            get {
                return this.useElleLixAlgorithmField;
            }
            set {
                this.useElleLixAlgorithmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseElleLixAlgorithmSpecified {
            get {
                return this.useElleLixAlgorithmFieldSpecified;
            }
            set {
                this.useElleLixAlgorithmFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimationPositionType))]
    public partial class ResizeType : AnimationBase {
        
        private string horizontalTagExpressionField;
        
        private string horizontalValueRangeFromField;
        
        private string horizontalValueRangeToField;
        
        private string horizontalFromField;
        
        private string horizontalToField;
        
        private AlignHorizontalType horizontalReferenceField;
        
        private bool horizontalReferenceFieldSpecified;
        
        private string verticalTagExpressionField;
        
        private string verticalValueRangeFromField;
        
        private string verticalValueRangeToField;
        
        private string verticalFromField;
        
        private string verticalToField;
        
        private AlignVerticalType verticalReferenceField;
        
        private bool verticalReferenceFieldSpecified;
        
        public string HorizontalTagExpression {
            get {
                return this.horizontalTagExpressionField;
            }
            set {
                this.horizontalTagExpressionField = value;
            }
        }
        
        public string HorizontalValueRangeFrom {
            get {
                return this.horizontalValueRangeFromField;
            }
            set {
                this.horizontalValueRangeFromField = value;
            }
        }
        
        public string HorizontalValueRangeTo {
            get {
                return this.horizontalValueRangeToField;
            }
            set {
                this.horizontalValueRangeToField = value;
            }
        }
        
        public string HorizontalFrom {
            get {
                return this.horizontalFromField;
            }
            set {
                this.horizontalFromField = value;
            }
        }
        
        public string HorizontalTo {
            get {
                return this.horizontalToField;
            }
            set {
                this.horizontalToField = value;
            }
        }
        
        public AlignHorizontalType HorizontalReference {
            get {
                return this.horizontalReferenceField;
            }
            set {
                this.horizontalReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HorizontalReferenceSpecified {
            get {
                return this.horizontalReferenceFieldSpecified;
            }
            set {
                this.horizontalReferenceFieldSpecified = value;
            }
        }
        
        public string VerticalTagExpression {
            get {
                return this.verticalTagExpressionField;
            }
            set {
                this.verticalTagExpressionField = value;
            }
        }
        
        public string VerticalValueRangeFrom {
            get {
                return this.verticalValueRangeFromField;
            }
            set {
                this.verticalValueRangeFromField = value;
            }
        }
        
        public string VerticalValueRangeTo {
            get {
                return this.verticalValueRangeToField;
            }
            set {
                this.verticalValueRangeToField = value;
            }
        }
        
        public string VerticalFrom {
            get {
                return this.verticalFromField;
            }
            set {
                this.verticalFromField = value;
            }
        }
        
        public string VerticalTo {
            get {
                return this.verticalToField;
            }
            set {
                this.verticalToField = value;
            }
        }
        
        public AlignVerticalType VerticalReference {
            get {
                return this.verticalReferenceField;
            }
            set {
                this.verticalReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerticalReferenceSpecified {
            get {
                return this.verticalReferenceFieldSpecified;
            }
            set {
                this.verticalReferenceFieldSpecified = value;
            }
        }
    }
}
