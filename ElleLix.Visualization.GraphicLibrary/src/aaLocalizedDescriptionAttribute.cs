/*
 * Turns the key it is built with into a description from the library's resources on first read,
 * keeping the key when no text is found.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// A property grid description looked up in the library's resources by key.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class aaLocalizedDescriptionAttribute : DescriptionAttribute
    {
        private bool m_localized;

        public aaLocalizedDescriptionAttribute(string resourceKey)
            : base(resourceKey)
        {
        }

        public override string Description
        {
            get
            {
                // After the first read DescriptionValue holds the text, not the key, so the flag
                // stops it from being looked up again.
                if (!m_localized)
                {
                    DescriptionValue = aaGraphicLibraryResource.GetString(DescriptionValue) ?? DescriptionValue;
                    m_localized = true;
                }
                return DescriptionValue;
            }
        }
    }
}
