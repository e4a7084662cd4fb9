namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The base of the windows a graphic pops up in. It loads the symbol the popup info names
    /// into a display container of its own, sizes and places itself from the popup info, keeps
    /// its title text, tracks the button and key held down in the window, and cleans the
    /// display up when it closes.
    /// </summary>
    public class aaShowSymbolAnimationDialog : Form
    {
        /// <summary>
        /// Messages to the viewer window: a popup opened, a graphic window opened, a graphic
        /// window closed.
        /// </summary>
        protected const int WM_SHOW_SYMBOL = 0x400 + 90;
        protected const int WM_OPEN_SHOW_GRAPHIC = 0x400 + 94;
        protected const int WM_CLOSE_SHOW_GRAPHIC = 0x400 + 95;

        internal aaKeyMouseStatus m_keymouseStatus = new aaKeyMouseStatus();
        internal aaShowPopupInfo m_showPopupInfo;
        internal aaDisplayGraphicContainer m_displayContainer;
        protected aaEmbeddedSymbol m_symbol;
        protected aaGraphicContainer m_owningContainer;
        protected aaGraphicElement m_owningElement;
        protected IGraphicContainerHost m_runtimeGraphicContainerHost;
        protected IPopupStatusCallback m_popupStatusCallback;
        protected Color m_whiteColor = Color.White;
        protected aaColor m_backColor;
        protected aaFillStyle m_backgroundFillStyle;
        protected string m_RuntimeOwningObject = string.Empty;

        /// <summary>
        /// The viewer's memory the window takes: what was free before its symbol was loaded.
        /// </summary>
        protected long m_WindowMemorySize;

        /// <summary>
        /// The key the window is kept under in the popup cache.
        /// </summary>
        protected string m_windowUniqueName;

        protected string m_windowUniqueID = Guid.NewGuid().ToString();
        protected bool m_bMarkForDelete;
        protected bool m_bSymbolShownFromCache;

        private readonly aaDisplayControl m_displayControl = new aaDisplayControl { Dock = DockStyle.Fill };

        public aaShowSymbolAnimationDialog()
        {
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Controls.Add(m_displayControl);
        }

        /// <summary>
        /// The control the symbol is shown in.
        /// </summary>
        public aaDisplayControl DisplayControl
        {
            get { return m_displayControl; }
        }

        public aaDisplayGraphicContainer DisplayContainer
        {
            get { return m_displayContainer; }
        }

        /// <summary>
        /// The element whose animation or script opened the popup.
        /// </summary>
        internal aaGraphicElement OwningElement
        {
            get { return m_owningElement; }
        }

        public string RuntimeOwningObject
        {
            get { return m_RuntimeOwningObject; }
        }

        public string PopupSymbolUniqueId
        {
            get { return m_windowUniqueID; }
        }

        /// <summary>
        /// Takes the popup settings and loads the symbol; false when it could not be loaded.
        /// </summary>
        public bool Initialize(aaShowPopupInfo popupInfo, IPopupStatusCallback popupStatusCallback, IGraphicContainerHost runtimeGraphicContainerHost,
                               aaGraphicContainer owningContainer, aaGraphicElement owningElement)
        {
            m_showPopupInfo = popupInfo;
            m_popupStatusCallback = popupStatusCallback;
            m_runtimeGraphicContainerHost = runtimeGraphicContainerHost;
            m_owningContainer = owningContainer;
            m_owningElement = owningElement;
            m_WindowMemorySize = aaPopupSymbolCollection.AvailableViewerMemory;
            return LoadDisplay(popupInfo.Name.ExpressionString, popupInfo.RuntimeSymbolOwningObject ?? string.Empty);
        }

        protected virtual bool LoadDisplay(string sDisplayName, string sRuntimeOwningObject)
        {
            return false;
        }

        /// <summary>
        /// Sizes and places the window from the popup settings.
        /// </summary>
        protected virtual void AdjustSizeOfForm()
        {
        }

        /// <summary>
        /// Fits the symbol into the window.
        /// </summary>
        protected virtual void AdjustSizeOfSymbol()
        {
        }

        /// <summary>
        /// The window size for the symbol size: the symbol's size scaled by the start size
        /// percentage, plus the frame.
        /// </summary>
        protected virtual Size CalculateWindowHeightWidth(Rectangle parentSize, Size symbolSize, bool bHasCaption, bool bHasBorder)
        {
            int width = (int)(symbolSize.Width * (m_showPopupInfo.StartSizePercentage / 100.0f));
            int height = (int)(symbolSize.Height * (m_showPopupInfo.StartSizePercentage / 100.0f));
            return new Size(width + (Width - ClientSize.Width), height + (Height - ClientSize.Height));
        }

        /// <summary>
        /// Shuts the display down and lets it go.
        /// </summary>
        public virtual void CleanupCurrentDisplay()
        {
        }

        public virtual void SetNewGraphicContainerUserID(Guid userID)
        {
        }

        internal virtual void SetCustomPropertyValues(aaGraphic.CustomPropertyValuePair[] cutomProperties)
        {
        }

        /// <summary>
        /// The rectangle on the screen the window is placed (and, relative to the parent, sized)
        /// relative to.
        /// </summary>
        protected Rectangle GetParentRect()
        {
            switch (m_showPopupInfo.RelativeTo)
            {
                case aaSymbolRelativeTo.Window:
                case aaSymbolRelativeTo.WindowXY:
                    return m_showPopupInfo.ParentRect;
                case aaSymbolRelativeTo.ClientArea:
                case aaSymbolRelativeTo.ClientAreaXY:
                    return m_showPopupInfo.ParentClientAreaRect;
                case aaSymbolRelativeTo.Element:
                    return m_showPopupInfo.ParentElementRect;
                case aaSymbolRelativeTo.Symbol:
                    return m_showPopupInfo.ParentSymbolRect;
                case aaSymbolRelativeTo.Mouse:
                    return new Rectangle(m_showPopupInfo.MousePosition, Size.Empty);
                default:
                    return Screen.PrimaryScreen.Bounds;
            }
        }

        /// <summary>
        /// Where the window of the given size opens on the parent rectangle: at the X/Y offset
        /// for the XY placements, else at its start location.
        /// </summary>
        protected Point CalculateWindowXY(Rectangle parent, Size window)
        {
            switch (m_showPopupInfo.RelativeTo)
            {
                case aaSymbolRelativeTo.ScreenXY:
                case aaSymbolRelativeTo.WindowXY:
                case aaSymbolRelativeTo.ClientAreaXY:
                    return new Point(parent.Left + m_showPopupInfo.RelativeToX, parent.Top + m_showPopupInfo.RelativeToY);
            }
            int centerX = parent.Left + (parent.Width - window.Width) / 2;
            int centerY = parent.Top + (parent.Height - window.Height) / 2;
            switch (m_showPopupInfo.StartLocation)
            {
                case aaSymbolStartLocation.AboveParent: return new Point(centerX, parent.Top - window.Height);
                case aaSymbolStartLocation.BelowParent: return new Point(centerX, parent.Bottom);
                case aaSymbolStartLocation.LeftOfParent: return new Point(parent.Left - window.Width, centerY);
                case aaSymbolStartLocation.RightOfParent: return new Point(parent.Right, centerY);
                case aaSymbolStartLocation.TopParent: return new Point(centerX, parent.Top);
                case aaSymbolStartLocation.BottomParent: return new Point(centerX, parent.Bottom - window.Height);
                case aaSymbolStartLocation.LeftParent: return new Point(parent.Left, centerY);
                case aaSymbolStartLocation.RightParent: return new Point(parent.Right - window.Width, centerY);
                case aaSymbolStartLocation.TopLeftParent: return new Point(parent.Left, parent.Top);
                case aaSymbolStartLocation.TopRightParent: return new Point(parent.Right - window.Width, parent.Top);
                case aaSymbolStartLocation.BottomLeftParent: return new Point(parent.Left, parent.Bottom - window.Height);
                case aaSymbolStartLocation.BottomRightParent: return new Point(parent.Right - window.Width, parent.Bottom - window.Height);
                default: return new Point(centerX, centerY);
            }
        }

        /// <summary>
        /// The window that owns the popup: the form of the control the graphic is shown in, or
        /// else the viewer window.
        /// </summary>
        protected IWin32Window GetParentWindow(IWin32Window viewerWindow, IntPtr containerHwnd)
        {
            Control host = containerHwnd != IntPtr.Zero ? Control.FromHandle(containerHwnd) : null;
            Form form = host != null ? host.FindForm() : null;
            return form != null ? form : viewerWindow;
        }

        /// <summary>
        /// Starts the popup's own expressions (its title text) with the subscription manager.
        /// </summary>
        protected void Startup(aaDataSubscriptionManager subscriptionManager, aaGraphicContainer parentContainer, aaGraphicContainer owningContainer,
                               aaGraphicElement owningElement, string symbolName)
        {
            aaExpression title = m_showPopupInfo.TitleText;
            title.Startup(subscriptionManager, parentContainer, owningContainer, owningElement, m_RuntimeOwningObject);
            if (subscriptionManager != null && title.HasExternalDataSources)
                subscriptionManager.SubscribeExpression(title, owningElement, null, null, m_RuntimeOwningObject);
            if (m_showPopupInfo.HasCaption && !m_showPopupInfo.UseSymbolNameForTitle)
                Text = title.IsConstant ? title.ExpressionValueAsString : title.ExpressionString;
        }

        protected void Shutdown(aaDataSubscriptionManager subscriptionManager, aaGraphicElement owningElement)
        {
            if (subscriptionManager != null && m_showPopupInfo != null)
                subscriptionManager.UnsubscribeExpression(m_showPopupInfo.TitleText, owningElement, null);
        }

        protected void OnShow(aaDataSubscriptionManager subscriptionManager)
        {
            if (subscriptionManager != null && m_showPopupInfo != null)
                subscriptionManager.RegisterExpression(m_showPopupInfo.TitleText);
        }

        protected void OnHide(aaDataSubscriptionManager subscriptionManager)
        {
            if (subscriptionManager != null && m_showPopupInfo != null)
                subscriptionManager.UnregisterExpression(m_showPopupInfo.TitleText);
        }

        /// <summary>
        /// Shows the window again, from the popup cache or not: the symbol starts up and shows
        /// once more and the window is placed anew.
        /// </summary>
        protected void ShowPopupSymbolInternal(bool bShowFromCache, IWin32Window owningWindow)
        {
            if (bShowFromCache)
            {
                aaPopupSymbolCollection.Instance.RemovePopupSymbol(m_windowUniqueName);
                m_bSymbolShownFromCache = true;
                aaDataSubscriptionManager subscriptionManager = aaGlobalGraphicData.m_subscriptionManager;
                m_displayContainer.Startup(subscriptionManager, m_displayContainer, m_displayContainer);
                OnShow(subscriptionManager);
                m_displayContainer.ContainerOnShow(true);
                AdjustSizeOfForm();
            }
            Show(owningWindow);
        }

        /// <summary>
        /// The language the popup shows its texts in changed.
        /// </summary>
        internal void OnLocaleChanged(int localeID)
        {
            if (m_symbol != null)
                m_symbol.SwitchEmbeddedSymbolLocale(localeID);
        }

        /// <summary>
        /// Closes the window once the messages waiting now are handled.
        /// </summary>
        protected void PostCloseMessage()
        {
            PostCloseMessage(Handle);
        }

        internal static void PostCloseMessage(IntPtr handle)
        {
            Form form = Control.FromHandle(handle) as Form;
            if (form != null && !form.IsDisposed)
                form.BeginInvoke(new MethodInvoker(form.Close));
        }

        /// <summary>
        /// Closes the window at once; a non-zero lParam also lets the form go when it was shown
        /// as a dialog.
        /// </summary>
        protected static void SendCloseMessage(IntPtr handle, IntPtr lParam)
        {
            Form form = Control.FromHandle(handle) as Form;
            if (form == null || form.IsDisposed)
                return;
            bool modal = form.Modal;
            form.Close();
            if (modal && lParam != IntPtr.Zero)
                form.Dispose();
        }

        /// <summary>
        /// Lets the graphic side of the window go; DisposeFormObject lets the form go.
        /// </summary>
        public new virtual void Dispose()
        {
            m_displayControl.SupportInteraction = null;
        }

        internal void DisposeFormObject()
        {
            base.Dispose();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (m_popupStatusCallback != null && m_showPopupInfo != null)
                m_popupStatusCallback.OnPopupClosed(m_showPopupInfo);
            CleanupCurrentDisplay();
            Dispose();
        }
    }
}
