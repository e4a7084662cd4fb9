// Stand-in for the classic OPC DA client wrapper: OPCDA.OPCQUALITYBADSUBSTATUS, the substatus of a bad quality (bits 2 to 5, shifted down).
namespace OPCDA
{
    public enum OPCQUALITYBADSUBSTATUS
    {
        OPC_QUALITY_BAD_SUB_NONSPECIFIC = 0,
        OPC_QUALITY_BAD_SUB_CONFIG_ERROR = 1,
        OPC_QUALITY_BAD_SUB_NOT_CONNECTED = 2,
        OPC_QUALITY_BAD_SUB_DEVICE_FAILURE = 3,
        OPC_QUALITY_BAD_SUB_SENSOR_FAILURE = 4,
        OPC_QUALITY_BAD_SUB_LAST_KNOWN_VALUE = 5,
        OPC_QUALITY_BAD_SUB_COMM_FAILURE = 6,
        OPC_QUALITY_BAD_SUB_OUT_OF_SERVICE = 7,
    }
}
