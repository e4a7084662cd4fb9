// Stand-in for Opc.Da.StateMask (OPC Foundation .NET API): which parts of a state or an item a modify call changes.
namespace Opc.Da
{
    using System;

    [Flags]
    public enum StateMask
    {
        Active = 0x0020,
    }
}
