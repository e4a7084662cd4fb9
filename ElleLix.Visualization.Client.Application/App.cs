namespace ElleLix.Visualization.Client.Application.View
{
    /// <summary>
    /// The client application. The instance created last is the running one, <see cref="Application"/>.
    /// </summary>
    public class App
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="App"/> class and makes it the running application.
        /// </summary>
        public App()
        {
            Application = this;
        }

        /// <summary>
        /// Gets the running application; null before one is created.
        /// </summary>
        public static App Application { get; private set; }

        /// <summary>
        /// Gets or sets whether the application runs in a designer rather than at runtime.
        /// </summary>
        public bool IsDesignMode { get; set; }

        /// <summary>
        /// Gets or sets the provider of the controllers of the contents that actions show.
        /// </summary>
        public IContentProvider ContentProvider { get; set; }
    }
}
