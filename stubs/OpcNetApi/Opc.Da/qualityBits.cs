// Stand-in for Opc.Da.qualityBits (OPC Foundation .NET API): the quality and substatus bits of an OPC quality.
namespace Opc.Da
{
    public enum qualityBits
    {
        bad = 0x00,
        good = 0xC0,
    }
}
