using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security;

namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Class wrapping a window handle for use in interop scenarios
    /// </summary>
    public class ViewerWindow : IWin32Window
    {
        /// <summary>
        /// Constructor with a window handle
        /// </summary>
        /// <param name="handle">window handle to wrap</param>
        public ViewerWindow(IntPtr handle)
        {
            _hwnd = handle;
        }

        /// <summary>
        /// rerieve the Window Handle of the current window
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                return _hwnd;
            }
        }

        /// <summary>
        /// parent window handle
        /// </summary>
        private IntPtr _hwnd;

        /// <summary>
        /// Store hwnd-ViewerWindow pair so not constantly re-created
        /// </summary>
        protected static Dictionary<IntPtr, ViewerWindow> m_viewerWindowMap;

        /// <summary>
        /// This is a static instance constructor for the viewerWindow. If the window handle
        /// was already created and cached it would reuse the cached instance
        /// </summary>
        /// <param name="handle">handle of the window to wrap with this instance</param>
        /// <returns>the instance of the viewerWindow</returns>
        internal static ViewerWindow GetWin32Window(IntPtr handle)
        {
            // Lazy instantiation of static window viewer map
            if (m_viewerWindowMap == null)
            {
                // Created on first use. The map is static and shared by every caller in the
                // process.
                m_viewerWindowMap = new Dictionary<IntPtr, ViewerWindow>();
            }

            // Hwnd-ViewerWindow pair don't already exist, create a new one else use previously created one
            ViewerWindow win32Window = null;
            // One wrapper is kept per handle. Nothing in this class removes entries, so later
            // calls for the same handle always return the first instance.
            bool foundWindow = m_viewerWindowMap.TryGetValue(handle, out win32Window);
            if (!foundWindow)
            {
                win32Window = new ViewerWindow(handle);
                m_viewerWindowMap.Add(handle, win32Window);
            }

            return win32Window;
        }
    }

    /// <summary>
    /// This class is a collection of the aaShowGraphicWindow. 
    /// It is a wrapper class around the dictionary generic 
    /// collection class to support the case insensitivity
    /// in the mapping 
    /// </summary>
    public class aaGraphicWindowCollection:Dictionary<string,aaShowGraphicWindow>
    {
        /// <summary>
        /// Keys are lowered with the invariant culture, so "Main" and "MAIN" refer to the same
        /// entry. These members hide rather than override the base ones. A call made through a
        /// Dictionary or IDictionary reference skips the lowering. A null key throws from ToLower
        /// before reaching the dictionary.
        /// </summary>
        public new aaShowGraphicWindow this[string key]
        {
            get
            {
                key = key.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                return base[key];
            }
            set
            {
                key = key.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                base[key] = value;
            }
        }

        public new void Add(string key, aaShowGraphicWindow graphicWindow)
        {
            key = key.ToLower(System.Globalization.CultureInfo.InvariantCulture);
            base.Add(key, graphicWindow);
        }

        public new void Remove(string key)
        {
            key = key.ToLower(System.Globalization.CultureInfo.InvariantCulture);
            base.Remove(key);
        }

        public new bool ContainsKey(string key)
        {
            key = key.ToLower(System.Globalization.CultureInfo.InvariantCulture);
            return base.ContainsKey(key);
        }

        /// <summary>
        /// The lowered key is used for lookup, so the key must be stored through this class's Add
        /// or indexer to be found.
        /// </summary>
        public new bool TryGetValue(string key, out aaShowGraphicWindow value)
        {
            key = key.ToLower(System.Globalization.CultureInfo.InvariantCulture);
            return base.TryGetValue(key, out value);
        }
    }
}
