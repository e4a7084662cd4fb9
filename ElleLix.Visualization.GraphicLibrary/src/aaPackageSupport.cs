namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using ElleLix.Visualization.GraphicLibraryInternal;

    /// <summary>
    /// The forms of graphic references in a package: "Type:Name", where Type names the kind of
    /// graphic. A name is "Object.Symbol" for a symbol of an object ("Me.Symbol" for one of the
    /// object the graphic belongs to), "Area.Object.Symbol" in the object hierarchy, or just
    /// "Symbol" for a symbol of the graphic library.
    /// </summary>
    public static class aaPackageSupport
    {
        public const string DisplayTypeName = "Display";

        public const string SymbolTypeName = "Symbol";

        public const string ClientControlTypeName = "ClientControl";

        public const string WidgetTypeName = "Widget";

        private const string RelativePrefix = "me.";

        /// <summary>
        /// The name part of a reference: "Symbol:Pump1.Faceplate" gives "Pump1.Faceplate".
        /// </summary>
        public static string GetGraphicReference(string visualElementReference)
        {
            if (visualElementReference == null)
                return string.Empty;
            int colon = visualElementReference.IndexOf(':');
            return colon >= 0 ? visualElementReference.Substring(colon + 1) : visualElementReference;
        }

        /// <summary>
        /// The "Type:Name" form of a repository reference.
        /// </summary>
        public static string GetFullVisualElementReferenceName(IaaVisualElementReference reference)
        {
            if (reference.Name != null && reference.Name.IndexOf(':') >= 0)
                return reference.Name;
            return reference.Type + ":" + reference.Name;
        }

        /// <summary>
        /// True for a reference to a symbol of the graphic's own object ("Me.Symbol").
        /// </summary>
        public static bool IsRelativeVisualElementReference(string visualElementReference)
        {
            return GetGraphicReference(visualElementReference).StartsWith(RelativePrefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True for a reference relative to the graphic's own object ("Me.Level"), which is
        /// resolved where the graphic runs.
        /// </summary>
        public static bool IsRelativeReference(string reference)
        {
            return reference != null && reference.StartsWith(RelativePrefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True for a reference that names its object by its place in the object hierarchy
        /// ("Area.Object.Symbol").
        /// </summary>
        public static bool IsVisualElementReferenceHierarchical(string visualElementReference)
        {
            string name = GetGraphicReference(visualElementReference);
            int firstDot = name.IndexOf('.');
            return firstDot >= 0 && name.IndexOf('.', firstDot + 1) >= 0;
        }

        /// <summary>
        /// A relative reference with "Me" replaced by the owning object: "Me.Faceplate" of
        /// "Pump1" gives "Pump1.Faceplate". Other references are returned unchanged.
        /// </summary>
        public static string GetAbsoluteVisualElementReference(string visualElementReference, string owningObject)
        {
            if (!IsRelativeVisualElementReference(visualElementReference))
                return visualElementReference;
            string name = GetGraphicReference(visualElementReference);
            string prefix = visualElementReference.Substring(0, visualElementReference.Length - name.Length);
            return prefix + owningObject + name.Substring(RelativePrefix.Length - 1);
        }

        /// <summary>
        /// The object a reference's symbol belongs to: the owning object for a relative
        /// reference, the part before the last dot otherwise, and empty for a library symbol.
        /// </summary>
        public static string GetObjectNameFromVisualElementReference(string visualElementReference, string owningObject)
        {
            string name = GetGraphicReference(GetAbsoluteVisualElementReference(visualElementReference, owningObject));
            int lastDot = name.LastIndexOf('.');
            return lastDot > 0 ? name.Substring(0, lastDot) : string.Empty;
        }
    }
}
