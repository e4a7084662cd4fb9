namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The root container of a graphic shown at runtime in a window of its own (a popup): it
    /// gets its symbols from the host, and blinks the elements with blink animations while it
    /// is shown.
    /// </summary>
    public class aaDisplayGraphicContainer : aaSymbolDisplayContainerBase, IDisposable
    {
        private readonly aaInitializationMode m_initializationMode;
        private Timer m_blinkTimer;
        private Timer m_refreshTimer;
        private int m_blinkTicks;

        /// <summary>
        /// True while a symbol is being loaded into the container.
        /// </summary>
        internal bool m_loadingEmbeddedSymbol;

        public aaDisplayGraphicContainer(IGraphicContainerHost host, Control hostControl, aaDesignMode designMode,
                                         aaInitializationMode initializationMode, aaSharedAmbientData sharedAmbientData)
        {
            m_graphicContainerHost = host;
            Host = hostControl;
            DesignMode = designMode;
            m_initializationMode = initializationMode;
            if (sharedAmbientData != null)
                m_sharedAmbientData = sharedAmbientData;
        }

        /// <summary>
        /// The fill the graphic's background is painted with.
        /// </summary>
        public aaFillStyle Background { get; set; }

        /// <summary>
        /// True while the popups of the graphic may not be closed by the user.
        /// </summary>
        public bool DisablePopupInteraction { get; set; }

        /// <summary>
        /// Starts repainting the graphic every scan period, after the property sources looked for
        /// changed values; a partly set up container (a popup's) is repainted by the window it is
        /// shown in.
        /// </summary>
        public void InitializeRuntimeRefreshTimer()
        {
            if (m_initializationMode != aaInitializationMode.Full || m_refreshTimer != null)
                return;
            m_refreshTimer = new Timer { Interval = Math.Max(1, ScanPeriod) };
            m_refreshTimer.Tick += (sender, e) =>
            {
                aaDataSubscriptionManager subscriptionManager = RuntimeSubscriptionManager;
                if (subscriptionManager != null)
                    subscriptionManager.CheckPropertySources();
                if (Host != null)
                    Host.Invalidate();
            };
            m_refreshTimer.Start();
        }

        /// <summary>
        /// Starts blinking the elements whose blink animation is on, at the fast interval; the
        /// medium and slow blinks step every so many fast ticks.
        /// </summary>
        public void StartupBlinkTimer()
        {
            StopBlinkTimer();
            m_blinkTimer = new Timer { Interval = Math.Max(1, FastBlinkInterval) };
            m_blinkTimer.Tick += OnBlinkTimer;
            m_blinkTimer.Start();
        }

        public void StopBlinkTimer()
        {
            if (m_blinkTimer != null)
            {
                m_blinkTimer.Stop();
                m_blinkTimer.Dispose();
                m_blinkTimer = null;
            }
        }

        private void OnBlinkTimer(object sender, EventArgs e)
        {
            m_blinkTicks++;
            int fast = Math.Max(1, FastBlinkInterval);
            Blink(this, m_blinkTicks, Math.Max(1, MediumBlinkInterval / fast), Math.Max(1, SlowBlinkInterval / fast));
        }

        private static void Blink(aaGraphicContainer container, int ticks, int mediumTicks, int slowTicks)
        {
            foreach (aaGraphicElement element in container)
            {
                aaBlinkAnimation blink = element.Animations[aaAnimationType.Blink] as aaBlinkAnimation;
                if (blink != null)
                {
                    int every = blink.BlinkSpeed == aaBlinkSpeed.Fast ? 1 : blink.BlinkSpeed == aaBlinkSpeed.Medium ? mediumTicks : slowTicks;
                    if (ticks % every == 0)
                        blink.Blink();
                }
                aaGraphicContainer inner = element as aaGraphicContainer;
                if (inner != null)
                    Blink(inner, ticks, mediumTicks, slowTicks);
            }
        }

        public override void Dispose()
        {
            StopBlinkTimer();
            if (m_refreshTimer != null)
            {
                m_refreshTimer.Dispose();
                m_refreshTimer = null;
            }
            base.Dispose();
        }
    }
}
