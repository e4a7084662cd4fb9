namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// What the editor offers a custom animation's configuration control.
    /// </summary>
    public interface ICustomConfigurationSite
    {
        /// <summary>
        /// Tells the editor that the control's errors changed.
        /// </summary>
        void ErrorStateChanged();

        /// <summary>
        /// Lets the user pick a reference; returns the one picked.
        /// </summary>
        string ShowGalaxyBrowser(GalaxyBrowserInitParams initparams);

        bool IsReadOnly { get; }
    }
}
