// Stand-in for Opc.Da.ResultFilter (OPC Foundation .NET API): which fields the results of a subscription carry.
namespace Opc.Da
{
    using System;

    [Flags]
    public enum ResultFilter
    {
        All = 0x3F,
    }
}
