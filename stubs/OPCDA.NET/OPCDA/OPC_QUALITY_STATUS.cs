// Stand-in for the classic OPC DA client wrapper: OPCDA.OPC_QUALITY_STATUS, the quality and substatus bits (mask 0xFC) of an OPC quality word.
namespace OPCDA
{
    public enum OPC_QUALITY_STATUS
    {
        BAD = 0x00,
        CONFIG_ERROR = 0x04,
        NOT_CONNECTED = 0x08,
        DEVICE_FAILURE = 0x0C,
        SENSOR_FAILURE = 0x10,
        LAST_KNOWN = 0x14,
        COMM_FAILURE = 0x18,
        OUT_OF_SERVICE = 0x1C,
        WAITING_FOR_INITIAL_DATA = 0x20,
        UNCERTAIN = 0x40,
        LAST_USABLE = 0x44,
        SENSOR_CAL = 0x50,
        EU_EXCEEDED = 0x54,
        SUB_NORMAL = 0x58,
        GOOD = 0xC0,
        LOCAL_OVERRIDE = 0xD8,
    }
}
