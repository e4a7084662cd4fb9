// Stand-in for the classic OPC DA client wrapper: OPCDA.OPCQUALITYUNCERTAINSUBSTATUS, the substatus of an uncertain quality (bits 2 to 5, shifted down).
namespace OPCDA
{
    public enum OPCQUALITYUNCERTAINSUBSTATUS
    {
        OPC_QUALITY_UNCERTAIN_SUB_NONSPECIFIC = 0,
        OPC_QUALITY_UNCERTAIN_SUB_LAST_USABLE_VALUE = 1,
        OPC_QUALITY_UNCERTAIN_SUB_SENSOR_NOT_ACC = 4,
        OPC_QUALITY_UNCERTAIN_SUB_EU_EXCEEDED = 5,
        OPC_QUALITY_UNCERTAIN_SUB_SUB_NORMAL = 6,
    }
}
