namespace ElleLix.Visualization.GraphicLibrary
{
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// An expression a well-known client control holds, made by the element that hosts it.
    /// </summary>
    public class WKCCExpression : aaExpression, IExpression
    {
        /// <summary>
        /// The element whose control holds the expression.
        /// </summary>
        public aaGraphicElement OwningElement { get; set; }
    }
}
