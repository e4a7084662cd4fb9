namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Fills its element to the percentage the value of an expression stands for, across or
    /// up; the element's fill style paints the filled part and its unfilled style the rest.
    /// </summary>
    public abstract class aaPercentFillAnimationBase : aaPercentAnimation
    {
        protected aaPercentFillAnimationBase(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        /// <summary>
        /// True for a fill across the element.
        /// </summary>
        protected abstract bool IsHorizontal { get; }

        /// <summary>
        /// Shows the percentage as the element's fill, the other direction's fill kept.
        /// </summary>
        public override void Apply()
        {
            aaFillStyleData fillStyleData = m_graphicElement != null ? m_graphicElement.m_fillStyleData : null;
            if (fillStyleData == null || !m_hasScaledValue)
                return;
            int percent = (int)System.Math.Round(m_scaledValue);
            aaFillBehavior other = IsHorizontal ? aaFillBehavior.Vertical : aaFillBehavior.Horizontal;
            bool both = fillStyleData.FillBehavior == other || fillStyleData.FillBehavior == aaFillBehavior.Both;
            if (IsHorizontal)
                fillStyleData.HorizontalPercentFill = percent;
            else
                fillStyleData.VerticalPercentFill = percent;
            fillStyleData.FillBehavior = both ? aaFillBehavior.Both : (IsHorizontal ? aaFillBehavior.Horizontal : aaFillBehavior.Vertical);
            m_graphicElement.Invalidate();
        }
    }
}
