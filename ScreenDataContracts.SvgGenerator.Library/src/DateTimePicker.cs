/*
 * Renders a date-time picker from three child nodes of its template, in this order: a text field,
 * a drop-down button and a calendar. HookDom binds the three nodes by position.
 * BuildRenderingInitializer styles them: the outer node is absolutely placed, the field and the
 * button share the object's height, and the calendar is stacked above the rest. Startup then sets
 * the widths, so that the field and the 20px button fit inside the object's width.
 */
using System;
using System.Xml;
using ElleLix.ViewEngine;

namespace ScreenDataContracts.SvgGenerator.Library
{
    /// <summary>
    /// EllelixDateTimePicker
    /// </summary>
    internal class DateTimePicker : Base<ElleLixDateTimePickerType>
    {
        protected override string TemplateId => "viewer_object_action_DateTimePicker";
        protected override ComponentTypes ComponentType => ComponentTypes.Regular;

        private XmlElement button;
        private XmlElement calendar;

        protected override void HookDom(XmlElement domNode)
        {
            // Binding needs at least three child nodes; with fewer, XComponent, button and
            // calendar keep their earlier values. The as casts give null when a child is not an
            // element.
            if (DomNode.HasChildNodes && DomNode.ChildNodes.Count > 2)
            {
                XComponent = DomNode.ChildNodes[0] as XmlElement;
                button = DomNode.ChildNodes[1] as XmlElement; 
                calendar = DomNode.ChildNodes[2] as XmlElement;
                XComponent.IsEmpty = false;
                button.IsEmpty = false;
                calendar.IsEmpty = false;
            }
        }

        protected override void BuildRenderingInitializer()
        {
            // Absolute positioning is set even without a Position, in which case top and left are
            // left unset.
            GuiHelper.SetPosition(DomNode, "absolute");
            if (Object.Position != null)
            {
                GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value)}px");
                GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value)}px");
            }
            GuiHelper.SetStyle(DomNode, "pointer-events", "auto");
            GuiHelper.SetStyle(DomNode, "text-align", "left");

            GuiHelper.SetStyle(XComponent, "readonly", "readonly");
            GuiHelper.SetStyle(XComponent, "padding", "0px");
            GuiHelper.SetStyle(XComponent, "resize", "none");

            if (Object.Font != null)
            {
                GuiHelper.SetTextDecoration(XComponent, Object.Font.Font);
                GuiHelper.SetStyle(XComponent, "font-family", Object.Font.Name);
                GuiHelper.SetStyle(XComponent, "font-size", Object.Font.SizeInPoints + "pt");
                GuiHelper.SetStyle(XComponent, "stroke", SvgHelper.GetColorString(Object.Font.FontColor));
                GuiHelper.SetFontStyle(XComponent, Object.Font.Font);
                GuiHelper.SetFontWeight(XComponent, Object.Font.Font);
            }
            if (AttrSizeHeight.HasValue)
            {
                GuiHelper.SetHeight(XComponent, $"{ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value)}px");
            }

            GuiHelper.SetStyle(XComponent, "display", "inline-block");

            GuiHelper.SetStyle(XComponent , "border-width", "1px");

            GuiHelper.SetWidth(button, "20px");

            // The button takes the same height as the text field so the two line up on one row.
            if (AttrSizeHeight.HasValue)
            {
                GuiHelper.SetHeight(button, $"{ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value)}px");
            }

            GuiHelper.SetStyle(button, "float", "right");
            GuiHelper.SetStyle(button, "background-color", "gray");
            GuiHelper.SetStyle(button, "display", "flex");
            GuiHelper.SetStyle(button, "justify-content", "center");
            GuiHelper.SetStyle(button, "align-items", "Center");
            GuiHelper.SetAttribute(button, "value", "▼");

            // The calendar scales from its top-left corner and sits at z-index 10, above the field
            // and the button.
            GuiHelper.SetStyle(calendar, "transform-origin", "top left");
            GuiHelper.SetStyle(calendar, "z-index", "10");
        }

        protected override void Startup()
        {
            SetAttrAttr();
            UpdateSize();
        }

        /// <summary>
        /// Deal the size
        /// </summary>
        private void UpdateSize()
        {
            if (AttrSizeWidth.HasValue)
            {
                // Field width is the object width less the 20px button, 2px and another 0.5px. For
                // example, a width of 120 gives a field of 97.5px next to a 20px button.
                double calendarWidth = 20;
                var width = ScreenObjectFactory.ToHtmlDecimal(AttrSizeWidth.Value) - calendarWidth - 2 - 0.5;
                GuiHelper.SetWidth(XComponent, (width).ToString() + "px");
                GuiHelper.SetWidth(button, calendarWidth.ToString() + "px");
            }
        }
    }
}
