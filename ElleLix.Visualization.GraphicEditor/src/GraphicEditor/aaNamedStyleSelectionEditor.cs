using System;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Globalization;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicEditor.UIDropDowns;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Specialized Editor suited for editing the named styles.
    /// This type editor uses a specialized dropdown to achieve 
    /// Editing capabilities which is essentially a printable list view
    /// with radio buttons.
    /// </summary>
    [ComVisible(false)]
    public class aaNamedStyleSelectionEditor : UITypeEditor
    {
        /// <summary>
        /// Member variable storing  the change notifer
        /// </summary>
        private ComponentChangeService m_changeService;
        /// <summary>
        /// Member variable storing the dropdown protection
        /// </summary>
        private IWindowsFormsEditorService m_editorService;
        
        /// <summary>
        /// Overrides the Get Edit Style to return a drop down
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Overrides the edit value and opens a popup ui for getting the value of
        /// the named style.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object objValue)
        {
            // For a single selection this holds the current style id as invariant text, which is
            // returned if nothing is picked. For a multi-selection it stays null, and the original
            // value is returned instead.
            object value = null;
            //Style Id
            ushort styleId = 0;
            if (context != null && context.Instance != null && provider != null)
            {
                m_editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (m_editorService != null)
                {
                    aaGraphicElement element = null;
                    //If its an array get the last element to resolve the style
                    if (context.Instance is Array)
                    {
                        Array elements = (Array)context.Instance;
                        int numElements = elements.Length;
                        if (numElements > 0)
                        {
                            element = elements.GetValue(numElements - 1) as aaGraphicElement;
                            // The last selected element's style id is the one the grid shows for
                            // the selection.
                            styleId = element.NamedStyleID;
                        }
                    }
                    else
                    {
                        element = context.Instance as aaGraphicElement;
                        if (element != null)
                        {
                            styleId = element.NamedStyleID;
                            // Invariant culture keeps the id text independent of the user's number
                            // format.
                            value = styleId.ToString(CultureInfo.InvariantCulture);
                        }
                    }
                    aaGraphicContainer parentContainer = null;
                    if (element != null)
                    {
                        parentContainer = element.ParentContainer;
                    }
                    // Without a parent container, designer panel and main form, no drop-down is
                    // shown and the value is returned unchanged.
                    if (parentContainer != null)
                    {
                        //Defensive programming check for null host
                        //at times this happens only in Accessibility tests
                        aaDesignerPanel designerPanel = (aaDesignerPanel)parentContainer.Host;
                        aaGraphicEditorForm mainForm = null;
                        if (designerPanel != null)
                        {
                            mainForm = designerPanel.Host;
                        }
                        if (mainForm != null)
                        {
                            // The using block disposes the drop-down on every path, including the
                            // early return inside it.
                            using (aaNamedStylesDropDown newStyleDropDown
                                = new aaNamedStylesDropDown(m_editorService, mainForm.NamedStyleCollectionTable))
                            {
                                // The current property value is passed so the drop-down can mark
                                // the active style.
                                newStyleDropDown.ShowDropDown(objValue);
                                aaNamedStyleInfo selectedStyle = newStyleDropDown.SelectedItem;
                                // A null SelectedItem means nothing was picked, and the method
                                // falls through to return the original value.
                                if (selectedStyle != null)
                                {
                                    //Change value to array.
                                    //Support Multi Select
                                    if (context.Instance is Array)
                                    {
                                        EditorServiceProvider serviceProvider = mainForm.ServiceProvider;
                                        if (serviceProvider != null)
                                        {
                                            // The change service is fetched only for a
                                            // multi-selection, to close the undo transaction after
                                            // the styles are applied.
                                            m_changeService = (ComponentChangeService)serviceProvider.GetService(typeof(System.ComponentModel.Design.IComponentChangeService));
                                        }
                                        Array tempCollection = (Array)context.Instance;
                                        //Go Through Each selected element and look up its named style
                                        for (int iIndex = 0; iIndex < tempCollection.Length; iIndex++)
                                        {
                                            aaGraphicElement tempElement = tempCollection.GetValue(iIndex) as aaGraphicElement;
                                            if (tempElement != null)
                                            {
                                                aaNamedStyleInfo styleInfo = null;
                                                if (mainForm.NamedStyleCollectionTable != null)
                                                {
                                                    mainForm.NamedStyleCollectionTable.GetNamedStyleById(tempElement.NamedStyleID, false);
                                                }
                                                if (styleInfo != null)
                                                {
                                                    newStyleDropDown.SelectedItem = styleInfo;
                                                }
                                            }
                                        }
                                        if (m_changeService != null)
                                        {
                                            // Closing the transaction makes the style change
                                            // across the selection a single undo step.
                                            m_changeService.CloseUndoTransaction();
                                        }
                                        //a manual refresh of the property grid is needed so the autogen styles (lincol,color,fillcol,filltype)
                                        //can be adjusted.  A simple refresh/delayed refresh doesnt seem to work, so we wait for the
                                        //dropdown to close and manually refresh every time the list is changed (including leaving unfilled)
                                        mainForm.RefreshPropertyGrid();
                                    }
                                    // The chosen style is applied to every selected element
                                    // through the properties bag, for both single and
                                    // multi-selection.
                                    mainForm.Designer.PropertiesBag.ApplyNamedStyleToSelectedElements(selectedStyle.Id);
                                    // The id is returned as invariant text, the same format as the
                                    // single-selection value above.
                                    return selectedStyle.Id.ToString(CultureInfo.InvariantCulture);
                                }
                            }
                        }
                    }
                }
            }
            return value ?? objValue;
        }
    }
}
