using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Animation Editor page for the hide symbol animation, offering one tab for the name of the
    /// symbol to close.
    /// </summary>
    public class aaHideSymbolPage : aaAnimationPage
    {
        public override aaAnimationControlList GetSupportedTabs()
        {
            aaAnimationControlList supportedTabs = new aaAnimationControlList();
            supportedTabs.Add(aaAnimationDataType.String, new aaHideSymbolControl());
            return supportedTabs;
        }
    }
}
