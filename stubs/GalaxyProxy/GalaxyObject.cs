// Stand-in for the galaxy proxy, which is not part of this repository: an object of the configuration.
namespace GalaxyProxy
{
    using System;
    using System.Collections.Generic;
    using ElleLix.Configuration;
    using ElleLix.Core;

    public class GalaxyObject : IGObjectInfo
    {
        public int Id { get; internal set; }

        public string TagName { get; internal set; }

        public string HierarchicalName { get; internal set; }

        public string ContainedName { get; internal set; }

        public int DerivedFromObjectID { get; internal set; }

        public Namespace Namespace { get; internal set; } = Namespace.Config;

        public bool IsTemplate { get; internal set; }

        public int CategoryId { get; internal set; }

        public bool IsCheckedOut { get; internal set; }

        /// <summary>
        /// The object's attributes by name: value, data type and category.
        /// </summary>
        internal readonly Dictionary<string, Tuple<object, MxDataType, MxAttributeCategory>> m_attributes =
            new Dictionary<string, Tuple<object, MxDataType, MxAttributeCategory>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The names of the object's attributes.
        /// </summary>
        public IEnumerable<string> AttributeNames
        {
            get { return m_attributes.Keys; }
        }

        public void AddAttribute(string name, object value, MxDataType dataType, MxAttributeCategory category)
        {
            m_attributes[name] = Tuple.Create(value, dataType, category);
        }
    }
}
