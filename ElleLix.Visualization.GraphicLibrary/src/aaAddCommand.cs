/*
 * Undo unit that takes a list of graphic elements out of their containers. Do collects the wizard
 * layer associations of those elements and builds an aaDeleteCommand from the list, the selection
 * service and those associations. It then removes each element together with its connection points
 * and registers the delete command with the undo manager as the inverse step. When a root
 * container was found, its property change events are held back for the whole removal. Do returns
 * true in every case, including when nothing is stored.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using ElleLix;
using ElleLix.Visualization.GraphicLibrary.SymbolWizard;

namespace ElleLix.Visualization.GraphicLibrary
{
    internal class aaAddCommand : aaBaseUndoUnit
    {
        /// <summary>
        /// A private copy of the caller's list, so later changes to that list do not change what Do
        /// removes; it stays null when the constructor receives no element.
        /// </summary>
        private List<aaGraphicElement> m_graphicElementList;
        private aaGraphicContainer m_orignalOwningContainer;
        private ISelectionService m_selectionService;
        private string m_actionDescription;
        private aaLocaleManager m_localeManager = null;
        private aaGraphicContainer m_rootContainer;
       
        #region Constructors and Destructors
       
        /// <summary>
        /// Unlike the list constructor, this one leaves m_rootContainer unset, so Do does not
        /// suspend property change events for a single-element command. The locale manager comes
        /// from the element's RootContainer.
        /// </summary>
        internal aaAddCommand(aaGraphicElement graphicElement, ISelectionService selectionService, string description)
            : base(description)
        {
            if (graphicElement != null)
            {
                m_graphicElementList = new List<aaGraphicElement>();
                m_graphicElementList.Add(graphicElement);
                m_orignalOwningContainer = graphicElement.OwningContainer;

                m_actionDescription = description;
                m_selectionService = selectionService;
                aaGraphicContainer containerElement = graphicElement.RootContainer;

                if (containerElement != null)
                {
                    m_localeManager = containerElement.LocaleManager;
                }
            }
        }

        public aaAddCommand(List<aaGraphicElement> graphicElementList, ISelectionService selectionService, string description)
            : base(description)
        {
            if (graphicElementList != null && graphicElementList.Count > 0)
            {
                m_graphicElementList = new List<aaGraphicElement>();
                foreach (aaGraphicElement element in graphicElementList)
                {
                    m_graphicElementList.Add(element);
                }
                // The first element's owning container stands for the whole list; when it is null,
                // Do skips the association step and every element.
                m_orignalOwningContainer = graphicElementList[0].OwningContainer;

                m_actionDescription = description;
                m_selectionService = selectionService;
                if (m_orignalOwningContainer != null)
                {
                    m_rootContainer = m_orignalOwningContainer.RootContainer;

                    if (m_rootContainer != null)
                    {
                        m_localeManager = m_rootContainer.LocaleManager;
                    }
                }
            }
        }

        ~aaAddCommand() // did not override finalize since no un-managed/unsafe resource used
        {
            aaVisLogger.LogDisposeError(GetType());
        }
        #endregion

        #region Methods
        
        public override void Dispose()
        {
            m_selectionService = null;
            m_orignalOwningContainer = null;
            m_actionDescription = null;
            if (m_graphicElementList != null)
            {
                m_graphicElementList.Clear();
                m_graphicElementList = null;
            }
            base.Dispose();
        }

        public override bool Do(aaUndoManager pUndoManager)
        {
            // Create a delete command object
            if (pUndoManager != null && m_graphicElementList != null && m_graphicElementList.Count > 0)
            {       
                if (m_rootContainer != null)
                {
                    m_rootContainer.SuspendPropertyChangeEvents();
                }
                
                // The Delete Command will also update the localization manager
                Hashtable m_VariableAssociations = new Hashtable();
                // The associations are read while the elements are still in place and are then
                // passed to the delete command.
                if (m_orignalOwningContainer != null)
                {
                    m_orignalOwningContainer.GraphicWizardManager.WizardLayerList.ExtractLayerAssociationsForUndoRedo(m_VariableAssociations, m_graphicElementList, AssociationElementType.GraphicElement);
                }

                aaDeleteCommand command = new aaDeleteCommand(m_graphicElementList, m_selectionService, m_VariableAssociations, m_actionDescription);

                for (int i = 0; i < m_graphicElementList.Count; i++)
                {
                    aaGraphicElement graphicElement = m_graphicElementList[i];
                    // Each element is removed from its own current OwningContainer, which can
                    // differ from the first element's.
                    if (m_orignalOwningContainer != null && graphicElement != null)
                    {
                        aaGraphicContainer orignalOwningContainer = graphicElement.OwningContainer;
                        if (orignalOwningContainer != null)
                        {
                            graphicElement.Invalidate();
                            
                            // The enclosing group is captured before removal, and only when a
                            // group element sits directly inside another group, so that the outer
                            // group's named style can be refreshed afterwards.
                            aaGroup group = null;
                            if (graphicElement.Type == aaGraphicElementType.Group &&
                                graphicElement.OwningContainer != null &&
                                graphicElement.OwningContainer.Type == aaGraphicElementType.Group)
                            {
                                group = graphicElement.OwningContainer as aaGroup;
                            }

                            // A connector is detached from the elements it connects before it
                            // leaves the container.
                            if (graphicElement as aaConnector != null)
                            {
                                (graphicElement as aaConnector).RemoveFromConnectedElement();
                            }
                            orignalOwningContainer.RemoveGraphicElement(graphicElement);
                            if (graphicElement.BaseConnectionPoints != null)
                            {
                                // count is fixed before the loop, and index 0 is read on every
                                // pass, so each pass takes whatever point is first in the list at
                                // that moment.
                                int count = graphicElement.BaseConnectionPoints.Count;
                                for (int j = 0; j < count; j++)
                                {
                                    aaConnectionPoint cp = graphicElement.BaseConnectionPoints[0];
                                    if (cp != null)
                                    {
                                        orignalOwningContainer.RemoveGraphicElement(cp);
                                        cp.Invalidate();
                                    }
                                }
                            }

                            if (group != null && group.CanApplyNamedStyle && group.IsNamedStyleEnabled)
                            {
                                group.RefreshNamedStyle(false);
                            }
                        }

                        // This runs once per element, so after the loop the selection is the
                        // owning container of the last element processed.
                        m_selectionService.SetSelectedComponents(new object[] { orignalOwningContainer }, SelectionTypes.Replace);
                    }
                }

                if (command != null)
                {
                    // A command the undo manager declines is disposed here, because nothing else
                    // holds it.
                    if (pUndoManager.Add(command) == false)
                    {
                        command.Dispose();
                    }
                    command = null;
                }

                if (m_rootContainer != null)
                {
                    m_rootContainer.ResumePropertyChangeEvents();
                }
            }
            return true;
        }
        #endregion
    }

}
