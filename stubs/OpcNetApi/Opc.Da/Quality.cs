// Stand-in for Opc.Da.Quality (OPC Foundation .NET API): the quality of a value.
namespace Opc.Da
{
    public struct Quality
    {
        public static readonly Quality Good = new Quality(qualityBits.good);
        public static readonly Quality Bad = new Quality(qualityBits.bad);

        public Quality(qualityBits quality)
        {
            QualityBits = quality;
        }

        public qualityBits QualityBits { get; set; }

        /// <summary>
        /// Compares only quality bits; the library's Quality also has limit and vendor bits.
        /// </summary>
        public static bool operator ==(Quality a, Quality b)
        {
            return a.QualityBits == b.QualityBits;
        }

        public static bool operator !=(Quality a, Quality b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Quality && this == (Quality)obj;
        }

        public override int GetHashCode()
        {
            return (int)QualityBits;
        }
    }
}
