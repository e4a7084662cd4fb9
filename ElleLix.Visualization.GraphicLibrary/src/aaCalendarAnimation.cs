/*
 * Binds a calendar control's earliest date, latest date and bold dates to three expressions. The
 * constructor registers each expression with a callback that receives its value as aaData. Every
 * callback goes through Calendar, so it does nothing when the element is not an aaCalendarControl.
 * ToDates turns either an array or a single value into the bold-date list.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using ElleLix.Visualization.GraphicLibrary.CommonControls;

    /// <summary>
    /// The value binding of a calendar, with the earliest and latest date it offers and the
    /// dates it shows bold (an array of dates, or one date) bound to expressions.
    /// </summary>
    public class aaCalendarAnimation : aaCommonControlAnimation
    {
        private readonly aaExpression m_minDateExpression = new aaExpression();
        private readonly aaExpression m_maxDateExpression = new aaExpression();
        private readonly aaExpression m_boldedDatesExpression = new aaExpression();

        internal aaCalendarAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            // The min and max dates take the value's Time; the bold dates accept either an array
            // or a single date.
            AddSetting("MinDateExpression", m_minDateExpression, data => Calendar(c => c.MinDate = data.Time));
            AddSetting("MaxDateExpression", m_maxDateExpression, data => Calendar(c => c.MaxDate = data.Time));
            AddSetting("BoldedDatesExpression", m_boldedDatesExpression, data => Calendar(c => c.BoldedDates = ToDates(data)));
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.Calendar; }
        }

        public aaExpression MinDateExpression
        {
            get { return m_minDateExpression; }
        }

        public aaExpression MaxDateExpression
        {
            get { return m_maxDateExpression; }
        }

        public aaExpression BoldedDatesExpression
        {
            get { return m_boldedDatesExpression; }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaCalendarAnimation(m_graphicElement);
        }

        /// <summary>
        /// Runs the setter only on a calendar element; for any other element type the callback does
        /// nothing.
        /// </summary>
        private void Calendar(Action<aaCalendarControl> apply)
        {
            aaCalendarControl calendar = m_graphicElement as aaCalendarControl;
            if (calendar != null)
                apply(calendar);
        }

        /// <summary>
        /// A non-array value gives a one-date array. An array of 3 gives 3 dates, each element
        /// wrapped in a new aaData to read its Time. An array of size 0 gives an empty array, so no
        /// dates are bold.
        /// </summary>
        private static DateTime[] ToDates(aaData data)
        {
            if (!data.IsArray)
                return new[] { data.Time };
            DateTime[] dates = new DateTime[data.ArraySize];
            for (int i = 0; i < dates.Length; i++)
                dates[i] = new aaData(data.GetArrayElement(i)).Time;
            return dates;
        }
    }
}
