namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The OPC quality bits (the high two bits of the quality byte).
    /// </summary>
    public enum OpcQualityMasks : short
    {
        QualityBad = 0x00
    }
}
