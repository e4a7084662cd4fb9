using System.Diagnostics;

namespace StudioScreen
{
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EllipseType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RoundedRectangleType : ObjectBase
    {

        private PointType roundnessField;

        public PointType Roundness
        {
            get
            {
                return this.roundnessField;
            }
            set
            {
                this.roundnessField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EllipseType : RoundedRectangleType
    {

        private EllipseTypeType typeField;

        private bool typeFieldSpecified;

        private EllipseTypeStylePosition stylePositionField;

        private bool stylePositionFieldSpecified;

        public EllipseTypeType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified
        {
            get
            {
                return this.typeFieldSpecified;
            }
            set
            {
                this.typeFieldSpecified = value;
            }
        }

        public EllipseTypeStylePosition StylePosition
        {
            get
            {
                return this.stylePositionField;
            }
            set
            {
                this.stylePositionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StylePositionSpecified
        {
            get
            {
                return this.stylePositionFieldSpecified;
            }
            set
            {
                this.stylePositionFieldSpecified = value;
            }
        }
    }
}
