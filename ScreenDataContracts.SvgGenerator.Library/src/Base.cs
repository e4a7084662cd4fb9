/*
 * Turns one screen object into XML nodes for an HTML or SVG view. Convert imports the template
 * named by the subclass, takes its first element as the DOM node, runs HookDom, BuildRendering and
 * Startup in that order, and returns the template's children. BuildRendering records position and
 * size, lets the subclass set up its component, and draws the border. Startup writes left, top,
 * width, height, the Ellelix transform matrix, opacity, classes, line caps and text colour.
 * SvgHelper writes SVG attributes, while GuiHelper is either that same helper or the CssHelper.
 * Coordinates, inflate bounds, origins and scale ratios live in properties shared between steps,
 * so the call order matters.
 */
namespace ScreenDataContracts.SvgGenerator.Library {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// Subclasses fix T and fill in the three abstract members. The rendering steps dereference
    /// Object, so the object passed to Convert must be a T. Nothing in this class resets
    /// SpecialBorder, the origins or the scale ratios, so a second Convert on the same instance
    /// starts with the values the first one left.
    /// </summary>
    internal abstract class Base<T> : IScreenObjectConverter where T : ObjectBase {
        /// <summary>
        /// Key passed to ScreenObjectConverter.FindTemplate in Constructor; when no template is
        /// found, Constructor returns null and DomNode is not reassigned.
        /// </summary>
        protected abstract string TemplateId { get; }

        /// <summary>
        /// Called from Convert with DomNode right after the template is imported, so the subclass
        /// sees the node before any id, position or style is written to it.
        /// </summary>
        protected abstract void HookDom(XmlElement domNode);

        /// <summary>
        /// Runs inside BuildRendering after InitCoordinate and before ParseBorder, so AttrSizeWidth
        /// and AttrSizeHeight are already set. Whatever XComponent holds when it returns is what
        /// the border stroke and pointer-events style are written to.
        /// </summary>
        protected abstract void BuildRenderingInitializer();

        #region PropertiesAttr
        #region ProtectedAttr
        /// <summary>
        /// The imported copy of the template; Convert returns its child nodes, so anything placed
        /// beside DomNode in the template is part of the output too.
        /// </summary>
        protected XmlNode Template { get; private set; }
        /// <summary>
        /// First child of Template when that child is an element; it carries the id, CSS classes,
        /// position, size, opacity, CSS borders and line-cap definitions.
        /// </summary>
        protected XmlElement DomNode { get; private set; }
        /// <summary>
        /// Set by subclasses. SetColor and SetLineCap check it for null, the stroke branch of
        /// ParseBorder falls back to DomNode, and SetTextColor relies on the null check in Startup.
        /// </summary>
        protected XmlElement XComponent { get; set; }
        /// <summary>
        /// Only read by SetTextColor when XComponent is a rect: the elements under its first child
        /// receive the text colour.
        /// </summary>
        protected XmlElement XText { get; set; }
        /// <summary>
        /// The converted object cast with as, so it is null when Convert receives an object that is
        /// not a T.
        /// </summary>
        protected T Object { get; private set; }
        protected SvgHelper SvgHelper { get; private set; }
        /// <summary>
        /// The same instance as SvgHelper for SVG components, and the CssHelper for regular and
        /// canvas ones. Position, size, opacity, classes and borders are written through it.
        /// </summary>
        protected SvgHelper GuiHelper { get; private set; }
        /// <summary>
        /// Cast straight from Convert's uint argument. In this class only the Ellelix value changes
        /// behaviour: overflow, matrix, origin, rounding of the inflate factor and the invisible
        /// class.
        /// </summary>
        protected EngineTypes Engine { get; private set; }
        /// <summary>
        /// Width and height are right minus left and bottom minus top, clamped at zero. They are
        /// null until InitCoordinate runs and stay null when the object has no Position.
        /// </summary>
        protected double? AttrSizeWidth { get; set; }
        protected double? AttrSizeHeight { get; set; }
        /// <summary>
        /// Position as given by the object, without the inflate offset.
        /// </summary>
        protected double? AttrPositionLeft { get; set; }
        protected double? AttrPositionTop { get; set; }

        /// <summary>
        /// True for LineType objects; IsHLine and IsVLine only inspect points when this holds.
        /// </summary>
        protected virtual bool IsLine {
            get { return this.Object != null && this.Object is LineType; }
        }

        /// <summary>
        /// Name written as an attribute by SetColor and as a style by SetCssColor; an override
        /// picks another property name.
        /// </summary>
        protected virtual string ColorPropertyName {
            get { return "fill"; }
        }

        /// <summary>
        /// Chooses the helper pair in SetHelpers, and whether ParseBorder writes a CSS border
        /// (Regular) or picks by border style.
        /// </summary>
        protected virtual ComponentTypes ComponentType {
            get { return ComponentTypes.Svg; }
        }

        /// <summary>
        /// When true, BuildRendering sets pointer-events to visible on XComponent after the border
        /// is drawn.
        /// </summary>
        protected virtual bool Clickable {
            get { return false; }
        }
        #endregion ProtectedAttr

