namespace ElleLix.Visualization.GraphicLibrary
{
    using System;

    /// <summary>
    /// Marks a method of an embedded control that scripts may call at runtime.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class aaRuntimeMethodAttribute : Attribute
    {
        public aaRuntimeMethodAttribute(bool isRuntimeMethod)
        {
            IsRuntimeMethod = isRuntimeMethod;
        }

        public bool IsRuntimeMethod { get; private set; }
    }
}
