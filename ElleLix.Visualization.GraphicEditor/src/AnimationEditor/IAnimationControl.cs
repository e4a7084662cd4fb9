using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// One tab of an animation page: the editor for one data type of an animation.
    /// </summary>
    public interface IAnimationControl
    {
        void Initialize(IAnimationEditor animationEditor, aaAnimation animation);

        void LoadData();

        void SaveData();

        void SaveVariables();

        void LoadGraphicElementData(aaGraphicElement graphicElement);

        void SaveGraphicElementData(aaGraphicElement graphicElement);

        void UpdateErrorStatus();

        void UpdateThemeColors();

        /// <summary>
        /// The control that shows this editor.
        /// </summary>
        Control AnimationControl { get; }

        /// <summary>
        /// The control that gets the focus first, or null.
        /// </summary>
        Control DefaultControl { get; }
    }
}
