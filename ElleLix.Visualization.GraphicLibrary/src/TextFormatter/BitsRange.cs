namespace ElleLix.Visualization.TextFormatter
{
    /// <summary>
    /// The bits of an integer a hexadecimal or binary format shows, from Start to End (0 is the
    /// lowest bit).
    /// </summary>
    public struct BitsRange
    {
        public short Start;

        public short End;
    }
}
