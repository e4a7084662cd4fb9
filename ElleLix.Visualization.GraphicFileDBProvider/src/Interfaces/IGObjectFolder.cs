namespace ElleLix.Visualization.GraphicFileDBProvider.Interfaces
{
    /// <summary>
    /// A folder of a graphic repository; the root folder has ID 0.
    /// </summary>
    public interface IGObjectFolder
    {
        int FolderId { get; }

        string FolderName { get; }

        int ParentId { get; }
    }
}
