using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This class implements a page for editing blink animations
    /// </summary>
    public class aaBlinkPage : aaAnimationPage
    {
        public aaBlinkPage()
        {
            Name = "aaBlinkPage";
        }

        /// <summary>
        /// Blink is edited only for binary data, keyed by that type.
        /// </summary>
        public override aaAnimationControlList GetSupportedTabs()
        {
            aaAnimationControlList animationControlList = new aaAnimationControlList();
            animationControlList.Add(aaAnimationDataType.Discrete, new aaBlinkBinaryControl());
            return animationControlList;
        }
    }
}
