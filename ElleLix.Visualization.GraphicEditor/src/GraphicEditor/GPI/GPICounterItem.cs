using ElleLix.Visualization.GPI.IGPI;

namespace ElleLix.Visualization.GPI.GPICalculator
{
    /// <summary>
    /// One counter of a graphic's performance index: the kind of content counted, its
    /// description, how many items the graphic holds and the time they take, in milliseconds.
    /// </summary>
    public class GPICounterItem : IGPICounterHelper
    {
        public GPCounterItemType CounterType { get; set; }

        public string CounterDescription { get; set; }

        public int ItemCount { get; set; }

        public double Time { get; set; }
    }
}
