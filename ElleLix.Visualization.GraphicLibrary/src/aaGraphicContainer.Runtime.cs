namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The runtime side of a container: the window and host it is shown by, the user it runs
    /// for, its scripts, the start, show, hide and shut down of the animations of its elements,
    /// and the popup windows it opens.
    /// </summary>
    public partial class aaGraphicContainer
    {
        internal aaContainerState m_containerState = aaContainerState.Ready;
        internal bool m_bHasModalPopup;
        internal IRuntimeContainerHostUI m_runtimeHostUI;

        private readonly SortedList m_scripts = new SortedList();
        private readonly SortedList m_namedScripts = new SortedList();

        /// <summary>
        /// The control the graphic is shown in.
        /// </summary>
        public Control Host { get; set; }

        /// <summary>
        /// True for the container of a popup window.
        /// </summary>
        public bool HostingPopupWindow { get; set; }

        /// <summary>
        /// The host of the graphic (that of the root container) when it offers version 4 of the
        /// host API, else null.
        /// </summary>
        public IGraphicContainerHost4 GraphicContainerHost4
        {
            get { return RootContainer.m_graphicContainerHost as IGraphicContainerHost4; }
        }

        public IGraphicContainerHost GraphicContainerHost
        {
            get { return m_graphicContainerHost; }
            set { m_graphicContainerHost = value; }
        }

        public Guid UserID { get; set; }

        public string UserName { get; set; } = string.Empty;

        /// <summary>
        /// How often, in milliseconds, the graphic's data is read.
        /// </summary>
        public int ScanPeriod { get; set; } = 1000;

        public int FastBlinkInterval { get; set; } = 250;

        public int MediumBlinkInterval { get; set; } = 500;

        public int SlowBlinkInterval { get; set; } = 1000;

        /// <summary>
        /// The scripts of the graphic, by trigger.
        /// </summary>
        public SortedList Scripts
        {
            get { return m_scripts; }
        }

        /// <summary>
        /// The named scripts of the graphic, keyed by their upper-case name.
        /// </summary>
        public SortedList NamedScripts
        {
            get { return m_namedScripts; }
        }

        /// <summary>
        /// Gives the elements of the container a new place and size, scaled as the container is.
        /// </summary>
        public override void SetDimension_Internal(float x, float y, float width, float height)
        {
            RectangleF old = m_baseRect;
            float scaleX = old.Width != 0 ? width / old.Width : 1;
            float scaleY = old.Height != 0 ? height / old.Height : 1;
            foreach (aaGraphicElement element in m_graphicElementList)
            {
                RectangleF r = element.m_baseRect;
                element.SetDimension_Internal(x + (r.X - old.X) * scaleX, y + (r.Y - old.Y) * scaleY, r.Width * scaleX, r.Height * scaleY);
            }
            base.SetDimension_Internal(x, y, width, height);
        }

        /// <summary>
        /// Sets up the container to run for a user, with the host window that answers its
        /// security questions.
        /// </summary>
        public void ContainerInitialize(IRuntimeContainerHostUI hostUI, Guid userID, string userName, int scanPeriod, bool initializeElements)
        {
            m_runtimeHostUI = hostUI;
            UpdateLoginCredentials(userID, userName, scanPeriod);
            if (initializeElements)
            {
                foreach (aaGraphicElement element in m_graphicElementList)
                {
                    aaGraphicContainer container = element as aaGraphicContainer;
                    if (container != null)
                        container.ContainerInitialize(hostUI, userID, userName, scanPeriod, true);
                }
            }
        }

        public void UpdateLoginCredentials(Guid userID, string userName, int scanPeriod)
        {
            UserID = userID;
            UserName = userName ?? string.Empty;
            ScanPeriod = scanPeriod;
        }

        /// <summary>
        /// Takes the translations of another graphic into use.
        /// </summary>
        public void SetLocaleInformation(aaLocaleManager localeManager)
        {
            if (localeManager != null)
                m_localeManager = localeManager;
        }

        /// <summary>
        /// Shows the graphic in another language: the locale manager's current language becomes
        /// lcid and, with updateElements, every element (those in inner containers too) takes it
        /// and is painted again.
        /// </summary>
        public void SetLocaleInternal(int lcid, bool updateElements)
        {
            m_localeManager.CurrentLCID = lcid;
            if (updateElements)
                SetElementsLocale(this, lcid);
        }

        private static void SetElementsLocale(aaGraphicContainer container, int lcid)
        {
            container.LocaleID = lcid;
            foreach (aaGraphicElement element in container)
            {
                aaGraphicContainer inner = element as aaGraphicContainer;
                if (inner != null)
                    SetElementsLocale(inner, lcid);
                else
                    element.LocaleID = lcid;
                element.Invalidate();
            }
        }

        /// <summary>
        /// Starts all elements (those in inner containers too) with the subscription manager.
        /// </summary>
        public new void Startup(aaDataSubscriptionManager subscriptionManager, aaGraphicContainer parentContainer, aaGraphicContainer owningContainer)
        {
            ForEachElement(this, (container, element) => element.Startup(subscriptionManager,
                container == this ? parentContainer : container, container == this ? owningContainer : container));
            m_containerState = aaContainerState.Starting;
        }

        /// <summary>
        /// Tells the elements that the container has started.
        /// </summary>
        public void Started()
        {
            m_containerState = aaContainerState.Ready;
        }

        public new void Shutdown(aaDataSubscriptionManager subscriptionManager)
        {
            ForEachElement(this, (container, element) => element.Shutdown(subscriptionManager));
        }

        /// <summary>
        /// Shuts the container down with the subscription manager it runs with.
        /// </summary>
        public void ContainerShutdown()
        {
            Shutdown(RuntimeSubscriptionManager);
        }

        /// <summary>
        /// The graphic is shown: its animations register for data. runScripts is false when it
        /// is shown again without its show scripts.
        /// </summary>
        public void ContainerOnShow(bool runScripts)
        {
            aaDataSubscriptionManager subscriptionManager = RuntimeSubscriptionManager;
            ForEachElement(this, (container, element) => element.OnShow(subscriptionManager, runScripts));
        }

        public void ContainerOnHide(bool runScripts)
        {
            aaDataSubscriptionManager subscriptionManager = RuntimeSubscriptionManager;
            ForEachElement(this, (container, element) => element.OnHide(subscriptionManager, runScripts));
        }

        /// <summary>
        /// Runs the action on each element, with the container the element is in, going into
        /// inner containers.
        /// </summary>
        private static void ForEachElement(aaGraphicContainer container, Action<aaGraphicContainer, aaGraphicElement> action)
        {
            foreach (aaGraphicElement element in container.m_graphicElementList)
            {
                action(container, element);
                aaGraphicContainer inner = element as aaGraphicContainer;
                if (inner != null)
                    ForEachElement(inner, action);
            }
        }

        internal aaDataSubscriptionManager RuntimeSubscriptionManager
        {
            get
            {
                aaGraphicContainer root = RootContainer;
                return root.m_subscriptionManager ?? aaGlobalGraphicData.m_subscriptionManager;
            }
        }

        /// <summary>
        /// Opens the popup window a ShowGraphic script asks for; false when it could not be
        /// loaded.
        /// </summary>
        public bool ShowGraphicPopup(aaShowPopupInfo popupInfo, aaScriptShowGraphic scriptShowGraphic)
        {
            aaGraphic.GraphicInfo graphicInfo = popupInfo.GraphicSymbolInfo;
            aaShowGraphicWindow window = new aaShowGraphicWindow(ref graphicInfo);
            aaGraphicContainer root = RootContainer;
            if (!window.InitializeGraphicWindow(popupInfo, null, root.m_graphicContainerHost, this, popupInfo.m_OwningElement, scriptShowGraphic))
            {
                window.Dispose();
                window.DisposeFormObject();
                return false;
            }
            if (popupInfo.Modal)
                root.m_bHasModalPopup = true;
            window.ShowGraphicWindow(graphicInfo);
            return true;
        }

        /// <summary>
        /// The popup window a graphic is shown in, from the control that shows it.
        /// </summary>
        public static Form GetPopupWndowFromConatinerHost(Control host)
        {
            Form form = host != null ? host.FindForm() : null;
            return form as aaShowSymbolAnimationDialog;
        }
    }
}
