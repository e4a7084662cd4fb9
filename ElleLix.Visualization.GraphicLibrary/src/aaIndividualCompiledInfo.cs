namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections;

    /// <summary>
    /// What compiling one part of a graphic (an animation of an element, a script, a custom
    /// property) found: its errors and the external references it uses.
    /// </summary>
    public class aaIndividualCompiledInfo
    {
        /// <summary>
        /// The hierarchical name of the element (for a custom property, ending in the property's
        /// name).
        /// </summary>
        public string Name { get; set; }

        public aaGraphicElement GraphicElement { get; set; }

        public aaAnimationType AnimationType { get; set; }

        public aaScriptType ScriptType { get; set; }

        /// <summary>
        /// What kind of part it is, where the animation and script type do not tell (a named
        /// script); null otherwise.
        /// </summary>
        public string AddionalTypeInfo { get; set; }

        public bool IsContainerScript { get; set; }

        public bool IsCustomProperty { get; set; }

        /// <summary>
        /// The error texts.
        /// </summary>
        public ArrayList Errors { get; set; } = new ArrayList();

        /// <summary>
        /// The external references used, as written.
        /// </summary>
        public ArrayList Attributes { get; set; } = new ArrayList();
    }
}
