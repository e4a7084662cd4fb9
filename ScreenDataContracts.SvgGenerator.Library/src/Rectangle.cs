/*
 * Renders a rectangle shape with optional text from a template with five named parts. With
 * HideText set, HookDom strips the text parts and clears their fields, so later steps skip the
 * text. BuildRenderingInitializer applies the font to the text. Under the Ellelix engine,
 * BuildRendering gives the clip path a fresh id and points the text at it. Inflate resizes the
 * root for bordered styles, and ParseInflate also recomputes the text clip rectangle.
 */
using System;
using System.Xml;

namespace ScreenDataContracts.SvgGenerator.Library
{
    class Rectangle: Base<RectangleType>
    {
        protected override string TemplateId { get { return "viewer_object_shape_Rectangle"; } }

        private XmlElement xmlGroup;

        private XmlElement xmlTextClip;

        private XmlElement xmlTextClipRect;

        protected override void HookDom(XmlElement domNode)
        {
            // The selector order matches the indexes 0 to 4 read below.
            var elementsWithId = ScreenObjectFactory.QuerySelectorAll(domNode, "#_xComponent", "#_xGroup", "#_xText"
                , "#_xTextClip", "#_xTextClipRect");

            XComponent = elementsWithId[0];
            xmlGroup = elementsWithId[1];
            XText = elementsWithId[2];
            xmlTextClip = elementsWithId[3];
            xmlTextClipRect = elementsWithId[4];

            if (Object.HideText)
            {
                // AppendChild moves XComponent directly under the root, so removing the group and
                // the clip container does not take it with them. The clip's parent must be a
                // direct child of domNode, or RemoveChild throws.
                domNode.AppendChild(XComponent);
                domNode.RemoveChild(xmlGroup);
                domNode.RemoveChild(xmlTextClip.ParentNode);
                XText = null;
                xmlGroup = null;
                xmlTextClip = null;
                xmlTextClipRect = null;
            }
        }

        protected override void BuildRenderingInitializer()
        {
            if (Object.Font != null)
            {
                SvgHelper.SetAttribute(XText, "font-family", Object.Font.Name);
                SvgHelper.SetAttribute(XText, "font-size", Object.Font.SizeInPoints + "pt");
                SvgHelper.SetAttribute(XText, "fill", SvgHelper.GetColorString(Object.Font.FontColor));
                SvgHelper.SetAttribute(XText, "stroke", SvgHelper.GetColorString(Object.Font.FontColor));
                // Decoration, style and weight are applied only when the text element still
                // exists.
                if (XText != null)
                {
                    GuiHelper.SetTextDecoration(XText, Object.Font.Font);
                    GuiHelper.SetFontStyle(XText, Object.Font.Font);
                    GuiHelper.SetFontWeight(XText, Object.Font.Font);
                }
            }
        }

        protected override void BuildRendering()
        {
            base.BuildRendering();

            if (XText != null && xmlTextClip != null && Engine == EngineTypes.Ellelix)
            {
                // A new id on each rendering, so several rectangles in one document each refer to
                // their own clip path.
                string uniqueTextClipId = Guid.NewGuid().GetHashCode().ToString() + "_TextClip";
                GuiHelper.SetAttribute(xmlTextClip, "id", uniqueTextClipId);
                GuiHelper.SetAttribute(XText, "clip-path", "url(#" + uniqueTextClipId + ")");
            }

            SetLetterSpacing(XText);
        }

        protected override void Startup()
        {
            base.Startup();
            SetColor(Object.Background);
        }

