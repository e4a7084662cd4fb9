namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The base of the animations that turn the value of an expression into a percentage (of
    /// the element's size, of its fill): at the minimum value the minimum percentage, at the
    /// maximum value the maximum percentage, in proportion in between.
    /// </summary>
    public abstract class aaPercentAnimation : aaLinearAnimation
    {
        private static readonly string[] s_rangeNames = { "ValueMin", "ValueMax", "PercentMin", "PercentMax" };
        private static readonly string[] s_defaultRange = { "0", "100", "0", "100" };

        protected aaPercentAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        protected override string[] RangeNames
        {
            get { return s_rangeNames; }
        }

        protected override string[] DefaultRange
        {
            get { return s_defaultRange; }
        }

        public aaExpression ValueMin
        {
            get { return Range(0); }
        }

        public aaExpression ValueMax
        {
            get { return Range(1); }
        }

        public aaExpression PercentMin
        {
            get { return Range(2); }
        }

        public aaExpression PercentMax
        {
            get { return Range(3); }
        }
    }
}
