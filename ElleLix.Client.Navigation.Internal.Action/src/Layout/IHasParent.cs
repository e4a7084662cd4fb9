namespace ElleLix.Visualization.Layout.Model
{
    /// <summary>
    /// Something that sits in a parent.
    /// </summary>
    public interface IHasParent<out T>
    {
        T Parent { get; }
    }
}
