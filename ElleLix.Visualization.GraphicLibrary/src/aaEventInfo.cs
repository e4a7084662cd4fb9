namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// The events an event animation handles, each with its script.
    /// </summary>
    public class aaEventInfo
    {
        private readonly List<ObjectEvent> m_objectEvents = new List<ObjectEvent>();

        public List<ObjectEvent> ObjectEvents
        {
            get { return m_objectEvents; }
        }
    }
}
