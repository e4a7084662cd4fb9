namespace CustomWidgetLib
{
    /// <summary>
    /// Handles a change of the page's loading state.
    /// </summary>
    /// <param name="state">The loading state.</param>
    /// <param name="url">The page's url.</param>
    public delegate void OnLoadingStateChangeHandler(LoadingState state, string url);
}