        #region PrivateAttr
        #region Attr
        /// <summary>
        /// Set by ParseBorder when the border style is drawn as a CSS border; ApplyOpacity then
        /// also writes a translucent grey border colour.
        /// </summary>
        private bool SpecialBorder { get; set; }
        /// <summary>
        /// Offset of the last origin passed to SetMatrixOrigin from the position. SetAttrAttr
        /// zeroes both under Ellelix, and SetMatrixOrigin reads them with .Value, so they must be
        /// set before it runs.
        /// </summary>
        private double? PositionOffsetX { get; set; }
        private double? PositionOffsetY { get; set; }
        /// <summary>
        /// Origin parsed from the second segment of the matrix string; when set, SetMatrixOrigin
        /// uses it instead of the negated position.
        /// </summary>
        private double? RelativeOriginX { get; set; }
        private double? RelativeOriginY { get; set; }
        /// <summary>
        /// Last transform-origin written by SetMatrixOrigin; GetCurrentMatrixOrigin prefers it over
        /// the relative origin and the position.
        /// </summary>
        private double? ActualOriginX { get; set; }
        private double? ActualOriginY { get; set; }
        /// <summary>
        /// Only set by SetAttrAttr for zero-width or zero-height shapes under Ellelix. When both
        /// hold values, ApplyMatrix folds the scale into the matrix instead of writing the matrix
        /// unchanged.
        /// </summary>
        private double? ScaleRatioX { get; set; }
        private double? ScaleRatioY { get; set; }
        #endregion
        #endregion PrivateAttr
        #endregion PropertiesAttr


        #region PropertiesRel
        // svg rendering properties:
        protected string Matrix { get; set; }
        /// <summary>
        /// Bounds grown by half the stroke width, filled by ParseInflate; this class itself reads
        /// only InflateFactor, as an offset in CalculateAdditionalMatrix.
        /// </summary>
        protected double? InflateLeft { get; set; }
        protected double? InflateTop { get; set; }
        protected double? InflateRight { get; set; }
        protected double? InflateBottom { get; set; }
        protected double? InflateFactor { get; set; }
        #endregion PropertiesRel


        /// <summary>
        /// Regular and canvas components get layout through the CssHelper but still use SvgHelper
        /// for ids, colours, line caps and cached styles. Invisible and unknown types leave both
        /// helpers as they were.
        /// </summary>
        public void SetHelpers(SvgHelper svgHelper, CssHelper cssHelper) {
            switch (this.ComponentType) {
                case ComponentTypes.Svg:
                    this.SvgHelper = svgHelper;
                    this.GuiHelper = svgHelper;
                    break;
                case ComponentTypes.Regular:
                case ComponentTypes.Canvas:
                    this.SvgHelper = svgHelper;
                    this.GuiHelper = cssHelper;
                    break;
                case ComponentTypes.Invisible:
                default:
                    break;
            }
        }

