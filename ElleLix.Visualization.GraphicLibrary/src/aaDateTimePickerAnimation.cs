namespace ElleLix.Visualization.GraphicLibrary
{
    using ElleLix.Visualization.GraphicLibrary.CommonControls;

    /// <summary>
    /// The value binding of a date-time picker, with the earliest and latest time it accepts
    /// bound to expressions.
    /// </summary>
    public class aaDateTimePickerAnimation : aaCommonControlAnimation
    {
        private readonly aaExpression m_minTime = new aaExpression();
        private readonly aaExpression m_maxTime = new aaExpression();

        internal aaDateTimePickerAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            // The cast is checked on every update, so a bound time on an element that is not an
            // aaDateTimePicker is dropped instead of throwing. MinTime sets MinDate and MaxTime
            // sets MaxDate.
            AddSetting("MinTime", m_minTime, data => { aaDateTimePicker picker = m_graphicElement as aaDateTimePicker; if (picker != null) picker.MinDate = data.Time; });
            AddSetting("MaxTime", m_maxTime, data => { aaDateTimePicker picker = m_graphicElement as aaDateTimePicker; if (picker != null) picker.MaxDate = data.Time; });
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.DateTimePicker; }
        }

        public aaExpression MinTime
        {
            get { return m_minTime; }
        }

        public aaExpression MaxTime
        {
            get { return m_maxTime; }
        }

        /// <summary>
        /// The copy shares the element but gets its own new MinTime and MaxTime expressions from
        /// the constructor.
        /// </summary>
        protected override aaAnimation CreateAnimation()
        {
            return new aaDateTimePickerAnimation(m_graphicElement);
        }
    }
}
