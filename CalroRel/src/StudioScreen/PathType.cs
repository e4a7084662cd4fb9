using System;

namespace StudioScreen
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlInclude(typeof(PieType))]
    [System.Xml.Serialization.XmlInclude(typeof(ArcType))]
    [System.Xml.Serialization.XmlInclude(typeof(ClosedCurveType))]
    [System.Xml.Serialization.XmlInclude(typeof(OpenCurveType))]
    public class PathType : ObjectBase
    {
        private GeometryInstructionType[] pathField;
        private FillRuleType fillRuleField;
        private bool fillRuleFieldSpecified;

        [System.Xml.Serialization.XmlArrayItem(IsNullable = false)]
        public GeometryInstructionType[] Path
        {
            get { return pathField; }
            set { pathField = value; }
        }

        public FillRuleType FillRule
        {
            get { return fillRuleField; }
            set { fillRuleField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FillRuleSpecified
        {
            get { return fillRuleFieldSpecified; }
            set { fillRuleFieldSpecified = value; }
        }
    }
}
