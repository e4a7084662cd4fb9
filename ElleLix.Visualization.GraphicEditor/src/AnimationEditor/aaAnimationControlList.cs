using System;
using System.Collections.Generic;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This class implements a dictionary of aaAnimationDataType to IAnimationControl.
    /// It is used to maintain the list of <see cref="IAnimationControl"/>
    /// </summary>
    public class aaAnimationControlList:Dictionary< aaAnimationDataType,IAnimationControl>
    {
        /// <summary>
        /// This method hides the base Add to make sure that the IAnimationControl can't be null
        /// </summary>
        /// <param name="type"></param>
        /// <param name="animationControl"></param>
        public new void Add(aaAnimationDataType type,IAnimationControl animationControl)
        {
            // Only this Add rejects null. It hides rather than overrides the base method, so the
            // indexer or a call through the Dictionary or IDictionary type still stores null. A
            // duplicate type still throws from base.Add.
            if (animationControl == null)
            {
                throw new ArgumentNullException("IAnimationControl can't be null");
            }
            base.Add(type, animationControl);
        }

    }
}
