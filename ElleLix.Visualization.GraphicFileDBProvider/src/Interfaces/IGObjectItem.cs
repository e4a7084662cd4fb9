namespace ElleLix.Visualization.GraphicFileDBProvider.Interfaces
{
    /// <summary>
    /// A symbol of a graphic repository and the folder it is in.
    /// </summary>
    public interface IGObjectItem
    {
        int Id { get; }

        string Name { get; }

        int FolderId { get; }
    }
}
