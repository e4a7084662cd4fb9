namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Design;

    /// <summary>
    /// The undo step of removed elements: it puts each element back into the container and at
    /// the place it was removed from, with its connection points, connectors and wizard layer
    /// associations, selects them and registers an aaAddCommand (which removes them again) as
    /// its inverse.
    /// </summary>
    internal class aaDeleteCommand : aaBaseUndoUnit
    {
        private class RemovedElement
        {
            internal aaGraphicElement Element;
            internal aaGraphicContainer Container;
            internal int Index;
            internal aaConnectionPoint[] ConnectionPoints;
        }

        private List<RemovedElement> m_removedElements = new List<RemovedElement>();
        private ISelectionService m_selectionService;
        private Hashtable m_layerAssociations;

        /// <summary>
        /// Records where each element lies; it is made before the elements are removed.
        /// </summary>
        internal aaDeleteCommand(List<aaGraphicElement> graphicElementList, ISelectionService selectionService, Hashtable layerAssociations, string description)
            : base(description)
        {
            m_selectionService = selectionService;
            m_layerAssociations = layerAssociations;
            foreach (aaGraphicElement element in graphicElementList)
            {
                // Elements with no container are skipped, because there is no place to put them
                // back.
                if (element == null || element.OwningContainer == null)
                    continue;
                RemovedElement removed = new RemovedElement();
                removed.Element = element;
                removed.Container = element.OwningContainer;
                // The index is taken while every listed element is still in place. Do re-inserts
                // in list order at these indexes, so the list order decides the final stacking.
                removed.Index = removed.Container.IndexOf(element);
                // This is an array snapshot, so later changes to the element's list do not change
                // what is restored.
                removed.ConnectionPoints = element.BaseConnectionPoints != null ? element.BaseConnectionPoints.ToArray() : new aaConnectionPoint[0];
                m_removedElements.Add(removed);
            }
        }

        /// <summary>
        /// The finalizer only logs; it releases nothing.
        /// </summary>
        ~aaDeleteCommand()
        {
            aaVisLogger.LogDisposeError(GetType());
        }

        public override void Dispose()
        {
            m_removedElements.Clear();
            m_selectionService = null;
            m_layerAssociations = null;
            base.Dispose();
        }

        public override bool Do(aaUndoManager pUndoManager)
        {
            // An empty command reports success here, and that also keeps the m_removedElements[0]
            // below from running on an empty list.
            if (m_removedElements.Count == 0)
                return true;
            List<aaGraphicElement> restored = new List<aaGraphicElement>();
            foreach (RemovedElement removed in m_removedElements)
            {
                removed.Container.AddGraphicElement(removed.Element, removed.Index, true);
                foreach (aaConnectionPoint cp in removed.ConnectionPoints)
                    removed.Container.AddGraphicElement(cp, removed.Container.Count, true);
                aaConnector connector = removed.Element as aaConnector;
                if (connector != null)
                    connector.AddToConnectedElement();
                removed.Element.Invalidate();
                restored.Add(removed.Element);
            }
            // Layer associations are restored once, through the first element's container, for all
            // elements.
            m_removedElements[0].Container.GraphicWizardManager.WizardLayerList.RestoreLayerAssociationsForUndoRedo(m_layerAssociations);

            if (m_selectionService != null)
                m_selectionService.SetSelectedComponents(restored.ToArray(), SelectionTypes.Replace);

            if (pUndoManager != null)
            {
                // The inverse takes the restored elements. When the manager refuses it, it is
                // disposed here, since nothing else holds it.
                aaAddCommand command = new aaAddCommand(restored, m_selectionService, m_description);
                if (pUndoManager.Add(command) == false)
                    command.Dispose();
            }
            return true;
        }
    }
}
