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
    /// Specialized Editor suited for editing the line startcaps. Used by the Element PropertyGrid
    /// and by the LineStyleDataEditor
    /// </summary>
    public class aaLineStartCapEditor : UITypeEditor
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
        ~aaLineStartCapEditor()
        {
        }

        /// <summary>
        /// Overrides the edit value and opens a popup ui for getting the value of
        /// the line Startcap.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object objValue)
        {
            // For a single selection this holds the current start cap, which is returned if the
            // drop-down is cancelled. For a multi-selection it keeps the incoming value.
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
                            // The last selected element decides the start cap shown first, the
                            // same as the other multi-select editors.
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
                                // This is the current start cap, kept when the drop-down is
                                // cancelled.
                                value = styleData.StartCap;
                            }
                        }
                    }
                   

                    if (styleData != null)
                    {
                        //Show the drop down
                        aaLineEndsDropDown newStyleDropDown
                            = new aaLineEndsDropDown(m_editorService);
                        // DrawStartCaps makes the shared line-ends drop-down draw start caps. The
                        // end-cap editor sets DrawEndCaps on the same control.
                        newStyleDropDown.DrawStartCaps = true;
                        newStyleDropDown.SelectedCap = styleData.StartCap;
                        newStyleDropDown.ShowDropDown();
                        // The accept flag and choice are read before Dispose releases the
                        // drop-down.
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
                                // The element is the last selected one found above. Its host panel
                                // leads to the main form and its change service.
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
                                        // Fetched only for a multi-selection, where several
                                        // elements change and must undo together.
                                        m_changeService = (ComponentChangeService)serviceProvider.GetService(typeof(System.ComponentModel.Design.IComponentChangeService));
                                    }
                                }
                                Array tempCollection = (Array)context.Instance;
                                //Go Through Each selected element and set  the StartCap property set on each
                                for (int iIndex = 0; iIndex < tempCollection.Length; iIndex++)
                                {
                                    aaGraphicElement tempElement = tempCollection.GetValue(iIndex) as aaGraphicElement;
                                    // Elements without LineStyleData keep their start cap.
                                    aaLineStyleData tempStyle = tempElement.LineStyleData;
                                    if (tempStyle != null)
                                    {
                                        tempStyle.StartCap = selectedStyle;
                                    }
                                }

                                if (m_changeService != null)
                                {
                                    // Closing after the loop makes all start-cap changes one undo
                                    // step.
                                    m_changeService.CloseUndoTransaction();
                                }
                            }
                            // The chosen cap is returned on both paths. For a multi-selection the
                            // elements already hold it.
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
