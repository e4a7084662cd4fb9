namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The graphic functions scripts call: ShowGraphic opens a graphic in a popup window (or, for
    /// an "InTouch:" identity, in a window of the hosting viewer) and HideGraphic closes it again.
    /// GraphicInfo carries the settings of the call.
    /// </summary>
    public class aaGraphic
    {
        public enum WindowType
        {
            NONE,
            Modal,
            Modeless,
            Normal,
            Dialog
        }

        /// <summary>
        /// Where the window opens relative to what WindowRelativePosition names. Left, Right
        /// and TopLeft are the script names of LeftSide, RightSide and TopLeftCorner.
        /// </summary>
        public enum WindowLocation
        {
            NONE,
            Center,
            Above,
            Below,
            LeftOf,
            RightOf,
            Top,
            Bottom,
            LeftSide,
            Left = LeftSide,
            RightSide,
            Right = RightSide,
            TopLeftCorner,
            TopLeft = TopLeftCorner,
            TopRightCorner,
            BottomLeftCorner,
            BottomRightCorner,
            Manual
        }

        /// <summary>
        /// What the window's size is taken from: the graphic, the viewer window, or Width and
        /// Height. Graphic, Viewer and Custom are the script names.
        /// </summary>
        public enum RelativeTo
        {
            NONE,
            Parent,
            Graphic = Parent,
            Window,
            Viewer = Window,
            CustomizedWidthHeight,
            Custom = CustomizedWidthHeight
        }

        /// <summary>
        /// What the window is placed relative to. The XY values place it at X and Y;
        /// XYLocationRelativeToScreen, ...ToViewer and ...ToParent are their script names.
        /// </summary>
        public enum WindowRelativePosition
        {
            NONE,
            Desktop,
            Window,
            ClientArea,
            Parent,
            ParentElement = Parent,
            ParentGraphic,
            Mouse,
            DesktopXY,
            XYLocationRelativeToScreen = DesktopXY,
            WindowXY,
            XYLocationRelativeToViewer = WindowXY,
            ClientAreaXY,
            XYLocationRelativeToParent = ClientAreaXY
        }

        /// <summary>
        /// A value for a custom property of the graphic shown: an expression, or a constant.
        /// </summary>
        public class CustomPropertyValuePair
        {
            public string Name { get; set; }

            public string Value { get; set; }

            public bool IsConstant { get; set; }
        }

        /// <summary>
        /// The settings of one ShowGraphic call. It remembers which of the placement and size
        /// settings the script gave, so that conflicting ones can be reported.
        /// </summary>
        public class GraphicInfo
        {
            private readonly HashSet<string> m_givenParams = new HashSet<string>();
            private int m_x;
            private int m_y;
            private int m_width;
            private int m_height;
            private int m_scalePercentage = 100;
            private bool m_stretchWindowToScreenHeight;
            private bool m_stretchWindowToScreenWidth;
            private RelativeTo m_relativeTo;
            private WindowLocation m_windowLocation;

            /// <summary>
            /// True to keep the window above the other windows.
            /// </summary>
            internal bool m_topMost;

            public string Identity { get; set; } = string.Empty;

            public string GraphicName { get; set; } = string.Empty;

            public string OwningObject { get; set; } = string.Empty;

            /// <summary>
            /// The window's title; null to show the graphic's name.
            /// </summary>
            public string WindowTitle { get; set; }

            public bool HasTitleBar { get; set; } = true;

            public bool HasCloseButton { get; set; } = true;

            public bool Resizable { get; set; }

            public bool StretchGraphicToFitWindowSize { get; set; }

            public bool KeepOnMonitor { get; set; } = true;

            public WindowType WindowType { get; set; }

            public WindowRelativePosition WindowRelativePosition { get; set; }

            public CustomPropertyValuePair[] CustomProperties { get; set; }

            public int X
            {
                get { return m_x; }
                set { m_x = value; m_givenParams.Add("X"); }
            }

            public int Y
            {
                get { return m_y; }
                set { m_y = value; m_givenParams.Add("Y"); }
            }

            public int Width
            {
                get { return m_width; }
                set { m_width = value; m_givenParams.Add("Width"); }
            }

            public int Height
            {
                get { return m_height; }
                set { m_height = value; m_givenParams.Add("Height"); }
            }

            public int ScalePercentage
            {
                get { return m_scalePercentage; }
                set { m_scalePercentage = value; m_givenParams.Add("ScalePercentage"); }
            }

            public bool StretchWindowToScreenHeight
            {
                get { return m_stretchWindowToScreenHeight; }
                set { m_stretchWindowToScreenHeight = value; m_givenParams.Add("StretchWindowToScreenHeight"); }
            }

            public bool StretchWindowToScreenWidth
            {
                get { return m_stretchWindowToScreenWidth; }
                set { m_stretchWindowToScreenWidth = value; m_givenParams.Add("StretchWindowToScreenWidth"); }
            }

            public RelativeTo RelativeTo
            {
                get { return m_relativeTo; }
                set { m_relativeTo = value; m_givenParams.Add("RelativeTo"); }
            }

            public WindowLocation WindowLocation
            {
                get { return m_windowLocation; }
                set { m_windowLocation = value; m_givenParams.Add("WindowLocation"); }
            }

            public bool HasWidthNotSet
            {
                get { return !m_givenParams.Contains("Width"); }
            }

            public bool HasHeightNotSet
            {
                get { return !m_givenParams.Contains("Height"); }
            }

            /// <summary>
            /// True when the script gave the setting of this name.
            /// </summary>
            public bool IsGraphicParamExists(string param)
            {
                return m_givenParams.Contains(param);
            }

            /// <summary>
            /// Forgets which settings the script gave, once the call is done.
            /// </summary>
            public void ClearScriptGraphicInfo()
            {
                m_givenParams.Clear();
            }
        }

        /// <summary>
        /// The ShowGraphic script function of an element: checks the settings and opens the
        /// graphic. Returns false when it was not shown.
        /// </summary>
        public static bool ShowGraphic(aaGraphicElement element, GraphicInfo graphicInfo)
        {
            if (element == null || graphicInfo == null)
                return false;
            if (ShowGraphicInTouchWindowHelper.ShowHideInTouchWindow(graphicInfo, element, ShowGraphicInTouchWindowHelper.EnumScriptInTouchWindowType.ShowWindow))
                return true;
            if (!aaShowGraphicWindow.IsValidGraphic(element, ref graphicInfo))
                return false;
            aaShowGraphicWindow.ValidateAndLogGraphicInfoParam(ref graphicInfo, element);
            aaScriptShowGraphic scriptShowGraphic = new aaScriptShowGraphic(element);
            if (scriptShowGraphic.ShowGraphic(graphicInfo))
                return true;
            scriptShowGraphic.Dispose();
            return false;
        }

        /// <summary>
        /// The HideGraphic script function: closes the window shown under the identity.
        /// Returns false when no such window is open.
        /// </summary>
        public static bool HideGraphic(aaGraphicElement element, string identity)
        {
            GraphicInfo graphicInfo = new GraphicInfo { Identity = identity };
            if (element == null)
                return false;
            if (ShowGraphicInTouchWindowHelper.ShowHideInTouchWindow(graphicInfo, element, ShowGraphicInTouchWindowHelper.EnumScriptInTouchWindowType.HideWindow))
                return true;
            if (!aaShowGraphicWindow.IsValidName(identity, aaShowGraphicWindow.IDENTITY, element, graphicInfo, false))
                return false;
            aaShowGraphicWindow window = aaGraphicWindowManager.GetInstance().GetGraphicWindow(identity);
            return window != null && window.CloseGraphicWindow(false);
        }
    }
}
