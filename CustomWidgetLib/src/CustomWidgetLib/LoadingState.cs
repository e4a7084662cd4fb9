namespace CustomWidgetLib
{
    /// <summary>
    /// The loading state of the browser's page.
    /// </summary>
    public enum LoadingState
    {
        Loading,
        Loaded,
    }
}
