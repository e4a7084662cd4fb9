namespace ElleLix.Visualization.GraphicLibraryInternal
{
    using ElleLix.Configuration;
    using ElleLix.Core;

    /// <summary>
    /// The configuration service of the hosting program: it tells of the objects of the
    /// configuration, by ID or by name, and of their attributes.
    /// </summary>
    public interface IaaGalaxyConfiguration
    {
        IGObjectInfo GetGObjectInfoFromID(ref int objectId);

        IGObjectInfo GetGObjectInfoFromName(string tagName, Namespace nameSpace);

        /// <summary>
        /// The configured value of an object's attribute (an array for an array attribute), with
        /// its data type and category; false when the object or the attribute is not known.
        /// </summary>
        bool GetAttributeValue(string tagName, string attributeName, out object value, out MxDataType dataType, out MxAttributeCategory category);

        /// <summary>
        /// Looks a reference ("Object.Attribute", "Me." standing for the context object) up in the
        /// configuration.
        /// </summary>
        IMxReference ResolveReference(string reference, string context);

        /// <summary>
        /// The configuration object of the hosting program, which hosted client controls may use.
        /// </summary>
        object GalaxyConfiguration { get; }
    }
}
