namespace ElleLix.Visualization.GalaxyRepository
{
    /// <summary>
    /// An item a repository call made.
    /// </summary>
    public class ItemData
    {
        public RepositoryItemHandle RepositoryItemHandle { get; set; }
    }
}
