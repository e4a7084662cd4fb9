/*
 * Orientation animation page whose only content is the tab list it reports: one orientation linear
 * control under the orientation data type.
 */
using System.Drawing.Design;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// aaOrientationPage
    /// </summary>
    public partial class aaOrientationPage : aaAnimationPage
    {
        #region constructor

        public aaOrientationPage()
        {
            InitializeComponent();
        }
        #endregion


        #region public methods

        public override aaAnimationControlList GetSupportedTabs()
        {
            aaAnimationControlList tabbed = new aaAnimationControlList();
            // A fresh control is created on each call, so each caller gets its own instance.
            tabbed.Add(aaAnimationDataType.Orientation, new aaOrientationLinearControl());

            return tabbed;
        }
        #endregion
    }
}
