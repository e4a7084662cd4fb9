/*
 * Lists content types with explicit values: None is 0, six numbered analog gauges are 1–6, and
 * three glossy gauge styles are 7–9.
 */
namespace MobileAccessConfiguration
{
    public enum ContentTypeValue
    {
        None = 0,
        AnalogGauge_1 = 1,
        AnalogGauge_2 = 2,
        AnalogGauge_3 = 3,
        AnalogGauge_4 = 4,
        AnalogGauge_5 = 5,
        AnalogGauge_6 = 6,
        GlossyCircularGauge = 7,
        GlossySemiCircularGauge = 8,
        GlossyHorizontalGauge = 9
    }
}
