namespace ElleLix.Visualization.GraphicLibraryInternal
{
    using System;

    /// <summary>
    /// The services a hosting program offers the graphics, by service type.
    /// </summary>
    public interface IaaServices : IServiceProvider
    {
        object this[Type serviceType] { get; }
    }
}
