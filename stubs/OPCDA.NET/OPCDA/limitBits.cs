// Stand-in for the classic OPC DA client wrapper: OPCDA.limitBits, the limit bits (mask 0x03) of an OPC quality word, by name.
namespace OPCDA
{
    public enum limitBits
    {
        none = 0x00,
        low = 0x01,
        high = 0x02,
        constant = 0x03,
    }
}
