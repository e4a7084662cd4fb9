using System;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The type of the animation an animation list event is about (one that is gone, such as a
    /// removed animation).
    /// </summary>
    public class aaAnimationTypeEventArgs : EventArgs
    {
        public aaAnimationTypeEventArgs(aaAnimationType animationType)
        {
            AnimationType = animationType;
        }

        public aaAnimationType AnimationType { get; private set; }
    }
}
