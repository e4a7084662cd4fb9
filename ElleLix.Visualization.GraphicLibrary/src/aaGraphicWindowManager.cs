/*
 * Keeps one process-wide registry of popup graphic windows keyed by identity string, created
 * lazily by GetInstance and torn down by DisposeGraphicWindowManager. Callers add, look up and
 * remove windows by key, and bulk methods forward show, hide and locale changes to every
 * registered window. Dispose closes and disposes each window before clearing the registry and the
 * cached viewer handle. The viewer window is looked up by class name once and kept in a static
 * field.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using ElleLix.Diagnostics;
using ElleLix.Visualization.GraphicLibraryPublic;
using System.Windows.Forms;
using System.Globalization;

namespace ElleLix.Visualization.GraphicLibrary
{
    public class aaGraphicWindowManager : IDisposable
    {
        #region Member Variables
        /// <summary>
        /// Singleton instance; GetInstance checks and sets it without locking.
        /// </summary>
        private static aaGraphicWindowManager aaGraphicWndMgr;
        /// <summary>
        /// Static, so the cached viewer handle is shared by all instances and survives until
        /// Dispose clears it.
        /// </summary>
        private static IWin32Window viewerWindow;
        /// <summary>
        /// Returned as a Dictionary&lt;string, aaShowGraphicWindow&gt; by GraphicWindowCollection,
        /// so callers work on this same object.
        /// </summary>
        private aaGraphicWindowCollection m_graphicWindowCollection = new aaGraphicWindowCollection();
        private ArrayList m_ShowGraphicWindowList;
        /// <summary>
        /// Each get clears and refills the same ArrayList from the dictionary values, so a list
        /// kept from an earlier get changes on the next get.
        /// </summary>
        public ArrayList ShowGraphicWindowList
        {
            get
            {
                if (m_ShowGraphicWindowList == null)
                {
                    m_ShowGraphicWindowList = new ArrayList();
                }
                else
                {
                    m_ShowGraphicWindowList.Clear();
                }
                foreach (aaShowGraphicWindow aShowGraphWindow in m_graphicWindowCollection.Values)
                {
                    m_ShowGraphicWindowList.Add(aShowGraphWindow);
                }
                return m_ShowGraphicWindowList;
            }
        }

        /// <summary>
        /// Returns the live collection, so additions made through it skip AddGraphicWindow's
        /// duplicate-key check.
        /// </summary>
        public Dictionary<string, aaShowGraphicWindow> GraphicWindowCollection 
        {
            get { return m_graphicWindowCollection; }
        }
        #endregion

        #region Constructors & Destructors
        private aaGraphicWindowManager()
        {
        }

        /// <summary>
        /// Dispose suppresses finalization, so reaching here means Dispose was never called; the
        /// finalizer only logs that.
        /// </summary>
        ~aaGraphicWindowManager()
        {
            aaVisLogger.LogDisposeError(this.GetType());
        }

        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            // Iterating a copied key array keeps the loop valid even if closing a window changes
            // the dictionary, and ContainsKey skips keys removed meanwhile.
            string[] graphicWindowKeys = new string[m_graphicWindowCollection.Keys.Count];
            m_graphicWindowCollection.Keys.CopyTo(graphicWindowKeys, 0);
            for (int i = 0; i < graphicWindowKeys.Length; ++i)
            {
                string key = graphicWindowKeys[i];
                if (m_graphicWindowCollection.ContainsKey(key))
                {
                    aaShowGraphicWindow showGraphicWindow = m_graphicWindowCollection[key];
                    if (showGraphicWindow != null)
                    {
                        showGraphicWindow.OnHideRecursionPreventFlag = true;
                        showGraphicWindow.Close();
                        showGraphicWindow.Dispose();
                    }
                }
            }

            // Clearing the static cache makes the next GetViewerWindowHandle call search again.
            viewerWindow = null;

            // Removes whatever entries remain after the windows are closed and disposed.
            RemoveAllWindows();
            GC.SuppressFinalize(this);
        }
        #endregion
        #region Methods

        /// <summary>
        /// Creates the instance on the first call and registers it with aaGlobalGraphicData once;
        /// later calls return the same object until DisposeGraphicWindowManager resets the field.
        /// </summary>
        public static aaGraphicWindowManager GetInstance()
        {
            if (aaGraphicWndMgr == null)
            {
                aaGraphicWndMgr = new aaGraphicWindowManager();
                aaGlobalGraphicData.AddGRaphicWindowManagerToTestFramework(aaGraphicWndMgr);
            }
            return aaGraphicWndMgr;
        }

        public static void DisposeGraphicWindowManager()
        {
            if (aaGraphicWndMgr != null)
            {
                aaGraphicWndMgr.Dispose();
                aaGraphicWndMgr = null;
            }
        }

        /// <summary>
        /// Returns false and keeps the existing window when the identity is already registered; a
        /// null key makes the dictionary throw ArgumentNullException.
        /// </summary>
        public bool AddGraphicWindow(string strIdentity, aaShowGraphicWindow graphicWindow)
        {
            if (false == m_graphicWindowCollection.ContainsKey(strIdentity))
            {
                m_graphicWindowCollection.Add(strIdentity, graphicWindow);
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Only unregisters the window; it is neither closed nor disposed here.
        /// </summary>
        public bool RemoveGraphicWindow(string strIdentity)
        {
            if (m_graphicWindowCollection.ContainsKey(strIdentity))
            {
                m_graphicWindowCollection.Remove(strIdentity);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Drops every entry without closing or disposing the windows.
        /// </summary>
        public void RemoveAllWindows()
        {
            m_graphicWindowCollection.Clear();
        }

        public aaShowGraphicWindow GetGraphicWindow(string strIdentity)
        {
            if (m_graphicWindowCollection.ContainsKey(strIdentity))
            {
                return m_graphicWindowCollection[strIdentity];
            }
            return null;
        }

        /// <summary>
        /// Finds the top-level window whose class name is "WindowViewer" and caches it; when none
        /// is found it logs Marshal.GetLastWin32Error and returns null, and the search runs again
        /// on the next call.
        /// </summary>
        public IWin32Window GetViewerWindowHandle()
        {
            if (viewerWindow==null)
            {
                // Get the native handle to the Window Viewer
                IntPtr viewerHandle = Win32.FindWindow("WindowViewer", null);
                if (viewerHandle != IntPtr.Zero)
                {
                    viewerWindow = new ViewerWindow(viewerHandle);
                }
                else
                {
                    int err = Marshal.GetLastWin32Error();
                    ElleLix.Diagnostics.Logger.LogInfo(string.Format("GetViewerWindowHandle: FindWindow failed with error code = {0}", err.ToString()));
                }
            }
            return viewerWindow;
        }

        /// <summary>
        /// True if any registered window whose owning element equals ge was opened with WindowType
        /// Modal; an empty registry gives false.
        /// </summary>
        public bool IsModalGraphicWindowExists(aaGraphicElement ge)
        {
            foreach (KeyValuePair<string, aaShowGraphicWindow> kvp in m_graphicWindowCollection)
            {
                var graphicWindow = kvp.Value;
                if (graphicWindow.m_showPopupInfo.m_OwningElement.Equals(ge))
                {
                    if (graphicWindow.m_showPopupInfo.GraphicSymbolInfo.WindowType.Equals(aaGraphic.WindowType.Modal))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Skips null windows and windows without a display container, passing true to each
        /// remaining container.
        /// </summary>
        public void ShowGraphics()
        {
            foreach (aaShowGraphicWindow graphicWindow in m_graphicWindowCollection.Values)
            {
                if (graphicWindow != null && graphicWindow.m_displayContainer != null)
                {
                    graphicWindow.m_displayContainer.ContainerOnShow(true);
                }
            }
        }

        public void HideGraphics()
        {
            foreach (aaShowGraphicWindow graphicWindow in m_graphicWindowCollection.Values)
            {
                if (graphicWindow != null && graphicWindow.m_displayContainer != null)
                {
                    graphicWindow.m_displayContainer.ContainerOnHide(true);
                }
            }
        }

        /// <summary>
        /// Stores the new locale on each window's popup info before calling OnLocaleChanged, so the
        /// window already holds the updated value when it is notified.
        /// </summary>
        public void UpdateLocaleInfo(int localeID)
        {
            foreach (aaShowGraphicWindow graphicWindow in m_graphicWindowCollection.Values)
            {
                graphicWindow.m_showPopupInfo.LocaleId = localeID;
                graphicWindow.OnLocaleChanged(localeID);
            }
        }

        public void LogShowHideGraphicMessage(string strLogMessage)
        {
            ElleLix.Diagnostics.Logger.LogTrace( strLogMessage);
        }

        /// <summary>
        /// Writes one trace line per field, in a fixed order, with values formatted by the current
        /// culture.
        /// </summary>
        public void LogShowGraphicInfo(aaGraphic.GraphicInfo graphicInfo)
        {
            LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic OwningObject: {0}", 
                                  graphicInfo.OwningObject));
            LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic WindowTitle: {0}",
                                  graphicInfo.WindowTitle));
            LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic HasCloseButton: {0}",
                                  graphicInfo.HasCloseButton));
            LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic HasTitleBar: {0}",
                                  graphicInfo.HasTitleBar));
            LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Resizable: {0}",
                                  graphicInfo.Resizable));
            LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic ScalePercentage: {0}",
                                  graphicInfo.ScalePercentage));
            LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic StretchGraphicToFitWindowSize: {0}",
                                  graphicInfo.StretchGraphicToFitWindowSize));
            LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic StretchWindowToScreenHeight: {0}",
                                  graphicInfo.StretchWindowToScreenHeight));
            LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic StretchWindowToScreenWidth: {0}",
                                  graphicInfo.StretchWindowToScreenWidth));
            LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Width: {0}",
                                  graphicInfo.Width));
            LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Height: {0}",
                                  graphicInfo.Height));
            LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic X: {0}",
                                  graphicInfo.X));
            LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Y: {0}",
                                  graphicInfo.Y));
        }
        #endregion

    }
}
