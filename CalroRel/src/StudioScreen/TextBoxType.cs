using System.Diagnostics;

namespace StudioScreen
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TextBoxType : ObjectBase
    {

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

        public bool InputEnabled
        {
            get
            {
                return this.inputEnabledField;
            }
            set
            {
                this.inputEnabledField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InputEnabledSpecified
        {
            get
            {
                return this.inputEnabledFieldSpecified;
            }
            set
            {
                this.inputEnabledFieldSpecified = value;
            }
        }

        public bool RequireConfirmation
        {
            get
            {
                return this.requireConfirmationField;
            }
            set
            {
                this.requireConfirmationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequireConfirmationSpecified
        {
            get
            {
                return this.requireConfirmationFieldSpecified;
            }
            set
            {
                this.requireConfirmationFieldSpecified = value;
            }
        }

        public OutputFormatType Format
        {
            get
            {
                return this.formatField;
            }
            set
            {
                this.formatField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FormatSpecified
        {
            get
            {
                return this.formatFieldSpecified;
            }
            set
            {
                this.formatFieldSpecified = value;
            }
        }

        public bool ESign
        {
            get
            {
                return this.eSignField;
            }
            set
            {
                this.eSignField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ESignSpecified
        {
            get
            {
                return this.eSignFieldSpecified;
            }
            set
            {
                this.eSignFieldSpecified = value;
            }
        }

        public string Disable
        {
            get
            {
                return this.disableField;
            }
            set
            {
                this.disableField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Security
        {
            get
            {
                return this.securityField;
            }
            set
            {
                this.securityField = value;
            }
        }

        public bool EnableTranslation
        {
            get
            {
                return this.enableTranslationField;
            }
            set
            {
                this.enableTranslationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableTranslationSpecified
        {
            get
            {
                return this.enableTranslationFieldSpecified;
            }
            set
            {
                this.enableTranslationFieldSpecified = value;
            }
        }

        public string Tag
        {
            get
            {
                return this.tagField;
            }
            set
            {
                this.tagField = value;
            }
        }

        public string MaskCount
        {
            get
            {
                return this.maskCountField;
            }
            set
            {
                this.maskCountField = value;
            }
        }

        public string Min
        {
            get
            {
                return this.minField;
            }
            set
            {
                this.minField = value;
            }
        }

        public string Max
        {
            get
            {
                return this.maxField;
            }
            set
            {
                this.maxField = value;
            }
        }

        public bool MultiLine
        {
            get
            {
                return this.multiLineField;
            }
            set
            {
                this.multiLineField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MultiLineSpecified
        {
            get
            {
                return this.multiLineFieldSpecified;
            }
            set
            {
                this.multiLineFieldSpecified = value;
            }
        }

        public bool Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PasswordSpecified
        {
            get
            {
                return this.passwordFieldSpecified;
            }
            set
            {
                this.passwordFieldSpecified = value;
            }
        }

        public bool ScroolBar
        {
            get
            {
                return this.scroolBarField;
            }
            set
            {
                this.scroolBarField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ScroolBarSpecified
        {
            get
            {
                return this.scroolBarFieldSpecified;
            }
            set
            {
                this.scroolBarFieldSpecified = value;
            }
        }

        public bool WordWrap
        {
            get
            {
                return this.wordWrapField;
            }
            set
            {
                this.wordWrapField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WordWrapSpecified
        {
            get
            {
                return this.wordWrapFieldSpecified;
            }
            set
            {
                this.wordWrapFieldSpecified = value;
            }
        }

        public bool RTL
        {
            get
            {
                return this.rTLField;
            }
            set
            {
                this.rTLField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RTLSpecified
        {
            get
            {
                return this.rTLFieldSpecified;
            }
            set
            {
                this.rTLFieldSpecified = value;
            }
        }

        public VirtualKeyboardType VirtualKeyboard
        {
            get
            {
                return this.virtualKeyboardField;
            }
            set
            {
                this.virtualKeyboardField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VirtualKeyboardSpecified
        {
            get
            {
                return this.virtualKeyboardFieldSpecified;
            }
            set
            {
                this.virtualKeyboardFieldSpecified = value;
            }
        }
    }
}
