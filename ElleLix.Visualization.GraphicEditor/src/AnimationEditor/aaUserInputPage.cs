using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Animation Editor page for the user input animation: a tab for analog, string, time and
    /// elapsed time input.
    /// </summary>
    public class aaUserInputPage : aaAnimationPage
    {
        public override aaAnimationControlList GetSupportedTabs()
        {
            aaAnimationControlList supportedTabs = new aaAnimationControlList();
            supportedTabs.Add(aaAnimationDataType.Analog, new aaUserInputAnalogControl());
            supportedTabs.Add(aaAnimationDataType.String, new aaUserInputStringControl());
            supportedTabs.Add(aaAnimationDataType.Time, new aaUserInputTimeControl());
            supportedTabs.Add(aaAnimationDataType.ElapsedTime, new aaUserInputElapsedTimeControl());
            return supportedTabs;
        }
    }
}
