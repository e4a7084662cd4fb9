namespace ElleLix.Visualization.GraphicLibraryInternal
{
    /// <summary>
    /// What the repository tells of a visual element: name, ID, type, the object that owns it
    /// (none for an element of the graphic library) and the element it was derived from.
    /// </summary>
    public interface IaaVisualElementDescription
    {
        string GetName();

        int GetVisualElementId();

        bool IsLibraryVisualElement();

        string GetGObjectTagname();

        string GetVisualElementType();

        int GetGObjectId();

        int GetDefiningVisualElementId();
    }
}
