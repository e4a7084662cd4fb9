// Stand-in for the data bus reference utilities: a reference "source:object.attribute" is a bus reference when its
// source is one of the data bus sources registered on this machine; none are, as no data bus runs here.
namespace ASBRefManagedNamespace
{
    using System;
    using System.Collections.Generic;

    public static class ManagedASBUtils
    {
        /// <summary>The data bus sources this machine knows (their galaxy names).</summary>
        public static readonly List<string> RegisteredSources = new List<string>();

        /// <summary>
        /// True when the reference names an item of a registered bus source; galaxyName and
        /// attributeFullName then hold the source and the item.
        /// </summary>
        public static bool IsASBReference(string reference, out string galaxyName, out string attributeFullName)
        {
            galaxyName = string.Empty;
            attributeFullName = string.Empty;
            if (string.IsNullOrEmpty(reference))
                return false;
            int colon = reference.IndexOf(':');
            if (colon <= 0 || !RegisteredSources.Exists(s => string.Equals(s, reference.Substring(0, colon), StringComparison.OrdinalIgnoreCase)))
                return false;
            galaxyName = reference.Substring(0, colon);
            attributeFullName = reference.Substring(colon + 1);
            return true;
        }
    }
}
