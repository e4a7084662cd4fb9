using System;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The animation an animation list event is about.
    /// </summary>
    public class aaAnimationEventArgs : EventArgs
    {
        public aaAnimationEventArgs(aaAnimation animation)
        {
            Animation = animation;
        }

        public aaAnimation Animation { get; private set; }
    }
}
