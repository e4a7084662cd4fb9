using System;

namespace StudioScreen
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RectangleType : ObjectBase
    {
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

        public string Caption
        {
            get { return captionField; }
            set { captionField = value; }
        }

        public AlignType Align
        {
            get { return alignField; }
            set { alignField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlignSpecified
        {
            get { return alignFieldSpecified; }
            set { alignFieldSpecified = value; }
        }

        public bool Multiline
        {
            get { return multilineField; }
            set { multilineField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MultilineSpecified
        {
            get { return multilineFieldSpecified; }
            set { multilineFieldSpecified = value; }
        }

        public bool AutoGrayOut
        {
            get { return autoGrayOutField; }
            set { autoGrayOutField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoGrayOutSpecified
        {
            get { return autoGrayOutFieldSpecified; }
            set { autoGrayOutFieldSpecified = value; }
        }

        public bool WrapText
        {
            get { return wrapTextField; }
            set { wrapTextField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WrapTextSpecified
        {
            get { return wrapTextFieldSpecified; }
            set { wrapTextFieldSpecified = value; }
        }

        public bool AutoFormat
        {
            get { return autoFormatField; }
            set { autoFormatField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoFormatSpecified
        {
            get { return autoFormatFieldSpecified; }
            set { autoFormatFieldSpecified = value; }
        }

        public string AxeYMin
        {
            get { return axeYMinField; }
            set { axeYMinField = value; }
        }

        public string AxeYMax
        {
            get { return axeYMaxField; }
            set { axeYMaxField = value; }
        }
    }
}
