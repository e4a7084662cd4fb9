// Stand-in for the classic OPC DA client wrapper: OPCDA.OPCQUALITYGOODSUBSTATUS, the substatus of a good quality (bits 2 to 5, shifted down).
namespace OPCDA
{
    public enum OPCQUALITYGOODSUBSTATUS
    {
        OPC_QUALITY_GOOD_SUB_NONSPECIFIC = 0,
        OPC_QUALITY_GOOD_SUB_LO_OVERRIDE = 6,
    }
}
