namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// One name an expression reads: a custom property of the graphic or an external reference,
    /// with the ID the subscription manager gave it (-1 before it is subscribed).
    /// </summary>
    public class aaDataSource
    {
        internal int m_dataSourceID = -1;

        public aaDataSource(string tag, aaDataSourceType dataSourceType)
        {
            DataSourceTag = tag;
            DataSourceType = dataSourceType;
        }

        public string DataSourceTag { get; private set; }

        public aaDataSourceType DataSourceType { get; private set; }

        /// <summary>
        /// The last value received for this data source.
        /// </summary>
        internal aaData Value { get; set; }

        /// <summary>
        /// The same name, not yet subscribed.
        /// </summary>
        public aaDataSource Clone()
        {
            return new aaDataSource(DataSourceTag, DataSourceType);
        }
    }
}
