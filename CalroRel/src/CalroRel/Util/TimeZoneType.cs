/*
 * Three time-zone modes, local_bias, local_only and utc, valued 0 to 2.
 */
namespace CalroRel.Util
{
    public enum TimeZoneType
    {
        local_bias,
        local_only,
        utc
    }
}
