namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// OPC quality codes (the high byte of the OPC quality word).
    /// </summary>
    public enum OpcQualityMask : short
    {
        StatusGood = 0xC0,
        StatusBad = 0x00,
        Bad = 0x00,
        OpcQualityBad = 0x00,
        QUALITY_BAD = 0x00,
        BadNonSpecific = 0x00,
        OpcQualitySubGood = 0xC0,
        Uncertain = 0x40,
        Initializing = 0x20
    }
}
