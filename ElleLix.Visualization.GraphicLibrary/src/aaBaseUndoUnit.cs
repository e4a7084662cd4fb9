namespace ElleLix.Visualization.GraphicLibrary
{
    using System;

    /// <summary>
    /// One step the user can undo. Do performs the step and, while doing so, adds the unit that
    /// reverses it to the undo manager.
    /// </summary>
    public abstract class aaBaseUndoUnit : IDisposable
    {
        protected string m_description;

        protected aaBaseUndoUnit(string description)
        {
            m_description = description ?? string.Empty;
        }

        /// <summary>
        /// The text the editor shows for the step, e.g. in its Undo menu item.
        /// </summary>
        public string Description
        {
            get { return m_description; }
        }

        public abstract bool Do(aaUndoManager pUndoManager);

        public virtual void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
