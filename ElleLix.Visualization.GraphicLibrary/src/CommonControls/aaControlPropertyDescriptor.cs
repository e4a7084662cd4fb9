namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    using System.ComponentModel;

    /// <summary>
    /// A property of a hosted control as the element shows it in the property grid: the grid
    /// reads and writes it on the control (the element's GetPropertyOwner hands out the control
    /// for these), and it is read-only in a graphic opened read-only.
    /// </summary>
    public class aaControlPropertyDescriptor : aaCustomPropertyDescriptor
    {
        public aaControlPropertyDescriptor(PropertyDescriptor descriptor, bool readOnly)
            : base(descriptor, readOnly)
        {
        }
    }
}
