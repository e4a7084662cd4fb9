using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Animation Editor page for the action script animation: the script of each trigger in the
    /// script control, which browses through the editor's services.
    /// </summary>
    public class aaActionScriptPage : aaAnimationPage
    {
        public override aaAnimationControlList GetSupportedTabs()
        {
            aaAnimationControlList supportedTabs = new aaAnimationControlList();
            supportedTabs.Add(aaAnimationDataType.Undefined, new aaScriptControl());
            return supportedTabs;
        }

        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            aaScriptControl scriptControl = CurrentControl as aaScriptControl;
            if (scriptControl != null && animationEditor != null)
                scriptControl.Services = animationEditor.Services;
        }
    }
}
