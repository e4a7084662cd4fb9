// Stand-in for the classic OPC DA client wrapper: OPCDA.OPC_QUALITY_LIMIT, the limit bits (mask 0x03) of an OPC quality word.
namespace OPCDA
{
    public enum OPC_QUALITY_LIMIT
    {
        LIMIT_NONE = 0x00,
        LIMIT_LOW = 0x01,
        LIMIT_HIGH = 0x02,
        LIMIT_CONST = 0x03,
    }
}
