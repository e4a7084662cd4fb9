namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The OPC quality of a value: the two high bits tell good (11), uncertain (01) or bad (00);
    /// bad with the sub-status 0x20 means the value is still being initialized.
    /// </summary>
    public class aaQuality
    {
        private const int QualityBits = 0xC0;
        private const int Good = 0xC0;
        private const int Uncertain = 0x40;
        private const int InitializingCode = 0x20;

        public aaQuality()
            : this(OpcQualityMask.StatusGood)
        {
        }

        public aaQuality(OpcQualityMask quality)
        {
            OpcQuality = quality;
        }

        public OpcQualityMask OpcQuality { get; set; }

        public bool IsGood
        {
            get { return ((int)OpcQuality & QualityBits) == Good; }
        }

        public bool IsUncertain
        {
            get { return ((int)OpcQuality & QualityBits) == Uncertain; }
        }

        public bool IsInitializing
        {
            get { return (int)OpcQuality == InitializingCode; }
        }

        public bool IsBad
        {
            get { return ((int)OpcQuality & QualityBits) == 0 && !IsInitializing; }
        }
    }
}
