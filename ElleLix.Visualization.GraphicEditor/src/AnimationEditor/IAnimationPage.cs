using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The editor page of one animation type. It offers one control per data type and shows the one
    /// for the animation it is given.
    /// </summary>
    public interface IAnimationPage
    {
        aaAnimationControlList GetSupportedTabs();

        void Initialize(IAnimationEditor animationEditor, aaAnimation animation);

        void LoadData();

        void SaveData();

        void SaveVariables();

        void LoadGraphicElementData(aaGraphicElement graphicElement);

        void SaveGraphicElementData(aaGraphicElement graphicElement);

        void UpdateErrorStatus();

        void UpdateThemeColors();

        /// <summary>
        /// The control that shows the page.
        /// </summary>
        Control AnimationPage { get; }

        /// <summary>
        /// The control of the data type shown.
        /// </summary>
        IAnimationControl CurrentControl { get; }
    }
}
