// Stand-in for the configuration side's graphics, which is not part of this repository: the filter of the visual elements a graphics page lists.
namespace ElleLix.Configuration.GalaxyGraphics
{
    using System.Collections.Generic;

    public enum VisualElementField
    {
        VEMetadataCategory,
        VETemplateName
    }

    public enum ComparisonType
    {
        EqualTo
    }

    public enum VisualElementCategory
    {
        SymbolInstance,
        NonGalaxyGraphic
    }

    /// <summary>
    /// The conditions a visual element must meet to be listed.
    /// </summary>
    public interface IVisualElementFilter
    {
        void AddCriteria(VisualElementField field, ComparisonType comparison, string value, bool caseSensitive);
    }

    /// <summary>
    /// The conditions, as field and value, each compared for equality.
    /// </summary>
    public class VisualElementFilter : IVisualElementFilter
    {
        public readonly List<KeyValuePair<VisualElementField, string>> Criteria = new List<KeyValuePair<VisualElementField, string>>();

        public void AddCriteria(VisualElementField field, ComparisonType comparison, string value, bool caseSensitive)
        {
            Criteria.Add(new KeyValuePair<VisualElementField, string>(field, value));
        }
    }
}
