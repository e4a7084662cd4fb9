namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    using System;

    /// <summary>
    /// Tells the scripts that watch an embedded control's runtime properties which property
    /// changed.
    /// </summary>
    public class aaRuntimePropertyManager
    {
        private readonly aaControlBase m_owner;

        internal aaRuntimePropertyManager(aaControlBase owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// Raised with the name of the property that changed.
        /// </summary>
        public event Action<aaControlBase, string> PropertyValueChanged;

        public void OnPropertyValueChanged(string propertyName)
        {
            Action<aaControlBase, string> handler = PropertyValueChanged;
            if (handler != null)
                handler(m_owner, propertyName);
        }
    }
}
