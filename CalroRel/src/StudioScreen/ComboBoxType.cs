namespace StudioScreen {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ComboBoxType : ObjectBase {
        private string labelField;
        
        private string comboPositionField;
        
        private string disableField;
        
        private string securityField;
        
        private bool requireConfirmationField;
        
        private bool requireConfirmationFieldSpecified;
        
        private bool eSignField;
        
        private bool eSignFieldSpecified;
        
        private bool enableTranslationField;
        
        private bool enableTranslationFieldSpecified;
        
        private bool inputEnabledField;
        
        private bool inputEnabledFieldSpecified;
        
        private bool sortField;
        
        private bool sortFieldSpecified;
        
        private VirtualKeyboardType virtualKeyboardField;
        
        private ComboBoxTypeDataSourceType dataSourceTypeField;
        
        private bool dataSourceTypeFieldSpecified;
        
        private string[] itemListField;
        
        private string arrayTagField;
        
        private string arrayTagNumberOfItemsField;
        
        private string fieldField;
        
        private string reloadField;
        
        private AlignHorizontalType alignAdvancedField;
        
        private bool alignAdvancedFieldSpecified;
        
        private ColorType colorAdvancedField;
        
        private string dropListsizeField;
        
        private bool decimalPointsAutoFormatField;
        
        private bool decimalPointsAutoFormatFieldSpecified;
        
        private string decimalPointsCustomField;
        
        private string tableNameField;
        
        /// <remarks/>
        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        /// <remarks/>
        public string ComboPosition {
            get {
                return this.comboPositionField;
            }
            set {
                this.comboPositionField = value;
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
        public bool InputEnabled {
            get {
                return this.inputEnabledField;
            }
            set {
                this.inputEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InputEnabledSpecified {
            get {
                return this.inputEnabledFieldSpecified;
            }
            set {
                this.inputEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Sort {
            get {
                return this.sortField;
            }
            set {
                this.sortField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SortSpecified {
            get {
                return this.sortFieldSpecified;
            }
            set {
                this.sortFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public VirtualKeyboardType VirtualKeyboard {
            get {
                return this.virtualKeyboardField;
            }
            set {
                this.virtualKeyboardField = value;
            }
        }
        
        /// <remarks/>
        public ComboBoxTypeDataSourceType DataSourceType {
            get {
                return this.dataSourceTypeField;
            }
            set {
                this.dataSourceTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataSourceTypeSpecified {
            get {
                return this.dataSourceTypeFieldSpecified;
            }
            set {
                this.dataSourceTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false)]
        public string[] ItemList {
            get {
                return this.itemListField;
            }
            set {
                this.itemListField = value;
            }
        }
        
        /// <remarks/>
        public string ArrayTag {
            get {
                return this.arrayTagField;
            }
            set {
                this.arrayTagField = value;
            }
        }
        
        /// <remarks/>
        public string ArrayTagNumberOfItems {
            get {
                return this.arrayTagNumberOfItemsField;
            }
            set {
                this.arrayTagNumberOfItemsField = value;
            }
        }
        
        /// <remarks/>
        public string Field {
            get {
                return this.fieldField;
            }
            set {
                this.fieldField = value;
            }
        }
        
        /// <remarks/>
        public string Reload {
            get {
                return this.reloadField;
            }
            set {
                this.reloadField = value;
            }
        }
        
        /// <remarks/>
        public AlignHorizontalType AlignAdvanced {
            get {
                return this.alignAdvancedField;
            }
            set {
                this.alignAdvancedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlignAdvancedSpecified {
            get {
                return this.alignAdvancedFieldSpecified;
            }
            set {
                this.alignAdvancedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public ColorType ColorAdvanced {
            get {
                return this.colorAdvancedField;
            }
            set {
                this.colorAdvancedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string DropListsize {
            get {
                return this.dropListsizeField;
            }
            set {
                this.dropListsizeField = value;
            }
        }
        
        /// <remarks/>
        public bool DecimalPointsAutoFormat {
            get {
                return this.decimalPointsAutoFormatField;
            }
            set {
                this.decimalPointsAutoFormatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DecimalPointsAutoFormatSpecified {
            get {
                return this.decimalPointsAutoFormatFieldSpecified;
            }
            set {
                this.decimalPointsAutoFormatFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string DecimalPointsCustom {
            get {
                return this.decimalPointsCustomField;
            }
            set {
                this.decimalPointsCustomField = value;
            }
        }
        
        /// <remarks/>
        public string TableName {
            get {
                return this.tableNameField;
            }
            set {
                this.tableNameField = value;
            }
        }
    }
}
