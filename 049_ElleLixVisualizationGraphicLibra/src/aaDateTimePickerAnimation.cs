namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The value binding of a date and time picker.
    /// </summary>
    public class aaDateTimePickerAnimation : aaCommonControlAnimation
    {
        internal aaDateTimePickerAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.DateTimePicker; }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaDateTimePickerAnimation(m_graphicElement);
        }
    }
}
