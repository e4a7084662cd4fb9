// Stand-in for the classic OPC DA client wrapper: OPCDA.OPCQUALITY, the major quality (bits 6 and 7 of an OPC quality word, shifted down).
namespace OPCDA
{
    public enum OPCQUALITY
    {
        OPC_QUALITY_BAD = 0,
        OPC_QUALITY_UNCERTAIN = 1,
        OPC_QUALITY_GOOD = 3,
    }
}
