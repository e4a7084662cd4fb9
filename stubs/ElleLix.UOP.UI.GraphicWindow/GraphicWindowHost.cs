// Stand-in for the viewer's graphic window host (ElleLix.UOP.UI.GraphicWindow), which is not part of this repository: the window that receives the show and hide requests of graphics, and runs them with the data of a data bus service.
namespace ElleLix.UOP.UI.GraphicWindow
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using ElleLix.Visualization.GraphicLibrary;

    /// <summary>
    /// The viewer's window of a graphic, as a plain window: it takes the window messages graphics
    /// send it (show or hide one of the viewer's windows, with the graphic's identity and custom
    /// property values; show one at a place; hide the window a graphic is in; a popup graphic
    /// window opened or closed) and keeps the viewer windows shown and the popup windows open.
    /// It registers its handle with the user32 stand-in under the viewer's window class, so that
    /// SendMessage reaches it. The graphics it runs (and the popups they open) take their data
    /// from a data bus service: it hands the graphic library a subscription manager with a data
    /// provider over that service.
    /// </summary>
    public class GraphicWindowHost : Form
    {
        public const string ViewerWindowClass = "WindowViewer";

        private const int WM_USER = 0x400;
        private const int WM_SHOW_WINDOW_SETUP = WM_USER + 92;
        private const int WM_HIDE_WINDOW_SETUP = WM_USER + 93;
        private const int WM_SHOW_WINDOW_AT = WM_USER + 31;
        private const int WM_HIDE_SELF = WM_USER + 11;
        private const int WM_OPEN_SHOW_GRAPHIC = WM_USER + 94;
        private const int WM_CLOSE_SHOW_GRAPHIC = WM_USER + 95;

        private delegate IntPtr WindowProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern void StandInRegisterWindow(IntPtr hWnd, string className, WindowProc proc);

        private readonly WindowProc m_windowProc;
        private readonly List<string> m_shownWindows = new List<string>();
        private readonly List<IntPtr> m_popupWindows = new List<IntPtr>();
        private readonly DataProvider m_dataProvider;
        private readonly aaDataSubscriptionManager m_subscriptionManager;

        /// <summary>
        /// A viewer whose graphics read and write the data bus service running under the name,
        /// every scan period (in milliseconds).
        /// </summary>
        public GraphicWindowHost(string dataServiceName, int scanPeriod)
        {
            m_windowProc = OnWindowMessage;
            StandInRegisterWindow(Handle, ViewerWindowClass, m_windowProc);
            m_dataProvider = new DataProvider(dataServiceName, scanPeriod);
            m_subscriptionManager = new aaDataSubscriptionManager { m_dataProviderManager = m_dataProvider };
            aaGlobalGraphicData.m_subscriptionManager = m_subscriptionManager;
        }

        /// <summary>
        /// The viewer windows shown, by name.
        /// </summary>
        public IList<string> ShownWindows
        {
            get { return m_shownWindows.AsReadOnly(); }
        }

        /// <summary>
        /// The handles of the popup graphic windows open.
        /// </summary>
        public IList<IntPtr> PopupWindows
        {
            get { return m_popupWindows.AsReadOnly(); }
        }

        /// <summary>
        /// The identity and custom property values ("Name=Value") of the last show request.
        /// </summary>
        public string LastIdentity { get; private set; }

        public IList<string> LastCustomProperties { get; private set; } = new string[0];

        /// <summary>
        /// The place and options of the last request to show a window at a place.
        /// </summary>
        public System.Drawing.Point LastShowAtLocation { get; private set; }

        public int LastShowAtOptions { get; private set; }

        /// <summary>
        /// The number of requests to hide the window a graphic is in.
        /// </summary>
        public int HideSelfRequests { get; private set; }

        private IntPtr OnWindowMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            switch ((int)msg)
            {
                case WM_SHOW_WINDOW_SETUP:
                    ReadGraphicInfo(wParam);
                    AddShownWindow(Marshal.PtrToStringAnsi(lParam));
                    return new IntPtr(1);
                case WM_HIDE_WINDOW_SETUP:
                    ReadGraphicInfo(wParam);
                    m_shownWindows.RemoveAll(w => string.Equals(w, Marshal.PtrToStringAnsi(lParam), StringComparison.OrdinalIgnoreCase));
                    return new IntPtr(1);
                case WM_SHOW_WINDOW_AT:
                    ReadGraphicInfo(wParam);
                    LastShowAtLocation = new System.Drawing.Point(Marshal.ReadInt32(lParam, 0), Marshal.ReadInt32(lParam, 4));
                    LastShowAtOptions = Marshal.ReadInt32(lParam, 8);
                    AddShownWindow(Marshal.PtrToStringAnsi(new IntPtr(lParam.ToInt64() + 12)));
                    return new IntPtr(1);
                case WM_HIDE_SELF:
                    HideSelfRequests++;
                    return new IntPtr(1);
                case WM_OPEN_SHOW_GRAPHIC:
                    m_popupWindows.Add(lParam);
                    return new IntPtr(1);
                case WM_CLOSE_SHOW_GRAPHIC:
                    m_popupWindows.Remove(lParam);
                    return new IntPtr(1);
                default:
                    return IntPtr.Zero;
            }
        }

        private void AddShownWindow(string windowName)
        {
            if (!m_shownWindows.Contains(windowName))
                m_shownWindows.Add(windowName);
        }

        /// <summary>
        /// Reads the graphic's identity and custom property values from the block the graphic
        /// sends: its length as an Int64, then the graphic name, the identity, the number of
        /// properties and the name, value and constant flag of each, as a BinaryWriter writes
        /// them.
        /// </summary>
        private void ReadGraphicInfo(IntPtr block)
        {
            long length = Marshal.ReadInt64(block);
            byte[] payload = new byte[length];
            Marshal.Copy(new IntPtr(block.ToInt64() + 8), payload, 0, payload.Length);
            using (BinaryReader reader = new BinaryReader(new MemoryStream(payload), Encoding.UTF8))
            {
                reader.ReadString();
                LastIdentity = reader.ReadString();
                int count = reader.ReadInt32();
                List<string> properties = new List<string>();
                for (int i = 0; i < count; i++)
                {
                    string name = reader.ReadString();
                    string value = reader.ReadString();
                    reader.ReadBoolean();
                    if (name.Length > 0)
                        properties.Add(name + "=" + value);
                }
                LastCustomProperties = properties;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (IsHandleCreated)
                StandInRegisterWindow(Handle, ViewerWindowClass, null);
            if (aaGlobalGraphicData.m_subscriptionManager == m_subscriptionManager)
                aaGlobalGraphicData.m_subscriptionManager = null;
            m_dataProvider?.Dispose();
            base.Dispose(disposing);
        }
    }
}
