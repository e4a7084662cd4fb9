using System;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicEditor.UIDropDowns;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Specialized Editor suited for editing the line endcaps. Used by the Element PropertyGrid
    /// and by the LineStyleDataEditor
    /// </summary>
    public class aaLineEndCapEditor : UITypeEditor
    {
        /// <summary>
        /// Member variable storing  the change notifier
        /// </summary>
        private ComponentChangeService m_changeService;
        /// <summary>
        /// Member variable storing the dropdown protection
        /// </summary>
        private IWindowsFormsEditorService m_editorService;

        /// <summary>
        /// Finalizer
        /// </summary>
        ~aaLineEndCapEditor()
        {
        }

        /// <summary>
        /// Overrides the edit value and opens a popup ui for getting the value of
        /// the line endcap.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object objValue)
        {
            // This keeps the incoming value for a multi-selection, so a cancelled drop-down hands the
            // grid back what it had. For a single selection it holds the current cap.
            object value = objValue;
            if (context != null && context.Instance != null && provider != null)
            {
                m_editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (m_editorService != null)
                {
                    aaGraphicElement element = null;
                    aaLineStyleData styleData = null;
                    if (context.Instance is Array)
                    {
                        //this option supports Multiple selection
                        //in case of multi selection set the last elments
                        //default value.This is consistent with other dialogs
                        //eg. Fill dialog.
                        Array elements = (Array)context.Instance;
                        int numElements = elements.Length;
                        if (numElements > 0)
                        {
                            // The last selected element supplies the cap that the drop-down starts
                            // with, the same as other multi-select dialogs.
                            element = elements.GetValue(numElements - 1) as aaGraphicElement;
                            if (element != null)
                            {
                                styleData = element.LineStyleData;
                            }
                        }
                    }
                    else
                    {
                        element = context.Instance as aaGraphicElement;
                        if( element != null)
                        {
                            styleData = element.LineStyleData;
                            if (styleData != null)
                            {
                                // The current cap is returned unchanged if the single-selection
                                // drop-down is cancelled.
                                value = styleData.EndCap;
                            }
                        }
                    }

                    if (styleData != null)
                    {
                        //Show the drop down
                        aaLineEndsDropDown newStyleDropDown
                            = new aaLineEndsDropDown(m_editorService);
                        // DrawEndCaps makes the shared line-ends drop-down draw end caps. The
                        // start-cap editor sets DrawStartCaps instead.
                        newStyleDropDown.DrawEndCaps = true;
                        newStyleDropDown.SelectedCap = styleData.EndCap;
                        newStyleDropDown.ShowDropDown();
                        // The result is read before Dispose, because the drop-down is not used
                        // after that.
                        bool acceptValue = newStyleDropDown.AcceptValue;
                        aaLineCapType selectedStyle = newStyleDropDown.SelectedCap;
                        newStyleDropDown.Dispose();
                        newStyleDropDown = null;

                        if (acceptValue)
                        {
                            //Change value to array.
                            //Support Multi Select
                            if (context.Instance is Array)
                            {
                                // The element is the last selected one from above, and its host
                                // panel leads to the change service.
                                aaDesignerPanel sampleDesignerPanel = (aaDesignerPanel)element.ParentContainer.Host;
                                aaGraphicEditorForm mainForm = null;
                                if (sampleDesignerPanel != null)
                                {
                                    mainForm = sampleDesignerPanel.Host;
                                }
                                if (mainForm != null)
                                {
                                    EditorServiceProvider serviceProvider = mainForm.ServiceProvider;
                                    if (serviceProvider != null)
                                    {
                                        // The change service is fetched only on the multi-select
                                        // path, to close the undo transaction after every element
                                        // is set.
                                        m_changeService = (ComponentChangeService)serviceProvider.GetService(typeof(System.ComponentModel.Design.IComponentChangeService));
                                    }
                                }
                                Array tempCollection = (Array)context.Instance;
                                //Go Through Each selected element and set  the EndCap property set on each
                                for (int iIndex = 0; iIndex < tempCollection.Length; iIndex++)
                                {
                                    aaGraphicElement tempElement = tempCollection.GetValue(iIndex) as aaGraphicElement;
                                    // Elements without LineStyleData keep their cap.
                                    aaLineStyleData tempStyle = tempElement.LineStyleData;
                                    if (tempStyle != null)
                                    {
                                        tempStyle.EndCap = selectedStyle;
                                    }
                                }

                                if (m_changeService != null)
                                {
                                    // Closing after the loop makes the caps set on all elements
                                    // undo as one step.
                                    m_changeService.CloseUndoTransaction();
                                }
                            }
                            // The selected cap is returned on both paths. For a single selection,
                            // the grid assigns it to the property.
                            return selectedStyle;
                        }
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Overrides the Get Edit Style to return a drop down
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
