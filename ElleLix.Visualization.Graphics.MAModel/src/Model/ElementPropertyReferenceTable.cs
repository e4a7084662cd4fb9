namespace ElleLix.Visualization.Graphics.Model
{
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// The references of a graphic container to properties of its elements.
    /// </summary>
    public class ElementPropertyReferenceTable : Table<ElementPropertyReference>
    {
    }
}
