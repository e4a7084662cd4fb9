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
    /// Specialized Editor suited for editing the line patterns. Used by the Element PropertyGrid
    /// and by the LineStyleDataEditor
    /// </summary>
    public class aaLinePatternEditor : UITypeEditor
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
        ~aaLinePatternEditor()
        {
        }

        /// <summary>
        /// Overrides the edit value and opens a popup ui for getting the value of
        /// the line pattern.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object objValue)
        {
            // For a single selection this holds the current pattern and is returned if the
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
                            // The last selected element seeds the drop-down, the same as the cap
                            // editors and the fill dialog.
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
                                // This is the current pattern, kept if nothing is accepted.
                                value = styleData.LinePattern;
                            }
                        }
                    }

                    if (styleData != null)
                    {
                        //Show the drop down
                        aaLinePatternDropDown newStyleDropDown
                            = new aaLinePatternDropDown(m_editorService);
                        // The drop-down opens with the current pattern preselected.
                        newStyleDropDown.SelectedLinePattern = styleData.LinePattern;
                        newStyleDropDown.ShowDropDown();
                        // Both results are read before the drop-down is disposed.
                        bool acceptValue = newStyleDropDown.AcceptValue;
                        aaLinePattern selectedStyle = newStyleDropDown.SelectedLinePattern;
                        newStyleDropDown.Dispose();
                        newStyleDropDown = null;

                        if (acceptValue)
                        {
                            //Change value to array.
                            //Support Multi Select
                            if (context.Instance is Array)
                            {
                                // The last selected element from above gives the designer panel
                                // and main form for the change service.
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
                                        // The change service is needed only when several elements
                                        // change at once, to make the change one undo step.
                                        m_changeService = (ComponentChangeService)serviceProvider.GetService(typeof(System.ComponentModel.Design.IComponentChangeService));
                                    }
                                }
                                Array tempCollection = (Array)context.Instance;
                                //Go Through Each selected element and set  the LinePattern property set on each
                                for (int iIndex = 0; iIndex < tempCollection.Length; iIndex++)
                                {
                                    aaGraphicElement tempElement = tempCollection.GetValue(iIndex) as aaGraphicElement;
                                    // Elements with no LineStyleData are skipped and keep their
                                    // pattern.
                                    aaLineStyleData tempStyle = tempElement.LineStyleData;
                                    if (tempStyle != null)
                                    {
                                        tempStyle.LinePattern = selectedStyle;
                                    }
                                }

                                if (m_changeService != null)
                                {
                                    // Closed only after every selected element has its new
                                    // pattern, so one undo reverts them all.
                                    m_changeService.CloseUndoTransaction();
                                }
                            }
                            // The chosen pattern is returned even on the multi-select path, where
                            // the elements were already set directly.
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
