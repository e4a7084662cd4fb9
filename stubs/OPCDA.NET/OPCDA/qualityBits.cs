// Stand-in for the classic OPC DA client wrapper: OPCDA.qualityBits, the quality and substatus bits (mask 0xFC) of an OPC quality word, by name.
namespace OPCDA
{
    public enum qualityBits
    {
        bad = 0x00,
        badConfigurationError = 0x04,
        badNotConnected = 0x08,
        badDeviceFailure = 0x0C,
        badSensorFailure = 0x10,
        badLastKnownValue = 0x14,
        badCommFailure = 0x18,
        badOutOfService = 0x1C,
        badWaitingForInitialData = 0x20,
        uncertain = 0x40,
        uncertainLastUsableValue = 0x44,
        uncertainSensorNotAccurate = 0x50,
        uncertainEUExceeded = 0x54,
        uncertainSubNormal = 0x58,
        good = 0xC0,
        goodLocalOverride = 0xD8,
    }
}
