namespace ElleLix.Visualization.GraphicEditor
{
    using System;
    using ElleLix.Visualization.GraphicLibrary;

    /// <summary>
    /// A row of the point page's grid: which coordinate of which point, and its expression.
    /// </summary>
    public class aaPointGridItem : IDisposable
    {
        /// <summary>
        /// The row's label, such as "Point 2 X".
        /// </summary>
        public string TextDisplay { get; set; }

        public aaExpression Expression { get; set; }

        /// <summary>
        /// The expression's text, as the grid's expression column shows it.
        /// </summary>
        public string ExpressionString
        {
            get { return Expression != null ? Expression.ExpressionString : string.Empty; }
        }

        public void Dispose()
        {
            Expression = null;
        }
    }
}
