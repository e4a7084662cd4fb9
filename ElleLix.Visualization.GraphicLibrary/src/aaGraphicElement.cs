namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.IO;
    using System.Windows.Forms;
    using ElleLix.Visualization.GraphicLibraryInternal;
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// The base of every element of a graphic: its name and ID, its place in the container tree,
    /// its bounds, its fill, line and text styles, its animations and custom properties, and the
    /// runtime state (enabled, visible, pressed) the animations drive.
    /// </summary>
    public abstract class aaGraphicElement : IDisposable
    {
        /// <summary>
        /// The version the binary and XML forms are written with.
        /// </summary>
        public const uint CurrentGraphicVersion = 240;

        /// <summary>
        /// The namespace and the assembly of the editor's property converters and editors, which
        /// the property grid loads by name.
        /// </summary>
        internal const string EditorTypes = "ElleLix.Visualization.GraphicEditor.PropertyEditors.";
        internal const string EditorAssembly = ", ElleLix.Visualization.GraphicEditor";

        internal aaGraphicContainer m_container;
        internal aaRectangleStruct m_boundingRect;
        internal aaRectangleStruct m_baseRect;
        internal aaState m_state = aaState.Up;
        internal aaFillStyleData m_fillStyleData;
        internal aaLineStyleData m_lineStyleData;
        internal aaTextStyleData m_textStyleData;
        internal aaAnimationList m_animations;
        internal bool m_hasBlinkAnimation;
        internal string m_writePendingValue;
        internal bool m_useParentText;
        internal string m_tooltipText = string.Empty;
        protected internal string m_name = string.Empty;
        protected internal uint m_elementId;
        /// <summary>
        /// The font a status element in the element's parent draws its text with; null for the
        /// default font.
        /// </summary>
        internal System.Drawing.Font m_parentStatusTextFont;
        protected internal DockStyle m_dock = DockStyle.None;
        protected internal AnchorStyles m_anchor = AnchorStyles.None;

        private float m_configuredAngle;
        private ushort m_namedStyleID;
        private float m_angle;
        private bool m_enabled = true;
        private bool m_visible = true;
        private bool m_animationsEnabled = true;
        private int m_propertyChangeSuspendCount;
        internal aaGraphicAttributeManager m_graphicAttributeManager;
        private List<Keys> m_shortcuts = new List<Keys>();
        private aaStyleBrush m_fillBrush = new aaStyleBrush();
        private aaStyleBrush m_unfillBrush = new aaStyleBrush();
        private aaStyleBrush m_textBrush = new aaStyleBrush();
        private aaStyleBrush m_lineBrush = new aaStyleBrush();
        private System.Drawing.Pen m_linePen;
        private System.Drawing.Brush m_linePenBrush;

        protected aaGraphicElement()
        {
            m_animations = new aaAnimationList(this);
        }

        public abstract aaGraphicElementType Type { get; }

        #region Identity and tree

        public virtual string Name
        {
            get { return m_name; }
            set { m_name = value ?? string.Empty; MarkModified(); }
        }

        /// <summary>
        /// The number of the element within its graphic.
        /// </summary>
        public uint ElementID
        {
            get { return m_elementId; }
            set { m_elementId = value; }
        }

        /// <summary>
        /// The language the element shows its texts in.
        /// </summary>
        public int LocaleID { get; set; } = System.Globalization.CultureInfo.CurrentUICulture.LCID;

        public aaGraphicContainer OwningContainer
        {
            get { return m_container; }
        }

        public aaGraphicContainer ParentContainer
        {
            get { return m_container; }
            set { m_container = value; }
        }

        /// <summary>
        /// The top of the container tree the element is in (the element itself for a root
        /// container).
        /// </summary>
        public aaGraphicContainer RootContainer
        {
            get
            {
                aaGraphicContainer root = this as aaGraphicContainer;
                for (aaGraphicContainer c = m_container; c != null; c = c.m_container)
                    root = c;
                return root;
            }
        }

        /// <summary>
        /// The nearest embedded symbol the element lies in, or null.
        /// </summary>
        public aaGraphicContainer ParentSymbolContainer
        {
            get
            {
                for (aaGraphicContainer c = m_container; c != null; c = c.m_container)
                {
                    if (c is aaEmbeddedSymbol)
                        return c;
                }
                return null;
            }
        }

        /// <summary>
        /// The element's name preceded by the names of the containers it lies in (the root
        /// container's name is left out), e.g. "Group1.Rect1".
        /// </summary>
        public string HierarchicalName
        {
            get
            {
                if (m_container == null)
                    return string.Empty;
                string parent = m_container.HierarchicalName;
                return parent.Length > 0 ? parent + "." + m_name : m_name;
            }
        }

        public aaLocaleManager LocaleManager
        {
            get { aaGraphicContainer root = RootContainer; return root != null ? root.m_localeManager : null; }
        }

        public aaSharedAmbientData SharedAmbientData
        {
            get { aaGraphicContainer root = RootContainer; return root != null ? root.m_sharedAmbientData : null; }
        }

        /// <summary>
        /// The element's place and size in whole pixels; setting one keeps the others.
        /// </summary>
        [TypeConverter(EditorTypes + "aaLeftTypeConverter" + EditorAssembly)]
        public int X
        {
            get { return (int)Math.Round(m_boundingRect.X); }
            set { SetDimension_Internal(value, m_boundingRect.Y, m_boundingRect.Width, m_boundingRect.Height); MarkModified(); }
        }

        [TypeConverter(EditorTypes + "aaTopTypeConverter" + EditorAssembly)]
        public int Y
        {
            get { return (int)Math.Round(m_boundingRect.Y); }
            set { SetDimension_Internal(m_boundingRect.X, value, m_boundingRect.Width, m_boundingRect.Height); MarkModified(); }
        }

        [TypeConverter(EditorTypes + "aaWidthTypeConverter" + EditorAssembly)]
        public int Width
        {
            get { return (int)Math.Round(m_boundingRect.Width); }
            set { SetDimension_Internal(m_boundingRect.X, m_boundingRect.Y, value, m_boundingRect.Height); MarkModified(); }
        }

        [TypeConverter(EditorTypes + "aaHeightTypeConverter" + EditorAssembly)]
        public int Height
        {
            get { return (int)Math.Round(m_boundingRect.Height); }
            set { SetDimension_Internal(m_boundingRect.X, m_boundingRect.Y, m_boundingRect.Width, value); MarkModified(); }
        }

        /// <summary>
        /// Gives the element a new place and size; a container takes the elements in it along,
        /// scaled to the new size.
        /// </summary>
        public virtual void SetDimension_Internal(float x, float y, float width, float height)
        {
            m_baseRect = new aaRectangleStruct(x, y, width, height);
            m_boundingRect = m_baseRect;
            Invalidate();
        }

        /// <summary>
        /// Moves the element, keeping its size.
        /// </summary>
        public void SetLocation(float left, float top)
        {
            SetDimension_Internal(left, top, m_baseRect.Width, m_baseRect.Height);
        }

        /// <summary>
        /// The point the element turns around, as an offset from its middle.
        /// </summary>
        [TypeConverter(EditorTypes + "aaPointTypeConverter" + EditorAssembly)]
        public System.Drawing.PointF RelativeOrigin { get; set; }

        /// <summary>
        /// The angle in degrees (clockwise) the element is configured with; setting it shows the
        /// element at that angle.
        /// </summary>
        [TypeConverter(EditorTypes + "aaFloatTypeConverter" + EditorAssembly)]
        public float Angle_Internal
        {
            get { return m_configuredAngle; }
            set { m_configuredAngle = value; m_angle = value; MarkModified(); Invalidate(); }
        }

        /// <summary>
        /// The angle the element is shown at now (an orientation animation changes it).
        /// </summary>
        public float Angle
        {
            get { return m_angle; }
            set { m_angle = value; }
        }

        /// <summary>
        /// The size of the element.
        /// </summary>
        public System.Drawing.SizeF Size
        {
            get { return m_boundingRect.Size; }
            set { m_boundingRect.Size = value; MarkModified(); }
        }

        /// <summary>
        /// Which edges of its container the element is docked to; its container lays it out
        /// when it takes part in layout.
        /// </summary>
        public virtual DockStyle Dock
        {
            get { return m_dock; }
            set { m_dock = value; }
        }

        /// <summary>
        /// Which edges of its container the element keeps its distance to when the container is
        /// laid out.
        /// </summary>
        public virtual AnchorStyles Anchor
        {
            get { return m_anchor; }
            set { m_anchor = value; }
        }

        #endregion

        /// <summary>
        /// A locked element keeps its place and size while it is edited.
        /// </summary>
        public bool Locked { get; set; }

        /// <summary>
        /// The corners of the element's bounds (top left, top right, bottom right, bottom left),
        /// turned by its angle around its middle.
        /// </summary>
        public aaPointF[] BoundingPoints
        {
            get
            {
                System.Drawing.PointF[] corners =
                {
                    new System.Drawing.PointF(m_boundingRect.X, m_boundingRect.Y),
                    new System.Drawing.PointF(m_boundingRect.X + m_boundingRect.Width, m_boundingRect.Y),
                    new System.Drawing.PointF(m_boundingRect.X + m_boundingRect.Width, m_boundingRect.Y + m_boundingRect.Height),
                    new System.Drawing.PointF(m_boundingRect.X, m_boundingRect.Y + m_boundingRect.Height)
                };
                if (m_angle != 0)
                {
                    using (System.Drawing.Drawing2D.Matrix rotation = new System.Drawing.Drawing2D.Matrix())
                    {
                        rotation.RotateAt(m_angle, new System.Drawing.PointF(m_boundingRect.X + m_boundingRect.Width / 2 + RelativeOrigin.X,
                                                                             m_boundingRect.Y + m_boundingRect.Height / 2 + RelativeOrigin.Y));
                        rotation.TransformPoints(corners);
                    }
                }
                aaPointF[] points = new aaPointF[corners.Length];
                for (int i = 0; i < corners.Length; i++)
                    points[i] = new aaPointF(corners[i].X, corners[i].Y);
                return points;
            }
        }

        /// <summary>
        /// Finds an element by its name as seen from this element: in the container the element
        /// lies in (a container looks among its own elements first).
        /// </summary>
        public virtual aaGraphicElement ResolveScopedElement(string name, aaCompileContext context, bool searchEmbeddedSymbols, bool searchUp)
        {
            return m_container != null ? m_container.ResolveScopedElement(name, context, searchEmbeddedSymbols, searchUp) : null;
        }

        /// <summary>
        /// True when the reference names something of the graphic seen from this element: an
        /// element, a property of one, or a custom property.
        /// </summary>
        public bool IsGraphicPropertyReference(string reference, aaCompileContext context)
        {
            if (string.IsNullOrEmpty(reference))
                return false;
            int lastDot = reference.LastIndexOf('.');
            return ResolveScopedElement(reference, context, true, true) != null
                   || (lastDot > 0 && ResolveScopedElement(reference.Substring(0, lastDot), context, true, true) != null)
                   || aaGraphicAttributeManager.ResolveScopedGraphicAttribute(this, reference, false) != null;
        }

        /// <summary>
        /// The area the element paints in, in whole pixels.
        /// </summary>
        public System.Drawing.Rectangle VisualBounds
        {
            get { return System.Drawing.Rectangle.Ceiling(m_boundingRect); }
        }

        /// <summary>
        /// Gives the element a new place and size as the user drags the given grab handle.
        /// </summary>
        public void SetBaseDimension(float x, float y, float width, float height, aaGrabHandle grabHandle)
        {
            SetDimension_Internal(x, y, width, height);
        }

        /// <summary>
        /// Gives the element a new place and size; its base rectangle becomes the new one.
        /// </summary>
        public void SetDimension(float x, float y, float width, float height)
        {
            SetDimension_Internal(x, y, width, height);
        }

        public virtual void SetBounds(aaRectangleStruct bounds, System.Windows.Forms.BoundsSpecified specified)
        {
            SetDimension_Internal(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        }

        /// <summary>
        /// Makes the element's bounds follow its base rectangle, tells the owning container when
        /// asked and paints the element again when asked.
        /// </summary>
        public virtual void RecalculateBounds(bool p_notifyOwningContainer, bool p_invalidate)
        {
            m_boundingRect = m_baseRect;
            if (p_notifyOwningContainer && m_container != null)
                m_container.OnChildElementDimensionChanged();
            if (p_invalidate)
                Invalidate();
        }

        /// <summary>
        /// Draws the element's shape (here its bounds) with the given pen and fill brush; either
        /// may be null. Without UseDrawingOffsets the shape is drawn from the element's top left
        /// corner instead of its place on the graphic.
        /// </summary>
        public virtual void DrawPrimitive(System.Drawing.Graphics g, System.Drawing.Pen pen, System.Drawing.Brush fillBrush,
                                          System.Drawing.Brush textBrush, System.Drawing.Font font, aaDrawOptions options)
        {
            aaPointF[] bounds = BoundingPoints;
            System.Drawing.PointF[] points = new System.Drawing.PointF[bounds.Length];
            for (int i = 0; i < bounds.Length; i++)
                points[i] = (System.Drawing.PointF)bounds[i];
            DrawPolygon(g, points, pen, fillBrush, options);
        }

        /// <summary>
        /// Fills and outlines a closed shape of the element, shifted as DrawPrimitive's options say.
        /// </summary>
        protected void DrawPolygon(System.Drawing.Graphics g, System.Drawing.PointF[] points, System.Drawing.Pen pen,
                                   System.Drawing.Brush fillBrush, aaDrawOptions options)
        {
            System.Drawing.Drawing2D.GraphicsState state = BeginDrawing(g, options);
            if (fillBrush != null)
                g.FillPolygon(fillBrush, points);
            if (pen != null)
                g.DrawPolygon(pen, points);
            g.Restore(state);
        }

        protected System.Drawing.Drawing2D.GraphicsState BeginDrawing(System.Drawing.Graphics g, aaDrawOptions options)
        {
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            if ((options & aaDrawOptions.UseDrawingOffsets) == 0)
                g.TranslateTransform(-m_boundingRect.X, -m_boundingRect.Y);
            return state;
        }

        /// <summary>
        /// A copy of the element, on no container, with its own styles and brushes and without
        /// animations or custom properties.
        /// </summary>
        public virtual object Clone()
        {
            aaGraphicElement copy = (aaGraphicElement)MemberwiseClone();
            copy.m_container = null;
            copy.m_animations = new aaAnimationList(copy);
            copy.m_graphicAttributeManager = null;
            copy.m_shortcuts = new List<Keys>(m_shortcuts);
            copy.m_fillBrush = new aaStyleBrush();
            copy.m_unfillBrush = new aaStyleBrush();
            copy.m_textBrush = new aaStyleBrush();
            copy.m_lineBrush = new aaStyleBrush();
            copy.m_linePen = null;
            copy.m_linePenBrush = null;
            copy.m_propertyChangeSuspendCount = 0;
            if (m_fillStyleData != null)
                copy.m_fillStyleData = new aaFillStyleData(m_fillStyleData.FillStyle);
            if (m_lineStyleData != null)
                copy.m_lineStyleData = new aaLineStyleData(m_lineStyleData.LineStyle);
            if (m_textStyleData != null)
                copy.m_textStyleData = new aaTextStyleData(copy, m_textStyleData.TextStyle);
            return copy;
        }

        #region Styles

        public aaTextStyleData TextStyleData
        {
            get { return m_textStyleData; }
        }

        public aaFillStyleData FillStyleData
        {
            get { return m_fillStyleData; }
        }

        public aaLineStyleData LineStyleData
        {
            get { return m_lineStyleData; }
        }

        /// <summary>
        /// The styles the element's fill, unfilled part, line and text are painted in, as the
        /// property grid shows them, each opening to its colors and transparency; null where the
        /// element has no such style.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public aaFillStyle FillColor
        {
            get { return m_fillStyleData != null ? m_fillStyleData.FillStyle : null; }
            set { if (m_fillStyleData != null) { m_fillStyleData.FillStyle = value; MarkModified(); Invalidate(); } }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public aaFillStyle UnfilledColor
        {
            get { return m_fillStyleData != null ? m_fillStyleData.UnfilledStyle : null; }
            set { if (m_fillStyleData != null) { m_fillStyleData.UnfilledStyle = value; MarkModified(); Invalidate(); } }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public aaFillStyle LineColor
        {
            get { return m_lineStyleData != null ? m_lineStyleData.LineColor : null; }
            set { if (m_lineStyleData != null) { m_lineStyleData.LineColor = value; MarkModified(); Invalidate(); } }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public aaFillStyle TextColor
        {
            get { return m_textStyleData != null ? m_textStyleData.TextStyle : null; }
            set { if (m_textStyleData != null) { m_textStyleData.TextStyle = value; MarkModified(); Invalidate(); } }
        }

        /// <summary>
        /// The weight the element's line is configured with, in whole pixels (0 without a line).
        /// </summary>
        [TypeConverter(EditorTypes + "aaLineWeightTypeConverter" + EditorAssembly)]
        public int LineWeight
        {
            get { return m_lineStyleData != null ? (int)Math.Round(m_lineStyleData.LineWeight) : 0; }
            set
            {
                if (m_lineStyleData != null)
                {
                    m_lineStyleData.LineWeight = value;
                    m_lineStyleData.LineStyle.m_originalWeight = value;
                    MarkModified();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The id of the element's named style (element style); 0 for none. Setting it gives the
        /// element the settings the style has.
        /// </summary>
        [Editor("ElleLix.Visualization.GraphicEditor.aaNamedStyleSelectionEditor" + EditorAssembly, typeof(UITypeEditor))]
        public ushort NamedStyleID
        {
            get { return m_namedStyleID; }
            set
            {
                m_namedStyleID = value;
                aaNamedStyleInfo namedStyle = NamedStyle;
                if (namedStyle != null)
                {
                    if (namedStyle.FillColor != null && m_fillStyleData != null)
                        m_fillStyleData.FillStyle = namedStyle.FillColor.Clone();
                    if (namedStyle.LineColor != null && m_lineStyleData != null)
                        m_lineStyleData.LineColor = namedStyle.LineColor.Clone();
                    if (namedStyle.LinePattern.HasValue && m_lineStyleData != null)
                        m_lineStyleData.LinePattern = namedStyle.LinePattern.Value;
                    if (namedStyle.LineWeight.HasValue && m_lineStyleData != null)
                        m_lineStyleData.LineWeight = namedStyle.LineWeight.Value;
                    if (namedStyle.TextStyle != null && m_textStyleData != null)
                        m_textStyleData.TextStyle = namedStyle.TextStyle.Clone();
                    if (namedStyle.Font != null && m_textStyleData != null)
                        m_textStyleData.Font = namedStyle.Font.Clone();
                }
                MarkModified();
                Invalidate();
            }
        }

        /// <summary>
        /// The element's named style from the graphic's host (or the global named styles); null
        /// for none.
        /// </summary>
        internal aaNamedStyleInfo NamedStyle
        {
            get
            {
                if (m_namedStyleID == 0)
                    return null;
                aaGraphicContainer root = RootContainer;
                IGraphicContainerHost4 host = root != null ? root.GraphicContainerHost4 : null;
                GraphicLibraryInternal.aaGlobalNamedStyleCollectionInfo namedStyles = (host != null ? host.GetNamedStyleCollectionTable() : null)
                    ?? aaGlobalGraphicData.NamedStyleCollectionInfo;
                return namedStyles.GetNamedStyleById(m_namedStyleID, false);
            }
        }

        /// <summary>
        /// True for a shape that encloses no area (a line), which has no fill.
        /// </summary>
        public virtual bool IsOpenShape
        {
            get { return false; }
        }

        /// <summary>
        /// True when the element can be painted see-through (with no fill).
        /// </summary>
        public virtual bool SupportsTransparency
        {
            get { return true; }
        }

        /// <summary>
        /// The fill color of the element's named style; null while no named style applies.
        /// </summary>
        public virtual aaFillStyle MergedNamedStyleFillColor
        {
            get { aaNamedStyleInfo namedStyle = NamedStyle; return namedStyle != null ? namedStyle.FillColor : null; }
        }

        public virtual aaFillStyle MergedNamedStyleLineColor
        {
            get { aaNamedStyleInfo namedStyle = NamedStyle; return namedStyle != null ? namedStyle.LineColor : null; }
        }

        public virtual aaFillStyle MergedNamedStyleTextStyle
        {
            get { aaNamedStyleInfo namedStyle = NamedStyle; return namedStyle != null ? namedStyle.TextStyle : null; }
        }

        /// <summary>
        /// True when the element's named style sets the setting, so the element's own value does
        /// not count.
        /// </summary>
        public bool IsElementStyleFillColorEnforced
        {
            get { aaNamedStyleInfo namedStyle = NamedStyle; return namedStyle != null && namedStyle.FillColor != null; }
        }

        public bool IsElementStyleLineColorEnforced
        {
            get { aaNamedStyleInfo namedStyle = NamedStyle; return namedStyle != null && namedStyle.LineColor != null; }
        }

        public bool IsElementStyleLinePatternEnforced
        {
            get { aaNamedStyleInfo namedStyle = NamedStyle; return namedStyle != null && namedStyle.LinePattern.HasValue; }
        }

        public bool IsElementStyleLineWeightEnforced
        {
            get { aaNamedStyleInfo namedStyle = NamedStyle; return namedStyle != null && namedStyle.LineWeight.HasValue; }
        }

        public bool IsElementStyleTextStyleEnforced
        {
            get { aaNamedStyleInfo namedStyle = NamedStyle; return namedStyle != null && namedStyle.TextStyle != null; }
        }

        public bool IsElementStyleFontEnforced
        {
            get { aaNamedStyleInfo namedStyle = NamedStyle; return namedStyle != null && namedStyle.Font != null; }
        }

        /// <summary>
        /// The brushes the element paints its fill, its unfilled part and its text with, made
        /// from the current styles over the gradient area. A brush is kept until its style
        /// changes, so that a change made to the brush itself (a gradient being previewed) shows.
        /// </summary>
        public System.Drawing.Brush FillBrush
        {
            get { return m_fillBrush.Get(m_fillStyleData != null ? m_fillStyleData.CurrentFillStyle : null, GetGradientRect(false)); }
        }

        public System.Drawing.Brush UnfillBrush
        {
            get { return m_unfillBrush.Get(m_fillStyleData != null ? m_fillStyleData.UnfilledStyle : null, GetGradientRect(false)); }
        }

        public System.Drawing.Brush TextBrush
        {
            get { return m_textBrush.Get(m_textStyleData != null ? m_textStyleData.CurrentTextStyle : null, GetGradientRect(false)); }
        }

        /// <summary>
        /// The pen the element's line is drawn with: the current line color at the line weight,
        /// dashed in the line pattern.
        /// </summary>
        public System.Drawing.Pen LinePen
        {
            get
            {
                aaFillStyle lineColor = m_lineStyleData != null ? m_lineStyleData.CurrentLineColor : null;
                System.Drawing.Brush brush = m_lineBrush.Get(lineColor, GetGradientRect(false));
                if (brush == null)
                    return null;
                float weight = m_lineStyleData.LineStyle.Weight;
                if (m_linePen == null || m_linePenBrush != brush || m_linePen.Width != weight)
                {
                    if (m_linePen != null)
                        m_linePen.Dispose();
                    m_linePen = new System.Drawing.Pen(brush, weight);
                    m_linePenBrush = brush;
                }
                m_linePen.DashStyle = (System.Drawing.Drawing2D.DashStyle)m_lineStyleData.LinePattern;
                m_linePen.StartCap = aaLineStyleData.LineCapTypeToLineCap(m_lineStyleData.StartCap);
                m_linePen.EndCap = aaLineStyleData.LineCapTypeToLineCap(m_lineStyleData.EndCap);
                return m_linePen;
            }
        }

        public System.Drawing.Brush LineBrush
        {
            get { System.Drawing.Pen pen = LinePen; return pen != null ? pen.Brush : null; }
        }

        /// <summary>
        /// Draws the line with the given brush from now on (until the line color changes).
        /// </summary>
        public void UpdatePenBrush(System.Drawing.Brush brush)
        {
            System.Drawing.Pen pen = LinePen;
            if (pen != null && brush != null)
                pen.Brush = brush;
        }

        /// <summary>
        /// The area a gradient of the element runs across: its bounds (for a point-based gradient
        /// the bounds of its outline, which are the same).
        /// </summary>
        public aaRectangleStruct GetGradientRect(bool pointBased)
        {
            return m_boundingRect;
        }

        #endregion

        #region Runtime state

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled != value)
                {
                    m_enabled = value;
                    Invalidate();
                }
            }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        /// <summary>
        /// Shows or hides the element and repaints it.
        /// </summary>
        public void SetVisibility(bool visible)
        {
            if (m_visible != visible)
            {
                m_visible = visible;
                Invalidate();
            }
        }

        /// <summary>
        /// False for an element the editor hides.
        /// </summary>
        public bool DesignTimeVisible { get; set; } = true;

        public bool AnimationsEnabled
        {
            get { return m_animationsEnabled; }
        }

        public void EnableAnimations()
        {
            m_animationsEnabled = true;
        }

        public void DisableAnimations()
        {
            m_animationsEnabled = false;
        }

        /// <summary>
        /// Asks the window that shows the graphic to paint the element again, with its line, which
        /// is drawn over its edges.
        /// </summary>
        public void Invalidate()
        {
            aaGraphicContainer root = RootContainer;
            if (root == null || root.HostHwnd == IntPtr.Zero)
                return;
            int line = 1 + (m_lineStyleData != null ? (int)Math.Ceiling(m_lineStyleData.LineStyle.Weight) : 0);
            Control host = Control.FromHandle(root.HostHwnd);
            if (host != null)
                host.Invalidate(System.Drawing.Rectangle.Inflate(VisualBounds, line, line));
        }

        /// <summary>
        /// The points on the element where connectors attach; null while it has none.
        /// </summary>
        public List<aaConnectionPoint> BaseConnectionPoints { get; internal set; }

        public IList<Keys> Shortcuts
        {
            get { return m_shortcuts; }
        }

        internal void AddShortcut(Keys key)
        {
            if (!m_shortcuts.Contains(key))
                m_shortcuts.Add(key);
        }

        internal void RemoveShortcut(Keys key)
        {
            m_shortcuts.Remove(key);
        }

        /// <summary>
        /// Writes a value to a data source through the subscription manager of the graphic.
        /// </summary>
        internal bool WriteData(int dataSourceID, aaData value, ref aaQuality quality, ref DateTime timeStamp,
                                aaGraphicElement sourceElement, int flags, object context)
        {
            aaGraphicContainer root = RootContainer;
            aaDataSubscriptionManager manager = (root != null && root.m_subscriptionManager != null)
                ? root.m_subscriptionManager : aaGlobalGraphicData.m_subscriptionManager;
            if (manager == null || value == null)
                return false;
            if (timeStamp != DateTime.MinValue)
                value.TimeStamp = timeStamp;
            return manager.WriteData(dataSourceID, value, quality);
        }

        /// <summary>
        /// Starts the element's animations with the subscription manager of the running graphic.
        /// </summary>
        internal virtual void Startup(aaDataSubscriptionManager p_aaSubscriptionManager, aaGraphicContainer l_aaParentContainer, aaGraphicContainer l_aaOwningContainer)
        {
            aaGraphicContainer root = RootContainer;
            string owningObject = root != null ? root.OwningObjectTagname : string.Empty;
            foreach (aaAnimation animation in Animations.Values)
                animation.Startup(p_aaSubscriptionManager, l_aaParentContainer, l_aaOwningContainer, this, owningObject);
        }

        internal virtual void Shutdown(aaDataSubscriptionManager p_aaSubscriptionManager)
        {
            foreach (aaAnimation animation in Animations.Values)
                animation.Shutdown(p_aaSubscriptionManager, this);
        }

        /// <summary>
        /// The graphic is shown: the element's animations register for data. The scripts to run
        /// on show belong to the container; runOnShowScript tells whether they run.
        /// </summary>
        internal virtual void OnShow(aaDataSubscriptionManager p_aaSubscriptionManager, bool runOnShowScript)
        {
            foreach (aaAnimation animation in Animations.Values)
                animation.OnShow(p_aaSubscriptionManager);
        }

        internal virtual void OnHide(aaDataSubscriptionManager p_aaSubscriptionManager, bool runOnHideScript)
        {
            foreach (aaAnimation animation in Animations.Values)
                animation.OnHide(p_aaSubscriptionManager);
        }

        /// <summary>
        /// Compiles the element's animations; their errors go to the compiled data.
        /// </summary>
        public virtual void Compile(aaExpressionClientScriptCompiler compiler, aaCompiledData compiledData)
        {
            foreach (aaAnimation animation in Animations.Values)
                animation.Compile(compiler, this, false, compiledData);
        }

        /// <summary>
        /// Raises the error state and passes on the quality of the expressions of the element's
        /// animations; true when one of them is in error or its data is not good.
        /// </summary>
        internal virtual bool GetStatusSimple(ref aaErrorState p_aaErrorState, ref aaQuality p_quality)
        {
            bool hasStatus = false;
            foreach (aaAnimation animation in Animations.Values)
            {
                foreach (aaExpression expression in animation.Expressions)
                {
                    if (expression != null && expression.GetStatusSimple(ref p_aaErrorState, ref p_quality))
                        hasStatus = true;
                }
            }
            return hasStatus;
        }

        #endregion

        #region Graphics the element refers to

        /// <summary>
        /// True for an element that takes over the changes of the graphic it refers to (an
        /// embedded symbol or client control).
        /// </summary>
        public virtual bool SupportChangePropagation
        {
            get { return false; }
        }

        internal virtual bool IsGraphicReferenced(string absoluteGraphicReference)
        {
            return false;
        }

        /// <summary>
        /// Adds the graphics the element refers to, by reference, to the list.
        /// </summary>
        internal virtual void GetAllEmbeddedGraphicReferences(Dictionary<string, IaaVisualElementReference> embeddedGraphicList, IaaGalaxyGraphics galaxyGraphics)
        {
        }

        internal virtual void GetAllEmbeddedGraphicAbsoluteReferences(Dictionary<string, IaaVisualElementReference> embeddedGraphicList, IaaGalaxyGraphics galaxyGraphics)
        {
        }

        /// <summary>
        /// True when a graphic the element refers to changed and the element must load it again.
        /// </summary>
        public virtual bool HasPendingGraphics()
        {
            return false;
        }

        public virtual void ReloadPendingGraphics()
        {
        }

        /// <summary>
        /// Notes which of the changed graphics the element refers to; true when it refers to one.
        /// </summary>
        public virtual bool MarkAsPendingOnGraphicMasterChanged(aaGraphicChangeItem[] changedMasterGraphics)
        {
            return false;
        }

        public virtual bool RenameEmbeddedGraphicReference(string oldAbsoluteGraphicReference, string newAbsoluteGraphicReferenceWithoutTypePrefix)
        {
            return false;
        }

        #endregion

        #region Persistence and localization

        /// <summary>
        /// Writes the element's ID, which LoadElementId reads back.
        /// </summary>
        public virtual void SaveElementID(BinaryWriter w)
        {
            w.Write(m_elementId);
        }

        protected void LoadElementId(BinaryReader r, uint graphicVersion)
        {
            m_elementId = r.ReadUInt32();
        }

        /// <summary>
        /// Puts the translatable texts of the element's animations into the translation item.
        /// </summary>
        internal virtual void GetLocalizedContent(aaLocalizedElementLocale translationItem)
        {
            foreach (aaAnimation animation in Animations.Values)
                animation.GetLocalizedText(translationItem);
        }

        internal virtual void SetLocalizedContent(aaLocalizedElementLocale translationItem)
        {
            m_animations.SetLocalizedText(translationItem);
        }

        #endregion

        #region Animations and custom properties

        public aaAnimationList Animations
        {
            get { return m_animations; }
        }

        /// <summary>
        /// True when the editor lets the user add, remove and enable the element's animations.
        /// </summary>
        public virtual bool SupportsAnimationManagement
        {
            get { return true; }
        }

        public bool HasAnimations
        {
            get { return m_animations != null && m_animations.Count > 0; }
        }

        public bool HasGraphicAttributeMgr
        {
            get { return m_graphicAttributeManager != null; }
        }

        /// <summary>
        /// The custom properties of the element, created when first asked for.
        /// </summary>
        public aaGraphicAttributeManager GraphicAttributeMgr
        {
            get
            {
                if (m_graphicAttributeManager == null)
                    m_graphicAttributeManager = new aaGraphicAttributeManager(this);
                return m_graphicAttributeManager;
            }
            set { m_graphicAttributeManager = value; }
        }

        /// <summary>
        /// Finds the custom property of the given name on this element or the containers above it.
        /// </summary>
        public aaGraphicAttribute ResolveCustomProperty(string name)
        {
            return aaGraphicAttributeManager.ResolveScopedGraphicAttribute(this, name, false);
        }

        #endregion

        /// <summary>
        /// True while property change notifications are held back (several properties changing
        /// as one step).
        /// </summary>
        protected bool PropertyChangeEventsSuspended
        {
            get { return m_propertyChangeSuspendCount > 0; }
        }

        public void SuspendPropertyChangeEvents()
        {
            m_propertyChangeSuspendCount++;
        }

        /// <summary>
        /// Ends a SuspendPropertyChangeEvents; the last one marks the graphic modified and repaints
        /// the element.
        /// </summary>
        public void ResumePropertyChangeEvents()
        {
            if (m_propertyChangeSuspendCount > 0 && --m_propertyChangeSuspendCount == 0)
            {
                MarkModified();
                Invalidate();
            }
        }

        protected void MarkModified()
        {
            if (m_container != null)
                m_container.IsModified = true;
        }

        public virtual void Dispose()
        {
            m_fillBrush.Dispose();
            m_unfillBrush.Dispose();
            m_textBrush.Dispose();
            m_lineBrush.Dispose();
            if (m_linePen != null)
            {
                m_linePen.Dispose();
                m_linePen = null;
            }
            if (m_animations != null)
            {
                m_animations.Dispose();
                m_animations = null;
            }
            if (m_graphicAttributeManager != null)
            {
                m_graphicAttributeManager.Dispose();
                m_graphicAttributeManager = null;
            }
            m_container = null;
        }
    }
}
