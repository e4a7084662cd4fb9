namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections;

    /// <summary>
    /// The action script animation: scripts an element runs on mouse and key triggers, by
    /// trigger.
    /// </summary>
    public class aaActionScript : aaAnimation
    {
        private readonly SortedList m_scripts = new SortedList();

        internal aaActionScript(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaActionScript(m_graphicElement);
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.ActionScript; }
        }

        public override string DisplayName
        {
            get { return "Action Scripts"; }
        }

        public SortedList Scripts
        {
            get { return m_scripts; }
        }
    }
}
