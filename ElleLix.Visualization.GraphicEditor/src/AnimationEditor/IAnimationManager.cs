using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The editor's animation manager: what the add-animation menu asks to add an animation to the
    /// element it manages.
    /// </summary>
    public interface IAnimationManager
    {
        void Add(aaAnimationType type);
    }
}
