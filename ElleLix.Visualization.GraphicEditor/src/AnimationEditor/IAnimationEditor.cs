using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryInternal;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The editor that hosts the animation pages and their controls: the element being edited, its
    /// compiler and services, and the calls a control makes back when its data changes.
    /// </summary>
    public interface IAnimationEditor
    {
        /// <summary>
        /// The element whose animations are edited.
        /// </summary>
        aaGraphicElement GraphicElement { get; }

        /// <summary>
        /// True when the element may only be viewed.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// The tooltip the editor's controls share.
        /// </summary>
        ToolTip ToolTip { get; }

        /// <summary>
        /// The expression compiler the controls validate their expressions with.
        /// </summary>
        aaExpressionClientScriptCompiler Compiler { get; }

        /// <summary>
        /// The editor's services, by type.
        /// </summary>
        IaaServices Services { get; }

        /// <summary>
        /// What the galaxy browser is started with (the object the graphic belongs to).
        /// </summary>
        GraphicEditor.aaGalaxyBrowserInitialization GalaxyBrowserInit { get; }

        /// <summary>
        /// Called when a control's error state changed; recompile asks for the animation to be
        /// compiled again.
        /// </summary>
        void ErrorStateChanged(bool recompile);

        /// <summary>
        /// Compiles the animation shown and updates its error state.
        /// </summary>
        void ValidateCurrentAnimation();

        /// <summary>
        /// Refreshes the description of the animation shown.
        /// </summary>
        void UpdateAnimationDescription();
    }
}
