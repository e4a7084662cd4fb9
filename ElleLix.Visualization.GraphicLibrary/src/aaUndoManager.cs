namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// The undo and redo stacks of a graphic. Units added while nothing is being undone go on the
    /// undo stack (and clear the redo stack); units added while undoing go on the redo stack, and
    /// while redoing back on the undo stack. Open and Close group the units added in between into
    /// one parent unit.
    /// </summary>
    public class aaUndoManager
    {
        private enum Mode { Normal, Undoing, Redoing }

        private readonly Stack<aaBaseUndoUnit> m_undoStack = new Stack<aaBaseUndoUnit>();
        private readonly Stack<aaBaseUndoUnit> m_redoStack = new Stack<aaBaseUndoUnit>();
        private readonly Stack<aaParentUndoUnit> m_openUnits = new Stack<aaParentUndoUnit>();
        private Mode m_mode = Mode.Normal;

        public bool CanUndo
        {
            get { return m_undoStack.Count > 0; }
        }

        public bool CanRedo
        {
            get { return m_redoStack.Count > 0; }
        }

        public string UndoDescription
        {
            get { return CanUndo ? m_undoStack.Peek().Description : string.Empty; }
        }

        public string RedoDescription
        {
            get { return CanRedo ? m_redoStack.Peek().Description : string.Empty; }
        }

        /// <summary>
        /// Starts collecting the units added until Close into the given parent unit.
        /// </summary>
        public void Open(aaParentUndoUnit parentUnit)
        {
            m_openUnits.Push(parentUnit);
        }

        /// <summary>
        /// Ends the parent unit opened last. On commit a parent with units is added as one step;
        /// otherwise it is dropped.
        /// </summary>
        public void Close(aaParentUndoUnit parentUnit, bool commit)
        {
            if (m_openUnits.Count == 0 || m_openUnits.Peek() != parentUnit)
                return;
            m_openUnits.Pop();
            if (commit && parentUnit.Count > 0)
                Add(parentUnit);
            else
                parentUnit.Dispose();
        }

        /// <summary>
        /// Adds a unit to the open parent unit or to the stack the current mode fills.
        /// </summary>
        public bool Add(aaBaseUndoUnit unit)
        {
            if (unit == null)
                return false;
            if (m_openUnits.Count > 0)
            {
                m_openUnits.Peek().Add(unit);
                return true;
            }
            if (m_mode == Mode.Undoing)
            {
                m_redoStack.Push(unit);
            }
            else
            {
                m_undoStack.Push(unit);
                if (m_mode == Mode.Normal)
                    Clear(m_redoStack);
            }
            return true;
        }

        /// <summary>
        /// Undoes the last step; returns false when there is none or it failed.
        /// </summary>
        public bool Undo()
        {
            return Perform(m_undoStack, Mode.Undoing);
        }

        public bool Redo()
        {
            return Perform(m_redoStack, Mode.Redoing);
        }

        private bool Perform(Stack<aaBaseUndoUnit> stack, Mode mode)
        {
            if (stack.Count == 0)
                return false;
            aaBaseUndoUnit unit = stack.Pop();
            m_mode = mode;
            try
            {
                return unit.Do(this);
            }
            finally
            {
                m_mode = Mode.Normal;
                unit.Dispose();
            }
        }

        private static void Clear(Stack<aaBaseUndoUnit> stack)
        {
            while (stack.Count > 0)
                stack.Pop().Dispose();
        }
    }
}
