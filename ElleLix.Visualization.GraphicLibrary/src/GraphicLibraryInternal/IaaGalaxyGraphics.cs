namespace ElleLix.Visualization.GraphicLibraryInternal
{
    using System.Collections.Generic;
    using ElleLix.Configuration.ObjectWizard;
    using ElleLix.Core;

    /// <summary>
    /// The graphics of the configuration repository, as the hosting program offers them: the
    /// visual elements (symbols, client controls, widgets) by reference, with the elements they
    /// embed, and the symbol overrides objects set.
    /// </summary>
    public interface IaaGalaxyGraphics
    {
        IaaVisualElementReference CreateVisualElementReference();

        /// <summary>
        /// The visual elements asked for, the requested ones first, followed by the elements they
        /// embed when includeDependencies is set.
        /// </summary>
        IaaVisualElementData[] GetVisualElementData(IaaVisualElementReference[] references, bool includeDependencies, bool getLatest,
                                                    bool getCheckedOutVersion, out ERRORCODE error, out string errorMessage);

        /// <summary>
        /// True when the second element embeds the first, directly or through other elements.
        /// </summary>
        bool WillEmbedCauseCircularReference(IaaVisualElementReference containing, IaaVisualElementReference embedded,
                                             out string message, out ERRORCODE error, out string errorMessage);

        /// <summary>
        /// The stored symbol settings of the objects asked for.
        /// </summary>
        IEnumerable<byte[]> GetVisualElementObjectOverrides(ObjectWizardInfo[] objectInfos);
    }
}
