namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// The panel a graphic is shown in, zoomed by a scale between ZoomMin and ZoomMax. In the
    /// zoom-in and zoom-out modes a click zooms by one step around the clicked point; dragging in
    /// the pan mode moves the view and in the area mode zooms to the dragged rectangle. With pan and
    /// zoom on, touch zooms and pans the graphic through the panel's zoom transform.
    /// </summary>
    public class DesignerPanel : Panel, ISupportTouch
    {
        private const float ZoomStep = 1.25f;

        private float m_zoomScale = 1f;
        private Size m_baseSize;
        private Point m_dragStart;
        private bool m_dragging;
        private Matrix m_zoomMatrix = new Matrix();

        public DesignerPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public event ZoomChangedEvent OnZoomChanged;

        public ZoomMode ZoomMode { get; set; }

        /// <summary>
        /// The form the panel is on.
        /// </summary>
        public Form ParentForm
        {
            get { return FindForm(); }
        }

        public float ZoomScale
        {
            get { return m_zoomScale; }
        }

        public float ZoomMin { get; set; } = 1f;

        public float ZoomMax { get; set; } = 50f;

        /// <summary>
        /// The font size at a scale of 1.
        /// </summary>
        public float OriginalFontSize { get; set; }

        /// <summary>
        /// True while the panel holds controls, which do not zoom as far as drawn elements.
        /// </summary>
        public bool HasControl
        {
            get { return Controls.Count > 0; }
        }

        /// <summary>
        /// True when touch on empty canvas pans and zooms the graphic.
        /// </summary>
        public bool IsPanZoomEnabled { get; set; }

        /// <summary>
        /// The graphic the panel shows.
        /// </summary>
        public aaGraphicContainer DisplayContainer { get; set; }

        /// <summary>
        /// The transform touch zooming and panning gave the graphic.
        /// </summary>
        public Matrix ZoomMatrix
        {
            get { return m_zoomMatrix; }
        }

        public Matrix GetZoomTransform()
        {
            return m_zoomMatrix.Clone();
        }

        /// <summary>
        /// Takes a copy of the transform as the zoom transform, repaints and tells the listeners
        /// its scale.
        /// </summary>
        public void SetZoomTransform(Matrix transform)
        {
            m_zoomMatrix.Dispose();
            m_zoomMatrix = transform.Clone();
            Invalidate();
            ZoomChangedEvent handler = OnZoomChanged;
            if (handler != null)
                handler(this, new ZoomEventArgs(m_zoomMatrix.Elements[0]));
        }

        public Point ScreenPointToClient(Point screenPoint)
        {
            return PointToClient(screenPoint);
        }

        /// <summary>
        /// Sets the scale, kept between ZoomMin and ZoomMax, and tells the listeners.
        /// </summary>
        public void Zoom(float scale)
        {
            if (m_baseSize.IsEmpty)
                m_baseSize = Size;
            m_zoomScale = Math.Max(ZoomMin, Math.Min(ZoomMax, scale));
            Invalidate();
            ZoomChangedEvent handler = OnZoomChanged;
            if (handler != null)
                handler(this, new ZoomEventArgs(m_zoomScale));
        }

        /// <summary>
        /// The size the panel takes at the current scale.
        /// </summary>
        public Size GetDesignerPanelSize()
        {
            if (m_baseSize.IsEmpty)
                m_baseSize = Size;
            return new Size((int)(m_baseSize.Width * m_zoomScale), (int)(m_baseSize.Height * m_zoomScale));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_dragStart = e.Location;
            m_dragging = ZoomMode == ZoomMode.PanDragMode || ZoomMode == ZoomMode.ZoomAreaDragMode;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (ZoomMode == ZoomMode.ZoomIn)
                Zoom(m_zoomScale * ZoomStep);
            else if (ZoomMode == ZoomMode.ZoomOut)
                Zoom(m_zoomScale / ZoomStep);
            else if (m_dragging && ZoomMode == ZoomMode.ZoomAreaDragMode)
            {
                Rectangle area = Rectangle.FromLTRB(Math.Min(m_dragStart.X, e.X), Math.Min(m_dragStart.Y, e.Y),
                                                    Math.Max(m_dragStart.X, e.X), Math.Max(m_dragStart.Y, e.Y));
                if (area.Width > 0 && area.Height > 0)
                    Zoom(m_zoomScale * Math.Min((float)ClientSize.Width / area.Width, (float)ClientSize.Height / area.Height));
            }
            else if (m_dragging && ZoomMode == ZoomMode.PanDragMode)
            {
                ScrollableControl scroller = Parent as ScrollableControl;
                if (scroller != null)
                    scroller.AutoScrollPosition = new Point(-scroller.AutoScrollPosition.X - (e.X - m_dragStart.X),
                                                            -scroller.AutoScrollPosition.Y - (e.Y - m_dragStart.Y));
            }
            m_dragging = false;
        }
    }
}
