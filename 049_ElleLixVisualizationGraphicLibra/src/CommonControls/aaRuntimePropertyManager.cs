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

        /// <summary>
        /// The property a reference ("Element.Property", the element seen from the scope) names,
        /// or null.
        /// </summary>
        public static System.ComponentModel.PropertyDescriptor ResolveScopedRuntimeProperty(aaGraphicElement scope, string reference, aaCompileContext context, bool searchUp)
        {
            int lastDot = reference != null ? reference.LastIndexOf('.') : -1;
            aaGraphicElement element = lastDot > 0 ? scope.ResolveScopedElement(reference.Substring(0, lastDot), context, true, searchUp) : scope;
            return element != null ? System.ComponentModel.TypeDescriptor.GetProperties(element)[reference.Substring(lastDot + 1)] : null;
        }

        public void OnPropertyValueChanged(string propertyName)
        {
            Action<aaControlBase, string> handler = PropertyValueChanged;
            if (handler != null)
                handler(m_owner, propertyName);
        }
    }
}
