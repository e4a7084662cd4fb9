using System;

namespace StudioScreen
{
    [Serializable()]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    public enum ButtonTypeButtonStyle
    {
        Sharp3D,

        Soft3D,

        OSLike,

        Standard,
    }
}
