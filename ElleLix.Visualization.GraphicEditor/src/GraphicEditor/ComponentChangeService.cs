using System.ComponentModel;
using System.ComponentModel.Design;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Tells the editor's views when elements change, and records a property set through the
    /// property grid as an undo step that puts the old value back: the properties set in one
    /// edit (on each selected element) are one step, which the grid's panel ends after the edit.
    /// While property change events are suspended (a dialog previewing its changes on the
    /// elements), ComponentChanged is not raised.
    /// </summary>
    public class ComponentChangeService : IComponentChangeService
    {
        private int m_suspendCount;
        private aaParentUndoUnit m_transaction;

        /// <summary>
        /// The undo manager of the graphic the changes are made to.
        /// </summary>
        public aaUndoManager UndoManager { get; set; }

        public event ComponentEventHandler ComponentAdded;
        public event ComponentEventHandler ComponentAdding;
        public event ComponentChangedEventHandler ComponentChanged;
        public event ComponentChangingEventHandler ComponentChanging;
        public event ComponentEventHandler ComponentRemoved;
        public event ComponentEventHandler ComponentRemoving;
        public event ComponentRenameEventHandler ComponentRename;

        public void SuspendPropertyChangeEvents()
        {
            m_suspendCount++;
        }

        public void ResumePropertyChangeEvents()
        {
            if (m_suspendCount > 0)
                m_suspendCount--;
        }

        public bool PropertyChangeEventsSuspended
        {
            get { return m_suspendCount > 0; }
        }

        public void OnComponentChanged(object component, MemberDescriptor member, object oldValue, object newValue)
        {
            if (component != null && member is PropertyDescriptor && UndoManager != null)
                UndoManager.Add(new aaGenericPropertiesCommand(component, oldValue, member.Name, member.DisplayName));
            if (m_suspendCount == 0 && ComponentChanged != null)
                ComponentChanged(this, new ComponentChangedEventArgs(component, member, oldValue, newValue));
        }

        /// <summary>
        /// Starts a change made to several components at once: what is added to the undo manager
        /// until it is closed is undone as one step.
        /// </summary>
        public void OpenUndoTransaction(string description)
        {
            if (m_transaction == null && UndoManager != null)
            {
                m_transaction = new aaParentUndoUnit(description);
                UndoManager.Open(m_transaction);
            }
        }

        /// <summary>
        /// Ends a change made to several components at once: the views are told once that
        /// components changed.
        /// </summary>
        public void CloseUndoTransaction()
        {
            CloseUndoTransaction(true);
        }

        /// <summary>
        /// Ends the undo step opened, if any; the views are told that components changed, unless
        /// they need not show the properties anew.
        /// </summary>
        public void CloseUndoTransaction(bool refreshProperties)
        {
            if (m_transaction != null)
            {
                UndoManager.Close(m_transaction, true);
                m_transaction = null;
            }
            if (refreshProperties)
                OnComponentChanged(null, null, null, null);
        }

        public void OnComponentChanging(object component, MemberDescriptor member)
        {
            if (member is PropertyDescriptor)
                OpenUndoTransaction(member.DisplayName);
            if (m_suspendCount == 0 && ComponentChanging != null)
                ComponentChanging(this, new ComponentChangingEventArgs(component, member));
        }
    }
}
