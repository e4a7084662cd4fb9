namespace StudioScreen {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ButtonType : ObjectBase {
        
        private string captionField;

        private ColorExType colorField;

        private AlignType alignField;

        private bool alignFieldSpecified;

        private bool multilineField;

        private bool multilineFieldSpecified;

        private bool autoGrayOutField;

        private bool autoGrayOutFieldSpecified;

        private bool wrapTextField;

        private bool wrapTextFieldSpecified;

        private bool autoFormatField;

        private bool autoFormatFieldSpecified;

        private ButtonTypeButtonStyle buttonStyleField;

        private bool buttonStyleFieldSpecified;

        private string imageFilePathField;

        private ButtonTypeImageAlignment imageAlignmentField;

        private bool imageAlignmentFieldSpecified;

        private string imageGapField;

        private ColorType imageTransparentColorField;

        private ButtonTypeImgSizeType imgSizeTypeField;

        private bool imgSizeTypeFieldSpecified;

        private string imageCustomHeightField;

        private string imageCustomWidthField;

        private string marginField;
        
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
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
        
        public AlignType Align {
            get {
                return this.alignField;
            }
            set {
                this.alignField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlignSpecified {
            get {
                return this.alignFieldSpecified;
            }
            set {
                this.alignFieldSpecified = value;
            }
        }
        
        public bool Multiline {
            get {
                return this.multilineField;
            }
            set {
                this.multilineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MultilineSpecified {
            get {
                return this.multilineFieldSpecified;
            }
            set {
                this.multilineFieldSpecified = value;
            }
        }
        
        public bool AutoGrayOut {
            get {
                return this.autoGrayOutField;
            }
            set {
                this.autoGrayOutField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoGrayOutSpecified {
            get {
                return this.autoGrayOutFieldSpecified;
            }
            set {
                this.autoGrayOutFieldSpecified = value;
            }
        }
        
        public bool WrapText {
            get {
                return this.wrapTextField;
            }
            set {
                this.wrapTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WrapTextSpecified {
            get {
                return this.wrapTextFieldSpecified;
            }
            set {
                this.wrapTextFieldSpecified = value;
            }
        }
        
        public bool AutoFormat {
            get {
                return this.autoFormatField;
            }
            set {
                this.autoFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoFormatSpecified {
            get {
                return this.autoFormatFieldSpecified;
            }
            set {
                this.autoFormatFieldSpecified = value;
            }
        }
        
        public ButtonTypeButtonStyle ButtonStyle {
            get {
                return this.buttonStyleField;
            }
            set {
                this.buttonStyleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ButtonStyleSpecified {
            get {
                return this.buttonStyleFieldSpecified;
            }
            set {
                this.buttonStyleFieldSpecified = value;
            }
        }
        
        public string ImageFilePath {
            get {
                return this.imageFilePathField;
            }
            set {
                this.imageFilePathField = value;
            }
        }
        
        public ButtonTypeImageAlignment ImageAlignment {
            get {
                return this.imageAlignmentField;
            }
            set {
                this.imageAlignmentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImageAlignmentSpecified {
            get {
                return this.imageAlignmentFieldSpecified;
            }
            set {
                this.imageAlignmentFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ImageGap {
            get {
                return this.imageGapField;
            }
            set {
                this.imageGapField = value;
            }
        }
        
        public ColorType ImageTransparentColor {
            get {
                return this.imageTransparentColorField;
            }
            set {
                this.imageTransparentColorField = value;
            }
        }
        
        public ButtonTypeImgSizeType ImgSizeType {
            get {
                return this.imgSizeTypeField;
            }
            set {
                this.imgSizeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImgSizeTypeSpecified {
            get {
                return this.imgSizeTypeFieldSpecified;
            }
            set {
                this.imgSizeTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ImageCustomHeight {
            get {
                return this.imageCustomHeightField;
            }
            set {
                this.imageCustomHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ImageCustomWidth {
            get {
                return this.imageCustomWidthField;
            }
            set {
                this.imageCustomWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Margin {
            get {
                return this.marginField;
            }
            set {
                this.marginField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TextBoxType : ObjectBase {
        
        private bool inputEnabledField;
        private bool inputEnabledFieldSpecified;

        private bool requireConfirmationField;

        private bool requireConfirmationFieldSpecified;

        private OutputFormatType formatField;

        private bool formatFieldSpecified;

        private bool eSignField;

        private bool eSignFieldSpecified;

        private string disableField;

        private string securityField;

        private bool enableTranslationField;

        private bool enableTranslationFieldSpecified;

        private string tagField;

        private string maskCountField;

        private string minField;

        private string maxField;

        private bool multiLineField;

        private bool multiLineFieldSpecified;

        private bool passwordField;

        private bool passwordFieldSpecified;

        private bool scroolBarField;

        private bool scroolBarFieldSpecified;

        private bool wordWrapField;

        private bool wordWrapFieldSpecified;

        private bool rTLField;

        private bool rTLFieldSpecified;

        private VirtualKeyboardType virtualKeyboardField;

        private bool virtualKeyboardFieldSpecified;
        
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
        
        public string Disable {
            get {
                return this.disableField;
            }
            set {
                this.disableField = value;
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
        
        public bool EnableTranslation {
            get {
                return this.enableTranslationField;
            }
            set {
                this.enableTranslationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableTranslationSpecified {
            get {
                return this.enableTranslationFieldSpecified;
            }
            set {
                this.enableTranslationFieldSpecified = value;
            }
        }
        
        public string Tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
            }
        }
        
        public string MaskCount {
            get {
                return this.maskCountField;
            }
            set {
                this.maskCountField = value;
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
        
        public bool MultiLine {
            get {
                return this.multiLineField;
            }
            set {
                this.multiLineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MultiLineSpecified {
            get {
                return this.multiLineFieldSpecified;
            }
            set {
                this.multiLineFieldSpecified = value;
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
        
        public bool ScroolBar {
            get {
                return this.scroolBarField;
            }
            set {
                this.scroolBarField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ScroolBarSpecified {
            get {
                return this.scroolBarFieldSpecified;
            }
            set {
                this.scroolBarFieldSpecified = value;
            }
        }
        
        public bool WordWrap {
            get {
                return this.wordWrapField;
            }
            set {
                this.wordWrapField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WordWrapSpecified {
            get {
                return this.wordWrapFieldSpecified;
            }
            set {
                this.wordWrapFieldSpecified = value;
            }
        }
        
        public bool RTL {
            get {
                return this.rTLField;
            }
            set {
                this.rTLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RTLSpecified {
            get {
                return this.rTLFieldSpecified;
            }
            set {
                this.rTLFieldSpecified = value;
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
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EllipseType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RoundedRectangleType : ObjectBase {
        
        private PointType roundnessField;
        public PointType Roundness {
            get {
                return this.roundnessField;
            }
            set {
                this.roundnessField = value;
            }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class EllipseType : RoundedRectangleType {
        
        private EllipseTypeType typeField;

        private bool typeFieldSpecified;

        private EllipseTypeStylePosition stylePositionField;

        private bool stylePositionFieldSpecified;

        public EllipseTypeType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        public EllipseTypeStylePosition StylePosition {
            get {
                return this.stylePositionField;
            }
            set {
                this.stylePositionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StylePositionSpecified {
            get {
                return this.stylePositionFieldSpecified;
            }
            set {
                this.stylePositionFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GridControlType : ObjectBase {
        
        private string dataSourceTypeField;

        private string disableField;

        private string securityField;

        private string reloadField;

        private string rowNumberField;

        private string numberOfRowsField;

        private string highlightColorField;

        private string textColorField;

        private string oddLinesColorField;

        private string evenLinesColorField;

        private string showIDColumnField;

        private string allowSortingField;

        private string selectedValuesSizeField;

        private string[] selectedValuesField;

        private GridColumn[] columnsField;

        private DataBaseSettings[] dataBasesField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string DataSourceType {
            get {
                return this.dataSourceTypeField;
            }
            set {
                this.dataSourceTypeField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Security {
            get {
                return this.securityField;
            }
            set {
                this.securityField = value;
            }
        }
        
        public string Reload {
            get {
                return this.reloadField;
            }
            set {
                this.reloadField = value;
            }
        }
        
        public string RowNumber {
            get {
                return this.rowNumberField;
            }
            set {
                this.rowNumberField = value;
            }
        }
        
        public string NumberOfRows {
            get {
                return this.numberOfRowsField;
            }
            set {
                this.numberOfRowsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string HighlightColor {
            get {
                return this.highlightColorField;
            }
            set {
                this.highlightColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string TextColor {
            get {
                return this.textColorField;
            }
            set {
                this.textColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string OddLinesColor {
            get {
                return this.oddLinesColorField;
            }
            set {
                this.oddLinesColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string EvenLinesColor {
            get {
                return this.evenLinesColorField;
            }
            set {
                this.evenLinesColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ShowIDColumn {
            get {
                return this.showIDColumnField;
            }
            set {
                this.showIDColumnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string AllowSorting {
            get {
                return this.allowSortingField;
            }
            set {
                this.allowSortingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string SelectedValuesSize {
            get {
                return this.selectedValuesSizeField;
            }
            set {
                this.selectedValuesSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("SelectedValue", IsNullable=false)]
        public string[] SelectedValues {
            get {
                return this.selectedValuesField;
            }
            set {
                this.selectedValuesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Column", IsNullable=false)]
        public GridColumn[] Columns {
            get {
                return this.columnsField;
            }
            set {
                this.columnsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("DataBase", IsNullable=false)]
        public DataBaseSettings[] DataBases {
            get {
                return this.dataBasesField;
            }
            set {
                this.dataBasesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TextType : ObjectBase {
        
        private string captionField;

        private AlignHorizontalType alignField;

        private bool alignFieldSpecified;
        
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
        
        public AlignHorizontalType Align {
            get {
                return this.alignField;
            }
            set {
                this.alignField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlignSpecified {
            get {
                return this.alignFieldSpecified;
            }
            set {
                this.alignFieldSpecified = value;
            }
        }
    }

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TrendControlType : ObjectBase {
        
        private string toolbarRunStopField;

        private string toolbarPeriodField;

        private bool axesDataTypeField;

        private bool axesDataTypeFieldSpecified;

        private string axesDurationField;

        private string axesTimeField;

        private string axesYMinField;

        private string axesYMaxField;

        private string advancedUpdateTriggerField;

        private string toolbarCursorField;

        private string toolbarZoomInField;

        private string toolbarZoomOutField;

        private string toolbarCancelZoomField;

        private string toolbarAutoScaleField;

        private bool toolbarRunStopVisibleField;

        private bool toolbarRunStopVisibleFieldSpecified;

        private bool toolbarPeriodVisibleField;

        private bool toolbarPeriodVisibleFieldSpecified;

        private bool toolbarCursorVisibleField;

        private bool toolbarCursorVisibleFieldSpecified;

        private bool toolbarZoomInVisibleField;

        private bool toolbarZoomInVisibleFieldSpecified;

        private bool toolbarZoomOutVisibleField;

        private bool toolbarZoomOutVisibleFieldSpecified;

        private bool toolbarCancelZoomVisibleField;

        private bool toolbarCancelZoomVisibleFieldSpecified;

        private bool toolbarAutoScaleVisibleField;

        private bool toolbarAutoScaleVisibleFieldSpecified;

        private string toolbarRunStopTooltipField;

        private string toolbarPeriodTooltipField;

        private string toolbarCursorTooltipField;

        private string toolbarZoomInTooltipField;

        private string toolbarZoomOutTooltipField;

        private string toolbarCancelZoomTooltipField;

        private string toolbarAutoScaleTooltipField;

        private bool toolbarVisibleField;

        private bool toolbarVisibleFieldSpecified;

        private bool legendVisibleField;

        private bool legendVisibleFieldSpecified;

        private TrendPeriodType periodTypeField;

        private bool periodTypeFieldSpecified;

        private TrendPoint[] pointsField;
        
        public string ToolbarRunStop {
            get {
                return this.toolbarRunStopField;
            }
            set {
                this.toolbarRunStopField = value;
            }
        }
        
        public string ToolbarPeriod {
            get {
                return this.toolbarPeriodField;
            }
            set {
                this.toolbarPeriodField = value;
            }
        }
        
        public bool AxesDataType {
            get {
                return this.axesDataTypeField;
            }
            set {
                this.axesDataTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AxesDataTypeSpecified {
            get {
                return this.axesDataTypeFieldSpecified;
            }
            set {
                this.axesDataTypeFieldSpecified = value;
            }
        }
        
        public string AxesDuration {
            get {
                return this.axesDurationField;
            }
            set {
                this.axesDurationField = value;
            }
        }
        
        public string AxesTime {
            get {
                return this.axesTimeField;
            }
            set {
                this.axesTimeField = value;
            }
        }
        
        public string AxesYMin {
            get {
                return this.axesYMinField;
            }
            set {
                this.axesYMinField = value;
            }
        }
        
        public string AxesYMax {
            get {
                return this.axesYMaxField;
            }
            set {
                this.axesYMaxField = value;
            }
        }

        public string AdvancedUpdateTrigger {
            get {
                return this.advancedUpdateTriggerField;
            }
            set {
                this.advancedUpdateTriggerField = value;
            }
        }

        public string ToolbarCursor {
            get {
                return this.toolbarCursorField;
            }
            set {
                this.toolbarCursorField = value;
            }
        }
        
        public string ToolbarZoomIn {
            get {
                return this.toolbarZoomInField;
            }
            set {
                this.toolbarZoomInField = value;
            }
        }
        
        public string ToolbarZoomOut {
            get {
                return this.toolbarZoomOutField;
            }
            set {
                this.toolbarZoomOutField = value;
            }
        }
        
        public string ToolbarCancelZoom {
            get {
                return this.toolbarCancelZoomField;
            }
            set {
                this.toolbarCancelZoomField = value;
            }
        }
        
        public string ToolbarAutoScale {
            get {
                return this.toolbarAutoScaleField;
            }
            set {
                this.toolbarAutoScaleField = value;
            }
        }
        
        public bool ToolbarRunStopVisible {
            get {
                return this.toolbarRunStopVisibleField;
            }
            set {
                this.toolbarRunStopVisibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarRunStopVisibleSpecified {
            get {
                return this.toolbarRunStopVisibleFieldSpecified;
            }
            set {
                this.toolbarRunStopVisibleFieldSpecified = value;
            }
        }
        
        public bool ToolbarPeriodVisible {
            get {
                return this.toolbarPeriodVisibleField;
            }
            set {
                this.toolbarPeriodVisibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarPeriodVisibleSpecified {
            get {
                return this.toolbarPeriodVisibleFieldSpecified;
            }
            set {
                this.toolbarPeriodVisibleFieldSpecified = value;
            }
        }
        
        public bool ToolbarCursorVisible {
            get {
                return this.toolbarCursorVisibleField;
            }
            set {
                this.toolbarCursorVisibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarCursorVisibleSpecified {
            get {
                return this.toolbarCursorVisibleFieldSpecified;
            }
            set {
                this.toolbarCursorVisibleFieldSpecified = value;
            }
        }
        
        public bool ToolbarZoomInVisible {
            get {
                return this.toolbarZoomInVisibleField;
            }
            set {
                this.toolbarZoomInVisibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarZoomInVisibleSpecified {
            get {
                return this.toolbarZoomInVisibleFieldSpecified;
            }
            set {
                this.toolbarZoomInVisibleFieldSpecified = value;
            }
        }
        
        public bool ToolbarZoomOutVisible {
            get {
                return this.toolbarZoomOutVisibleField;
            }
            set {
                this.toolbarZoomOutVisibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarZoomOutVisibleSpecified {
            get {
                return this.toolbarZoomOutVisibleFieldSpecified;
            }
            set {
                this.toolbarZoomOutVisibleFieldSpecified = value;
            }
        }
        
        public bool ToolbarCancelZoomVisible {
            get {
                return this.toolbarCancelZoomVisibleField;
            }
            set {
                this.toolbarCancelZoomVisibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarCancelZoomVisibleSpecified {
            get {
                return this.toolbarCancelZoomVisibleFieldSpecified;
            }
            set {
                this.toolbarCancelZoomVisibleFieldSpecified = value;
            }
        }
        
        public bool ToolbarAutoScaleVisible {
            get {
                return this.toolbarAutoScaleVisibleField;
            }
            set {
                this.toolbarAutoScaleVisibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarAutoScaleVisibleSpecified {
            get {
                return this.toolbarAutoScaleVisibleFieldSpecified;
            }
            set {
                this.toolbarAutoScaleVisibleFieldSpecified = value;
            }
        }

        public string ToolbarRunStopTooltip {
            get {
                return this.toolbarRunStopTooltipField;
            }
            set {
                this.toolbarRunStopTooltipField = value;
            }
        }
        
        public string ToolbarPeriodTooltip {
            get {
                return this.toolbarPeriodTooltipField;
            }
            set {
                this.toolbarPeriodTooltipField = value;
            }
        }
        
        public string ToolbarCursorTooltip {
            get {
                return this.toolbarCursorTooltipField;
            }
            set {
                this.toolbarCursorTooltipField = value;
            }
        }
        
        public string ToolbarZoomInTooltip {
            get {
                return this.toolbarZoomInTooltipField;
            }
            set {
                this.toolbarZoomInTooltipField = value;
            }
        }
        
        public string ToolbarZoomOutTooltip {
            get {
                return this.toolbarZoomOutTooltipField;
            }
            set {
                this.toolbarZoomOutTooltipField = value;
            }
        }
        
        public string ToolbarCancelZoomTooltip {
            get {
                return this.toolbarCancelZoomTooltipField;
            }
            set {
                this.toolbarCancelZoomTooltipField = value;
            }
        }
        
        public string ToolbarAutoScaleTooltip {
            get {
                return this.toolbarAutoScaleTooltipField;
            }
            set {
                this.toolbarAutoScaleTooltipField = value;
            }
        }

        public bool ToolbarVisible {
            get {
                return this.toolbarVisibleField;
            }
            set {
                this.toolbarVisibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarVisibleSpecified {
            get {
                return this.toolbarVisibleFieldSpecified;
            }
            set {
                this.toolbarVisibleFieldSpecified = value;
            }
        }
        
        public bool LegendVisible {
            get {
                return this.legendVisibleField;
            }
            set {
                this.legendVisibleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LegendVisibleSpecified {
            get {
                return this.legendVisibleFieldSpecified;
            }
            set {
                this.legendVisibleFieldSpecified = value;
            }
        }
        
        public TrendPeriodType PeriodType {
            get {
                return this.periodTypeField;
            }
            set {
                this.periodTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PeriodTypeSpecified {
            get {
                return this.periodTypeFieldSpecified;
            }
            set {
                this.periodTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", IsNullable=false)]
        public TrendPoint[] Points {
            get {
                return this.pointsField;
            }
            set {
                this.pointsField = value;
            }
        }
    }

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RectangleType : ObjectBase {
        
        private string captionField;

        private AlignType alignField;

        private bool alignFieldSpecified;

        private bool multilineField;

        private bool multilineFieldSpecified;

        private bool autoGrayOutField;

        private bool autoGrayOutFieldSpecified;

        private bool wrapTextField;

        private bool wrapTextFieldSpecified;

        private bool autoFormatField;

        private bool autoFormatFieldSpecified;

        private string axeYMinField;

        private string axeYMaxField;
        
        public string Caption {
            get {
                return this.captionField;
            }
            set {
                this.captionField = value;
            }
        }
        
        public AlignType Align {
            get {
                return this.alignField;
            }
            set {
                this.alignField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlignSpecified {
            get {
                return this.alignFieldSpecified;
            }
            set {
                this.alignFieldSpecified = value;
            }
        }
        
        public bool Multiline {
            get {
                return this.multilineField;
            }
            set {
                this.multilineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MultilineSpecified {
            get {
                return this.multilineFieldSpecified;
            }
            set {
                this.multilineFieldSpecified = value;
            }
        }
        
        public bool AutoGrayOut {
            get {
                return this.autoGrayOutField;
            }
            set {
                this.autoGrayOutField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoGrayOutSpecified {
            get {
                return this.autoGrayOutFieldSpecified;
            }
            set {
                this.autoGrayOutFieldSpecified = value;
            }
        }
        
        public bool WrapText {
            get {
                return this.wrapTextField;
            }
            set {
                this.wrapTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WrapTextSpecified {
            get {
                return this.wrapTextFieldSpecified;
            }
            set {
                this.wrapTextFieldSpecified = value;
            }
        }
        
        public bool AutoFormat {
            get {
                return this.autoFormatField;
            }
            set {
                this.autoFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoFormatSpecified {
            get {
                return this.autoFormatFieldSpecified;
            }
            set {
                this.autoFormatFieldSpecified = value;
            }
        }
        
        public string AxeYMin {
            get {
                return this.axeYMinField;
            }
            set {
                this.axeYMinField = value;
            }
        }
        
        public string AxeYMax {
            get {
                return this.axeYMaxField;
            }
            set {
                this.axeYMaxField = value;
            }
        }
    }

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ClosedPolygonType : ObjectBase {
        
        private PointType[] pointsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", IsNullable=false)]
        public PointType[] Points {
            get {
                return this.pointsField;
            }
            set {
                this.pointsField = value;
            }
        }
    }

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class OpenPolygonType : ObjectBase {
        
        private PointType[] pointsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", IsNullable=false)]
        public PointType[] Points {
            get {
                return this.pointsField;
            }
            set {
                this.pointsField = value;
            }
        }
    }

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LineType : ObjectBase {
        
        private PointType[] pointsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", IsNullable=false)]
        public PointType[] Points {
            get {
                return this.pointsField;
            }
            set {
                this.pointsField = value;
            }
        }
    }

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ScreenLogicType {
        
        private bool enableField;

        private bool enableFieldSpecified;

        private BuiltInCommandLineType[] builtInScriptField;

        private string triggerField;
        
        public bool Enable {
            get {
                return this.enableField;
            }
            set {
                this.enableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableSpecified {
            get {
                return this.enableFieldSpecified;
            }
            set {
                this.enableFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Line", IsNullable=false)]
        public BuiltInCommandLineType[] BuiltInScript {
            get {
                return this.builtInScriptField;
            }
            set {
                this.builtInScriptField = value;
            }
        }
        
        public string Trigger {
            get {
                return this.triggerField;
            }
            set {
                this.triggerField = value;
            }
        }
    }
}
