namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// A step made of several undo units, undone together in reverse order.
    /// </summary>
    public class aaParentUndoUnit : aaBaseUndoUnit
    {
        private readonly List<aaBaseUndoUnit> m_units = new List<aaBaseUndoUnit>();

        public aaParentUndoUnit(string description)
            : base(description)
        {
        }

        public int Count
        {
            get { return m_units.Count; }
        }

        internal void Add(aaBaseUndoUnit unit)
        {
            m_units.Add(unit);
        }

        /// <summary>
        /// Does the child units from the last to the first; their reversing units are gathered
        /// in one parent unit of the same description.
        /// </summary>
        public override bool Do(aaUndoManager pUndoManager)
        {
            aaParentUndoUnit reverse = new aaParentUndoUnit(Description);
            pUndoManager.Open(reverse);
            bool success = true;
            for (int i = m_units.Count - 1; i >= 0; i--)
                success &= m_units[i].Do(pUndoManager);
            pUndoManager.Close(reverse, true);
            return success;
        }

        public override void Dispose()
        {
            foreach (aaBaseUndoUnit unit in m_units)
                unit.Dispose();
            m_units.Clear();
            base.Dispose();
        }
    }
}
