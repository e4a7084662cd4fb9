using System;

namespace StudioScreen
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OpenPolygonType : ObjectBase
    {
        private PointType[] pointsField;

        [System.Xml.Serialization.XmlArrayItem("Point", IsNullable = false)]
        public PointType[] Points
        {
            get { return pointsField; }
            set { pointsField = value; }
        }
    }
}
