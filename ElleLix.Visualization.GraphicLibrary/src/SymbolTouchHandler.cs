/*
 * Turns Windows touch interaction output into panning and zooming of a touch-capable designer
 * surface. The constructor sets up the inherited interaction context for manipulation with
 * translation, rotation, scaling and inertia. HitTest decides at first contact whether a touch
 * lands on an element (Interaction mode) or on empty space (System mode). Only in System mode do
 * manipulation outputs change a zoom matrix, which is fetched from the surface when a gesture
 * begins and pushed back after each delta. TouchEventArgs carries touch details on mouse-style
 * events, and InteractionOutput holds one interaction output with its context, handler and
 * synchronization context.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibraryInternal;

namespace ElleLix.Visualization.GraphicLibrary
{
    public class SymbolTouchHandler : BaseHandler, IDisposable
    {
        /// <summary>
        /// The surface being zoomed; HitTest also casts it to DesignerPanel.
        /// </summary>
        internal ISupportTouch m_supportTouch;
        /// <summary>
        /// Starts in Interaction mode, so manipulations are ignored until HitTest finds empty
        /// space.
        /// </summary>
        internal InteractionMode m_touchMode = InteractionMode.Interaction;
        /// <summary>
        /// Screen point where the current gesture began; ZoomToPoint converts it to client
        /// coordinates on every delta.
        /// </summary>
        private Point m_zoomCenter;
        /// <summary>
        /// Replaced by the surface's transform when a gesture begins, then changed in place by each
        /// delta.
        /// </summary>
        public Matrix m_transformMatrix;

        public SymbolTouchHandler(ISupportTouch supportTouch)
        {
            m_supportTouch = supportTouch;
            m_transformMatrix = new Matrix();
            var settings = new[] {
                new Win32Touch.INTERACTION_CONTEXT_CONFIGURATION(Win32Touch.INTERACTION.MANIPULATION,
                Win32Touch.INTERACTION_CONFIGURATION_FLAGS.MANIPULATION |
                Win32Touch.INTERACTION_CONFIGURATION_FLAGS.MANIPULATION_TRANSLATION_X |
                Win32Touch.INTERACTION_CONFIGURATION_FLAGS.MANIPULATION_TRANSLATION_Y |
                Win32Touch.INTERACTION_CONFIGURATION_FLAGS.MANIPULATION_ROTATION |
                Win32Touch.INTERACTION_CONFIGURATION_FLAGS.MANIPULATION_SCALING |
                Win32Touch.INTERACTION_CONFIGURATION_FLAGS.MANIPULATION_TRANSLATION_INERTIA |
                Win32Touch.INTERACTION_CONFIGURATION_FLAGS.MANIPULATION_ROTATION_INERTIA |
                Win32Touch.INTERACTION_CONFIGURATION_FLAGS.MANIPULATION_SCALING_INERTIA)};

            // Applies the settings to the context that BaseHandler supplies.
            Win32Touch.SetInteractionConfigurationInteractionContext(this.Context, settings.Length, settings);
        }

        public override void Dispose()
        {
            base.Dispose();
            m_supportTouch = null;
            if (m_transformMatrix != null)
            {
                m_transformMatrix.Dispose();
                m_transformMatrix = null;
            }
        }

        internal override void ProcessEvent(InteractionOutput output)
        {
            if ((output.Data.Interaction == Win32Touch.INTERACTION.MANIPULATION) && (this.m_touchMode == InteractionMode.System))
            {
                if (output.IsBegin())
                {
                    // A gesture start records the center and swaps in a fresh matrix from the
                    // surface, disposing the previous one first.
                    m_zoomCenter = new Point((int)output.Data.X, (int)output.Data.Y);
                    if (m_transformMatrix != null)
                    {
                        m_transformMatrix.Dispose();
                    }
                    m_transformMatrix = m_supportTouch.GetZoomTransform();
                }
                else
                {
                    if (this.m_touchMode == InteractionMode.System)
                    {
                        // Every manipulation output that is not a begin applies its delta, and
                        // that includes inertia outputs.
                        Win32Touch.MANIPULATION_TRANSFORM mt = output.Data.Manipulation.Delta;
                        ZoomToPoint(mt);
                    }
                }
            }
        }

        /// <summary>
        /// Scales about the gesture center: shift the center to the origin, scale, then shift back
        /// and add the translation. With a center of (100,50), a scale of 2 and a translation of
        /// (10,0), the point (110,50) becomes (10,0), then (20,0), then (130,50). Rotation in the
        /// delta is not applied.
        /// </summary>
        private void ZoomToPoint(Win32Touch.MANIPULATION_TRANSFORM mt)
        {
            var clientZoomPoint = m_supportTouch.ScreenPointToClient(m_zoomCenter);
            Matrix tm = m_transformMatrix;

            tm.Translate(-clientZoomPoint.X, -clientZoomPoint.Y, MatrixOrder.Append);
            tm.Scale(mt.Scale, mt.Scale, MatrixOrder.Append);
            tm.Translate(clientZoomPoint.X + mt.TranslationX, clientZoomPoint.Y + mt.TranslationY, MatrixOrder.Append);
            m_transformMatrix = tm;

            // Each delta is pushed straight back to the surface.
            m_supportTouch.SetZoomTransform(m_transformMatrix);
        }

        /// <summary>
        /// Maps a point back through the inverse of the surface's current zoom matrix, working on a
        /// clone so the surface's matrix stays unchanged.
        /// </summary>
        internal PointF InvertPoint(PointF pt)
        {
            PointF[] arrayPoints = new PointF[1];
            arrayPoints[0] = pt;
            using (Matrix invert = m_supportTouch.ZoomMatrix.Clone())
            {
                invert.Invert();
                invert.TransformPoints(arrayPoints);
            }

            pt.X = arrayPoints[0].X;
            pt.Y = arrayPoints[0].Y;
            return pt;
        }

        /// <summary>
        /// Resets both flags on every call, but picks a mode only when pan and zoom are enabled, a
        /// container exists and no pointers are active yet. Because of that last test, the mode is
        /// chosen at first contact and kept for the rest of the gesture; otherwise the mode is
        /// unchanged and the result is false.
        /// </summary>
        public bool HitTest(float x, float y)
        {
            HasInteractionAnimation = false;
            NeedRButtonUp = true;

            if ((m_supportTouch as DesignerPanel).IsPanZoomEnabled == true && m_supportTouch.DisplayContainer != null && ActivePointers.Count == 0)
            {
                // Coordinates are truncated to integers for the container hit test.
                aaGraphicElement hitElement = m_supportTouch.DisplayContainer.ContainerHitTest((int)x, (int)y, false);

                if (hitElement != null)
                {
                    m_touchMode = InteractionMode.Interaction;
                    if (hitElement.Animations != null)
                    { 
                        // Elements with user-input or push-button animations clear NeedRButtonUp.
                        if (hitElement.Animations[aaAnimationType.UserInput] != null || hitElement.Animations[aaAnimationType.PushButton] != null)
                            NeedRButtonUp = false;
                        if (hitElement.Animations[aaAnimationType.ActionScript] != null ||
                            hitElement.Animations[aaAnimationType.UserInput] != null ||
                            hitElement.Animations[aaAnimationType.HorizontalSlider] != null ||
                            hitElement.Animations[aaAnimationType.VerticalSlider] != null ||
                            hitElement.Animations[aaAnimationType.PushButton] != null ||
                            hitElement.Animations[aaAnimationType.ShowSymbol] != null ||
                            hitElement.Animations[aaAnimationType.HideSymbol] != null ||
                            hitElement.Animations[aaAnimationType.Hyperlink] != null)
                        {
                            // True when the hit element carries any of the listed interactive
                            // animation types.
                            HasInteractionAnimation = true;
                        }
                    }
                }
                else
                {
                    // A touch on empty space selects System mode, which lets ProcessEvent pan and
                    // zoom.
                    m_touchMode = InteractionMode.System;
                }
            }
            return HasInteractionAnimation;
        }

        public bool HasInteractionAnimation
        {
            get;
            set;
        }

        public bool NeedRButtonUp
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Setters are internal, so only library code fills in these touch details.
    /// </summary>
    public class TouchEventArgs : MouseEventArgs
    {
        public TouchEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        { }

        public Object Sender
        {
            get;
            internal set;
        }

        public InteractionMode InteractionMode
        {
            get;
            internal set;
        }

        public int DeviceId
        {
            get;
            internal set;
        }

        public Point CenterPoint
        {
            get;
            internal set;
        }

        public int TouchPointsCount
        {
            get;
            internal set;
        }
    }

    class InteractionOutput
    {
        /// <summary>
        /// The latest output from the interaction context; IsBegin, IsInertia and IsEnd test flags
        /// in its InteractionFlags.
        /// </summary>
        internal Win32Touch.INTERACTION_CONTEXT_OUTPUT Data;
        private IntPtr m_interactionContext;
        private IInteractionHandler m_interactionHandler;
        private SynchronizationContext m_syncContext;

        internal IntPtr InteractionContext
        {
            get
            {
                return m_interactionContext;
            }
        }

        internal bool IsBegin()
        {
            return (Data.InteractionFlags & Win32Touch.INTERACTION_FLAGS.BEGIN) != 0;
        }

        internal bool IsInertia()
        {
            return (Data.InteractionFlags & Win32Touch.INTERACTION_FLAGS.INERTIA) != 0;
        }

        internal bool IsEnd()
        {
            return (Data.InteractionFlags & Win32Touch.INTERACTION_FLAGS.END) != 0;
        }

        internal InteractionOutput(IntPtr interactionContext, IInteractionHandler interactionHandler, SynchronizationContext syncContext)
        {
            m_interactionContext = interactionContext;
            m_interactionHandler = interactionHandler;
            m_syncContext = syncContext;
            // Each output starts out alive.
            this.Alive = true;
        }

        internal bool Alive
        {
            get;
            set;
        }

        internal IInteractionHandler InteractionHandler
        {
            get
            {
                return m_interactionHandler;
            }
        }

        internal SynchronizationContext SyncContext
        {
            get
            {
                return m_syncContext;
            }
        }
    }
}
