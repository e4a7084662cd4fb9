namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The event animation: scripts an element runs on the events of the control it shows.
    /// </summary>
    public class aaEventAnimation : aaAnimation
    {
        private readonly aaEventInfo m_eventInfo = new aaEventInfo();

        internal aaEventAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaEventAnimation(m_graphicElement);
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.Events; }
        }

        public override string DisplayName
        {
            get { return "Events"; }
        }

        public aaEventInfo EventInfo
        {
            get { return m_eventInfo; }
        }

        /// <summary>
        /// Lets go of the control whose events the scripts ran on, before the element's control is
        /// created again. The scripts themselves stay configured; this library attaches no
        /// handlers to the control, so none are left to remove.
        /// </summary>
        public void DisposeControlEvents()
        {
        }
    }
}
