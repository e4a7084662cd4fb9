namespace ElleLix.Visualization.GraphicLibraryInternal
{
    /// <summary>
    /// A visual element fetched from the repository: its description, its stored definition,
    /// the elements it embeds and its thumbnail.
    /// </summary>
    public interface IaaVisualElementData
    {
        IaaVisualElementDescription GetVisualElementDescription();

        byte[] GetVisualElementDefinition();

        IaaVisualElementReference[] GetVisualElementReferences();

        int GetLinkedVisualElementId();

        byte[] GetThumbnail();
    }
}
