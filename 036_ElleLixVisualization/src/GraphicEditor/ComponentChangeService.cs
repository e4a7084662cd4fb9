using System.ComponentModel;
using System.ComponentModel.Design;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Tells the editor's views when elements change. While property change events are suspended
    /// (a dialog previewing its changes on the elements), ComponentChanged is not raised.
    /// </summary>
    public class ComponentChangeService : IComponentChangeService
    {
        private int m_suspendCount;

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
            if (m_suspendCount == 0 && ComponentChanged != null)
                ComponentChanged(this, new ComponentChangedEventArgs(component, member, oldValue, newValue));
        }

        /// <summary>
        /// Ends a change made to several components at once, outside their property descriptors:
        /// the views are told once that components changed.
        /// </summary>
        public void CloseUndoTransaction()
        {
            OnComponentChanged(null, null, null, null);
        }

        public void OnComponentChanging(object component, MemberDescriptor member)
        {
            if (m_suspendCount == 0 && ComponentChanging != null)
                ComponentChanging(this, new ComponentChangingEventArgs(component, member));
        }
    }
}
