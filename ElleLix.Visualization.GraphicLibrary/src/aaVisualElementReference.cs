namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A reference to a graphic kept in the configuration (a symbol, a client control or a
    /// widget): its ID, its reference text, the object it is seen from and its graphic type.
    /// </summary>
    public class aaVisualElementReference
    {
        public aaVisualElementReference(int visualElementId, string visualElementReference, string contextGObject)
            : this(visualElementId, visualElementReference, contextGObject, string.Empty)
        {
        }

        public aaVisualElementReference(int visualElementId, string visualElementReference, string contextGObject, string graphicType)
        {
            VisualElementId = visualElementId;
            VisualElementReference = visualElementReference;
            ContextGObject = contextGObject;
            GraphicType = graphicType;
        }

        public int VisualElementId { get; set; }

        public string VisualElementReference { get; set; }

        public string ContextGObject { get; set; }

        public string GraphicType { get; set; }

        /// <summary>
        /// The reference with "Me" replaced by the object it is seen from.
        /// </summary>
        public string AbsoluteVisualElementReference
        {
            get { return aaPackageSupport.GetAbsoluteVisualElementReference(VisualElementReference, ContextGObject); }
        }
    }
}
