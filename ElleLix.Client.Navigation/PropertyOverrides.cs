using System.IO;
using ElleLix.Client.CommonCore;

namespace ElleLix.Client.Navigation.Action
{
    /// <summary>
    /// The overrides of content properties that a show content action read from a stream.
    /// </summary>
    public abstract class PropertyOverrides : Disposable
    {
        /// <summary>
        /// Gets or sets the action the overrides belong to.
        /// </summary>
        public ShowContentAction Action { get; set; }

        public abstract void Load(BinaryReader reader, int version);

        /// <summary>
        /// Hands the overrides of an older stream to the action's content.
        /// </summary>
        public abstract void LoadOlderversionProperty();
    }
}
