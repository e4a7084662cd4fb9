using System.Diagnostics;

namespace StudioScreen
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ButtonType : ObjectBase
    {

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

        public string Caption
        {
            get
            {
                return this.captionField;
            }
            set
            {
                this.captionField = value;
            }
        }

        public ColorExType Color
        {
            get
            {
                return this.colorField;
            }
            set
            {
                this.colorField = value;
            }
        }

        public AlignType Align
        {
            get
            {
                return this.alignField;
            }
            set
            {
                this.alignField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlignSpecified
        {
            get
            {
                return this.alignFieldSpecified;
            }
            set
            {
                this.alignFieldSpecified = value;
            }
        }

        public bool Multiline
        {
            get
            {
                return this.multilineField;
            }
            set
            {
                this.multilineField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MultilineSpecified
        {
            get
            {
                return this.multilineFieldSpecified;
            }
            set
            {
                this.multilineFieldSpecified = value;
            }
        }

        public bool AutoGrayOut
        {
            get
            {
                return this.autoGrayOutField;
            }
            set
            {
                this.autoGrayOutField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoGrayOutSpecified
        {
            get
            {
                return this.autoGrayOutFieldSpecified;
            }
            set
            {
                this.autoGrayOutFieldSpecified = value;
            }
        }

        public bool WrapText
        {
            get
            {
                return this.wrapTextField;
            }
            set
            {
                this.wrapTextField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WrapTextSpecified
        {
            get
            {
                return this.wrapTextFieldSpecified;
            }
            set
            {
                this.wrapTextFieldSpecified = value;
            }
        }

        public bool AutoFormat
        {
            get
            {
                return this.autoFormatField;
            }
            set
            {
                this.autoFormatField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoFormatSpecified
        {
            get
            {
                return this.autoFormatFieldSpecified;
            }
            set
            {
                this.autoFormatFieldSpecified = value;
            }
        }

        public ButtonTypeButtonStyle ButtonStyle
        {
            get
            {
                return this.buttonStyleField;
            }
            set
            {
                this.buttonStyleField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ButtonStyleSpecified
        {
            get
            {
                return this.buttonStyleFieldSpecified;
            }
            set
            {
                this.buttonStyleFieldSpecified = value;
            }
        }

        public string ImageFilePath
        {
            get
            {
                return this.imageFilePathField;
            }
            set
            {
                this.imageFilePathField = value;
            }
        }

        public ButtonTypeImageAlignment ImageAlignment
        {
            get
            {
                return this.imageAlignmentField;
            }
            set
            {
                this.imageAlignmentField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImageAlignmentSpecified
        {
            get
            {
                return this.imageAlignmentFieldSpecified;
            }
            set
            {
                this.imageAlignmentFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string ImageGap
        {
            get
            {
                return this.imageGapField;
            }
            set
            {
                this.imageGapField = value;
            }
        }

        public ColorType ImageTransparentColor
        {
            get
            {
                return this.imageTransparentColorField;
            }
            set
            {
                this.imageTransparentColorField = value;
            }
        }

        public ButtonTypeImgSizeType ImgSizeType
        {
            get
            {
                return this.imgSizeTypeField;
            }
            set
            {
                this.imgSizeTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImgSizeTypeSpecified
        {
            get
            {
                return this.imgSizeTypeFieldSpecified;
            }
            set
            {
                this.imgSizeTypeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string ImageCustomHeight
        {
            get
            {
                return this.imageCustomHeightField;
            }
            set
            {
                this.imageCustomHeightField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string ImageCustomWidth
        {
            get
            {
                return this.imageCustomWidthField;
            }
            set
            {
                this.imageCustomWidthField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Margin
        {
            get
            {
                return this.marginField;
            }
            set
            {
                this.marginField = value;
            }
        }
    }
}
