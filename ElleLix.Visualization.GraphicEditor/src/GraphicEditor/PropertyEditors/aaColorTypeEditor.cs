/*
 * Lets a property grid edit Color values through a modal fill-style dialog, and draws a swatch of
 * the current color next to the value. EditValue first finds the graphic element behind the edited
 * property. It takes the element straight from the selection, or, for a selected fill style, walks
 * up the grid items with GetGraphicElementFromContext and the recursive GetGraphicElement, which
 * also give the color kind from the parent entry's name. The element leads to the form that owns
 * the dialog. The edited property's name then sets the caption, color kind, slot count and whether
 * a no-fill choice is offered.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Text;

using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicEditor.ColorPicker;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.CommonControls;

namespace ElleLix.Visualization.GraphicEditor.PropertyEditors
{
    /// <summary>
    /// Returns Modal from GetEditStyle and true from GetPaintValueSupported, so the grid shows an
    /// ellipsis button that calls EditValue and asks PaintValue to draw a swatch.
    /// </summary>
    public class aaColorTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Starts as White and is overwritten by each non-null incoming color and each confirmed
        /// dialog choice, so a null value reopens the dialog on the last color this instance saw.
        /// </summary>
        private Color m_color = Color.White;
        private IWindowsFormsEditorService m_editorService;
        /// <summary>
        /// Used to get the current color in the grid.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="objValue"></param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context,
												IServiceProvider provider,
												object objValue)
        {
            // Stays null unless an owning container is found below; whatever it ends as is passed
            // to the dialog constructor.
            aaGraphicEditorForm graphicEditorForm = null;
            // Default color kind; only the fill-style lookup and the property-name switch below
            // change it.
            aaSolidColorChangeType solidColorChangeType = aaSolidColorChangeType.FillStyleColor;

            #region Initialize

            if (objValue != null)
            {
                // Unboxing cast: a non-null value that is not a Color throws InvalidCastException
                // here.
                Color tempColor = (Color)objValue;

                // Only Color.Empty skips the dialog and is returned as is; a color with zero alpha
                // still compares unequal to it and opens the dialog.
                if (tempColor == Color.Empty)
                {
                    // Color was set to Color.Empty (TransparentColor, mostly)
                    return objValue;
                }

                m_color = tempColor;
            }

            aaGraphicElement graphicElement = null;

            // With several objects selected the grid passes an array, and only its first element
            // decides how the element is found.
            if (context.Instance is Array)
            {
                Array arr = (Array)context.Instance;
                if (arr.GetValue(0) is aaGraphicElement)
                {
                    graphicElement = (aaGraphicElement)arr.GetValue(0);
                }
                else if (arr.GetValue(0) is aaFillStyle)
                {
                    // A selected fill style is not an element itself, so the element and the color
                    // kind come from the grid items above it.
                    graphicElement = this.GetGraphicElementFromContext(context, out solidColorChangeType);
                }
            }
            else if (context.Instance is aaGraphicElement)
            {
                graphicElement = context.Instance as aaGraphicElement;
            }
            else if (context.Instance is aaFillStyle)
            {
                graphicElement = this.GetGraphicElementFromContext(context, out solidColorChangeType);
            }

            if (graphicElement != null)
            {
                aaGraphicContainer graphicContainer = graphicElement.ParentContainer;

                // A container with no parent container of its own is taken as its own host.
                if (graphicContainer == null && graphicElement is aaGraphicContainer)
                {
                    // graphic container could be selected if client data sources are changed for the graphic
                    graphicContainer = graphicElement as aaGraphicContainer;
                }

                if (graphicContainer != null)
                {
                    // Host must be an aaDesignerPanel here or the cast throws; its Host is the
                    // form that owns the dialog.
                    graphicEditorForm = ((aaDesignerPanel)graphicContainer.Host).Host;
                }
            }

            m_editorService = (IWindowsFormsEditorService)provider.GetService(
                                                                typeof(IWindowsFormsEditorService));

            string descriptionField = "";
            string color = "";

            // Runs before the property-name switch, so it sees only the kind set by the fill-style
            // lookup or the FillStyleColor default, and its text is used only by the Color1 to
            // Color3 captions. Example: Color2 under a LineColor entry gives LineStyleColor, so
            // the caption is the SelectColor2 text followed by the LineColor text.
            switch (solidColorChangeType)
            {
                case aaSolidColorChangeType.FillStyleColor:
                    color = aaGraphicEditorResource.GetString("GraphicEditor.FillColor");
                    break;

                case aaSolidColorChangeType.LineStyleColor:
                    color = aaGraphicEditorResource.GetString("GraphicEditor.LineColor");
                    break;

                case aaSolidColorChangeType.TextStyleColor:
                    color = aaGraphicEditorResource.GetString("GraphicEditor.TextColor");
                    break;

                case aaSolidColorChangeType.UnfilledStyleColor:
                    color = aaGraphicEditorResource.GetString("GraphicEditor.UnfilledColor");
                    break;
                case aaSolidColorChangeType.ImageTransparentColor:
                    color = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectTransparentColor");
                    break;

            }

            // Stays 0 unless the property name below maps to a numbered color slot.
            int colorCount = 0;
            // With no element found the no-fill choice is offered; otherwise the element's
            // SupportsTransparency decides, subject to the overrides below.
            bool isNoFillVisible = graphicElement != null? 
                graphicElement.SupportsTransparency : true;            
            string propertyName = context.PropertyDescriptor.Name;

            #endregion

            #region Check Property Name and Set Values

            // The edited property's name sets the caption and, for most names, the color kind;
            // TransparentColor, ForeColor and BackColor also hide the no-fill choice and leave
            // colorCount at 0, while Color1 to Color3 keep the kind found earlier.
            switch(propertyName)
            {
                case "TransparentColor":
                    descriptionField = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectTransparentColor");
                    solidColorChangeType = aaSolidColorChangeType.ImageTransparentColor;
                    isNoFillVisible = false;
                    break;
                case "ForeColor":
                    descriptionField = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectForeColor");
                    solidColorChangeType = aaSolidColorChangeType.TextStyleColor;
                    isNoFillVisible = false;
                    break;
                case "BackColor":
                    descriptionField = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectBackColor");
                    solidColorChangeType = aaSolidColorChangeType.FillStyleColor;
                    isNoFillVisible = false;
                    break;
                case "Color1":
                    descriptionField = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectColor1") + color;
                    colorCount = 1;
                    break;
                case "Color2":
                    descriptionField = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectColor2") + color;
                    colorCount = 2;
                    break;
                case "Color3":
                    descriptionField = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectColor3") + color;
                    colorCount = 3;
                    break;
                case "TextColor":
                    solidColorChangeType = aaSolidColorChangeType.TextStyleColor;
                    descriptionField = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectTextColor");
                    colorCount = 1;
                    break;
                case "TitleTextColor":
                    solidColorChangeType = aaSolidColorChangeType.TitleTextColor;
                    descriptionField = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectTextColor");
                    colorCount = 1;
                    break;
                case "TrailingTextColor":
                    solidColorChangeType = aaSolidColorChangeType.TrailingTextColor;
                    descriptionField = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectTextColor");
                    colorCount = 1;
                    break;
                case "TitleFillColor":
                    solidColorChangeType = aaSolidColorChangeType.TitleFillColor;
                    descriptionField = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectFillColor");
                    colorCount = 1;
                    break;
                case "FillColor":
                    solidColorChangeType = aaSolidColorChangeType.FillStyleColor;
                    descriptionField = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectFillColor");
                    colorCount = 1;
                    break;
                default:
                    descriptionField = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectColor");
                    // Replaces the SupportsTransparency result: no-fill shows when no element was
                    // found or the element is not an aaControlBase.
                    isNoFillVisible = graphicElement == null || !(graphicElement is aaControlBase);
                    break;
            }

            #endregion

            using (aaFillStyleSelectionDialog fillStyleSelectionDialog = new aaFillStyleSelectionDialog(graphicEditorForm))
            {
                fillStyleSelectionDialog.Text = descriptionField;
                fillStyleSelectionDialog.AllowNoFill = false;

                // Only OK updates m_color and the result; on cancel the incoming value, possibly
                // null, is returned unchanged.
                if (fillStyleSelectionDialog.ShowColorDialog(m_color, solidColorChangeType, isNoFillVisible, colorCount) == DialogResult.OK)
                {
                    m_color = fillStyleSelectionDialog.NewColor;
                    objValue = m_color;
                }
            }

            return objValue;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Draws the swatch from red, green and blue only, so alpha is dropped: Color.FromArgb(128,
        /// 255, 0, 0) paints as opaque red. A null value paints no swatch.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value != null)
            {
                Rectangle rect = e.Bounds;

                Color color = (Color)e.Value;

                using (Brush brush = new SolidBrush(Color.FromArgb(

                            color.R,
                            color.G,
                            color.B)))
                {
                    e.Graphics.FillRectangle(brush, rect);
                }
            }

            base.PaintValue(e);
        }

        /// <summary>
        /// Works only when the context is a GridItem with a parent; otherwise it returns null and
        /// the kind stays FillStyleColor.
        /// </summary>
        private aaGraphicElement GetGraphicElementFromContext(ITypeDescriptorContext context, out aaSolidColorChangeType solidColorChangeType)
        {
            aaGraphicElement graphicElement = null;
            // The out value is set first so every return path leaves it assigned.
            solidColorChangeType = aaSolidColorChangeType.FillStyleColor;

            if (context is GridItem)
            {
                GridItem gridItemInstance = context as GridItem;
                GridItem gridParent = null;

                if (gridItemInstance != null)
                {
                    gridParent = gridItemInstance.Parent;

                    if (gridParent != null)
                    {
                        // Maps the parent entry's property name to a color kind; any other name
                        // keeps FillStyleColor. Example: Color1 inside a LineColor entry yields
                        // LineStyleColor.
                        switch (gridParent.PropertyDescriptor.Name)
                        {
                            case "FillColor":
                                solidColorChangeType = aaSolidColorChangeType.FillStyleColor;
                                break;
                            case "LineColor":
                                solidColorChangeType = aaSolidColorChangeType.LineStyleColor;
                                break;
                            case "TextColor":
                                solidColorChangeType = aaSolidColorChangeType.TextStyleColor;
                                break;
                            case "UnfilledColor":
                                solidColorChangeType = aaSolidColorChangeType.UnfilledStyleColor;
                                break;
                        }

                        // The search starts at the parent entry rather than at the edited item.
                        graphicElement = GetGraphicElement(gridParent);
                    }
                }
            }

            return graphicElement;
        }

        /// <summary>
        /// Climbs the grid item chain until an item's value is an element, or an array whose first
        /// entry is one; reaching a null parent returns null.
        /// </summary>
        private aaGraphicElement GetGraphicElement(GridItem gi)
        {
            aaGraphicElement graphicElement = null;

            if (gi != null)
            {
                if (gi.Value is aaGraphicElement)
                {
                    graphicElement = gi.Value as aaGraphicElement;
                }
                else if (gi.Value is Array)
                {
                    Array array = (Array)gi.Value;

                    // An empty array, or one whose first entry is not an element, ends the search
                    // with null instead of climbing further.
                    if (array != null && array.Length > 0 && array.GetValue(0) is aaGraphicElement)
                    {
                        graphicElement = array.GetValue(0) as aaGraphicElement;
                    }
                }
                else // run another iteration to go up the GridItem list
                {
                    // Any other value, such as a fill style, moves the search one level up.
                    graphicElement = GetGraphicElement(gi.Parent);
                }
            }

            return graphicElement;
        }
    }
}
