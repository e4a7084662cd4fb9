namespace ElleLix.Visualization.Graphics.Common
{
    /// <summary>
    /// When an element's renderer is asked to render.
    /// </summary>
    public enum RenderFrequency
    {
        /// <summary>Once, when the renderer starts.</summary>
        OnInit,

        /// <summary>Each time the display is loaded.</summary>
        EveryDisplayLoad,

        /// <summary>At each data change of the element.</summary>
        OnDataChange,
    }
}
