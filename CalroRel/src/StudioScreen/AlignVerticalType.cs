using System;

namespace StudioScreen
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    public enum AlignVerticalType
    {
        Top,

        Center,

        Bottom,
    }
}
