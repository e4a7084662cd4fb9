namespace CustomWidgetLib
{
    /// <summary>
    /// A view that shows a widget: the host's browser control, holding the model that talks to the page.
    /// </summary>
    public interface IViewControl
    {
        /// <summary>
        /// Gets the model bound to the view's browser.
        /// </summary>
        CustomWidgetModel ProxyModel { get; }
    }
}
