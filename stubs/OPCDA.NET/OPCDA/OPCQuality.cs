// Stand-in for the classic OPC DA client wrapper: OPCDA.OPCQuality, an OPC quality word split into its quality, limit and vendor parts.
namespace OPCDA
{
    public class OPCQuality
    {
        /// <summary>Quality and substatus: bits 2 to 7 of the word.</summary>
        public qualityBits QualityField;
        /// <summary>Limit: bits 0 and 1.</summary>
        public limitBits LimitField;
        /// <summary>Vendor byte: the high byte.</summary>
        public byte VendorField;

        public OPCQuality(short quality)
        {
            QualityField = (qualityBits)(quality & 0xFC);
            LimitField = (limitBits)(quality & 0x03);
            VendorField = (byte)((quality >> 8) & 0xFF);
        }

        public OPCQuality(qualityBits quality)
        {
            QualityField = quality;
            LimitField = limitBits.none;
        }
    }
}
