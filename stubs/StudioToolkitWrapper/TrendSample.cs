// Stand-in for StudioToolkitWrapper.TrendSample (the missing C++/CLI wrapper): one historical value of a tag.
using System;
using System.Globalization;

namespace StudioToolkitWrapper
{
    public class TrendSample
    {
        public DateTime Time { get; set; }
        public double Value { get; set; }
        public uint Quality { get; set; }

        public override string ToString()
        {
            return Time.ToString("u", CultureInfo.InvariantCulture) + "  " + Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
