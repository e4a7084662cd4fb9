namespace ElleLix.Visualization.GraphicLibrary
{
    using System;

    /// <summary>
    /// Marks a property of an embedded control that scripts may read and set at runtime.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class aaRuntimePropertyAttribute : Attribute
    {
        public aaRuntimePropertyAttribute(bool isRuntimeProperty)
        {
            IsRuntimeProperty = isRuntimeProperty;
        }

        public bool IsRuntimeProperty { get; private set; }
    }
}
