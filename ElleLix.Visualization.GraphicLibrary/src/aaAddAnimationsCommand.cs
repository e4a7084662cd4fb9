/*
 * Undo unit that removes a set of animation types from one graphic element. Do first builds an
 * aaRemoveAnimationsCommand with the same element, types and description, while the element still
 * has those animations. It then removes each flagged type from the element's Animations, clears
 * the matching translations and passes the new animation state to the parent container. The
 * prebuilt command goes to the undo manager as the inverse step and is disposed if the manager
 * refuses it.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using ElleLix;

namespace ElleLix.Visualization.GraphicLibrary
{
    internal class aaAddAnimationsCommand : aaBaseUndoUnit
    {
        private aaGraphicElement m_graphicElement;
        private aaGraphicContainer m_orignalOwningContainer;
        private aaGraphicContainer m_originalParentContainer;
        private aaLocaleManager m_localeManager;
        private aaAnimationType m_animationTypes;
        private string m_actionDescription;
        private aaLocalizedElement m_localizedItems;
        ISelectionService m_selectionService;
       
        #region Constructors and Destructors

        /// <summary>
        /// The owning and parent containers are captured here, and the locale manager is read from
        /// the owning container, so the element must already be inside a container.
        /// </summary>
        internal aaAddAnimationsCommand(aaGraphicElement graphicElement, ISelectionService selectionService, aaAnimationType animationTypes, string description)
            : base(description)
        {
            if (graphicElement == null)
                throw new ArgumentException("graphicElement cannot be null");

            m_graphicElement = graphicElement;
            m_orignalOwningContainer = graphicElement.OwningContainer;
            m_originalParentContainer = graphicElement.ParentContainer;
            m_localeManager = m_orignalOwningContainer.LocaleManager;
            m_animationTypes = animationTypes;
            m_selectionService = selectionService;
            m_actionDescription = description;
        }

        ~aaAddAnimationsCommand() // did not override finalize since no un-managed/unsafe resource used
        {
            aaVisLogger.LogDisposeError(GetType());
        }
        #endregion

        #region Methods

        public override void Dispose()
        {
            if (m_localizedItems != null)
            {
                m_localizedItems.Dispose();
                m_localizedItems = null;
            }
            m_localeManager = null;
            m_graphicElement = null;
            m_orignalOwningContainer = null;
            m_selectionService = null;
            base.Dispose();
        }

        /// <summary>
        /// pUndoManager must be non-null. The method returns true even after Dispose has cleared
        /// the element, and in that case it does nothing.
        /// </summary>
        public override bool Do(aaUndoManager pUndoManager)
        {
            if (m_graphicElement != null)
            {
                // Create a command to remove these animations
                aaRemoveAnimationsCommand command = new aaRemoveAnimationsCommand(m_graphicElement, m_selectionService, m_animationTypes, m_actionDescription);
                                
                //delete the assigned anima/link to edn
                foreach (aaAnimationType type in Enum.GetValues(typeof(aaAnimationType)))
                {
                    // Each enum value is tested against the combined flags, so when
                    // m_animationTypes holds two flags, both matching types are removed in one
                    // pass.
                    if ((m_animationTypes & type) != 0)
                    {
                        m_graphicElement.Animations.Remove(type);
                    }
                }

                // Clear up locale manager
                if (m_localeManager != null)
                {
                    m_localeManager.ClearTranslations(m_graphicElement, m_animationTypes);
                }

                m_originalParentContainer.OnGraphicElementAnimationStateChanged(m_graphicElement, m_graphicElement.Animations.State);

                if (command != null)
                {
                    if (pUndoManager.Add(command) == false)
                    {
                        command.Dispose();
                    }
                    command = null;
                }

            }
            return true;
        }
        #endregion
    }

}
