namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A list of custom properties handed out by their manager; disposing it empties the list,
    /// the properties stay with their manager.
    /// </summary>
    public class aaGraphicAttributeArray : List<aaGraphicAttribute>, IDisposable
    {
        public aaGraphicAttributeArray(IEnumerable<aaGraphicAttribute> attributes)
            : base(attributes)
        {
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
