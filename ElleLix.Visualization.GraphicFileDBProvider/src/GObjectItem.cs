namespace ElleLix.Visualization.GraphicFileDBProvider
{
    using ElleLix.Configuration;
    using ElleLix.Visualization.GraphicFileDBProvider.Interfaces;

    /// <summary>
    /// A symbol of the repository, also as the configuration knows an object: a symbol of the
    /// repository's own (Core) namespace, made from the $Symbol template and never checked out.
    /// </summary>
    internal class GObjectItem : IGObjectItem, IGObjectInfo
    {
        public int Id { get; internal set; }

        public string Name { get; internal set; }

        public int FolderId { get; internal set; }

        public string TagName
        {
            get { return Name; }
        }

        public string HierarchicalName
        {
            get { return Name; }
        }

        public string ContainedName
        {
            get { return Name; }
        }

        public int DerivedFromObjectID
        {
            get { return 0; }
        }

        public ElleLix.Core.Namespace Namespace
        {
            get { return ElleLix.Core.Namespace.Core; }
        }

        public bool IsTemplate
        {
            get { return false; }
        }

        public int CategoryId
        {
            get { return 0; }
        }

        public bool IsCheckedOut
        {
            get { return false; }
        }
    }
}
