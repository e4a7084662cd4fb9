namespace ElleLix.Visualization.Graphics.Model
{
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// The top-level elements of a graphic container, in the order of the display file.
    /// </summary>
    public class GraphicElementsTable : Table<GraphicElement>
    {
    }
}
