using System;

namespace StudioScreen
{
    [Serializable()]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    public enum BorderTypeStyle
    {
        NoLine,

        SolidLine,

        DashedLine,

        Etched,

        Raised,

        Sunken,

        LongDashLine,

        ShortDashLine,

        DotsLine,

        DashDotDashLine,

        DashDotDotDashLine,
    }
}
