namespace ElleLix.Visualization.Graphics.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// A graphic element of the runtime model: its kind, whether it is a common (Windows) control,
    /// its animations, its element style and the properties of it that are bound to data.
    /// </summary>
    public class GraphicElement
    {
        public ElementType GraphicType { get; set; }

        public bool IsCommonControl { get; set; }

        public bool HasAnimations { get; set; }

        /// <summary>
        /// The element style applied to the element; 0 for none.
        /// </summary>
        public uint ElementStyleID { get; set; }

        /// <summary>
        /// The reference strings of the element's properties that are bound to data.
        /// </summary>
        public List<string> SubscribedProperties { get; } = new List<string>();

        public string[] GetAllSubscribedProperties()
        {
            return SubscribedProperties.ToArray();
        }
    }
}
