namespace ElleLix.Visualization.Client.Common
{
    /// <summary>
    /// Reads the names that show content actions hold. A content name may start with the name of its parent
    /// (the application it comes from) and a colon, "Parent:Namespace.FileName"; the last dot separates the
    /// namespace from the file name.
    /// </summary>
    public static class ContentActionParser
    {
        private const char ParentSeparator = ':';

        /// <summary>
        /// Splits a display name into its parts: whether a parent is named, the parent (alias), the file name,
        /// the namespace, the name without the parent (identifier), and whether it stands alone, without a parent.
        /// </summary>
        public static (bool isParentNameSpecified, string alias, string fileName, string nameSpace, string identifier, bool isIndependent)
            ParseDisplayTypeIdentifier(string value)
        {
            var names = ParseContentIdentifier(value);
            bool isParentNameSpecified = names.Item1 != null;
            string identifier = names.Item2 ?? string.Empty;
            int dot = identifier.LastIndexOf('.');
            string nameSpace = dot < 0 ? null : identifier.Substring(0, dot);
            string fileName = identifier.Substring(dot + 1);
            return (isParentNameSpecified, names.Item1, fileName, nameSpace, identifier, !isParentNameSpecified);
        }

        /// <summary>
        /// Splits a content name into the parent's name (null when there is none) and the rest.
        /// </summary>
        public static System.Tuple<string, string> ParseContentIdentifier(string value)
        {
            int separator = value?.IndexOf(ParentSeparator) ?? -1;
            if (separator < 0)
            {
                return System.Tuple.Create<string, string>(null, value);
            }

            return System.Tuple.Create(value.Substring(0, separator), value.Substring(separator + 1));
        }

        /// <summary>
        /// Whether the content name starts with a parent's name.
        /// </summary>
        public static bool HasParentPrefix(string value)
        {
            return ParseContentIdentifier(value).Item1 != null;
        }

        /// <summary>
        /// The content name with the parent's name in front.
        /// </summary>
        public static string PrefixParentName(string parentName, string value)
        {
            return parentName + ParentSeparator + value;
        }
    }
}
