using ElleLix.Client.Navigation.Action;

namespace ElleLix.Visualization.Client.Application
{
    /// <summary>
    /// A show content action that fills a pane of a layout, with the parameters to run it with.
    /// </summary>
    public class ScreenContentInfo
    {
        public ShowContentAction ContentAction { get; set; }

        /// <summary>
        /// Gets or sets the parameters of the action; a "CanExecute" entry of false skips it.
        /// </summary>
        public ActionParameters ContentActionParamters { get; set; }
    }
}
