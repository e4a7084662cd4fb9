namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// A property grid category whose name is looked up in the library's resources by key.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class aaLocalizedCategoryAttribute : CategoryAttribute
    {
        public aaLocalizedCategoryAttribute(string resourceKey)
            : base(resourceKey)
        {
        }

        protected override string GetLocalizedString(string value)
        {
            return aaGraphicLibraryResource.GetString(value) ?? value;
        }
    }
}
