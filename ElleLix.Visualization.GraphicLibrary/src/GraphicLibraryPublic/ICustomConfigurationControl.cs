namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// The configuration control of a custom animation (one an embedded control brings): the
    /// editor shows it as the animation's page and calls it through these members.
    /// </summary>
    public interface ICustomConfigurationControl
    {
        void Initialize(ICustomConfigurationSite site);

        void UpdateThemeColors();

        void Commit();

        void Cancel();

        void Validate();

        void Clear();

        bool HasErrors { get; }
    }
}
