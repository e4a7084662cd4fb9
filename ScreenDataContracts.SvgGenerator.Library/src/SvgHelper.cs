/*
 * Builds pieces of SVG and HTML markup inside one XmlDocument. It turns color descriptions into
 * CSS color strings, or into URL(#id) references to gradient and pattern elements that it adds to
 * a shared defs block. It also builds line-cap marker elements, turns border styles into dash
 * arrays, and edits style and attribute values. Gradient and pattern elements are deduplicated
 * through a case-insensitive map from a text key of every color field to a generated id, so equal
 * inputs reuse one definition. Style and attribute edits made without the direct-write flag stay
 * in per-element dictionaries and reach the DOM only when WriteAllCachedStylesAttributes runs, so
 * that call has to come after all edits.
 */
#define CODE_ANALYSIS

namespace ScreenDataContracts.SvgGenerator.Library
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Instances form a group through referenceHelper: a helper built from another shares its
    /// document, caches, locks, defs block and color-id map, so state set through one is seen by
    /// all. Most setters are virtual, so a subclass can change how a single property is written
    /// while the caching in SetStyle and SetAttribute stays shared.
    /// </summary>
    internal class SvgHelper
    {
        /// <summary>
        /// Set only by OverrideMappings. When it is non-null, ContainerDefSvg, ColorId and Document
        /// read the referenced helper's fields instead of this one's, so that helper owns the defs
        /// block and the color-id map for the whole group.
        /// </summary>
        private SvgHelper referenceHelper;
        /// <summary>
        /// Every element is created in this document; for a helper built from another it is the
        /// same document object.
        /// </summary>
        private XmlDocument doc;
        /// <summary>
        /// The defs element under a generated svg root. It stays null until FindColorStopsId first
        /// reserves a new id, which creates both elements.
        /// </summary>
        private XmlElement containerDefSvg;
        /// <summary>
        /// Maps a key from GetColorKey to a generated element id. It is null after both
        /// constructors and is created lazily under colorIdLock with a case-insensitive comparer.
        /// </summary>
        private Dictionary<string, string> colorId;
        /// <summary>
        /// Per-element cache of style properties, keyed by the name passed to SetStyle. It is
        /// seeded from the element's style attribute on first use, then flushed and cleared by
        /// WriteAllCachedStylesAttributes.
        /// </summary>
        private Dictionary<XmlElement, Dictionary<string, string>> stylesMapping;
        /// <summary>
        /// Per-element cache of attribute values written through SetAttribute without
        /// writeDirectly. GetAttribute reads it before the DOM, and the values reach the element
        /// only when WriteAllCachedStylesAttributes runs.
        /// </summary>
        private Dictionary<XmlElement, Dictionary<string, string>> attributesMapping;
        /// <summary>
        /// Guards both stylesMapping and attributesMapping. The same object is handed to helpers
        /// built from this one, so the whole group locks on it together.
        /// </summary>
        private object styleIdMappingLock;
        /// <summary>
        /// Guards lookup and insertion in the color-id map and the lazy creation of the defs block
        /// in FindColorStopsId.
        /// </summary>
        private object colorIdLock;

        /// <summary>
        /// Delegation goes only one level: for a helper built from another, this reads that
        /// helper's field directly, not its property. It returns null until the first new gradient
        /// or pattern id is reserved.
        /// </summary>
        public XmlElement ContainerDefSvg
        {
            get
            {
                return referenceHelper == null ? containerDefSvg : referenceHelper.containerDefSvg;
            }
        }

        /// <summary>
        /// GetTwoColorGradientString uses this to release a reserved key. It can be null before the
        /// owning helper's first FindColorStopsId call.
        /// </summary>
        protected virtual Dictionary<string, string> ColorId
        {
            get
            {
                return referenceHelper == null ? colorId : referenceHelper.colorId;
            }
        }

        /// <summary>
        /// OverrideMappings also copies doc, so both branches give the same object unless a
        /// subclass overrides this property.
        /// </summary>
        public virtual XmlDocument Document
        {
            get
            {
                return referenceHelper == null ? doc : referenceHelper.doc;
            }
        }

        /// <summary>
        /// Starts with empty style and attribute caches and fresh lock objects. colorId and the
        /// defs container stay null until the first gradient or pattern is needed.
        /// </summary>
        public SvgHelper(XmlDocument doc)
        {
            this.doc = doc;
            this.stylesMapping = new Dictionary<XmlElement, Dictionary<string, string>>();
            this.attributesMapping = new Dictionary<XmlElement, Dictionary<string, string>>();
            this.styleIdMappingLock = new object();
            this.colorIdLock = new object();
        }

        /// <summary>
        /// Joins the group of referenceHelper. A null argument throws inside OverrideMappings when
        /// it reads referenceHelper.doc.
        /// </summary>
        public SvgHelper(SvgHelper referenceHelper)
        {
            this.OverrideMappings(referenceHelper);
        }

        /// <summary>
        /// Copies references, not contents, so later additions through either helper land in the
        /// same dictionaries. colorId and containerDefSvg are not copied here. They are read
        /// through the property fallbacks or adopted lazily in FindColorStopsId, which covers a
        /// referenced helper that has not created them yet. Being protected, this lets a subclass
        /// rebind an existing helper to another group.
        /// </summary>
        protected void OverrideMappings(SvgHelper referenceHelper)
        {
            this.referenceHelper = referenceHelper;
            this.doc = referenceHelper.doc;
            this.stylesMapping = referenceHelper.stylesMapping;
            this.attributesMapping = referenceHelper.attributesMapping;
            this.styleIdMappingLock = referenceHelper.styleIdMappingLock;
            this.colorIdLock = referenceHelper.colorIdLock;
        }

        /// <summary>
        /// A null color gives an empty string, which SetColor and SetBackgroundColor treat as
        /// nothing to set. A missing alpha, or an alpha of 1 or more, gives the rgb form. For
        /// example red 10, green 20, blue 30 with alpha 1 gives rgb(10,20,30).
        /// </summary>
        public string GetColorString(ColorType color)
        {
            if (color == null)
            {
                return string.Empty;
            }
            if (color.Alpha == null || color.Alpha >= 1)
            {
                return GetColorRgbString(color);
            }
            // Only an alpha below 1 reaches this line; it is appended as the fourth component,
            // formatted with ToHtmlString.
            return "rgba(" + color.Red + "," + color.Green + "," + color.Blue + "," + color.Alpha.Value.ToHtmlString() + ")";
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public string GetColorRgbString(ColorType color)
        {
            return "rgb(" + color.Red + "," + color.Green + "," + color.Blue + ")";
        }

        /// <summary>
        /// The order of the tests decides the result. None and Solid win over everything. The stop
        /// styles come before PatternStyle, so a stop style with a pattern set still yields a
        /// gradient. Patterns are checked only for the remaining styles, then two-color gradients,
        /// and only if those fail does the plain Color string come back. The size and override
        /// arguments are used only on the stop-gradient path.
        /// </summary>
        public string GetColorString(ColorExType color, double? width = null, double? height = null, bool? useRelative = null, double? roverride = null, double? centerxOverride = null, double? centeryOverride = null, double? penSize = null)
        {
            if (color.Style == ColorGradientStyle.None)
            {
                // The None style yields the CSS keyword even if Color is set.
                return "transparent";
            }
            if (color.Style == ColorGradientStyle.Solid)
            {
                return GetColorString(color.Color);
            }
            if (color.Style == ColorGradientStyle.LinearStops || color.Style == ColorGradientStyle.RadialStops)
            {
                return GetColorStopsString(color, width, height, useRelative, roverride, centerxOverride, centeryOverride, penSize);
            }
            if (color.PatternStyle != PatternStyle.None)
            {
                return GetColorPatternString(color);
            }
            // Null here means no gradient element could be built for this style and its reserved
            // id was released, so the plain Color string is the fallback.
            string twoColorGradient = GetTwoColorGradientString(color);
            if (!string.IsNullOrEmpty(twoColorGradient))
            {
                return twoColorGradient;
            }
            return GetColorString(color.Color);
        }

        /// <summary>
        /// The key is built without size arguments, so every shape that uses the same two-color
        /// definition shares one element.
        /// </summary>
        public string GetTwoColorGradientString(ColorExType color)
        {
            bool isNew;
            // The id is reserved before the element is built. When creation returns null the
            // caller gets null, and the key is released again.
            var colorRef = FindColorStopsId(color, out isNew);
            // isNew false means an element already exists for this key, so creation is attempted
            // only for a freshly reserved id.
            if (!isNew || (isNew && CreateTwoColorGradientSvgDom(color, colorRef)))
            {
                return "URL(#" + colorRef + ")";
            }
            lock (this.colorIdLock)
            {
                // GetColorKey with no size arguments gives the same key that FindColorStopsId
                // built above, because both leave the size segments empty.
                this.ColorId.Remove(GetColorKey(color));
            }
            return null;
        }

        /// <summary>
        /// Only RadialColor1 and RadialColor2 go radial. Every other style is tried as linear,
        /// where the text of the style's name decides whether an element is made.
        /// </summary>
        private bool CreateTwoColorGradientSvgDom(ColorExType color, string id)
        {
            XmlElement node;
            if (color.Style == ColorGradientStyle.RadialColor1 || color.Style == ColorGradientStyle.RadialColor2)
            {
                node = CreateTwoColorRadialGradientSvg(color, id);
            }
            else
            {
                node = CreateTwoColorLinearGradientSvg(color, id);
            }
            return node != null;
        }

        public string GetColorStopsString(ColorExType color, double? width = null, double? height = null, bool? useRelative = null, double? roverride = null, double? centerxOverride = null, double? centeryOverride = null, double? penSize = null)
        {
            bool isNew;
            // isLinearStop is true for both LinearStops and RadialStops. For these styles the size
            // and override arguments join the key, so the same stops drawn at 100×50 and at 200×50
            // get separate elements with their own coordinates. Any other style leaves them out of
            // the key but still passes them to CreateStopColorSvgDom.
            bool isLinearStop = color.Style == ColorGradientStyle.LinearStops || color.Style == ColorGradientStyle.RadialStops;
            string colorRef = FindColorStopsId(color, out isNew, isLinearStop ? width : null, isLinearStop ? height : null, isLinearStop ? useRelative : null, isLinearStop ? roverride : null, isLinearStop ? centerxOverride : null, isLinearStop ? centeryOverride : null, isLinearStop ? penSize : null);
            // The element is built only on first use of a key; later calls reuse the id without
            // touching its attributes.
            if (isNew)
            {
                CreateStopColorSvgDom(color, colorRef, width, height, useRelative, roverride, centerxOverride, centeryOverride, penSize);
            }
            return "URL(#" + colorRef + ")";
        }

        /// <summary>
        /// The key includes ForeColor, BackgroundColor, Angle and PatternStyle, so a change in any
        /// of them produces a new pattern element. Sizes play no part.
        /// </summary>
        public string GetColorPatternString(ColorExType color)
        {
            bool isNew;
            var colorRef = FindColorStopsId(color, out isNew);
            if (isNew)
            {
                CreatePatternColorSvgDom(color, colorRef);
            }
            return "URL(#" + colorRef + ")";
        }

        /// <summary>
        /// Builds a linearGradient only for LinearStops and a radialGradient for every other style.
        /// With stops, they are sorted by offset and UpdateColorStops sets the coordinates. With no
        /// stops but both Color and End set, a two-stop gradient without coordinates is made. If
        /// neither holds, an element carrying only its id is still appended. Every attribute is
        /// written directly, so the element is complete without waiting for the flush.
        /// </summary>
        public void CreateStopColorSvgDom(ColorExType color, string id, double? width = null, double? height = null, bool? useRelative =null, double? roverride = null, double? centerxOverride = null, double? centeryOverride = null, double? penSize = null)
        {
            const string Linear = "linearGradient", Radial = "radialGradient";
            bool isLinear = color.Style == ColorGradientStyle.LinearStops;
            var gradientNode = doc.CreateElement(isLinear ? Linear : Radial);
            gradientNode.SetAttribute("id", id);
            // OrderBy is stable, so stops with equal offsets keep their input order. The sequence
            // is lazy and is enumerated once by Count and again by the loop.
            var orderedStops = color.Stops == null ? null : color.Stops.OrderBy(stop => stop.Offset);

            XmlElement stopNode;
            if (orderedStops != null && orderedStops.Count() > 0)
            {
                // Multi-color Gradient
                foreach (var stop in orderedStops)
                {
                    // Each stop element is appended before its attributes are set; since those are
                    // direct writes, the order does not change the output.
                    stopNode = doc.CreateElement("stop");
                    gradientNode.AppendChild(stopNode);
                    // Offsets are fractions scaled to whole percent by truncation: 0.255 becomes
                    // 25% and 0.999 becomes 99%.
                    this.SetAttribute(stopNode, "offset", ((int)(stop.Offset * 100)) + "%", true);
                    this.SetAttribute(stopNode, "stop-color", GetColorRgbString(stop.Color), true);
                    // Alpha is split off into stop-opacity and written only when it is below 1;
                    // stop-color always carries the opaque rgb form.
                    if (stop.Color.Alpha != null && stop.Color.Alpha < 1)
                    {
                        this.SetAttribute(stopNode, "stop-opacity", stop.Color.Alpha.Value.ToHtmlString(), true);
                    }
                }
                // Within this branch Stops is non-empty, so UpdateColorStops always passes its
                // early return here.
                this.UpdateColorStops(gradientNode, color, width, height, useRelative, roverride, centerxOverride, centeryOverride, penSize);
            }
            else if (color.Color != null && color.End != null)
            {
                // Two-color Gradient
                var stopNode1 = doc.CreateElement("stop");
                var stopNode2 = doc.CreateElement("stop");
                // Color goes to 0% and End to 100%, each with a stop-opacity only when its alpha
                // is below 1. No coordinates are set, so renderer defaults apply.
                this.SetAttribute(stopNode1, "offset", "0%", true);
                this.SetAttribute(stopNode1, "stop-color", GetColorRgbString(color.Color), true);
                if (color.Color.Alpha != null && color.Color.Alpha < 1)
                {
                    this.SetAttribute(stopNode1, "stop-opacity", color.Color.Alpha.Value.ToHtmlString(), true);
                }
                this.SetAttribute(stopNode2, "offset", "100%", true);
                this.SetAttribute(stopNode2, "stop-color", GetColorRgbString(color.End), true);
                if (color.End.Alpha != null && color.End.Alpha < 1)
                {
                    this.SetAttribute(stopNode2, "stop-opacity", color.End.Alpha.Value.ToHtmlString(), true);
                }
                gradientNode.AppendChild(stopNode1);
                gradientNode.AppendChild(stopNode2);
            }
            // The gradient is appended only after its stops are filled. ContainerDefSvg is
            // non-null here because FindColorStopsId creates it whenever it hands out a new id.
            ContainerDefSvg.AppendChild(gradientNode);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
        public void UpdateColorStops(XmlElement gradient, ColorExType color, double? width = null, double? height = null, bool? useRelative = null, double? roverride = null, double? centerxOverride = null, double? centeryOverride = null, double? penSize = null)
        {
            if (color.Stops == null || color.Stops.Count <= 0)
            {
                return;
            }
            string tag = gradient.Name;
            // True only when the End color's string form equals this exact text, ignoring case. It
            // selects the radial branch with the 70% default radius.
            bool transparentEnd = color.End != null && string.Equals("rgba(0,0,0,8.8E-05)", this.GetColorString(color.End), StringComparison.OrdinalIgnoreCase);
            bool useDefaultSize = false;
            // Each missing or non-positive dimension falls back to penSize. For example, width
            // null, height 30 and penSize 4 give w 4, h 30 and useDefaultSize true. Without
            // penSize the dimension stays as given, or 0 when null.
            double w = width.HasValue ? width.Value : 0;
            double h = height.HasValue ? height.Value : 0;
            if (!width.HasValue || width.Value <= 0)
            {
                if (penSize.HasValue)
                {
                    w = penSize.Value;
                    useDefaultSize = true;
                }
            }
            if (!height.HasValue || height.Value <= 0)
            {
                if (penSize.HasValue)
                {
                    h = penSize.Value;
                    useDefaultSize = true;
                }
            }
            if (tag == "linearGradient")
            {
                double angle = color.Angle.HasValue ? color.Angle.Value : 0;
                // The remainder keeps the sign: 450 becomes 90, and -30 stays -30, which falls
                // into the first sign branch below.
                angle = angle % 360;
                double aradias = Math.PI * angle / 180;
                double x1, y1, x2, y2, xf;
                int signx, signy;
                signx = signy = 1;
                // Only the magnitude of the tangent is used; the quadrant comes from the sign
                // choices that follow.
                double atanAngle = Math.Abs(Math.Tan(aradias));
                xf = 0.5 * w;
                double offset = 0;
                // Signs by range: below 90 both are -1; from 90 to under 180 only signy is -1;
                // from 180 to under 270 both are +1; from 270 up only signx is -1. The start point
                // is the center plus sign times half-extent and the end point the center minus it,
                // so the signs pick the starting corner.
                if (angle < 90)
                {
                    signx = -1;
                    signy = -1;
                }
                else if (angle >= 90 && angle < 180)
                {
                    signy = -1;
                }
                else if (!(angle >= 180 && angle < 270))
                {
                    signx = -1;
                }

                // Absolute coordinates inside a square of side max(w,h), centered on the w×h box.
                // Example: w = h = 4 from penSize, angle 0. Then maxV is 4, both offsets 0, xf 2,
                // and tan 0 gives offset 0. The result is x1 0, x2 4, y1 = y2 = 2, a horizontal
                // line through the middle.
                if (useDefaultSize)
                {
                    double maxV = Math.Max(w, h);
                    double offsetX = 0.5 * (w - maxV);
                    double offsetY = 0.5 * (h - maxV);
                    xf = 0.5 * maxV;
                    offset = xf * atanAngle;
                    // When the vertical half-extent xf·tan would pass half the square, it is
                    // capped and xf shrinks to match, keeping the line inside. Near 90° the
                    // tangent is huge, so xf becomes almost 0 and the line nearly vertical.
                    if (offset > 0.5 * maxV)
                    {
                        offset = 0.5 * maxV;
                        xf = offset / atanAngle;
                    }
                    x1 = offsetX + 0.5 * maxV + signx * xf;
                    x2 = offsetX + 0.5 * maxV - signx * xf;
                    y1 = offsetY + 0.5 * maxV + signy * offset;
                    y2 = offsetY + 0.5 * maxV - signy * offset;

                    SetAttribute(gradient, "gradientUnits", "userSpaceOnUse", true);
                    SetAttribute(gradient, "x1", x1.ToHtmlString(), true);
                    SetAttribute(gradient, "y1", y1.ToHtmlString(), true);
                    SetAttribute(gradient, "x2", x2.ToHtmlString(), true);
                    SetAttribute(gradient, "y2", y2.ToHtmlString(), true);
                }
                else
                {
                    // Percentage branch in bounding-box units. Example: w 200, h 100, angle 30.
                    // offset is 50 and xf is 50·0.577 = 28.87, under 100, so no clamp. Then x2
                    // becomes 50/100·100 = 50, offset 28.87/200·100 = 14.43, and xf 50. With both
                    // signs -1 this gives x1 0%, x2 100%, y1 35.57%, y2 64.43%. Angle 0 gives
                    // 0%,50% to 100%,50%.
                    offset = 0.5 * h;
                    xf = offset * atanAngle;
                    if (xf > 0.5 * w)
                    {
                        xf = 0.5 * w;
                        offset = xf / atanAngle;
                    }
                    // x2 serves as a temporary here. The percentage taken from the vertical
                    // half-extent ends up in xf and drives x, while the one taken from the
                    // horizontal half-extent ends up in offset and drives y.
                    x2 = offset / h * 100;
                    offset = xf / w * 100;
                    xf = x2;
                    x1 = 50;
                    x2 = 50;
                    y1 = 50;
                    y2 = 50;
                    x1 = x1 + signx * xf;
                    x2 = x2 - signx * xf;
                    y1 = y1 + signy * offset;
                    y2 = y2 - signy * offset;

                    SetAttribute(gradient, "gradientUnits", "objectBoundingBox", true);
                    SetAttribute(gradient, "x1", x1.ToHtmlString() + "%", true);
                    SetAttribute(gradient, "y1", y1.ToHtmlString() + "%", true);
                    SetAttribute(gradient, "x2", x2.ToHtmlString() + "%", true);
                    SetAttribute(gradient, "y2", y2.ToHtmlString() + "%", true);
                }
            } // End LinearGradient
            else if (tag == "radialGradient")
            {
                // The focus displacement starts from CX and CY; a missing value counts as 0, which
                // puts the focus on the center.
                double x1 = color.CX.HasValue ? color.CX.Value : 0;
                double y1 = color.CY.HasValue ? color.CY.Value : 0;
                double distance;
                // In relative mode, CX and CY are compared against a radius of 0.5: distance is
                // their squared length divided by 0.25. Above 1 both are divided by it. For
                // example CX = CY = 0.5 gives distance 2, so both become 0.25.
                if (useRelative.HasValue && useRelative.Value)
                {
                    distance = (x1 * x1 / 0.25) + (y1 * y1 / 0.25);
                    if (distance > 1.0)
                    {
                        x1 = x1 / distance;
                        y1 = y1 / distance;
                    }
                }

                // Bounding-box units with r written as 70% unless roverride replaces it. cx and cy
                // are written only when overrides exist; otherwise they are left out. Without an
                // override the local r stays 50, so the focus is cx + x1·100: x1 0.25 with no
                // overrides gives fx 75%.
                if (transparentEnd)
                {
                    double r, cx, cy;
                    r = 50; cx = 50; cy = 50;
                    SetAttribute(gradient, "gradientUnits", "objectBoundingBox", true);
                    SetAttribute(gradient, "r", "70%", true);
                    if (roverride.HasValue)
                    {
                        SetAttribute(gradient, "r", roverride.Value.ToHtmlString() + "%", true);
                        r = roverride.Value;
                    }
                    if (centerxOverride.HasValue)
                    {
                        SetAttribute(gradient, "cx", centerxOverride.Value.ToHtmlString() + "%", true);
                        cx = centerxOverride.Value;
                    }
                    if (centeryOverride.HasValue)
                    {
                        SetAttribute(gradient, "cy", centeryOverride.Value.ToHtmlString() + "%", true);
                        cy = centeryOverride.Value;
                    }
                    x1 = cx + x1 * 2 * r;
                    y1 = cy + y1 * 2 * r;
                    SetAttribute(gradient, "fx", x1.ToHtmlString() + "%", true);
                    SetAttribute(gradient, "fy", y1.ToHtmlString() + "%", true);
                }
                else
                {
                    double r, cx, cy;
                    if (useRelative.HasValue && useRelative.Value)
                    {
                        // The radius is written as r times factor: 50·1.2 = 60% by default, or the
                        // override unchanged. The focus still uses r without the factor, so x1
                        // 0.25 gives fx 75%.
                        SetAttribute(gradient, "gradientUnits", "objectBoundingBox", true);
                        r = 50; cx = 50; cy = 50;
                        double factor = 1.2;
                        if (roverride.HasValue)
                        {
                            r = roverride.Value;
                            factor = 1.0;
                        }
                        SetAttribute(gradient, "r", (r * factor).ToHtmlString() + "%", true);
                        if (centerxOverride.HasValue)
                        {
                            SetAttribute(gradient, "cx", centerxOverride.Value.ToHtmlString() + "%", true);
                            cx = centerxOverride.Value;
                        }
                        if (centeryOverride.HasValue)
                        {
                            SetAttribute(gradient, "cy", centeryOverride.Value.ToHtmlString() + "%", true);
                            cy = centeryOverride.Value;
                        }
                        x1 = cx + x1 * 2 * r;
                        y1 = cy + y1 * 2 * r;
                        SetAttribute(gradient, "fx", x1.ToHtmlString() + "%", true);
                        SetAttribute(gradient, "fy", y1.ToHtmlString() + "%", true);
                    }
                    else
                    {
                        // User-space units. The radius defaults to half the box diagonal and the
                        // center to the box middle, and the focus shifts by the full size times CX
                        // and CY. Example: w 300, h 400, CX 0.1, CY 0 gives r 250, cx 150, cy 200,
                        // fx 180, fy 200.
                        SetAttribute(gradient, "gradientUnits", "userSpaceOnUse", true);
                        r = roverride.HasValue ? roverride.Value : 0.5 * Math.Sqrt(w * w + h * h);
                        cx = centerxOverride.HasValue ? centerxOverride.Value : 0.5 * w;
                        cy = centeryOverride.HasValue ? centeryOverride.Value : 0.5 * h;
                        x1 = cx + w * x1;
                        y1 = cy + h * y1;
                        SetAttribute(gradient, "r", r.ToHtmlString(), true);
                        SetAttribute(gradient, "cx", cx.ToHtmlString(), true);
                        SetAttribute(gradient, "cy", cy.ToHtmlString(), true);
                        SetAttribute(gradient, "fx", x1.ToHtmlString(), true);
                        SetAttribute(gradient, "fy", y1.ToHtmlString(), true);
                    }
                }
            }
        }

        /// <summary>
        /// The enum name of Style is read as text: a prefix (Horizontal, Vertical, DiagonalUp,
        /// DiagonalDown) fixes the vector, and the rest of the name fixes the stop order. A name
        /// with no known prefix returns null before anything is created. A name whose rest matches
        /// no list returns null after removing the element it appended. Alpha is read from both
        /// Color and End, so both must be non-null.
        /// </summary>
        private XmlElement CreateTwoColorLinearGradientSvg(ColorExType color, string id)
        {
            double x1, x2, y1, y2;
            int searchIndex;
            const string gpLinear = "linearGradient", alignHoriz = "Horizontal", alignVert = "Vertical", alignUpDg = "DiagonalUp", alignDownDg = "DiagonalDown";
            var gradientStyle = color.Style.ToString();
            // Horizontal gives a vector from (0%,0%) to (0%,100%), top to bottom. Vertical goes
            // from (0%,0%) to (100%,0%). DiagonalUp runs from top-left to bottom-right, and
            // DiagonalDown from (0%,100%) to (100%,0%). The prefix test ignores case.
            if (gradientStyle.StartsWith(alignHoriz, StringComparison.OrdinalIgnoreCase))
            {
                x1 = x2 = 0; y2 = 100; y1 = 0;
                searchIndex = alignHoriz.Length;
            }
            else if (gradientStyle.StartsWith(alignVert, StringComparison.OrdinalIgnoreCase))
            {
                y1 = y2 = 0; x1 = 0; x2 = 100;
                searchIndex = alignVert.Length;
            }
            else if (gradientStyle.StartsWith(alignUpDg, StringComparison.OrdinalIgnoreCase))
            {
                x1 = 0; x2 = 100; y2 = 100; y1 = 0;
                searchIndex = alignUpDg.Length;
            }
            else if (gradientStyle.StartsWith(alignDownDg, StringComparison.OrdinalIgnoreCase))
            {
                x1 = 0; x2 = 100; y2 = 0; y1 = 100;
                searchIndex = alignDownDg.Length;
            }
            else
            {
                return null;
            }

            XmlElement gradientNode = doc.CreateElement(gpLinear);
            // The element joins defs before the direction is checked, which is why the unmatched
            // branch below has to remove it again.
            ContainerDefSvg.AppendChild(gradientNode);
            this.SetAttribute(gradientNode, "id", id, true);
            this.SetAttribute(gradientNode, "x1", x1.ToHtmlString() + "%", true);
            this.SetAttribute(gradientNode, "y1", y1.ToHtmlString() + "%", true);
            this.SetAttribute(gradientNode, "x2", x2.ToHtmlString() + "%", true);
            this.SetAttribute(gradientNode, "y2", y2.ToHtmlString() + "%", true);

            XmlElement stopNode1 = doc.CreateElement("stop");
            gradientNode.AppendChild(stopNode1);
            XmlElement stopNode2 = doc.CreateElement("stop");
            gradientNode.AppendChild(stopNode2);
            // The direction is whatever follows the prefix; a style name HorizontalTopToBottom,
            // for example, would give TopToBottom.
            string directionStr = gradientStyle.Substring(searchIndex);
            string clr1, clr2, opacity1, opacity2;
            clr1 = GetColorRgbString(color.Color);
            clr2 = GetColorRgbString(color.End);

            opacity1 = color.Color.Alpha.HasValue && color.Color.Alpha.Value < 1 ? color.Color.Alpha.Value.ToHtmlString() : null;
            opacity2 = color.End.Alpha.HasValue && color.End.Alpha.Value < 1 ? color.End.Alpha.Value.ToHtmlString() : null;

            // The match is a case-insensitive substring search in the pipe-joined text, not an
            // exact item comparison. Any direction that occurs inside the text matches, including
            // an empty one, which hits this first list. This list puts Color at 0% and End at 80%.
            if ("RightBottomToLeftTop|LeftTopToRightBottom|TopToBottom|LeftToRight".IndexOf(directionStr, 0, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                this.SetAttribute(stopNode1, "offset", "0%", true);
                this.SetAttribute(stopNode1, "stop-color", clr1, true);
                this.SetAttribute(stopNode1, "stop-opacity", opacity1, true);
                this.SetAttribute(stopNode2, "offset", "80%", true);
                this.SetAttribute(stopNode2, "stop-color", clr2, true);
                this.SetAttribute(stopNode2, "stop-opacity", opacity2, true);
            }
            else if ("BottomToTop|RightToLeft|RightTopToLeftBottom|LeftBottomToRightTop".IndexOf(directionStr, 0, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // Reversed order: End at 0% and Color at 80%.
                this.SetAttribute(stopNode1, "offset", "0%", true);
                this.SetAttribute(stopNode1, "stop-color", clr2, true);
                this.SetAttribute(stopNode1, "stop-opacity", opacity2, true);
                this.SetAttribute(stopNode2, "offset", "80%", true);
                this.SetAttribute(stopNode2, "stop-color", clr1, true);
                this.SetAttribute(stopNode2, "stop-opacity", opacity1, true);
            }
            else if ("TopBottomToCenter|LeftRightToCenter|CornersToCenter".IndexOf(directionStr, 0, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // Three stops, Color, End, Color, at 0, 50 and 90%, so the middle differs from
                // both edges.
                XmlElement stopNode3 = doc.CreateElement("stop");
                gradientNode.AppendChild(stopNode3);
                this.SetAttribute(stopNode1, "offset", "0%", true);
                this.SetAttribute(stopNode1, "stop-color", clr1, true);
                this.SetAttribute(stopNode1, "stop-opacity", opacity1, true);
                this.SetAttribute(stopNode2, "offset", "50%", true);
                this.SetAttribute(stopNode2, "stop-color", clr2, true);
                this.SetAttribute(stopNode2, "stop-opacity", opacity2, true);
                this.SetAttribute(stopNode3, "offset", "90%", true);
                this.SetAttribute(stopNode3, "stop-color", clr1, true);
                this.SetAttribute(stopNode3, "stop-opacity", opacity1, true);
            }
            else if ("CenterToTopBottom|CenterToLeftRight|CenterToCorners".IndexOf(directionStr, 0, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // The inverse of the previous branch: End, Color, End at 0, 50 and 90%.
                XmlElement stopNode3 = doc.CreateElement("stop");
                gradientNode.AppendChild(stopNode3);
                this.SetAttribute(stopNode1, "offset", "0%", true);
                this.SetAttribute(stopNode1, "stop-color", clr2, true);
                this.SetAttribute(stopNode1, "stop-opacity", opacity2, true);
                this.SetAttribute(stopNode2, "offset", "50%", true);
                this.SetAttribute(stopNode2, "stop-color", clr1, true);
                this.SetAttribute(stopNode2, "stop-opacity", opacity1, true);
                this.SetAttribute(stopNode3, "offset", "90%", true);
                this.SetAttribute(stopNode3, "stop-color", clr2, true);
                this.SetAttribute(stopNode3, "stop-opacity", opacity2, true);
            }
            else
            {
                this.ContainerDefSvg.RemoveChild(gradientNode);
                return null;
            }
            return gradientNode;
        }

        /// <summary>
        /// RadialColor1 runs from End at the center (0%) to Color at 100%. RadialColor2 uses End,
        /// Color, End at 0, 50 and 100%. No cx, cy or r are set, so renderer defaults place and
        /// size the circle. Both Color and End are read, so neither may be null.
        /// </summary>
        private XmlElement CreateTwoColorRadialGradientSvg(ColorExType color, string id)
        {
            if (color.Style != ColorGradientStyle.RadialColor1 && color.Style != ColorGradientStyle.RadialColor2)
            {
                return null;
            }
            string clr1 = GetColorRgbString(color.Color), clr2 = GetColorRgbString(color.End), opacity1, opacity2;
            opacity1 = color.Color.Alpha.HasValue && color.Color.Alpha.Value < 1 ? color.Color.Alpha.Value.ToHtmlString() : null;
            opacity2 = color.End.Alpha.HasValue && color.End.Alpha.Value < 1 ? color.End.Alpha.Value.ToHtmlString() : null;
            XmlElement gradientNode = doc.CreateElement("radialGradient");
            ContainerDefSvg.AppendChild(gradientNode);
            this.SetAttribute(gradientNode, "id", id, true);
            XmlElement stopNode1 = doc.CreateElement("stop");
            gradientNode.AppendChild(stopNode1);
            XmlElement stopNode2 = doc.CreateElement("stop");
            gradientNode.AppendChild(stopNode2);
            if (color.Style == ColorGradientStyle.RadialColor2)
            {
                XmlElement stopNode3 = doc.CreateElement("stop");
                gradientNode.AppendChild(stopNode3);
                this.SetAttribute(stopNode1, "offset", "0%", true);
                this.SetAttribute(stopNode1, "stop-color", clr2, true);
                this.SetAttribute(stopNode1, "stop-opacity", opacity2, true);
                this.SetAttribute(stopNode2, "offset", "50%", true);
                this.SetAttribute(stopNode2, "stop-color", clr1, true);
                this.SetAttribute(stopNode2, "stop-opacity", opacity1, true);
                this.SetAttribute(stopNode3, "offset", "100%", true);
                this.SetAttribute(stopNode3, "stop-color", clr2, true);
                this.SetAttribute(stopNode3, "stop-opacity", opacity2, true);
                return gradientNode;
            }
            else if (color.Style == ColorGradientStyle.RadialColor1)
            {
                this.SetAttribute(stopNode1, "offset", "0%", true);
                this.SetAttribute(stopNode1, "stop-color", clr2, true);
                this.SetAttribute(stopNode1, "stop-opacity", opacity2, true);
                this.SetAttribute(stopNode2, "offset", "100%", true);
                this.SetAttribute(stopNode2, "stop-color", clr1, true);
                this.SetAttribute(stopNode2, "stop-opacity", opacity1, true);
                return gradientNode;
            }
            this.ContainerDefSvg.RemoveChild(gradientNode);
            return null;
        }

        /// <summary>
        /// The id is set straight on the element. The pattern and rect attributes and each path's d
        /// and fill go through SetAttribute in cache mode, and path stroke and stroke width go
        /// through SetStyle, so they stay in the caches until WriteAllCachedStylesAttributes runs.
        /// The angle is rounded with Convert.ToInt32, which rounds halves to even: 2.5 becomes 2
        /// and 3.5 becomes 4.
        /// </summary>
        private void CreatePatternColorSvgDom(ColorExType color, string id)
        {
            XmlElement patternNode = doc.CreateElement("pattern");
            patternNode.SetAttribute("id", id);
            PatternModel patternModel = SetPatternProperties(color.PatternStyle, color.ForeColor, color.BackgroundColor, Convert.ToInt32(color.Angle.HasValue ? color.Angle.Value : 0));
            SetAttribute(patternNode, "width", patternModel.PatternInfo.PatternWidth);
            SetAttribute(patternNode, "height", patternModel.PatternInfo.PatternHeight);
            SetAttribute(patternNode, "patternUnits", "userSpaceOnUse");
            SetAttribute(patternNode, "patternTransform", patternModel.PatternInfo.RotateAngle);
            XmlElement rectNode = doc.CreateElement("rect");
            SetAttribute(rectNode, "width", patternModel.RectInfo.RectWidth);
            SetAttribute(rectNode, "height", patternModel.RectInfo.RectHeight);
            SetAttribute(rectNode, "fill", patternModel.RectInfo.RectFill);
            SetAttribute(rectNode, "stroke-width", patternModel.RectInfo.RectStrokeWidth);
            patternNode.AppendChild(rectNode);

            // Paths come after the rect in document order, so they are drawn over the rect's fill.
            FetchPathProperties(patternNode, patternModel.PathInfo);
            ContainerDefSvg.AppendChild(patternNode);
        }

        /// <summary>
        /// Adds one path element per entry, in array order, so later entries paint over earlier
        /// ones. An empty fill is never stored, because cache-mode SetAttribute ignores an empty
        /// value for a key it does not hold yet.
        /// </summary>
        private void FetchPathProperties(XmlElement patternNode, PatternPath[] pathProperties)
        {
            for (int i = 0; i < pathProperties.Length; i++)
            {
                PatternPath path = pathProperties[i];
                XmlElement newpath = doc.CreateElement("path");
                SetAttribute(newpath, "d", path.PathD);
                SetAttribute(newpath, "fill", path.PathFill);
                SetStroke(newpath, path.PathStrokeColor);
                SetStrokeWidth(newpath, path.PathStrokeWidth);
                patternNode.AppendChild(newpath);
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private PatternModel SetPatternProperties(PatternStyle partternStyle, ColorType foreColor, ColorType backGroundColor, int angle)
        {
            PatternModel patternModel = new PatternModel();
            // These defaults are overwritten by every case, including default, and PathInfo is set
            // only inside the switch.
            patternModel.RectInfo = new PatternRect("10", "10", "0.5", GetColorString(backGroundColor));
            patternModel.PatternInfo = new Pattern("10", "10", "rotate(" + GetPatternAngle(angle) + ")");
            switch (partternStyle)
            {
                // With angle 0 the rotation is GetPatternAngle(315), which writes rotate(45).
                case PatternStyle.DiagonalUp:
                    patternModel.RectInfo = new PatternRect("6", "6", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("6", "6", "rotate(" + GetPatternAngle(angle + 315) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 l 6 0 l 0 6",GetColorString(backGroundColor),GetColorString(foreColor),"1")
                                    };
                    break;
                // The path fill has zero alpha, so only the stroked line in the fore color shows
                // over the background rect.
                case PatternStyle.Horizontal:
                    patternModel.RectInfo = new PatternRect("8", "8", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("8", "8", "rotate(" + GetPatternAngle(angle) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 8 0 l 0 8", "rgba(0,0,0,0)", GetColorString(foreColor),"1")
                                    };
                    break;
                case PatternStyle.Vertical:
                    patternModel.RectInfo = new PatternRect("8", "8", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("8", "8", "rotate(" + GetPatternAngle(angle) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 8 l 8 0", "rgba(0,0,0,0)", GetColorString(foreColor),"1")
                                    };
                    break;
                case PatternStyle.DiagonalDown:
                    patternModel.RectInfo = new PatternRect("10", "10", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("10", "10", "rotate(" + GetPatternAngle(angle + 315) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 l 10 0", "rgba(0,0,0,0)", GetColorString(foreColor),"1")
                                    };
                    break;
                case PatternStyle.Cross:
                    patternModel.RectInfo = new PatternRect("10", "10", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("10", "10", "rotate(" + GetPatternAngle(angle + 315) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 l 0 10", "rgba(0,0,0,0)", GetColorString(foreColor),"1")
                                    };
                    break;
                // The path fill is empty, so no fill attribute is cached for it; its stroke width
                // is 2.
                case PatternStyle.Checker:
                    patternModel.RectInfo = new PatternRect("4", "4", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("4", "4", "rotate(" + GetPatternAngle(angle) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 4 0 l 0 4 M 0 4 l 4 0", String.Empty, GetColorString(foreColor),"2")
                                    };
                    break;
                case PatternStyle.SolidDiamond:
                    patternModel.RectInfo = new PatternRect("8", "8", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("8", "8", "rotate(" + GetPatternAngle(angle) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 l 8 0 l 0 8", GetColorString(backGroundColor),GetColorString(foreColor),"1")
                                    };
                    break;
                // The scale(0.2) is appended after the rotation inside one transform string; the
                // path is both filled and stroked in the fore color.
                case PatternStyle.LargeBox:
                    patternModel.RectInfo = new PatternRect("16", "16", "0", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("16", "16", "rotate(" + GetPatternAngle(angle + 315) + ") scale(0.2)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 2 0 2 2 0 2 0 0",GetColorString(foreColor),GetColorString(foreColor),"1")
                                    };
                    break;
                case PatternStyle.SmallBox:
                    patternModel.RectInfo = new PatternRect("12", "12", "0", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("4", "4", "rotate(" + GetPatternAngle(angle + 315) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0.2 0.2 0.2 0.2 0 0 0 0 0.2",GetColorString(foreColor),GetColorString(foreColor),"1")
                                    };
                    break;
                case PatternStyle.WideDownwardDiagonal:
                    patternModel.RectInfo = new PatternRect("10", "10", "0.5", GetColorString(backGroundColor));
                    // This is the only case that adds 240 to the angle.
                    patternModel.PatternInfo = new Pattern("10", "10", "rotate(" + GetPatternAngle(angle + 240) + ") scale(0.4)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 9 l 0 5 l 10 5","rgba(0,0,0,0)",GetColorString(foreColor),"1")
                                    };
                    break;
                case PatternStyle.ZigZag:
                    patternModel.RectInfo = new PatternRect("30", "30", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("12", "13", "rotate(" + GetPatternAngle(angle) + ") scale(0.3)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 6 0 L 9 0 ",GetColorString(foreColor),GetColorString(foreColor),"6"),
                                    new PatternPath("M 0  5 L 3 5 M 0 11 L 3  11 M 6 8 L 9 8",GetColorString(foreColor),GetColorString(foreColor),"3"),
                                    };
                    break;
                case PatternStyle.LargeWideMesh:
                    patternModel.RectInfo = new PatternRect("15", "15", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("12", "12", "rotate(" + GetPatternAngle(angle) + ") scale(0.2)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 3 0 M 6 0 L 9 0",String.Empty,GetColorString(foreColor),"6"),
                                    new PatternPath("M 3 4.5 L 6 4.5",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 0 7.5 L 3 7.5 M 6 7.5 L 9 7.5 ",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 9 10.5L 12 10.5",String.Empty,GetColorString(foreColor),"3")
                                    };
                    break;
                // From here through SmallConfetti the rect takes the fore color and the paths the
                // background color, the reverse of most other cases.
                case PatternStyle.TightWideMesh:
                    patternModel.RectInfo = new PatternRect("30", "30", "0.5", GetColorString(foreColor));
                    patternModel.PatternInfo = new Pattern("2", "2", "rotate(" + GetPatternAngle(angle) + ") scale(0.5)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 1 0 ",String.Empty,GetColorString(backGroundColor),"2"),
                                    new PatternPath("M 1 1.5 L2 1.5",String.Empty,GetColorString(backGroundColor),"1"),
                                    };
                    break;
                case PatternStyle.LargeMesh:
                    patternModel.RectInfo = new PatternRect("15", "15", "0.5", GetColorString(foreColor));
                    patternModel.PatternInfo = new Pattern("12", "12", "rotate(" + GetPatternAngle(angle) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 3 0 M 6 0 L 9 0",String.Empty,GetColorString(backGroundColor),"6"),
                                    new PatternPath("M 3 4 L 6 4",String.Empty,GetColorString(backGroundColor),"3"),
                                    new PatternPath("M 0 7 L 3 7 M 6 7 L 9 7 ",String.Empty,GetColorString(backGroundColor),"3"),
                                    new PatternPath("M 9 10 L 12 10",String.Empty,GetColorString(backGroundColor),"3")
                                    };
                    break;
                case PatternStyle.SmallMesh:
                    patternModel.RectInfo = new PatternRect("20", "20", "0.5", GetColorString(foreColor));
                    patternModel.PatternInfo = new Pattern("20", "10", "rotate(" + GetPatternAngle(angle) + ") scale(0.4)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 4 0 ",String.Empty,GetColorString(backGroundColor),"8"),
                                    new PatternPath("M 10 6 L 14 6",String.Empty,GetColorString(backGroundColor),"4"),
                                    };
                    break;
                case PatternStyle.SmallGrid:
                    patternModel.RectInfo = new PatternRect("25", "25", "0.5", GetColorString(foreColor));
                    patternModel.PatternInfo = new Pattern("25", "15", "rotate(" + GetPatternAngle(angle) + ") scale(0.4)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 4 0 ",String.Empty,GetColorString(backGroundColor),"8"),
                                    new PatternPath("M 12 9 L 16 9",String.Empty,GetColorString(backGroundColor),"4"),
                                    };
                    break;
                case PatternStyle.DottedGrid:
                    patternModel.RectInfo = new PatternRect("30", "30", "0.5", GetColorString(foreColor));
                    patternModel.PatternInfo = new Pattern("30", "25", "rotate(" + GetPatternAngle(angle) + ") scale(0.4)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 4 0 ",String.Empty,GetColorString(backGroundColor),"8"),
                                    new PatternPath("M 14 14 L 18 14",String.Empty,GetColorString(backGroundColor),"4"),
                                    };
                    break;
                case PatternStyle.SmallConfetti:
                    patternModel.RectInfo = new PatternRect("12", "12", "0.5", GetColorString(foreColor));
                    patternModel.PatternInfo = new Pattern("10", "10", "rotate(" + GetPatternAngle(angle + 315) + ") scale(1)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0  0 L 0 0 M 1.3 3.7L 1.9 3",String.Empty,GetColorString(backGroundColor),"1"),
                                    };
                    break;
                case PatternStyle.DivotBrick:
                    patternModel.RectInfo = new PatternRect("15", "20", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("12", "20", "rotate(" + GetPatternAngle(angle) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 3 0",String.Empty,GetColorString(foreColor),"6"),
                                    new PatternPath("M 3 4 L 6 4",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 6 7 L 9 7",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 9 10 L 12 10",String.Empty,GetColorString(foreColor),"3")
                                    };
                    break;
                case PatternStyle.DarkDownwardDiagonal:
                    patternModel.RectInfo = new PatternRect("15", "20", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("12", "20", "rotate(" + GetPatternAngle(angle) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 10 L 3 10",String.Empty,GetColorString(foreColor),"6"),
                                    new PatternPath("M 3 7 L 6 7",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 6 4 L 9 4",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 9 0 L 12 0",String.Empty,GetColorString(foreColor),"3")
                                    };
                    break;
                // Percent50 and Percent10 share the same two paths; Percent10 adds 315 to the
                // rotation.
                case PatternStyle.Percent50:
                    patternModel.RectInfo = new PatternRect("0", "0", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("12", "12", "rotate(" + GetPatternAngle(angle) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 12 L 12 12 L 12 0 L 0 0 ",GetColorString(backGroundColor),GetColorString(foreColor),"1"),
                                    new PatternPath("M 6 12  12 12  0 12  0 6  6 6 M 12 0  12 6  6 6  6 0 12 0  6 6",GetColorString(foreColor),GetColorString(foreColor),"0")
                                    };
                    break;
                case PatternStyle.Percent20:
                    patternModel.RectInfo = new PatternRect("0", "0", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("6", "6", "rotate(" + GetPatternAngle(angle) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 6 L 6 6 L 6 0 L 0 0 ",GetColorString(backGroundColor),GetColorString(foreColor),"1"),
                                    new PatternPath("M 3 6  6 6  0 6  0 3  3 3 M 6 0  6 3  3 3  3 0 6 0  3 3",GetColorString(foreColor),GetColorString(foreColor),"0")
                                    };
                    break;
                case PatternStyle.DarkVerticalGrad:
                    patternModel.RectInfo = new PatternRect("5", "5", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("3", "3", "rotate(" + GetPatternAngle(angle + 315) + ") scale(0.7)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 3 0 3 0","rgba(0,0,0,0)",GetColorString(foreColor),"1")
                                    };
                    break;
                case PatternStyle.DarkHorizonatalGrad:
                    patternModel.RectInfo = new PatternRect("5", "5", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("3", "3", "rotate(" + GetPatternAngle(angle + 225) + ") scale(0.7)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 3 0 3 0","rgba(0,0,0,0)",GetColorString(foreColor),"1")
                                    };
                    break;
                case PatternStyle.SmallVerticalGrad:
                    patternModel.RectInfo = new PatternRect("5", "5", "0.3", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("5", "5", "rotate(" + GetPatternAngle(angle + 270) + ") scale(0.8)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 10 0","rgba(0,0,0,0)",GetColorString(foreColor),"1")
                                    };
                    break;
                case PatternStyle.SmallHorizonatalGrad:
                    patternModel.RectInfo = new PatternRect("5", "5", "0.3", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("5", "5", "rotate(" + GetPatternAngle(angle) + ") scale(0.8)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 10 0","rgba(0,0,0,0)",GetColorString(foreColor),"1")
                                    };
                    break;
                case PatternStyle.WideVerticalThinGrid:
                    patternModel.RectInfo = new PatternRect("10", "10", "0.3", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("10", "10", "rotate(" + GetPatternAngle(angle + 270) + ") scale(1.3)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 10 0 M 0 2 10 2 M 0 4 10 4 M 0 6 10 6 M 0 8 10 8 M 0 10 10 10",String.Empty,GetColorString(foreColor),"1")
                                    };
                    break;
                case PatternStyle.WideHorizontalThinGrad:
                    patternModel.RectInfo = new PatternRect("10", "10", "0.3", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("10", "10", "rotate(" + GetPatternAngle(angle) + ") scale(1.3)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 10 0 M 0 2 10 2 M 0 4 10 4 M 0 6 10 6 M 0 8 10 8 M 0 10 10 10",String.Empty,GetColorString(foreColor),"1")
                                    };
                    break;
                case PatternStyle.WideVerticalThickGrid:
                    patternModel.RectInfo = new PatternRect("10", "10", "0.3", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("3", "3", "rotate(" + GetPatternAngle(angle + 270) + ") scale(1.5)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 10 0 M 0 3 10 3 M 0 6 10 6",String.Empty,GetColorString(foreColor),"1.4")
                                    };
                    break;
                case PatternStyle.WideHorizontalThickGrid:
                    patternModel.RectInfo = new PatternRect("10", "10", "0.3", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("3", "3", "rotate(" + GetPatternAngle(angle) + ") scale(1.5)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 10 0 M 0 3 10 3 M 0 6 10 6",String.Empty,GetColorString(foreColor),"1.4")
                                    };
                    break;
                case PatternStyle.Percent10:
                    patternModel.RectInfo = new PatternRect("0", "0", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("12", "12", "rotate(" + GetPatternAngle(angle + 315) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 12 L 12 12 L 12 0 L 0 0 ",GetColorString(backGroundColor),GetColorString(foreColor),"1"),
                                    new PatternPath("M 6 12  12 12  0 12  0 6  6 6 M 12 0  12 6  6 6  6 0 12 0  6 6",GetColorString(foreColor),GetColorString(foreColor),"0")
                                    };
                    break;
                case PatternStyle.WideUpwardDiagonal:
                    patternModel.RectInfo = new PatternRect("8", "6", "0.4", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("8", "6", "rotate(" + GetPatternAngle(angle) + ") scale(1.35)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 1 5 3 5 M 5 5 7 5 M 3 2 5 2 M 7 2 9 2 M 0 2 1 2",String.Empty,GetColorString(foreColor),"0.4")
                                    };
                    break;
                case PatternStyle.WideDownwardDiagonal1:
                    patternModel.RectInfo = new PatternRect("8", "6", "0.4", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("8", "6", "rotate(" + GetPatternAngle(angle + 270) + ") scale(1.35)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 1 5 3 5 M 5 5 7 5 M 3 2 5 2 M 7 2 9 2 M 0 2 1 2",String.Empty,GetColorString(foreColor),"0.4")
                                    };
                    break;
                case PatternStyle.SmallGrid1:
                    patternModel.RectInfo = new PatternRect("8", "8", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("8", "8", "rotate(" + GetPatternAngle(angle) + ") scale(1.3)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 8 0 M 4 0 4 4 M 0 4 8 4 M 0 4 0 8",String.Empty,GetColorString(foreColor),"0.6")
                                    };
                    break;
                case PatternStyle.SmallGrid2:
                    patternModel.RectInfo = new PatternRect("8", "8", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("8", "8", "rotate(" + GetPatternAngle(angle + 225) + ") scale(1.3)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 8 0 M 4 0 4 4 M 0 4 8 4 M 0 4 0 8",String.Empty,GetColorString(foreColor),"0.6")
                                    };
                    break;
               // The Dark variants fill the rect with the background color and stroke in the fore
               // color; the Light variants below swap the two.
               case PatternStyle.DarkVerticalThinGrad:
                    patternModel.RectInfo = new PatternRect("5", "5", "0", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("3", "5", "rotate(" + GetPatternAngle(angle + 225) + ") scale(0.7)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 3 0 3 0",String.Empty,GetColorString(foreColor),"4")
                                    };
                    break;
                case PatternStyle.DarkHorizontalThinGrad:
                    patternModel.RectInfo = new PatternRect("5", "5", "0", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("3", "5", "rotate(" + GetPatternAngle(angle + 315) + ") scale(0.7)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 3 0 3 0",String.Empty,GetColorString(foreColor),"4")
                                    };
                    break;
                case PatternStyle.LightVerticalThinGrad:
                    patternModel.RectInfo = new PatternRect("5", "5", "0", GetColorString(foreColor));
                    patternModel.PatternInfo = new Pattern("3", "3", "rotate(" + GetPatternAngle(angle + 225) + ") scale(0.7)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 3 0 3 0",String.Empty,GetColorString(backGroundColor),"4")
                                    };
                    break;
                case PatternStyle.LightHorizontalThinGrad:
                    patternModel.RectInfo = new PatternRect("5", "5", "0", GetColorString(foreColor));
                    patternModel.PatternInfo = new Pattern("3", "3", "rotate(" + GetPatternAngle(angle + 315) + ") scale(0.7)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 3 0 3 0",String.Empty,GetColorString(backGroundColor),"4")
                                    };
                    break;
                // Paths mix fore and background strokes, so the second path paints
                // background-colored lines over the pattern.
                case PatternStyle.ConfettiLargeGrid:
                    patternModel.RectInfo = new PatternRect("30", "30", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("24", "23.5", "rotate(" + GetPatternAngle(angle) + ") scale(0.7)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 3 0 M 6 0 L 9 0 M 12 0 L 15 0 M 18 0 L 21 0  ",String.Empty,GetColorString(foreColor),"5"),
                                    new PatternPath("M 0 4 L 9 4 ",String.Empty,GetColorString(backGroundColor),"3"),
                                    new PatternPath("M 0 7 L 3 7 M 6 7 L 9 7 M 9 4 L 12 4 M 12 7 L 15 7  M 15 4 L 18 4 M 18 7 L 21 7 M 21 4 L 24 4 ",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 3 10 L 6 10 M 9 10 L 12 10 M 15 10 L 18 10 M 18 13 L 21 13 M 18 19 L21 19 M 21 10 L 24  10 ",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 3 10 L 6 10 M 9 10 L 12 10",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 0 13 L 3 13 M 6 13 L 9 13 M 12 13 L 15 13 M 21 16 L 24 16 M 21 22 L 24 22 ",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 3 16 L 6  16 M 9 16 L 12 16 ",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 0 19 L 3  19 M 6 19 L 9 19 M 12 19 L 15 19 M 3 22 L 6 22 M 9 22 L 12 22 M 15 22 L 18 22",String.Empty,GetColorString(foreColor),"3")
                                    };
                    break;
                case PatternStyle.HorizontalBrick:
                    patternModel.RectInfo = new PatternRect("30", "30", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("23", "23", "rotate(" + GetPatternAngle(angle) + ") scale(0.7)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 12 L 3 12 M 12 0 L 15 0 M 6 6 L 9 6 M 18 6 L 21 6  M 6 18 L 9 18 M 18 18 L 21 18 ",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 12 0 L 15 0",String.Empty,GetColorString(foreColor),"6")
                                    };
                    break;
                case PatternStyle.DiagonalBrick:
                    patternModel.RectInfo = new PatternRect("30", "30", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("24", "24", "rotate(" + GetPatternAngle(angle) + ") scale(0.7)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 3 0 M 6 0 L 9 0 M 12 0 L 15 0 M 18 0 L 21 0 ",String.Empty,GetColorString(foreColor),"6"),
                                    new PatternPath("M 0 7 L 3 7 M 0 13 L 3 13 M 0 19 L 3 19",String.Empty,GetColorString(foreColor),"3")
                                    };
                    break;
                case PatternStyle.CrossBrick:
                    patternModel.RectInfo = new PatternRect("30", "30", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("24", "15", "rotate(" + GetPatternAngle(angle) + ") scale(0.5)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 12 0 L 18 0 ",String.Empty,GetColorString(foreColor),"6"),
                                    new PatternPath("M 18 4.5 L 21 4.5 M 9 4.5 L 12 4.5 M 0 4.5 L3 4.5 M 3 7.5 L 9 7.5",String.Empty,GetColorString(foreColor),"3")
                                    };
                    break;
                case PatternStyle.DottedDiamond:
                    patternModel.RectInfo = new PatternRect("30", "30", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("24", "15", "rotate(" + GetPatternAngle(angle) + ") scale(0.3)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 18 0 L 24 0 ",String.Empty,GetColorString(foreColor),"6"),
                                    new PatternPath("M 15 4.3 L 18 4.3 M 12 7.3 L 15 7.3 M 6 10.3 L 12 10.3 M 3 7.3 L 6 7.3 M 0 4.3 L 3 4.3",String.Empty,GetColorString(foreColor),"3")
                                    };
                    break;
                case PatternStyle.LightDownwardDiagonal:
                    patternModel.RectInfo = new PatternRect("30", "30", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("24", "24", "rotate(" + GetPatternAngle(angle) + ") scale(0.5)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 9 0 L 12 0 M 15 0 L 18 0 ",String.Empty,GetColorString(foreColor),"6"),
                                    new PatternPath("M 6 4.3 L 9 4.3 M 3 7.3 L 6 7.3 M 0 10.3 L 3 10.3",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 9 7.3 L 12 7.3 M 12 10.3 L 15 10.3 M 3 13.3 L6 13.3 M 9  13.3 L 12 13.3 M  6 16.3 L 9 16.3",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 3 19.3 L6 19.3 M 0 22.3 L 3 22.3 M 18 4.3 L  21 4.3 M 21 7.3 L 24 7.3",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 15 13.3 L 18 13.3 M 18 16.3 L 21 16.3 M 21 19.3 L 24 19.3 M 15 19.3 L 18 19.3 M 12 22.3 L 15 22.3",String.Empty,GetColorString(foreColor),"3"),
                                    };
                    break;
                case PatternStyle.NarrowVerticalBrick:
                    patternModel.RectInfo = new PatternRect("30", "30", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("24", "24", "rotate(" + GetPatternAngle(angle) + ") scale(0.5)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 12 0 L 15 0 ",String.Empty,GetColorString(foreColor),"6"),
                                    new PatternPath("M 15 4.3 L 18 4.3 M 12 7.3 L 15 7.3",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M  3 12 L 6 12 M 0 15 3 15 M 3 18 L 6 18",String.Empty,GetColorString(foreColor),"3")
                                    };
                    break;
                case PatternStyle.DarkMesh:
                    patternModel.RectInfo = new PatternRect("40", "40", "0.5", GetColorString(foreColor));
                    patternModel.PatternInfo = new Pattern("24", "22.5", "rotate(" + GetPatternAngle(angle) + ") scale(0.7)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 0 L 3 0 M 12 0 L 15 0 ",String.Empty,GetColorString(backGroundColor),"5"),
                                    new PatternPath(" M 0 12 L 3 12  M 12 12 L 15 12 M 3 4 L 9 4",String.Empty,GetColorString(backGroundColor),"3"),
                                    new PatternPath("M 3 15 L 12 15 M 3 18 L 12 18 M 3 21 L 12 21",String.Empty,GetColorString(backGroundColor),"3"),
                                    new PatternPath("M 15 4 L 25 4 M 15 6 L 25 6  M 15 9 L 25 9 M 15 15 L 21 15",String.Empty,GetColorString(backGroundColor),"3")
                                    };
                    break;
                // The first path's stroke width of 50 makes it paint a wide band in the fore
                // color.
                case PatternStyle.Trellis:
                    patternModel.RectInfo = new PatternRect("30", "30", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("24", "24", "rotate(" + GetPatternAngle(angle) + ") scale(1)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 6 0 L 18 0 ",String.Empty,GetColorString(foreColor),"50"),
                                    new PatternPath(" M 0 6 L 3 6 M 18 6 L 21 6 M 3 9 L 6 9 M 21 9 L 24 9",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 9 6 L 12 6 M 15 6 L 18 6  M 6 9 L 9 9 M 12 9 L 15 9 M 9 12 L 12 12 M 15 12 L 18 12 M 6 15 L 9 15 M 12 15 L 15 15",String.Empty,GetColorString(backGroundColor),"3"),
                                    new PatternPath("M 0 12 L 3 12 M 18 12 L 21 12 M3 15 L 6 15 M 21 15 L 24 15 ",String.Empty,GetColorString(foreColor),"3")
                                   };
                    break;
                case PatternStyle.Weave:
                    patternModel.RectInfo = new PatternRect("30", "30", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("24", "25.5", "rotate(" + GetPatternAngle(angle) + ") scale(1)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath(" M 0 0 L 3 0 M 15 0 L 18.2 0 ",String.Empty,GetColorString(foreColor),"6"),
                                    new PatternPath("M 3 4.4 L  6 4.4 M 6 7.1 L 12 7.1 M 12 4.4 L 15 4.4 M 21 18 L 24 18 M 21 21.1 L 24 21.1",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 12 10.1 L 18 10.1 M 18 13.1 L 21 13.1M 21 16.1 L 24 16.1M 21 24.1 L 24 24.1 M 18 24.1 L 24  24.1 M 21 20 L 24 20 M 21 22 L 24 22 ",String.Empty,GetColorString(foreColor),"3"),
                                    };
                    break;
                case PatternStyle.Plaid:
                    patternModel.RectInfo = new PatternRect("30", "30", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("14", "13", "rotate(" + GetPatternAngle(angle) + ") scale(1)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 1 2.4 L 4.6 2.4  ",String.Empty,GetColorString(foreColor),"3.1"),
                                    new PatternPath("M 6.4 0 L 9.7 0",String.Empty,GetColorString(foreColor),"6"),
                                    new PatternPath("M 9.7 4.5 L13 4.5",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 2.7 7.3 L 6.2 7.3",String.Empty,GetColorString(foreColor),"3.2"),
                                    new PatternPath("M 0 10.4 L 2.7 10.4  M 8  9 L 11.5 9",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 13.4 10.4 L 14.1 10.4",String.Empty,GetColorString(foreColor),"3"),
                                  };
                    break;
                case PatternStyle.DarkUpwardDiagonal:
                    patternModel.RectInfo = new PatternRect("30", "30", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("18", "18", "rotate(" + GetPatternAngle(angle) + ") scale(1)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 6 0 L 8 0 ",String.Empty,GetColorString(foreColor),"4"),
                                    new PatternPath("M 2 5 L 4 5",String.Empty,GetColorString(foreColor),"2"),
                                    new PatternPath("M 8 7  L 10 7",String.Empty,GetColorString(foreColor),"2"),
                                    new PatternPath("M 12 3 L 14 3",String.Empty,GetColorString(foreColor),"2"),
                                    new PatternPath("M 0 9 L 2 9",String.Empty,GetColorString(foreColor),"2"),
                                    new PatternPath("M 4 14 L 6 14 M 14.5 15 L 16.5 15 M 10 12 L 12 12",String.Empty,GetColorString(foreColor),"2"),
                                   };
                    break;
                case PatternStyle.DarkHorizontalBrick:
                    patternModel.RectInfo = new PatternRect("40", "40", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("24", "23.5", "rotate(" + GetPatternAngle(angle) + ") scale(1)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 9  0 L 12 0  M 15 0 L 18 0 ",String.Empty,GetColorString(foreColor),"5.5"),
                                    new PatternPath("M 6 4.1 L 9 4.1 M 18 4.1 L21 4.1",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 3 7 L 6 7 M 21 7 L 24 7",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 0  10 L 3 10",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 3 13 L 6 13 M 21 13 L 24 13",String.Empty,GetColorString(foreColor),"3"),
                                    new PatternPath("M 6 16 L 9 16  M 18 16 L 21 16 M 9 19 L 12 19 M 15 19 L 18 19 M  12 22 L 15 22",String.Empty,GetColorString(foreColor),"3"),
                                    };
                    break;
                // The rotation here is fixed at rotate(45) and the angle argument is ignored.
                case PatternStyle.LightUpwardDiagonal:
                    patternModel.RectInfo = new PatternRect("4", "4", "0", GetColorString(foreColor));
                    patternModel.PatternInfo = new Pattern("4", "4", "rotate(45) scale(0.3)");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 3 0 L 0 3 ",GetColorString(backGroundColor),GetColorString(backGroundColor),"1")
                                    };
                    break;
                // Any PatternStyle value without its own case gets this line tile at the
                // unadjusted angle.
                default:
                    patternModel.RectInfo = new PatternRect("10", "10", "0.5", GetColorString(backGroundColor));
                    patternModel.PatternInfo = new Pattern("10", "10", "rotate(" + GetPatternAngle(angle) + ")");
                    patternModel.PathInfo = new PatternPath[]{
                                    new PatternPath("M 0 5 l 0 10","rgba(0,0,0,0)",GetColorString(foreColor),"1")
                                    };
                    break;
            }
            return patternModel;
        }

        /// <summary>
        /// Mirrors the angle as 360 minus it, without wrapping: 0 gives 360, 45 gives 315, 30 with
        /// offset 315 gives 15, and 100 with offset 315 gives -55.
        /// </summary>
        private static int GetPatternAngle(int patternAngle)
        {
            int angle = patternAngle;
            angle = 360 - angle;
            return angle;
        }

        /// <summary>
        /// Returns the existing id with isNew false, or reserves a new id and reports isNew true.
        /// The caller must then build the element, or release the key as GetTwoColorGradientString
        /// does. Lookup and insert happen under one lock shared by the group, so for the same key
        /// only one caller gets isNew true.
        /// </summary>
        private string FindColorStopsId(ColorExType color, out bool isNew, double? width = null, double? height = null, bool? useRelative = null, double? roverride = null, double? centerxOverride = null, double? centeryOverride = null, double? penSize = null)
        {
            lock (this.colorIdLock)
            {
                // For a helper built from another, the referenced helper's map is created if
                // needed and then adopted, so ids from either helper land in one map. The
                // case-insensitive comparer fits the upper-cased keys.
                if (this.colorId == null)
                {
                    if (this.referenceHelper != null)
                    {
                        if (this.referenceHelper.colorId == null)
                        {
                            this.referenceHelper.colorId = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        }
                        this.colorId = this.referenceHelper.colorId;
                    }
                    else
                    {
                        this.colorId = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    }
                }
                // The key is built inside the lock; GetColorKey only reads the color, so the lock
                // is held just for the map and defs work around it.
                var k = GetColorKey(color, width, height, useRelative, roverride, centerxOverride, centeryOverride, penSize);
                if (this.colorId.ContainsKey(k))
                {
                    isNew = false;
                    return this.colorId[k];
                }
                // The id is CId_ plus the hash code of a new Guid; the hash can be negative,
                // giving ids such as CId_-1234.
                var id = "CId_" + Guid.NewGuid().GetHashCode();
                this.colorId.Add(k, id);
                isNew = true;
                // On the first new id the group gets a fresh svg root with a defs child, appended
                // to the document element, which must exist. For a helper built from another, the
                // defs is stored on the referenced helper, so ContainerDefSvg finds it from any
                // helper in the group.
                if (ContainerDefSvg == null)
                {
                    var svgNode = doc.CreateElement("svg");
                    var defNode = doc.CreateElement("defs");
                    if (this.referenceHelper != null)
                    {
                        this.referenceHelper.containerDefSvg = defNode;
                        this.containerDefSvg = this.referenceHelper.containerDefSvg;
                    }
                    else
                    {
                        this.containerDefSvg = defNode;
                    }
                    svgNode.AppendChild(ContainerDefSvg);
                    this.doc.DocumentElement.AppendChild(svgNode);
                }
                return id;
            }
        }

        /// <summary>
        /// Joins every field that affects the output with | separators, puts the stops inside
        /// brackets, adds the size and override arguments, then upper-cases the whole text. Stops
        /// appear in their input order, so the same stops given in another order make a different
        /// key and a second element, even though CreateStopColorSvgDom sorts them.
        /// </summary>
        private string GetColorKey(ColorExType color, double? width = null, double? height = null, bool? useRelative = null, double? roverride = null, double? centerxOverride = null, double? centeryOverride = null, double? penSize = null)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(GetColorString(color.Color));
            builder.Append('|');
            builder.Append(GetColorString(color.ForeColor));
            builder.Append('|');
            builder.Append(GetColorString(color.BackgroundColor));
            builder.Append('|');
            builder.Append(GetColorString(color.End));
            builder.Append('|');
            builder.Append(color.Angle.HasValue ? color.Angle.Value.ToHtmlString() : string.Empty);
            builder.Append('|');
            builder.Append(color.CX.HasValue ? color.CX.Value.ToHtmlString() : string.Empty);
            builder.Append('|');
            builder.Append(color.CY.HasValue ? color.CY.Value.ToHtmlString() : string.Empty);
            builder.Append('|');
            builder.Append(((int)color.Style).ToString());
            builder.Append('|');
            builder.Append(((int)color.PatternStyle).ToString());
            builder.Append('[');
            if (color.Stops != null && color.Stops.Count > 0)
            {
                foreach (var stop in color.Stops)
                {
                    builder.Append(GetColorString(stop.Color));
                    builder.Append('|');
                    builder.Append(stop.Offset.ToHtmlString());
                    builder.Append(',');
                }
            }
            builder.Append(']');
            // Empty segments still get their separators, so a width of 5 with no height ends in
            // 5|| while a height of 5 with no width ends in |5|, and the keys differ.
            if (width.HasValue) builder.Append(width.Value.ToHtmlString());
            builder.Append('|');
            if (height.HasValue) builder.Append(height.Value.ToHtmlString());
            builder.Append('|');
            if (useRelative.HasValue) builder.Append(useRelative.Value.ToString());
            builder.Append('|');
            if (roverride.HasValue) builder.Append(roverride.Value.ToHtmlString());
            builder.Append('|');
            if (centerxOverride.HasValue) builder.Append(centerxOverride.Value.ToHtmlString());
            builder.Append('|');
            if (centeryOverride.HasValue) builder.Append(centeryOverride.Value.ToHtmlString());
            builder.Append('|');
            if (penSize.HasValue) builder.Append(penSize.Value.ToHtmlString());
            return builder.ToString().ToUpperInvariant();
        }

        /// <summary>
        /// Builds a marker that is not attached anywhere; the caller inserts it. The id prefix
        /// depends only on whether the style name ends with End: ArrowAnchorEnd gets CpE_ and
        /// RoundStart gets CpS_. Unlike gradients there is no cache, so each call makes a new
        /// marker with a new id. Every attribute is written directly.
        /// </summary>
        public XmlElement GetLineCapDom(string lineCapStyle, ColorType color, LineCapSize capSize, uint penWidth, out string id)
        {
            id = Guid.NewGuid().GetHashCode().ToString();
            if (lineCapStyle.EndsWith("End", StringComparison.OrdinalIgnoreCase))
            {
                id = "CpE_" + id;
            }
            else
            {
                id = "CpS_" + id;
            }
            XmlElement markerNode = doc.CreateElement("marker");
            this.SetAttribute(markerNode, "id", id, true);
            this.SetAttribute(markerNode, "orient", "auto", true);
            this.SetAttribute(markerNode, "viewBox", GetLineCapViewBox(lineCapStyle), true);
            // The child is appended before UpdateLineCapDom runs, because that method sets the
            // fill on the marker's existing children.
            XmlElement childNode = GetMarkerChildNode(lineCapStyle);
            markerNode.AppendChild(childNode);
            UpdateLineCapDom(markerNode, lineCapStyle, color, capSize, penWidth);
            return markerNode;
        }

        /// <summary>
        /// Can be called again on an existing marker to resize or recolor it. capFactor grows with
        /// cap size and shrinks toward 1 as the pen gets wider. Example: Large gives 4, and pen
        /// width 3 turns it into (4−1)/6+1 = 1.5. ArrowAnchorEnd then gets marker width and height
        /// 4·1.5 = 6 and refX 30 − 12/1.5 = 22. Standard gives 1 for any positive pen width.
        /// </summary>
        public void UpdateLineCapDom(XmlElement markerNode, string lineCapStyle, ColorType lineColor, LineCapSize capSize, uint penWidth)
        {
            double capFactor = GetLineCapSizeFactor(capSize);
            capFactor = (capFactor - 1) / (2u * penWidth) + 1;
            this.SetAttribute(markerNode, "markerWidth", (GetLineCapMarkerW(lineCapStyle) * capFactor).ToHtmlString(), true);
            this.SetAttribute(markerNode, "markerHeight", (GetLineCapMarkerW(lineCapStyle) * capFactor).ToHtmlString(), true);
            // refX sets the anchor along the marker's x axis. Arrow starts and ends sit
            // 12/capFactor from the left or right edge of the 30-wide view box. SquareEnd and
            // TriangleEnd anchor at 0, every other style at 10, and refY is always 10, the middle
            // of the 20-high view boxes.
            if (lineCapStyle == "ArrowAnchorStart")
            {
                this.SetAttribute(markerNode, "refX", (12 / capFactor).ToHtmlString(), true);
            }
            else if (lineCapStyle == "ArrowAnchorEnd")
            {
                this.SetAttribute(markerNode, "refX", (30 - 12 / capFactor).ToHtmlString(), true);
            }
            else if (lineCapStyle == "SquareEnd" || lineCapStyle == "TriangleEnd")
            {
                this.SetAttribute(markerNode, "refX", "0", true);
            }
            else
            {
                this.SetAttribute(markerNode, "refX", "10", true);
            }
            this.SetAttribute(markerNode, "refY", "10", true);
            // Every element child gets the line color as fill, written directly. A null color
            // gives an empty string, which removes an existing fill.
            XmlNodeList childNodes = markerNode.ChildNodes;
            if (childNodes != null && childNodes.Count > 0)
            {
                for (int i = 0; i < childNodes.Count; i++)
                {
                    XmlElement element = childNodes[i] as XmlElement;
                    if (element != null)
                    {
                        this.SetAttribute(element, "fill", GetColorString(lineColor), true);
                    }
                }
            }
        }

        /// <summary>
        /// Anchor squares become 20×20 rects and anchor rounds circles of radius 10 centered at
        /// (10,10). Plain squares become 10×20 rects, and every other style a path from
        /// GetLineCapPath.
        /// </summary>
        private XmlElement GetMarkerChildNode(string lineCapStyle)
        {
            XmlElement node = null;
            if (lineCapStyle == "SquareAnchorStart" || lineCapStyle == "SquareAnchorEnd")
            {
                node = doc.CreateElement("rect");
                this.SetAttribute(node, "width", "20", true);
                this.SetAttribute(node, "height", "20", true);
            }
            else if (lineCapStyle == "RoundAnchorStart" || lineCapStyle == "RoundAnchorEnd")
            {
                node = doc.CreateElement("ellipse");
                this.SetAttribute(node, "rx", "10", true);
                this.SetAttribute(node, "ry", "10", true);
                this.SetAttribute(node, "cx", "10", true);
                this.SetAttribute(node, "cy", "10", true);
            }
            else if (lineCapStyle == "SquareStart" || lineCapStyle == "SquareEnd")
            {
                node = doc.CreateElement("rect");
                this.SetAttribute(node, "width", "10", true);
                this.SetAttribute(node, "height", "20", true);
            }
            else
            {
                node = doc.CreateElement("path");
                this.SetAttribute(node, "d", GetLineCapPath(lineCapStyle), true);
            }
            return node;
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private string GetLineCapPath(string lineCapStyle)
        {
            // Start and end shapes mirror each other inside their view boxes; the arrow start
            // points from x 30 to 0, the arrow end the other way. Unknown names give null.
            switch (lineCapStyle)
            {
                case "ArrowAnchorStart":
                    return "M 30 0 L 0 10 L 30 20 z";
                case "ArrowAnchorEnd":
                    return "M 0 0 L 30 10 L 0 20 z";
                case "DiamondAnchorStart":
                case "DiamondAnchorEnd":
                    return "M 0 10 L 10 0 L 20 10 L 10 20 z";
                case "RoundStart":
                    return "M 10 0 A 10 10 0 0 0 10 20 z";
                case "RoundEnd":
                    return "M 10 0 A 10 10 0 0 1 10 20 z";
                case "TriangleStart":
                    return "M 0 10 L 10 0 L 10 20 z";
                case "TriangleEnd":
                    return "M 0 0 L 10 10 L 0 20 z";
                default:
                    return null;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private string GetLineCapViewBox(string lineCapStyle)
        {
            // The widths fit the shapes: 30 for arrows, 20 for diamonds, rounds and anchor
            // squares, 10 for triangles and plain squares, with the height always 20. Unknown
            // names give null.
            switch (lineCapStyle)
            {
                case "ArrowAnchorStart":
                case "ArrowAnchorEnd":
                    return "0 0 30 20";
                case "DiamondAnchorStart":
                case "DiamondAnchorEnd":
                case "RoundStart":
                case "RoundEnd":
                case "RoundAnchorStart":
                case "RoundAnchorEnd":
                case "SquareAnchorStart":
                case "SquareAnchorEnd":
                    return "0 0 20 20";
                case "TriangleStart":
                case "TriangleEnd":
                case "SquareStart":
                case "SquareEnd":
                    return "0 0 10 20";
                default:
                    return null;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private double GetLineCapSizeFactor(LineCapSize capSize)
        {
            // Multipliers run from 1 (Standard or any unlisted value) up to 16 for Maximum; the
            // early return gives the same 1 as the default case.
            if (capSize == LineCapSize.Standard) return 1;
            switch (capSize)
            {
                case LineCapSize.Small:
                    return 2.0;
                case LineCapSize.Medium:
                    return 3.0;
                case LineCapSize.Large:
                    return 4.0;
                case LineCapSize.VeryLarge0:
                    return 5.0;
                case LineCapSize.VeryLarge1:
                    return 6.0;
                case LineCapSize.Huge0:
                    return 8.0;
                case LineCapSize.Huge1:
                    return 11.0;
                case LineCapSize.Maximum:
                    return 16.0;
                default:
                    return 1;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private double GetLineCapMarkerW(string lineCapStyle)
        {
            // Base marker size before capFactor scales it: 4 for arrows, 2 for anchor shapes, 1
            // for the rest and for unknown names.
            switch (lineCapStyle)
            {
                case "ArrowAnchorStart":
                case "ArrowAnchorEnd":
                    return 4;
                case "DiamondAnchorStart":
                case "DiamondAnchorEnd":
                case "RoundAnchorStart":
                case "RoundAnchorEnd":
                case "SquareAnchorStart":
                case "SquareAnchorEnd":
                    return 2.0;
                case "RoundStart":
                case "RoundEnd":
                case "TriangleStart":
                case "TriangleEnd":
                case "SquareStart":
                case "SquareEnd":
                    return 1.0;
                default:
                    return 1.0;
            }
        }

        /// <summary>
        /// The color is resolved first and may then be overwritten: None clears it, while Ridge,
        /// Groove and Inset replace it with silver and fix the pen size at 2. On the ColorEx path
        /// border.Width is passed as penSize, so a stop gradient without a size takes its
        /// coordinates from the border width. Styles with no case return with a null dash style,
        /// pen size equal to the width and the resolved color.
        /// </summary>
        public void ParseBorderStyle(BorderType border, out string style, out double penSize, out string color, double? widthAttr = null, double? heightAttr = null, bool? useRelative = null)
        {
            if (border.ColorEx != null)
            {
                color = GetColorString(border.ColorEx, widthAttr, heightAttr, useRelative, null, null, null, border.Width);
            }
            else
            {
                color = GetColorString(border.Color);
            }

            int borderW = border.Width;
            string borderGapStr = borderW.ToString();

            style = null;
            penSize = border.Width;
            // The default label comes first in the text, but a C# switch matches by value, so its
            // position has no effect.
            switch (border.Style)
            {
                default:
                    return;
                case BorderTypeStyle.None:
                    style = null;
                    penSize = 0;
                    color = null;
                    return;
                case BorderTypeStyle.Solid:
                    style = null;
                    penSize = border.Width;
                    break;
                case BorderTypeStyle.Dotted:
                    style = "20,8";
                    penSize = border.Width;
                    break;
                case BorderTypeStyle.Ridge:
                    // These three return CSS border-style words in style instead of a dash array.
                    style = "ridge";
                    penSize = 2;
                    color = "silver";
                    break;
                case BorderTypeStyle.Groove:
                    style = "outset";
                    penSize = 2;
                    color = "silver";
                    break;
                case BorderTypeStyle.Inset:
                    style = "inset";
                    penSize = 2;
                    color = "silver";
                    break;
                case BorderTypeStyle.Dashed:
                    penSize = border.Width;
                    // The dash patterns scale with the width. Width 2 gives Dashed 8,2;
                    // DashedSmall 4,2; Dashed2 2,2; Dashed3 4,2,2,2; Dashed4 4,2,2,2,2,2. Dotted
                    // is fixed at 20,8 for any width.
                    style = borderW * 4 + "," + borderGapStr;
                    break;
                case BorderTypeStyle.DashedSmall:
                    penSize = border.Width;
                    style = borderW * 2 + "," + borderGapStr;
                    break;
                case BorderTypeStyle.Dashed2:
                    penSize = border.Width;
                    style = borderGapStr + "," + borderGapStr;
                    break;
                case BorderTypeStyle.Dashed3:
                    penSize = border.Width;
                    style = borderW * 2 + "," + borderGapStr + "," + borderGapStr + "," + borderGapStr;
                    break;
                case BorderTypeStyle.Dashed4:
                    penSize = border.Width;
                    style = borderW * 2 + "," + borderGapStr + "," + borderGapStr + "," + borderGapStr + "," + borderGapStr + "," + borderGapStr;
                    break;
            }
        }

        /// <summary>
        /// The first touch of an element copies its current style attribute into the cache, so
        /// existing properties survive the later rewrite. An empty value removes the key, and a new
        /// key with an empty value is ignored. With writeToElementDirectly the whole cached set is
        /// written at once, but the cache entry stays, so later edits and the final flush rewrite
        /// it again.
        /// </summary>
        public void SetStyle(XmlElement element, string styleKey, string styleValue, bool writeToElementDirectly = false)
        {
            if (element == null || string.IsNullOrEmpty(styleKey))
            {
                return;
            }
            Dictionary<string, string> styles = null;
            lock (this.styleIdMappingLock)
            {
                if (this.stylesMapping.ContainsKey(element))
                {
                    styles = this.stylesMapping[element];
                }
                else
                {
                    styles = GetStyles(element);
                    this.stylesMapping.Add(element, styles);
                }
                // Key matching ignores case, because GetStyles builds each element's dictionary
                // with an OrdinalIgnoreCase comparer.
                if (styles.ContainsKey(styleKey))
                {
                    if (string.IsNullOrEmpty(styleValue))
                    {
                        styles.Remove(styleKey);
                    }
                    else
                    {
                        styles[styleKey] = styleValue;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(styleValue))
                    {
                        styles.Add(styleKey, styleValue);
                    }
                }
            }
            if (writeToElementDirectly)
            {
                WriteStylesToElement(element, styles);
            }
        }

        /// <summary>
        /// Without a dictionary it uses the cached set, or reparses the element's own style
        /// attribute, which normalizes it: stroke-width: 2; fill:red is rewritten as
        /// stroke-width:2;fill:red;. An empty set removes the style attribute rather than leaving
        /// it blank. Properties are written in the dictionary's enumeration order.
        /// </summary>
        public void WriteStylesToElement(XmlElement element, Dictionary<string, string> styles = null)
        {
            if (styles == null)
            {
                lock (this.styleIdMappingLock)
                {
                    if (this.stylesMapping.ContainsKey(element))
                    {
                        styles = this.stylesMapping[element];
                    }
                    else
                    {
                        styles = GetStyles(element);
                    }
                }
            }
            if (styles.Count > 0)
            {
                string s = string.Empty;
                foreach (string styleKeyName in styles.Keys)
                {
                    string styleValueString = styles[styleKeyName];
                    // Cache keys in camelCase are turned back into hyphenated CSS names here, so
                    // strokeWidth is written as stroke-width.
                    s += GetStyleKeyName(styleKeyName) + ":" + styleValueString + ";";
                }
                element.SetAttribute("style", s);
            }
            else
            {
                if (element.HasAttribute("style"))
                {
                    element.RemoveAttribute("style");
                }
            }
        }

        /// <summary>
        /// The one flush point for everything cached. Styles are written first, then attributes,
        /// and both caches are cleared, so the next SetStyle on an element reseeds from its
        /// now-written attribute. Cached attributes are only ever set: a key dropped from the cache
        /// leaves an existing DOM attribute as it was. Because the dictionaries are shared, one
        /// call flushes edits made through every helper in the group.
        /// </summary>
        public void WriteAllCachedStylesAttributes()
        {
            lock (this.styleIdMappingLock)
            {
                foreach (XmlElement node in this.stylesMapping.Keys)
                {
                    this.WriteStylesToElement(node, this.stylesMapping[node]);
                }
                this.stylesMapping.Clear();
                foreach (XmlElement node in this.attributesMapping.Keys)
                {
                    var dict = this.attributesMapping[node];
                    foreach (string key in dict.Keys)
                    {
                        node.SetAttribute(key, dict[key]);
                    }
                }
                this.attributesMapping.Clear();
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private Dictionary<string, string> GetStyles(XmlElement element)
        {
            // Splits on ';', then on the first ':' only, so a value may contain colons. Names are
            // trimmed and turned into camelCase, and for a duplicate name the first value wins.
            // Pieces without ':' are dropped.
            string styleStr = element.HasAttribute("style") ? element.Attributes["style"].Value : string.Empty;
            string[] styleToken = styleStr.Split(';');
            Dictionary<string, string> styles = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string s in styleToken)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    string[] kvp = s.Split(new[] { ':' }, 2);
                    if (kvp.Length >= 2)
                    {
                        string key = GetStyleObjectName(kvp[0].Trim());
                        string value = kvp[1].Trim();
                        if (!styles.ContainsKey(key))
                        {
                            styles.Add(key, value);
                        }
                    }
                }
            }
            return styles;
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public string[] GetClassList(XmlElement element)
        {
            string classStr = this.GetAttribute(element, "class") ?? string.Empty;
            string[] classToken = classStr.Split(' ');
            List<string> classList = new List<string>();
            foreach (string s in classToken)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    string classNameParse = s.Trim();
                    if (!classList.Any(c => string.Equals(classNameParse, c, StringComparison.OrdinalIgnoreCase)))
                    {
                        classList.Add(classNameParse);
                    }
                }
            }
            string[] classes = classList.ToArray();
            classList.Clear(); classList = null;
            return classes;
        }

        /// <summary>
        /// Rebuilds the text from the deduplicated classes and appends the new name only if no
        /// class matches it ignoring case. "a b" plus "B" stays "a b"; plus "c" it becomes "a b c".
        /// The result goes through the attribute cache, so it appears on the next flush.
        /// </summary>
        public void AddClass(XmlElement element, string className)
        {
            string[] classes = GetClassList(element);
            string newClassName = className.Trim();
            string classStr = string.Empty;
            bool mightHaveClass = false;
            foreach (string cn in classes)
            {
                if (string.Equals(cn, newClassName, StringComparison.OrdinalIgnoreCase))
                {
                    mightHaveClass = true;
                }
                classStr += cn + " ";
            }
            if (!mightHaveClass)
            {
                classStr += newClassName;
            }
            this.SetAttribute(element, "class", classStr.Trim());
        }

        /// <summary>
        /// Reverse operation of GetStyleKeyName. ie. border-width to borderWidth
        /// </summary>
        private static string GetStyleObjectName(string styleKeyName)
        {
            // Each '-' or '_' is dropped and the next character is raised by the lower-to-upper
            // distance: border-width becomes borderWidth.
            StringBuilder builder = new StringBuilder();
            bool upperCase = false;
            foreach (char c in styleKeyName)
            {
                if (c == '-' || c == '_')
                {
                    upperCase = true;
                    continue;
                }
                if (upperCase)
                {
                    char c1 = (char)(c + 'A' - 'a');
                    upperCase = false;
                    builder.Append(c1);
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns name in style style notaion: ie. borderWidth to border-width
        /// </summary>
        private static string GetStyleKeyName(string styleObjectName)
        {
            // Each ASCII capital becomes '-' plus its lower case: strokeDasharray becomes
            // stroke-dasharray and transformOrigin becomes transform-origin. Names that are
            // already hyphenated pass through unchanged.
            StringBuilder builder = new StringBuilder();
            foreach (char c in styleObjectName)
            {
                if (c >= 'A' && c <= 'Z')
                {
                    char c1 = (char)(c + 'a' - 'A');
                    builder.Append('-');
                    builder.Append(c1);
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// These setters pass camelCase keys to the style cache only. GetStyleKeyName writes them
        /// as border-style, border-width and border-color when flushed.
        /// </summary>
        public void SetBorderStyle(XmlElement node, string value)
        {
            this.SetStyle(node, "borderStyle", value);
        }

        public void SetBorderWidth(XmlElement node, string value)
        {
            this.SetStyle(node, "borderWidth", value);
        }

        public void SetBorderColor(XmlElement node, string value)
        {
            this.SetStyle(node, "borderColor", value);
        }

        /// <summary>
        /// FetchPathProperties uses this and SetStrokeWidth for pattern paths; the key is written
        /// as stroke, or stroke-width, on flush.
        /// </summary>
        public void SetStroke(XmlElement node, string value)
        {
            this.SetStyle(node, "stroke", value);
        }

        public void SetStrokeWidth(XmlElement node, string value)
        {
            this.SetStyle(node, "strokeWidth", value);
        }

        /// <summary>
        /// Takes a comma-separated dash list in the same form that ParseBorderStyle returns.
        /// </summary>
        public void SetStrokeDasharray(XmlElement node, string value)
        {
            this.SetStyle(node, "strokeDasharray", value);
        }

        public void SetCssColor(XmlElement node, string value)
        {
            this.SetStyle(node, "color", value);
        }

        /// <summary>
        /// Both coordinates are required; if either is empty, an existing transform-origin is left
        /// untouched. They are joined with a space: 10px and 20px give "10px 20px".
        /// </summary>
        public void ApplyOrigin(XmlElement node, string originX, string originY)
        {
            if (node == null || string.IsNullOrEmpty(originX) || string.IsNullOrEmpty(originY))
            {
                return;
            }
            string origin = originX + " " + originY;
            this.SetStyle(node, "transformOrigin", origin);
        }

        /**
        For [a b c d e f] for the 2D matrix
        [itm1[0] itm1[2] itm1[4]]   [itm2[0] itm2[2] itm2[4]]
        [itm1[1] itm1[3] itm1[5]] * [itm2[1] itm2[3] itm2[5]]
        [0        0        1    ]   [0        0        1    ]
        */
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public double[] MultiplyMatrix(double[] matrix1, double[] matrix2)
        {
            return new double[]
                {
                    matrix1[0] * matrix2[0] + matrix1[1] * matrix2[2],
                    matrix1[0] * matrix2[1] + matrix1[1] * matrix2[3],
                    matrix1[2] * matrix2[0] + matrix1[3] * matrix2[2],
                    matrix1[2] * matrix2[1] + matrix1[3] * matrix2[3],
                    matrix1[4] * matrix2[0] + matrix1[5] * matrix2[2] + matrix2[4],
                    matrix1[4] * matrix2[1] + matrix1[5] * matrix2[3] + matrix2[5]
                };
        }

        /// <summary>
        /// Joins the first two entries of each array, separated by spaces: [rotate,(45)] and
        /// [scale,(2)] give rotate(45) scale(2). The order of enumeration becomes the order in the
        /// string. An empty sequence changes nothing, so an existing transform is kept rather than
        /// cleared.
        /// </summary>
        public void ApplyTransform(XmlElement node, IEnumerable<string[]> transforms)
        {
            string transform = string.Empty;
            foreach (string[] token in transforms)
            {
                transform += token[0] + token[1] + " ";
            }
            if (string.IsNullOrEmpty(transform))
            {
                return;
            }
            this.SetTransform(node, transform.TrimEnd());
        }

        /// <summary>
        /// This is the CSS transform style, not the SVG transform attribute; a null or empty string
        /// removes it from the cache.
        /// </summary>
        public void SetTransform(XmlElement node, string transformString)
        {
            this.SetStyle(node, "transform", transformString);
        }

        /// <summary>
        /// Rounds to two decimals with banker's rounding: 0.456 becomes 0.46 and 0.125 becomes
        /// 0.12. An element named svg, in any case, gets fill-opacity and stroke-opacity written
        /// directly, bypassing the caches. Other elements get the opacity style. A null value does
        /// nothing.
        /// </summary>
        public void SetOpacity(XmlElement node, double? opacity)
        {
            if (!opacity.HasValue)
            {
                return;
            }
            opacity = Math.Round(opacity.Value * 100) / 100;
            if (node.Name.Equals("SVG", StringComparison.OrdinalIgnoreCase))
            {
                node.SetAttribute("fill-opacity", opacity >= 1 || !opacity.HasValue ? null : opacity.Value.ToHtmlString());
                node.SetAttribute("stroke-opacity", opacity >= 1 || !opacity.HasValue  ? null : opacity.Value.ToHtmlString());
            }
            else
            {
                this.SetCssOpacity(node, opacity);
            }
        }

        /// <summary>
        /// A value of 1 or more passes null, which SetStyle treats as removing the opacity key.
        /// Unlike SetOpacity, no rounding is done here.
        /// </summary>
        public void SetCssOpacity(XmlElement node, double? opacity)
        {
            if (opacity.HasValue)
            {
                this.SetStyle(node, "opacity", (opacity >= 1 || !opacity.HasValue ? null : opacity.Value.ToHtmlString()));
            }
        }

        /// <summary>
        /// The position and size setters forward raw strings, so callers include units. They are
        /// virtual so a subclass can redirect them.
        /// </summary>
        public virtual void SetLeft(XmlElement node, string left)
        {
            this.SetStyle(node, "left", left);
        }

        public virtual void SetTop(XmlElement node, string top)
        {
            this.SetStyle(node, "top", top);
        }

        public virtual void SetWidth(XmlElement node, string width)
        {
            this.SetStyle(node, "width", width);
        }

        public virtual void SetHeight(XmlElement node, string height)
        {
            this.SetStyle(node, "height", height);
        }

        public virtual void SetPosition(XmlElement node, string value)
        {
            this.SetStyle(node, "position", value);
        }

        public virtual void SetOverflow(XmlElement node, string value)
        {
            this.SetStyle(node, "overflow", value);
        }

        public virtual void SetOverflowX(XmlElement node, string value)
        {
            this.SetStyle(node, "overflow-x", value);
        }

        public virtual void SetResize(XmlElement node, string value)
        {
            this.SetStyle(node, "resize", value);
        }

        public virtual void SetSize(XmlElement node, double width, double height)
        {
            // Both numbers are formatted with ToHtmlString plus px; height is set before width,
            // and both go only to the cache.
            this.SetHeight(node, height.ToHtmlString() + "px");
            this.SetWidth(node, width.ToHtmlString() + "px");
        }

        /// <summary>
        /// Checks the cache first, then the DOM. A value found in the DOM is copied into the cache,
        /// so the flush writes it back unchanged. Returns null when neither has the key. A key
        /// removed from the cache but still on the element is read from the DOM again.
        /// </summary>
        public virtual string GetAttribute(XmlElement node, string key)
        {
            lock (this.styleIdMappingLock)
            {
                if (this.attributesMapping.ContainsKey(node))
                {
                    var dict = this.attributesMapping[node];
                    if (dict.ContainsKey(key))
                    {
                        return dict[key];
                    }
                }
            }
            if (!node.HasAttribute(key))
            {
                return null;
            }
            string value = node.Attributes[key].Value;
            this.SetAttribute(node, key, value);
            return value;
        }

        /// <summary>
        /// There are two modes. With writeDirectly the DOM changes now: an existing attribute with
        /// an empty value is removed, otherwise the value is set. The default mode only records the
        /// value in the element's cache, with case-insensitive keys. There an empty value drops a
        /// cached key and never adds one. A null node or an empty key is ignored.
        /// </summary>
        public virtual void SetAttribute(XmlElement node, string key, string value, bool writeDirectly = false)
        {
            if (node == null || string.IsNullOrEmpty(key))
            {
                return;
            }
            if (writeDirectly)
            {
                if (node.HasAttribute(key))
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        node.RemoveAttribute(key);
                        return;
                    }
                    else
                    {
                        node.Attributes[key].Value = value;
                        return;
                    }
                }
                else
                {
                    node.SetAttribute(key, value);
                    return;
                }
            }

            Dictionary<string, string> attributes;
            lock (this.styleIdMappingLock)
            {
                attributes = null;
                if (this.attributesMapping.ContainsKey(node))
                {
                    attributes = this.attributesMapping[node];
                }
                else
                {
                    attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    this.attributesMapping.Add(node, attributes);
                }
                if (attributes.ContainsKey(key))
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        attributes.Remove(key);
                    }
                    else
                    {
                        attributes[key] = value;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        attributes.Add(key, value);
                    }
                }
            }
        }

        /// <summary>
        /// Underline and Strikeout combine into one value, so both give "underline line-through".
        /// If neither is set, nothing is written and an existing text-decoration remains.
        /// </summary>
        public virtual void SetTextDecoration(XmlElement node, Font font)
        {
            if (font != null)
            {
                string textDecoration = string.Empty;
                if (font.Underline)
                {
                    textDecoration = "underline";
                }
                if (font.Strikeout)
                {
                    textDecoration += " line-through";
                }
                if (!string.IsNullOrEmpty(textDecoration))
                {
                    this.SetStyle(node, "text-decoration", textDecoration);
                }
            }
        }

        /// <summary>
        /// Only adds italic; a non-italic font never removes an italic set earlier.
        /// </summary>
        public virtual void SetFontStyle(XmlElement node, Font font)
        {
            if (font != null)
            {
                if (font.Italic)
                {
                    this.SetStyle(node, "font-style", "italic");
                }
            }
        }

        /// <summary>
        /// Only adds bold; a regular font never clears an earlier bold.
        /// </summary>
        public virtual void SetFontWeight(XmlElement node, Font font)
        {
            if (font != null)
            {
                if (font.Bold)
                {
                    this.SetStyle(node, "font-weight", "bold");
                }
            }
        }

        /// <summary>
        /// The point size is concatenated with pt, so 12 gives 12pt; a size of zero or less is
        /// skipped.
        /// </summary>
        public virtual void SetFontSize(XmlElement node, Font font)
        {
            if (font != null && font.SizeInPoints > 0)
            {
                this.SetStyle(node, "font-size", font.SizeInPoints + "pt");
            }
        }

        public virtual void SetFontFamily(XmlElement node, Font font)
        {
            if (font != null && !string.IsNullOrEmpty(font.Name))
            {
                this.SetStyle(node, "font-family", font.Name);
            }
        }

        /// <summary>
        /// Center maps to middle; any other member name is lower-cased with the current culture.
        /// </summary>
        public virtual void SetAlignVertical(XmlElement node, AlignVerticalType alignVertical)
        {
            var valign = alignVertical == AlignVerticalType.Center ? "middle" : alignVertical.ToString().ToLower(CultureInfo.CurrentCulture);
            this.SetStyle(node, "vertical-align", valign);
        }

        /// <summary>
        /// A null color gives an empty string, so nothing is set and any existing color stays.
        /// </summary>
        public virtual void SetColor(XmlElement node, ColorType color)
        {
            string colorString = GetColorString(color);
            if (!string.IsNullOrEmpty(colorString))
            {
                this.SetStyle(node, "color", colorString);
            }
        }

        /// <summary>
        /// The enum member name is lower-cased and used as the text-align value.
        /// </summary>
        public virtual void SetTextAlign(XmlElement node, AlignHorizontalType textAlign)
        {
            this.SetStyle(node, "text-align", textAlign.ToString().ToLower(CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Writes the background shorthand, not background-image, despite the method's name.
        /// </summary>
        public virtual void SetBackgroundImage(XmlElement node, string value)
        {
            this.SetStyle(node, "background", value);
        }

        public virtual void SetBoxSizing(XmlElement node, string value)
        {
            this.SetStyle(node, "box-sizing", value);
        }

        public virtual void SetWhiteSpace(XmlElement node, string value)
        {
            this.SetStyle(node, "white-space", value);
        }

        /// <summary>
        /// The value may be transparent, a plain color, or a URL(#id) reference to a generated
        /// gradient or pattern. In the last case the defs element is created or extended as a side
        /// effect.
        /// </summary>
        public virtual void SetBackgroundColor(XmlElement node, ColorExType color)
        {
            string colorString = this.GetColorString(color);
            if (!string.IsNullOrEmpty(colorString))
            {
                this.SetStyle(node, "background-color", colorString);
            }
        }

        public virtual void SetFloat(XmlElement node, string value)
        {
            this.SetStyle(node, "float", value);
        }

        /// <summary>
        /// SetFloat, SetMargin and SetLineHeight forward raw CSS text to the style cache.
        /// </summary>
        public virtual void SetMargin(XmlElement node, string value)
        {
            this.SetStyle(node, "margin", value);
        }

        public virtual void SetLineHeight(XmlElement node, string value)
        {
            this.SetStyle(node, "line-height", value);
        }
    }
}
