/*
 * Do looks up the element's animation of the stored type, records its current state in a new
 * command of this type, applies the stored state, tells the parent container, and then hands the
 * new command to the undo manager.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The undo step of switching an animation on or off: it puts back the state the animation had
    /// and registers the state it replaces as its inverse.
    /// </summary>
    internal class aaEnableDisableAnimationsCommand : aaBaseUndoUnit
    {
        private aaGraphicElement m_graphicElement;
        private readonly aaAnimationType m_animationType;
        private readonly aaAnimationState m_state;

        internal aaEnableDisableAnimationsCommand(aaGraphicElement graphicElement, aaAnimationType animationType, aaAnimationState state, string description)
            : base(description)
        {
            m_graphicElement = graphicElement;
            m_animationType = animationType;
            m_state = state;
        }

        public override bool Do(aaUndoManager pUndoManager)
        {
            aaAnimation animation = m_graphicElement != null ? m_graphicElement.Animations[m_animationType] : null;
            if (animation == null)
                return false;
            // The previous state is captured before the assignment below; taken after it, the new
            // command would hold the new state and undoing would change nothing.
            aaEnableDisableAnimationsCommand command = new aaEnableDisableAnimationsCommand(m_graphicElement, m_animationType, animation.State, Description);
            animation.State = m_state;
            aaGraphicContainer parent = m_graphicElement.ParentContainer;
            if (parent != null)
                parent.OnGraphicElementAnimationStateChanged(m_graphicElement, m_graphicElement.Animations.State);
            // If the undo manager does not take the new command, this method still owns it and
            // disposes it.
            if (!pUndoManager.Add(command))
                command.Dispose();
            return true;
        }

        public override void Dispose()
        {
            // After disposal, Do finds no element and returns false without touching anything.
            m_graphicElement = null;
            base.Dispose();
        }
    }
}
