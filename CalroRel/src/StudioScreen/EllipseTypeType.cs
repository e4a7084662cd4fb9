using System;

namespace StudioScreen
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    public enum EllipseTypeType
    {
        Ellipse,

        Chord,

        Arc,

        Ring,
    }
}