        /// <summary>
        /// engine defaults to 1 and is cast unchecked to EngineTypes. HookDom needs DomNode,
        /// BuildRendering fills the coordinates and component that Startup uses, and both helpers
        /// flush their cached styles only after every step has run.
        /// </summary>
        public virtual XmlNode[] Convert(ObjectBase obj, XmlDocument doc, SvgHelper svgHelper, CssHelper cssHelper, uint engine = 1) {
            this.SetHelpers(svgHelper, cssHelper);

            this.Engine = (EngineTypes)engine;
            this.Object = obj as T;

            this.Template = this.Constructor(doc);

            // DomNode is only reassigned when a template was found.
            if (this.Template != null)
                this.DomNode = this.Template.FirstChild as XmlElement;

            // Hook the pointer to the DomNode
            this.HookDom(this.DomNode);

            // XComponent is the object SVG node in html..the template it self may have more than this object
            // like a text next to the object geometry that need to be moved together
            this.BuildRendering();

            // Apply attributes and make object visibility etc.
            this.Startup();

            // Both calls run even when GuiHelper and SvgHelper are the same object, as they are
            // for SVG components.
            this.SvgHelper.WriteAllCachedStylesAttributes();
            this.GuiHelper.WriteAllCachedStylesAttributes();

            return this.Template.ChildNodes.Cast<XmlNode>().ToArray();
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        protected virtual XmlNode Constructor(XmlDocument doc) {
            // Import template
            var template = ScreenObjectConverter.FindTemplate(this.TemplateId);

            // ImportNode with deep true copies the whole template subtree into doc, so later
            // writes change the copy and not the stored template.
            return template == null ? null : doc.ImportNode(template, true);
        }

        #region Protected virtual methods
        protected virtual void BuildRendering() {
            // The id goes on DomNode, not on XComponent.
            if (!string.IsNullOrEmpty(this.Object.SId)) {
                this.SvgHelper.SetAttribute(this.DomNode, "id", this.Object.SId);
            }

            // Must precede BuildRenderingInitializer and ParseBorder, which can use AttrSizeWidth
            // and AttrSizeHeight; ParseBorderStyle receives them directly.
            this.InitCoordinate();

            this.BuildRenderingInitializer();

            // First border pass; Startup may call ParseBorder again after the position has been
            // written.
            this.ParseBorder();
            if (this.Clickable)
                this.SvgHelper.SetStyle(this.XComponent, "pointer-events", "visible");
        }

        protected virtual void Startup() {
            // Runs first, so position, matrix and opacity exist before the classes, border and
            // colours below are written.
            this.SetAttrAttr();

            this.GuiHelper.AddClass(this.DomNode, "noSelectable");
            this.GuiHelper.AddClass(this.DomNode, "viewer-style-common-object");

            if (this.Engine == EngineTypes.Ellelix) {
                this.SvgHelper.SetStyle(this.DomNode, "overflow", "visible");
            }

            // Line caps are drawn only when this second border pass does not run. Examples are a
            // Pen with no Border, or a Border whose two colours are both unavailable.
            if (this.Object.Border != null && (this.IsColorAvailable(this.Object.Border.Color) || this.IsColorAvailable(this.Object.Border.ColorEx))) {
                this.ParseBorder();
            }
            else if (this.Object.Pen != null)
            {
                this.SetLineCap(this.Object.Pen);
            }

            // Text colour needs XComponent because SetTextColor reads its element name.
            if (this.Object.Font != null && this.XComponent != null) {
                this.SetTextColor(this.Object.Font);
            }
        }

        protected virtual void SetColor(ColorExType color) {
            // Ellipses pass true as the last argument to GetColorString, together with the
            // computed size.
            bool bullseye = this.Object is EllipseType;

            var colorStr = this.SvgHelper.GetColorString(color, this.AttrSizeWidth, this.AttrSizeHeight, bullseye);
            if (this.XComponent != null) {
                this.SvgHelper.SetAttribute(this.XComponent, this.ColorPropertyName, colorStr);
            }
        }

        /// <summary>
        /// Same lookup through GuiHelper, written as a style instead of an attribute.
        /// </summary>
        protected virtual void SetCssColor(ColorExType color) {
            bool bullseye = this.Object is EllipseType;

            var colorStr = this.GuiHelper.GetColorString(color, this.AttrSizeWidth, this.AttrSizeHeight, bullseye);
            if (this.XComponent != null) {
                this.GuiHelper.SetStyle(this.XComponent, this.ColorPropertyName, colorStr);
            }
        }

        protected virtual void SetTextColor(FontType font) {
            string color;

            // FontColorEx wins over FontColor and is resolved against the object's size.
            if (font.FontColorEx != null) {
                color = this.SvgHelper.GetColorString(font.FontColorEx, this.AttrSizeWidth, this.AttrSizeHeight, this.Object is EllipseType);
            }
            else {
                color = this.SvgHelper.GetColorString(font.FontColor);
            }

            // SVG text takes the colour as its fill attribute, and nothing else is written.
            if (this.XComponent.Name.Equals("text", StringComparison.OrdinalIgnoreCase)) {
                this.SvgHelper.SetAttribute(this.XComponent, "fill", color);
                return;
            }
            else if (font.FontColor == null && font.FontColorEx != null && font.FontColorEx.Stops != null && font.FontColorEx.Stops.Count > 0) {
                // no solid color and the color extension in list all take the first color
                var colorObj = font.FontColorEx.Stops[0].Color;
                // For example, with no FontColor and stops red then blue, the text gets red.
                color = this.SvgHelper.GetColorString(colorObj);
            }

            // For a rect with a text wrapper, each child of XText's first child gets the colour.
            // The foreach casts every child to XmlElement, so those children must all be elements,
            // and a wrapper without children gets nothing.
            if (this.XComponent.Name.Equals("rect", StringComparison.OrdinalIgnoreCase) && this.XText != null) {
                var textDivWrapper = this.XText.HasChildNodes ? this.XText.FirstChild : null;
                if (textDivWrapper != null && textDivWrapper.HasChildNodes) {
                    foreach (XmlElement component in textDivWrapper.ChildNodes) {
                        this.SvgHelper.SetCssColor(component, color);
                    }
                }
            }
            else {
                // Any other component, including a rect without XText, takes the colour directly.
                this.SvgHelper.SetCssColor(this.XComponent, color);
            }
        }

        protected virtual BorderType GetBorder() {
            // An explicit Border wins; a Pen is only converted when Border is null.
            var resultBorder = this.Object.Border;
            if (this.Object.Border == null && this.Object.Pen != null) {
                // The pen style's enum name is parsed as a border style name; a name with no
                // matching BorderTypeStyle member falls back to small dash.
                var isLine = Enum.TryParse(this.Object.Pen.Style.ToString(), out BorderTypeStyle resultBorderStyle);
                if (!isLine) {
                    resultBorderStyle = BorderTypeStyle.BorderTypeSmallDash;
                }

                // The new border copies the pen's two colours and casts its width to int.
                resultBorder = new BorderType {
                    ColorEx = this.Object.Pen.ColorEx,
                    Color = this.Object.Pen.Color,
                    Width = (int)this.Object.Pen.Width,
                    Style = resultBorderStyle
                };
            }

            return resultBorder;
        }
        protected virtual void ParseBorder() {
            // With neither Border nor Pen nothing is drawn and the inflate bounds stay unset.
            if (this.Object.Border == null && this.Object.Pen == null) {
                return;
            }

            var resultBorder = this.GetBorder();

            // ParseBorderStyle turns the resolved border into style, width and colour strings,
            // given the size and whether the object is an ellipse.
            this.SvgHelper.ParseBorderStyle(resultBorder, out var borderStyle, out var borderWidth, out var borderColor, this.AttrSizeWidth, this.AttrSizeHeight, this.Object is EllipseType);
            // Regular components always get a CSS border on DomNode and return early, so the
            // white-colour rule and ParseInflate below are skipped for them.
            if (this.ComponentType == ComponentTypes.Regular) {
                this.GuiHelper.SetBorderStyle(this.DomNode, borderStyle);
                this.GuiHelper.SetBorderWidth(this.DomNode, ScreenObjectFactory.ToHtmlString(borderWidth));
                this.GuiHelper.SetBorderColor(this.DomNode, borderColor);
                return;
            }
            else {
                // For other components the style decides between an SVG stroke and a CSS border;
                // styles not listed draw nothing.
                switch (resultBorder.Style) {
                    case BorderTypeStyle.BorderTypeSmallDash:
                    case BorderTypeStyle.BorderTypeSolid:
                    case BorderTypeStyle.BorderTypeDash:
                    case BorderTypeStyle.BorderTypeDotted:
                    case BorderTypeStyle.BorderTypeDashDot:
                    case BorderTypeStyle.BorderTypeDashDotDot:
                    case BorderTypeStyle.BorderTypeLargeDash:
                    case BorderTypeStyle.BorderTypeMediumDash:
                        // Strokes go on XComponent, or on DomNode when the subclass set no
                        // component.
                        var component = this.XComponent == null ? this.DomNode : this.XComponent;
                        this.GuiHelper.SetStrokeDasharray(component, borderStyle);
                        this.GuiHelper.SetStrokeWidth(component, ScreenObjectFactory.ToHtmlString(borderWidth));
                        this.GuiHelper.SetStroke(component, borderColor);
                        break;
                    case BorderTypeStyle.BorderTypeCustom:
                    case BorderTypeStyle.BorderTypeNormal:
                    case BorderTypeStyle.BorderTypeUltraDash:
                        // These styles are drawn as a CSS border on DomNode instead of an SVG
                        // stroke. SpecialBorder makes ApplyOpacity rewrite the border colour
                        // later. The width here is read from the resolved border, which may have
                        // come from the Pen.
                        this.SpecialBorder = true;

                        // rectangle is represent by original div border and some only accepted dotted/dash
                        // so if it has this special case, It will draw the rectangle using good available border show modals.
                        this.GuiHelper.SetBorderStyle(this.DomNode, borderStyle);
                        // Unlike the stroke branch, the width here is the plain integer and does
                        // not pass through ToHtmlString.
                        this.GuiHelper.SetBorderWidth(this.DomNode, resultBorder.Width.ToString());
                        this.GuiHelper.SetBorderColor(this.DomNode, borderColor);
                        break;
                    default:
                        break;
                }
            }

            // Forcefully remove borders
            if (resultBorder.Color == null && resultBorder.ColorEx == null) {
                // This also runs after the stroke branch, where it sets a CSS border colour on
                // DomNode rather than changing the stroke.
                this.GuiHelper.SetBorderColor(this.DomNode, "rgb(255,255,255)");
            }

            // Recomputed later by SetPositionAttr from the same position.
            this.ParseInflate();
        }

        /// <summary>
        /// Half the stroke width sticks out past each edge of the shape, so the bounds grow by
        /// width/2. For example, width 3 gives a factor of 1.5, or 2 under Ellelix because it is
        /// rounded up, so left 10 becomes 8 and right 50 becomes 52.
        /// </summary>
        protected virtual void ParseInflate() {
            if (this.Object.Border == null && this.Object.Pen == null) {
                return;
            }

            // Border.Width, cast to uint, is used when a Border exists; otherwise the pen width.
            var width = this.Object.Border != null ? (uint)this.Object.Border.Width : this.Object.Pen.Width;
            this.InflateFactor = width / 2.0;

            if (this.Engine == EngineTypes.Ellelix) {
                this.InflateFactor = Math.Ceiling(this.InflateFactor.Value);
            }

            // Example: left 10, top 20, right 50, bottom 60 with factor 1.5 give 8.5, 18.5, 51.5
            // and 61.5.
            this.InflateRight = this.Object.Position.right + this.InflateFactor.Value;
            this.InflateBottom = this.Object.Position.bottom + this.InflateFactor.Value;
            this.InflateLeft = this.Object.Position.left - this.InflateFactor.Value;
            this.InflateTop = this.Object.Position.top - this.InflateFactor.Value;
        }

        protected virtual void SetAttrAttr() {
            // An empty matrix string counts as no matrix, so SetMatrix below does nothing unless
            // the zero-size rules supply the identity.
            var matrix = !string.IsNullOrEmpty(this.Object.Matrix) ? this.Object.Matrix : null;
            // Update position and transparency settings

            if (this.Engine == EngineTypes.Ellelix) {
                // Offsets start at zero so SetMatrixOrigin can read them with .Value.
                this.PositionOffsetX = 0;
                this.PositionOffsetY = 0;

                // Under Ellelix a zero-width shape gets a zero X scale so it collapses. A
                // vertical line is exempt because zero width is its real shape. An identity matrix
                // is supplied so SetMatrix still runs.
                if (this.AttrSizeWidth <= 0 && !this.IsVLine()) {
                    this.ScaleRatioX = 0;
                    this.ScaleRatioY = 1;
                    matrix = !string.IsNullOrEmpty(matrix) ? matrix : "1,0,0,1,0,0";
                }

                // When width and height are both zero and no line exemption applies, this block
                // runs last, leaving ScaleRatioX 1 and ScaleRatioY 0. A null size, as for an
                // object without Position, compares false and never collapses.
                if (this.AttrSizeHeight <= 0 && !this.IsHLine()) {
                    this.ScaleRatioY = 0;
                    this.ScaleRatioX = 1;
                    matrix = !string.IsNullOrEmpty(matrix) ? matrix : "1,0,0,1,0,0";
                }

                // Runs before SetPositionAttr, so the zero-size checks above use the sizes from
                // InitCoordinate.
                this.SetMatrix(matrix);
            }
            this.SetPositionAttr();

            // Transparency is a percentage: 25 gives opacity 0.75, and 100 or more gives 0 after
            // clamping. Zero or negative transparency writes no opacity at all.
            if (this.Object.Transparency > 0) {
                var opacity = (100.0 - this.Object.Transparency) / 100;
                if (opacity > 1) {
                    opacity = 1;
                }
                else if (opacity <= 0) {
                    opacity = 0;
                }

                this.ApplyOpacity(opacity);
            }

            // Show the element at intially or not
            if (!this.Object.Visible && this.Engine == EngineTypes.Ellelix &&
                (this.Object.AnimationsList == null || !this.Object.AnimationsList.Any(animation => animation is AnimationPositionType))) {
                // Hidden objects are hidden at start only under Ellelix, and not when any entry in
                // the animation list is an AnimationPositionType.
                this.SvgHelper.AddClass(this.DomNode, "viewer-style-common-invisible");
            }
        }

        protected virtual void SetPositionAttr() {
            // No Position leaves every coordinate unwritten, including the inflate bounds.
            if (this.Object == null || this.Object.Position == null) {
                return;
            }

            this.AttrPositionLeft = this.Object.Position.left;
            this.AttrPositionTop = this.Object.Position.top;
            // Recomputes the inflate bounds before the writes, so the Inflate hook that each
            // setter calls sees them.
            this.ParseInflate();
            // Example: left 30 and right 10 give width 0, not -20.
            this.AttrSizeWidth = Math.Max(0, this.Object.Position.right - this.Object.Position.left);
            this.AttrSizeHeight = Math.Max(0, this.Object.Position.bottom - this.Object.Position.top);

            // Each setter calls Inflate after its write, so the hook runs four times per call:
            // after top, left, width and height.
            this.SetTopAttr(this.AttrPositionTop.Value);
            this.SetLeftAttr(this.AttrPositionLeft.Value);
            this.SetSizeAttr(this.AttrSizeWidth.Value, this.AttrSizeHeight.Value);
        }

        protected virtual void SetTopAttr(double top) {
            // ToHtmlString formats the number, and the px unit is appended here.
            this.GuiHelper.SetTop(this.DomNode, ScreenObjectFactory.ToHtmlString(top) + "px");
            this.Inflate();
        }

        protected virtual void SetLeftAttr(double left) {
            this.GuiHelper.SetLeft(this.DomNode, ScreenObjectFactory.ToHtmlString(left) + "px");
            this.Inflate();
        }

        protected virtual void SetWidthAttr(double width) {
            this.GuiHelper.SetWidth(this.DomNode, ScreenObjectFactory.ToHtmlString(width) + "px");
            this.Inflate();
        }

        protected virtual void SetHeightAttr(double height) {
            this.GuiHelper.SetHeight(this.DomNode, ScreenObjectFactory.ToHtmlString(height) + "px");
            this.Inflate();
        }

        protected virtual void SetSizeAttr(double width, double height) {
            this.SetWidthAttr(width);
            this.SetHeightAttr(height);
        }

        protected virtual void ApplyOpacity(double? opacity) {
            // Opacity goes on the whole DomNode.
            this.GuiHelper.SetOpacity(this.DomNode, opacity);

            if (this.SpecialBorder) {
                // A CSS-drawn border is recoloured to grey with the same opacity value as its
                // alpha.
                this.GuiHelper.SetBorderColor(this.DomNode, "rgba(192,192,192," + opacity + ")");
            }
        }

        protected virtual bool IsColorAvailable(ColorExType color) {
            // A colour extension counts as available with a solid colour, any stops list (even an
            // empty one) or a non-zero pattern style.
            return color != null && (color.Color != null || color.Stops != null || color.PatternStyle != 0);
        }

        protected virtual bool IsColorAvailable(ColorType color) {
            return color != null;
        }

        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
        protected virtual void SetLineCap(PenType pen)
        {
            // Without a component there is nothing to attach markers to.
            if (this.XComponent == null)
            {
                return;
            }

            this.SetLineCapStyle(pen);
        }

        protected virtual bool IsHLine() {
            if (this.IsLine) {
                var line = this.Object as LineType;
                // Needs at least two points; a single point or none is never horizontal.
                if (line != null && line.Points != null && line.Points.Count > 1) {
                    var yvalue = line.Points[0].Y;
                    // Every Y must equal the first exactly; for example, Y values 5, 5 and 5.0001
                    // are not horizontal.
                    return !line.Points.Any(p => Math.Abs(p.Y - yvalue) > 0);
                }
            }

            return false;
        }

        protected virtual bool IsVLine() {
            if (this.IsLine) {
                var line = this.Object as LineType;
                if (line != null && line.Points != null && line.Points.Count > 1) {
                    var xvalue = line.Points[0].X;
                    // Same exact test on X for vertical lines.
                    return !line.Points.Any(p => Math.Abs(p.X - xvalue) > 0);
                }
            }

            return false;
        }

        protected virtual XmlElement GetWrapperNodeAttr() {
            // Target for the transform and transform-origin writes; an override moves them to
            // another element.
            return this.DomNode;
        }

        /// <summary>
        /// Hook for the third and fourth segments of the matrix string; it does nothing here.
        /// </summary>
        protected virtual void UpdateScaledMatrix(string scaleMatrix, double? scaleOrigin) { }

        #region AttrAttributeFunction
        /// <summary>
        /// Hook called after each position or size write; it does nothing here.
        /// </summary>
        protected virtual void Inflate() { } 

        /// <summary>
        /// Under Ellelix this writes transform-origin on the wrapper. With no origin given, the
        /// origin becomes the negated position. When an origin is given, the method returns without
        /// writing if the offset from the position has not changed.
        /// </summary>
        protected virtual void SetMatrixOrigin(double? currentOriginLeft = null, double? currentOriginTop = null) {
            if (this.Engine == EngineTypes.Ellelix) {
                // Without a recorded position nothing is written.
                if (this.AttrPositionLeft != null && this.AttrPositionTop != null) {
                    var attrPositionLeft = this.AttrPositionLeft.Value;
                    var attrPositionTop = this.AttrPositionTop.Value;
                    var originLeft = currentOriginLeft == null ? attrPositionLeft : currentOriginLeft.Value;
                    var originTop = currentOriginTop == null ? attrPositionTop : currentOriginTop.Value;

                    // Example: position 10 and origin argument 15 give offset 5; a later call with
                    // the same offsets returns before writing.
                    if (currentOriginLeft != null || currentOriginTop != null) {
                        var posOffsetX = ScreenObjectFactory.ToHtmlDecimal(originLeft - attrPositionLeft);
                        var posOffsetY = ScreenObjectFactory.ToHtmlDecimal(originTop - attrPositionTop);

                        if (posOffsetX == this.PositionOffsetX && this.PositionOffsetX != null &&
                            posOffsetY == this.PositionOffsetY && this.PositionOffsetY != null) {
                            return;
                        }

                        this.PositionOffsetX = posOffsetX;
                        this.PositionOffsetY = posOffsetY;
                    }

                    // A relative origin from the matrix string replaces the negated position as
                    // the base.
                    if (this.RelativeOriginX != null && this.RelativeOriginY != null) {
                        attrPositionLeft = this.RelativeOriginX.Value;
                        attrPositionTop = this.RelativeOriginY.Value;
                    }
                    else {
                        attrPositionLeft = -1 * attrPositionLeft;
                        attrPositionTop = -1 * attrPositionTop;
                    }

                    // Example: position 10,20 with zero offsets and no relative origin gives
                    // origin -10px -20px. Adding 0.0 turns a negative zero, as from negating
                    // position 0, into a positive zero.
                    this.ActualOriginX = ScreenObjectFactory.ToHtmlDecimal(attrPositionLeft - this.PositionOffsetX.Value + 0.0);
                    this.ActualOriginY = ScreenObjectFactory.ToHtmlDecimal(attrPositionTop - this.PositionOffsetY.Value + 0.0);

                    this.GuiHelper.ApplyOrigin(this.GetWrapperNodeAttr(), ScreenObjectFactory.ToHtmlString(this.ActualOriginX.Value) + "px", ScreenObjectFactory.ToHtmlString(this.ActualOriginY.Value) + "px");
                }
            }
        }

        protected virtual void ApplyMatrix(string strMatrix, double? originX, double? originY, bool useNewMatrix = false) {
            var matrix = strMatrix.Replace(" ", string.Empty);

            // Scale ratios exist only for collapsed zero-size shapes, so the scale is folded into
            // the matrix. When useNewMatrix is false, null is passed and the stored Matrix is
            // used.
            if (this.ScaleRatioX != null && this.ScaleRatioY != null) {
                this.ApplyAdditionalScaleOnMatrix(this.ScaleRatioX.Value, this.ScaleRatioY.Value, useNewMatrix ? matrix : null);
            }
            else {
                // Otherwise the matrix is written as a single matrix(...) transform on the
                // wrapper.
                this.GuiHelper.ApplyTransform(this.GetWrapperNodeAttr(),
                    new List<string[]> { new[] { "matrix", "(" + strMatrix + ")" } }
                );
            }
        }

        /// <summary>
        /// The transform is written only for groups, for a matrix other than the exact text
        /// 1,0,0,1,0,0, or for a zero-size shape that is not an exempt line. For example, an
        /// identity matrix on a 100 by 50 rectangle writes nothing, but the same matrix on a
        /// zero-width rectangle is applied with its collapsing scale.
        /// </summary>
        protected virtual void SetMatrix(string matrixString) {
            // Null or empty input does nothing, so no origin is written either.
            if (!string.IsNullOrEmpty(matrixString)) {
                matrixString = matrixString.Replace(" ", string.Empty);


                // The string holds up to four segments separated by '|': six matrix numbers, an
                // origin pair, a scale segment and a scale origin, for example 1,0,0,1,5,5|10,20.
                var arrayMatrix = matrixString.Split('|');
                double? newOriginX = null, newOriginY = null;

                // Second argument is actual origin in the form of "origin_x,origin_Y"
                if (arrayMatrix.Length > 1) {
                    var arrayOrigin = arrayMatrix[1].Split(',');
                    if (arrayOrigin.Length > 1) {
                        // Origins are parsed with EnglishCulture, so the decimal separator is a
                        // dot; double.Parse throws on text that is not a number.
                        this.RelativeOriginX = ScreenObjectFactory.ToHtmlDecimal(double.Parse(arrayOrigin[0], ScreenObjectFactory.EnglishCulture));
                        this.RelativeOriginY = ScreenObjectFactory.ToHtmlDecimal(double.Parse(arrayOrigin[1], ScreenObjectFactory.EnglishCulture));
                        newOriginX = this.RelativeOriginX;
                        newOriginY = this.RelativeOriginY;
                    }
                }

                // Third argument is scaling factors that can negligible
                // This can be made by using svg matrix in the first part of the string
                // Apply this to our Custom Matrix
                if (arrayMatrix.Length > 2) {
                    // The fourth segment is parsed only when present; otherwise the hook gets
                    // null.
                    this.UpdateScaledMatrix(arrayMatrix[2], arrayMatrix.Length > 3 ? double.Parse(arrayMatrix[3], ScreenObjectFactory.EnglishCulture) : (double?)null);
                }

                // Matrix stored: this matrix will update the scaled matrix that represents the
                // actual object matrix uppon any relocation-deletion-adding of potential points
                // of the line object
                this.Matrix = arrayMatrix[0].Replace(" ", string.Empty);

                // Object matrix will depend on the attribute line: in groups case is mandatory
                // to apply the group scaling from the first moment:
                if (this.Object is GroupType ||
                        (!string.IsNullOrEmpty(this.Matrix) && this.Matrix != "1,0,0,1,0,0") ||
                        (this.AttrSizeWidth <= 0 && !this.IsVLine()) ||
                        (this.AttrSizeHeight <= 0 && !this.IsHLine())) {
                    // Applying matrix doesn't depends on the 'left' and 'top' context
                    // attributes (as matrix shift by default): If the rendering
                    // matrix has worked on 'left' and 'top' attributes is because
                    // Version 9.0 utilized specific comands for resizing the component
                    // with 'width' and 'height'.
                    // Here we are applying matrix as a transform and not a width/height
                    // attribute: so the origin changes to [0,0]
                    this.SetMatrixOrigin();

                    // Apply the matrix as a transform of the GetWrapperNodeAttr() component
                    this.ApplyMatrix(this.Matrix, newOriginX, newOriginY);
                }
            }
        }

        protected virtual double[] GetCurrentMatrix(bool? isAllowScaleZero, string actualMatrix) {
            // An explicit matrix string wins over the stored Matrix.
            var curMatrix = !string.IsNullOrEmpty(actualMatrix) ? actualMatrix : this.Matrix;
            var curMatrixArr = new double[6];
            if (!string.IsNullOrEmpty(curMatrix)) {
                var arrayString = curMatrix.Split(',');
                // Fewer than six comma-separated numbers fall back to identity; with no matrix
                // text at all the array stays six zeros.
                if (arrayString.Length >= 6) {
                    for (var i = 0; i < arrayString.Length; i++) {
                        curMatrixArr[i] = double.Parse(arrayString[i], ScreenObjectFactory.EnglishCulture);
                    }
                }
                else {
                    curMatrixArr = null;
                }
            }

            if (curMatrixArr == null) {
                curMatrixArr = new double[] { 1, 0, 0, 1, 0, 0 };
            }

            // Only an explicit false replaces a zero X or Y scale with 1, while null keeps zeros.
            // For example, 0,0,0,0,5,5 with false gives 1,0,0,1,5,5.
            if (curMatrixArr[0] == 0 && isAllowScaleZero == false) {
                curMatrixArr[0] = 1;
            }
            if (curMatrixArr[3] == 0 && isAllowScaleZero == false) {
                curMatrixArr[3] = 1;
            }

            return curMatrixArr;
        }
        #endregion AttrAttributeFunction

        protected virtual void SetLetterSpacing(XmlElement component, string paramMinLetterSpace = null) {
            var letter_spacing = string.Empty;
            // Spacing depends on font size: size 8 gets the minimum, 16 and above its negative
            // such as -0.3, and every other positive size an empty value.
            var minLetterSpace = "0.3";

            if (!string.IsNullOrEmpty(paramMinLetterSpace)) {
                minLetterSpace = paramMinLetterSpace;
            }

            if (this.Object.Font != null && this.Object.Font.SizeInPoints > 0) {
                if (this.Object.Font.SizeInPoints == 8) {
                    letter_spacing = minLetterSpace;
                }
                else if (this.Object.Font.SizeInPoints >= 16) {
                    letter_spacing = "-" + minLetterSpace;
                }

                // Italic 8-point text uses the minimum minus 0.03, about 0.27 with the default.
                if (this.Object.Font.Style.ToString().IndexOf("italic", 0, StringComparison.OrdinalIgnoreCase) > -1 && this.Object.Font.SizeInPoints == 8) {
                    letter_spacing = ((double.Parse(minLetterSpace, ScreenObjectFactory.EnglishCulture)) - 0.03).ToString(ScreenObjectFactory.EnglishCulture);
                }

                // Written only for a positive font size; an empty spacing gives the value px
                // alone.
                this.GuiHelper.SetAttribute(component, "letter-spacing", letter_spacing + "px");
            }
        }
        #endregion Protected virtual methods

        #region PrivateMethods
        private void ApplyAdditionalScaleOnMatrix(double scaleX, double scaleY, string newMatrix) {
            // Without a stored Matrix nothing is written, even when scale ratios are set.
            if (!string.IsNullOrEmpty(this.Matrix)) {
                var curMatrixArr = this.GetCurrentMatrix(null, newMatrix);
                if (curMatrixArr == null) {
                    return;
                }

                var addMatrix = this.CalculateAdditionalMatrix(curMatrixArr, scaleX, scaleY);
                var newMatrixStr = string.Empty;
                // The six numbers are joined with commas in matrix order.
                for (var i = 0; i < addMatrix.Length; i++) {
                    newMatrixStr += ScreenObjectFactory.ToHtmlString(addMatrix[i]);
                    if (i < addMatrix.Length - 1) {
                        newMatrixStr += ",";
                    }
                }

                this.GuiHelper.ApplyTransform(this.GetWrapperNodeAttr(),
                    new List<string[]> { new[] { "matrix", "(" + newMatrixStr + ")" } }
                );
            }
        }

        private double[] CalculateAdditionalMatrix(double[] curMatrixArr, double scaleX, double scaleY) {
            var origin = this.GetCurrentMatrixOrigin();

            var inflateFactor = this.InflateFactor ?? 0;
            // The scale is anchored at the negated origin shifted by the inflate factor. A point
            // stays fixed when its offset is multiplied by one minus the scale. Example: origin
            // -10, inflate 1 and scaleX 0 give offsetX 11, while scaleY 1 gives offsetY 0.
            var offsetX = (-1 * origin[0]) + inflateFactor;
            var offsetY = (-1 * origin[1]) + inflateFactor;

            offsetX *= (1 - scaleX);
            offsetY *= (1 - scaleY);

            // The scale matrix is the first argument to MultiplyMatrix and the current matrix is
            // the second.
            return this.SvgHelper.MultiplyMatrix(new double[] { scaleX, 0, 0, scaleY, offsetX, offsetY }, curMatrixArr);
        }

        private double[] GetCurrentMatrixOrigin() {
            // The last written origin wins, then the relative origin from the matrix string, then
            // the object's top-left corner.
            if (this.ActualOriginX != null && this.ActualOriginY != null) {
                return new double[] { this.ActualOriginX.Value, this.ActualOriginY.Value };
            }
            if (this.RelativeOriginX != null && this.RelativeOriginY != null) {
                return new double[] { this.RelativeOriginX.Value, this.RelativeOriginY.Value };
            }
            return new double[] { this.Object.Position.left, this.Object.Position.top };
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private bool SetLineCapStyle(PenType pen)
        {
            if (this.XComponent == null)
            {
                return false;
            }

            // A cap counts only when it has an anchor type and its size, cast to int, is positive.
            var lineCapStart = pen.StartCapType != LineCapTypeStyle.LineCapNoAnchor && (int)pen.StartCapSize > 0;
            var lineCapEnd = pen.EndCapType != LineCapTypeStyle.LineCapNoAnchor && (int)pen.EndCapSize > 0;

            if (!lineCapStart && !lineCapEnd)
            {
                return false;
            }

            XmlElement newChild = null;
            // A DomNode that is not svg gets a nested svg element for the markers; an svg DomNode
            // gets a g group instead.
            if (!this.DomNode.Name.Equals("svg", StringComparison.OrdinalIgnoreCase))
            {
                // Elements come from SvgHelper.Document. XmlNode.AppendChild throws for a node
                // created by another XmlDocument, so this must be the document the template was
                // imported into.
                newChild = this.SvgHelper.Document.CreateElement("svg");
            }
            else
            {
                newChild = this.SvgHelper.Document.CreateElement("g");
            }
            var element = this.SvgHelper.Document.CreateElement("defs");

            this.SvgHelper.SetAttribute(element, "id", "_CapsDef");

            var startColor = pen.Color;
            var endColor = pen.Color;

            if (lineCapStart)
            {
                // The start cap takes the first gradient stop when the pen has any, and the end
                // cap takes the last; otherwise both use Pen.Color.
                startColor = pen.ColorEx != null && pen.ColorEx.Stops != null && pen.ColorEx.Stops.Count > 0 ? pen.ColorEx.Stops[0].Color : startColor;
                var id = string.Empty;
                // The marker name is the cap type's enum name plus Start or End; GetLineCapDom
                // returns the id that the url(#id) reference points at.
                var markerStart = this.SvgHelper.GetLineCapDom(pen.StartCapType.ToString() + "Start", startColor, pen.StartCapSize, pen.Width, out id);
                this.SvgHelper.SetAttribute(this.XComponent, "marker-start", "url(#" + id + ")");

                element.AppendChild(markerStart);
            }

            if (lineCapEnd)
            {
                endColor = pen.ColorEx != null && pen.ColorEx.Stops != null && pen.ColorEx.Stops.Count > 0 ? pen.ColorEx.Stops[pen.ColorEx.Stops.Count - 1].Color : endColor;
                var id = string.Empty;
                var markerEnd = this.SvgHelper.GetLineCapDom(pen.EndCapType.ToString() + "End", endColor, pen.EndCapSize, pen.Width, out id);
                this.SvgHelper.SetAttribute(this.XComponent, "marker-end", "url(#" + id + ")");

                element.AppendChild(markerEnd);
            }

            newChild.AppendChild(element);
            // The defs holder is appended inside DomNode, so it is returned as part of the
            // template.
            this.DomNode.AppendChild(newChild);

            return true;
        }

        private void InitCoordinate() {

            // Same guard and arithmetic as SetPositionAttr, but nothing is written; BuildRendering
            // needs the sizes before the border is drawn.
            if (this.Object == null || this.Object.Position == null) {
                return;
            }

            this.AttrPositionLeft = this.Object.Position.left;
            this.AttrPositionTop = this.Object.Position.top;
            this.AttrSizeWidth = Math.Max(0, this.Object.Position.right - this.Object.Position.left);
            this.AttrSizeHeight = Math.Max(0, this.Object.Position.bottom - this.Object.Position.top);
        }

        #endregion PrivateMethods
    }
}