        /// <summary>
        /// Without a border nothing is inflated. Border styles not listed below also leave the
        /// layout as it is.
        /// </summary>
        protected override void Inflate()
        {
            if (Object.Border == null)
            {
                return;
            }

            switch (Object.Border.Style)
            {
                case BorderTypeStyle.None:
                case BorderTypeStyle.Solid:
                case BorderTypeStyle.Double:
                case BorderTypeStyle.RaisedBevelMonitorGray:
                case BorderTypeStyle.RaisedBevelMonitorSilver:
                case BorderTypeStyle.RaisedBevelMonitorLightGray:
                case BorderTypeStyle.SunkenBevelMonitorGray:
                case BorderTypeStyle.SunkenBevelMonitorSilver:
                {
                    ParseInflate();
                    // Moves and resizes the root to the inflated bounds. Example: InflateLeft -2
                    // and InflateRight 102 give a width of 104px; Math.Abs keeps it positive even
                    // if right is less than left.
                    GuiHelper.SetTop(DomNode, ScreenObjectFactory.ToHtmlString(InflateTop.Value) + "px");
                    GuiHelper.SetLeft(DomNode, ScreenObjectFactory.ToHtmlString(InflateLeft.Value) + "px");
                    SetMatrixOrigin(InflateLeft.Value, InflateTop.Value);
                    string strWidth = ScreenObjectFactory.ToHtmlString(Math.Abs(InflateRight.Value - InflateLeft.Value)) + "px";
                    string strHeight = ScreenObjectFactory.ToHtmlString(Math.Abs(InflateBottom.Value - InflateTop.Value)) + "px";
                    GuiHelper.SetWidth(DomNode, strWidth);
                    GuiHelper.SetHeight(DomNode, strHeight);

                    GuiHelper.SetAttribute(XComponent, "width", ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value) + "px");
                    GuiHelper.SetAttribute(XComponent, "height", ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value) + "px");

                    // Offsets the inner rectangle by InflateFactor on both axes inside the
                    // enlarged root.
                    GuiHelper.SetAttribute(XComponent, "x", ScreenObjectFactory.ToHtmlString(InflateFactor.Value) + "px");
                    GuiHelper.SetAttribute(XComponent, "y", ScreenObjectFactory.ToHtmlString(InflateFactor.Value) + "px");
                    break;
                }
                // The 3D and etched styles only size the inner rectangle; the root's position and
                // size are not changed.
                case BorderTypeStyle.Raised3D:
                case BorderTypeStyle.Sunken3D:
                case BorderTypeStyle.Etched:
                {
                    ParseInflate();
                    GuiHelper.SetAttribute(XComponent, "width", ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value) + "px");
                    GuiHelper.SetAttribute(XComponent, "height", ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value) + "px");
                    break;
                }
            }
        }

        /// <summary>
        /// The clip rectangle is updated after the base parse, so it uses the new InflateFactor.
        /// </summary>
        protected override void ParseInflate()
        {
            base.ParseInflate();
            UpdateTextClip();
        }

        private void UpdateTextClip()
        {
            if (xmlTextClipRect != null && Engine == EngineTypes.Ellelix)
            {
                // The stroke width comes from the border when there is one, otherwise from the
                // pen. Example: an inflate of 2 and a stroke of 3 give x = y = 3.5, and a width of
                // 100 gives a clip width of 97. A width of 2 is clamped to 0.
                uint strokeWidth = Object.Border != null ? (uint)Object.Border.Width : Object.Pen.Width;
                var inflate = InflateFactor ?? 0;

                GuiHelper.SetAttribute(xmlTextClipRect, "x", ScreenObjectFactory.ToHtmlString(
                    (inflate + 0.5 * strokeWidth)));
                GuiHelper.SetAttribute(xmlTextClipRect, "y", ScreenObjectFactory.ToHtmlString(
                    (inflate + 0.5 * strokeWidth)));
                GuiHelper.SetAttribute(xmlTextClipRect, "width", ScreenObjectFactory.ToHtmlString(
                    AttrSizeWidth.Value - strokeWidth < 0 ? 0 : AttrSizeWidth.Value - strokeWidth));
                GuiHelper.SetAttribute(xmlTextClipRect, "height", ScreenObjectFactory.ToHtmlString(
                    AttrSizeHeight.Value - strokeWidth < 0 ? 0 : AttrSizeHeight.Value - strokeWidth));
            }
        }
    }
}
