namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Gives the named style column of a truth table the style of a row, and whether the row uses
    /// its own style.
    /// </summary>
    public interface INamedStyleFromIndex
    {
        string GetNamedStyleFromIndex(int index);

        bool GetNamedStyleDefaultCheckedFromIndex(int index);
    }
}
