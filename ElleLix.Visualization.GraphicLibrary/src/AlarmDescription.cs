/*
 * Lists alarm values: four priority names, then UNACK, ACK and RTN.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    public enum AlarmDescription
    {
        Critical,
        Medium,
        High,
        Low,
        UNACK,
        ACK,
        RTN
    }
}
