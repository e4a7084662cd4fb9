namespace ElleLix.Visualization.GraphicLibrary
{
    using System;

    /// <summary>
    /// How an element draws its shape.
    /// </summary>
    [Flags]
    public enum aaDrawOptions
    {
        None = 0,

        /// <summary>
        /// Draw at the element's place on the graphic (else from its top left corner).
        /// </summary>
        UseDrawingOffsets = 1
    }
}
