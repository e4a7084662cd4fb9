namespace ElleLix.Client.HostContracts
{
    /// <summary>
    /// An extension the host composes.
    /// </summary>
    public interface IExtension
    {
        /// <summary>
        /// Gets the name of the extension's type, by which its attributes are unpublished.
        /// </summary>
        string ExtensionTypeName { get; }
    }
}
