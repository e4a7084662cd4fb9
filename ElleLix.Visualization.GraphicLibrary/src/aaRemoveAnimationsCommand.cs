/*
 * An undo step that restores animations removed from an element. Either constructor takes its
 * animations when the command is made, before they are removed. Do puts a fresh clone of each back
 * on the element, tells the parent container that the animation state changed, selects the
 * element, and registers the inverse step for the restored types. The kept animations belong to
 * the command and are disposed with it.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Design;

    /// <summary>
    /// The undo step of removed animations: it keeps copies of them and puts them back on the
    /// element, registering an aaAddAnimationsCommand (which removes them again) as its inverse.
    /// </summary>
    internal class aaRemoveAnimationsCommand : aaBaseUndoUnit
    {
        /// <summary>
        /// Cleared by Dispose, after which Do returns false.
        /// </summary>
        private aaGraphicElement m_graphicElement;
        /// <summary>
        /// May be null; the selection is then left alone.
        /// </summary>
        private ISelectionService m_selectionService;
        private readonly List<aaAnimation> m_animations = new List<aaAnimation>();
        private readonly string m_actionDescription;

        /// <summary>
        /// Copies the element's animations of the given types, before they are removed.
        /// </summary>
        internal aaRemoveAnimationsCommand(aaGraphicElement graphicElement, ISelectionService selectionService, aaAnimationType animationTypes, string description)
            : base(description)
        {
            if (graphicElement == null)
                throw new ArgumentException("graphicElement cannot be null");
            m_graphicElement = graphicElement;
            m_selectionService = selectionService;
            m_actionDescription = description;
            foreach (aaAnimation animation in graphicElement.Animations.Values)
            {
                // A flag test: an animation is kept when its type shares a bit with
                // animationTypes, so several types can be asked for at once.
                if ((animationTypes & animation.Type) != 0)
                    m_animations.Add(animation.Clone());
            }
        }

        /// <summary>
        /// Keeps the given copy of a removed animation.
        /// </summary>
        internal aaRemoveAnimationsCommand(aaGraphicElement graphicElement, ISelectionService selectionService, aaAnimation removedAnimation, string description)
            : base(description)
        {
            if (graphicElement == null)
                throw new ArgumentException("graphicElement cannot be null");
            m_graphicElement = graphicElement;
            m_selectionService = selectionService;
            m_actionDescription = description;
            // Taken as given, not cloned, so the command owns it and disposes it; a null leaves
            // nothing to restore and Do does nothing.
            if (removedAnimation != null)
                m_animations.Add(removedAnimation);
        }

        public override bool Do(aaUndoManager pUndoManager)
        {
            // With no element or nothing kept, nothing is restored and no inverse is registered.
            if (m_graphicElement == null || m_animations.Count == 0)
                return false;

            aaAnimationType types = aaAnimationType.None;
            foreach (aaAnimation animation in m_animations)
            {
                // A clone goes on the element, so the kept copies stay with the command until it
                // is disposed.
                m_graphicElement.Animations.Add(animation.Clone());
                // The inverse command is built from all the types restored here.
                types |= animation.Type;
            }

            aaGraphicContainer parent = m_graphicElement.ParentContainer;
            // An element without a parent container gets no state notice.
            if (parent != null)
                parent.OnGraphicElementAnimationStateChanged(m_graphicElement, m_graphicElement.Animations.State);
            if (m_selectionService != null)
                m_selectionService.SetSelectedComponents(new object[] { m_graphicElement }, SelectionTypes.Replace);

            aaAddAnimationsCommand command = new aaAddAnimationsCommand(m_graphicElement, m_selectionService, types, m_actionDescription);
            // A command the undo manager refuses is disposed here, because nothing else holds it.
            if (!pUndoManager.Add(command))
                command.Dispose();
            return true;
        }

        public override void Dispose()
        {
            // Disposes only the kept copies; the clones on the element are not touched.
            foreach (aaAnimation animation in m_animations)
                animation.Dispose();
            m_animations.Clear();
            m_graphicElement = null;
            m_selectionService = null;
            base.Dispose();
        }
    }
}
