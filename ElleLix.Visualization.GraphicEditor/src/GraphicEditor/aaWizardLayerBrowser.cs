/*
 * Lists the wizard layers of RootContainer's wizard manager in a list view, each item tagged with
 * its layer. RefreshSelectedElements shows in bold the layers whose element indexes include a
 * selected element's ID. Picking a layer gathers the container's elements with those IDs and hands
 * them to the selection service. Without RootContainer the list stays empty, and without a
 * selection service picking does nothing. The m_selecting flag stops the handler from running
 * again while the selection is being set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.SymbolWizard;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The layers page of the symbol wizard view: the wizard layers of the graphic, with the layers
    /// that hold a selected element marked; a layer picked selects its elements.
    /// </summary>
    public class aaWizardLayerBrowser : UserControl
    {
        private ListView m_layerList = new ListView();
        private SelectionService m_selectionService;
        /// <summary>
        /// True only while OnLayerSelected sets the selection, so a SelectedIndexChanged raised
        /// inside that call returns at once.
        /// </summary>
        private bool m_selecting;

        public aaWizardLayerBrowser()
        {
            m_layerList.Name = "m_layerList";
            m_layerList.Dock = DockStyle.Fill;
            m_layerList.View = View.List;
            // Keeps the picked layer highlighted after the list loses focus.
            m_layerList.HideSelection = false;
            m_layerList.SelectedIndexChanged += OnLayerSelected;
            Controls.Add(m_layerList);
        }

        public aaGraphicContainer RootContainer { get; set; }

        public aaGraphicEditorForm GraphicEditorForm { get; set; }

        /// <summary>
        /// True when the layers may only be looked at: picking one selects nothing.
        /// </summary>
        public bool ReadOnly { get; set; }

        public void SetSelectionService(SelectionService selectionService)
        {
            m_selectionService = selectionService;
        }

        public void InitializeLayerView()
        {
            InvalidateLayers();
        }

        public void SwitchToLayerView()
        {
            // Refills the list first, so the bolding below applies to the new items.
            InvalidateLayers();
            if (m_selectionService != null)
                RefreshSelectedElements(m_selectionService.GetSelectedComponents());
        }

        /// <summary>
        /// Lists the graphic's wizard layers anew.
        /// </summary>
        public void InvalidateLayers()
        {
            // Clearing first leaves an empty list, not stale layers, when there is no manager.
            m_layerList.Items.Clear();
            aaWizardManager manager = RootContainer != null ? RootContainer.GraphicWizardManager : null;
            if (manager == null)
                return;
            foreach (aaWizardLayer layer in manager.WizardLayerList)
                m_layerList.Items.Add(new ListViewItem(layer.Name) { Tag = layer });
        }

        /// <summary>
        /// Marks the layers that hold one of the elements (in bold).
        /// </summary>
        public void RefreshSelectedElements(ICollection graphicElements)
        {
            // Components that are not graphic elements add no ID.
            List<uint> ids = new List<uint>();
            foreach (object component in graphicElements)
            {
                aaGraphicElement element = component as aaGraphicElement;
                if (element != null)
                    ids.Add(element.ElementID);
            }
            foreach (ListViewItem item in m_layerList.Items)
            {
                // The layer's indexes are compared with element IDs. Example: indexes {3, 7} with
                // selected IDs {7} give bold; with nothing selected, ids is empty and every layer
                // is regular.
                bool holds = ((aaWizardLayer)item.Tag).GraphicElementIndexes.Exists(ids.Contains);
                item.Font = new System.Drawing.Font(m_layerList.Font, holds ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular);
            }
        }

        public void UpdateThemeColors()
        {
            m_layerList.BackColor = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.FormBoxFill);
        }

        private void OnLayerSelected(object sender, EventArgs e)
        {
            if (m_selecting || ReadOnly || m_selectionService == null || RootContainer == null || m_layerList.SelectedItems.Count == 0)
                return;
            List<object> elements = new List<object>();
            // Only the first selected item is used.
            foreach (uint id in ((aaWizardLayer)m_layerList.SelectedItems[0].Tag).GraphicElementIndexes)
            {
                // Each index scans the whole container; an index matching no element adds nothing.
                foreach (aaGraphicElement element in RootContainer)
                {
                    if (element.ElementID == id)
                        elements.Add(element);
                }
            }
            m_selecting = true;
            // Hands over an empty list when no element matches, clearing the selection.
            m_selectionService.SetSelectedComponents(elements);
            m_selecting = false;
        }
    }
}
