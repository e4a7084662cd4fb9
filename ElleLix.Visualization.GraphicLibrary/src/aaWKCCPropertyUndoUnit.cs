namespace ElleLix.Visualization.GraphicLibrary
{
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// The undo step of a setting a well-known client control changed: doing it has the control
    /// set the setting back to the kept value, and the value it replaced becomes the step that
    /// reverses it.
    /// </summary>
    internal class aaWKCCPropertyUndoUnit : aaBaseUndoUnit
    {
        private readonly aaEmbeddedClientControl m_element;
        private readonly object m_property;
        private readonly object m_value;
        private readonly IUndoRedo m_undoRedoCallback;

        internal aaWKCCPropertyUndoUnit(aaEmbeddedClientControl element, object property, object value, string description, IUndoRedo undoRedoCallback)
            : base(description)
        {
            m_element = element;
            m_property = property;
            m_value = value;
            m_undoRedoCallback = undoRedoCallback;
        }

        public override bool Do(aaUndoManager pUndoManager)
        {
            m_element.m_bProcessingWKCCUndo = true;
            try
            {
                object replaced = m_undoRedoCallback.UndoRedo(m_property, m_value);
                pUndoManager.Add(new aaWKCCPropertyUndoUnit(m_element, m_property, replaced, m_description, m_undoRedoCallback));
                return true;
            }
            finally
            {
                m_element.m_bProcessingWKCCUndo = false;
            }
        }
    }
}
