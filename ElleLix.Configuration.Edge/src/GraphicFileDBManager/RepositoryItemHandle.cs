namespace ElleLix.Visualization.GalaxyRepository
{
    /// <summary>
    /// The ID and name of an item of a repository.
    /// </summary>
    public class RepositoryItemHandle
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
