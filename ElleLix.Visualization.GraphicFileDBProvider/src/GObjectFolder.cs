/*
 * A folder as GObjectDB keeps it: ID 0 is the root, created there with ParentId -1.
 */
namespace ElleLix.Visualization.GraphicFileDBProvider
{
    using ElleLix.Visualization.GraphicFileDBProvider.Interfaces;

    internal class GObjectFolder : IGObjectFolder
    {
        public int FolderId { get; internal set; }

        public string FolderName { get; internal set; }

        public int ParentId { get; internal set; }
    }
}
