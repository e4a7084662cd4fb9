namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The category of a data source status.
    /// </summary>
    public enum aaDataStatusCategory
    {
        Ok,
        Pending,
        Warning,
        Error,
        Failed,
        QualityChange,
        Configuration,
        ConfigurationError,
        BadInvalidAction,
        StatusCategoryVisUnknownStatus
    }
}
