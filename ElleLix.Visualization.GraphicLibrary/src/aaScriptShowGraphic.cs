/*
 * Turns a script's ShowGraphic request into popup settings and asks the owning graphic container
 * to open the popup. Each instance is bound to one graphic element and owns one aaShowPopupInfo
 * that is reused across calls. ShowGraphic refreshes the host handle and centre point of the
 * element, then MapGraphicInfo copies window type, location, relative position, size and stretch
 * options from the script's GraphicInfo into that popup info. Execute then resolves the symbol
 * reference, visual element id and owning object, and LoadElementRectangles records screen
 * rectangles of the parent window, its client area, the element and its parent symbol before the
 * container shows the popup. Dispose releases the popup info and the element reference.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Security;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// This class handles the showing of popups from scripting
    /// </summary>
    public class aaScriptShowGraphic : IDisposable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="graphicElement">graphic element theis object
        /// belongs to</param>
        public aaScriptShowGraphic(aaGraphicElement graphicElement)
        {
            // The element is kept for ShowGraphic, which reads its container handle and rectangles
            // on every call.
            this.graphicElement = graphicElement;
            showPopupInfo = new aaShowPopupInfo();

            // The static counter is shared by every instance, so the first instance built gets ID
            // 1, the next 2, and so on; Execute later copies this ID into the popup info as its
            // AnimationID.
            runtimeAnimationIDCount++;
            runtimeAnimationID = runtimeAnimationIDCount;
            showPopupInfo.Name.UseAnimationCompile = true;   
        }
        /// <summary>
        /// Destructor
        /// </summary>
        ~aaScriptShowGraphic()
        {
            // Dispose calls GC.SuppressFinalize, so this finalizer runs, and logs, only for
            // instances that were never disposed.
            aaVisLogger.LogDisposeError(this.GetType());
        }


        /// <summary>
        /// This simple struct defines a point in client area and it is intended to be used as a 
        /// wrapper around the external C++ structure
        /// of the same name
        /// </summary>
        public struct POINT
        {
            internal POINT(int x, int y)
            {
                // Fields follow the X then Y order of the native POINT, so the struct can be
                // passed by reference to ClientToScreen.
                this.X = x;
                this.Y = y;
            }

            /// <summary>
            /// Implicit conversion operator to a Drawing.Point
            /// </summary>
            public static implicit operator Point(POINT p)
            {
                // Lets a POINT filled by native code be used wherever a System.Drawing.Point is
                // expected.
                return new Point(p.X, p.Y);
            }

            /// <summary>
            /// Implicit conversion operator to a POINT structure
            /// </summary>
            public static implicit operator POINT(Point p)
            {
                // Lets a Point be passed where the native wrapper is needed; both conversions copy
                // X and Y unchanged.
                return new POINT(p.X, p.Y);
            }

            /// <summary>
            /// X coordinate
            /// </summary>
            internal int X;

            /// <summary>
            /// Y coordinate
            /// </summary>
            internal int Y;
        }

        /// <summary>
        /// ClientToScreen rewrites the point in place from client coordinates of hWnd to screen
        /// coordinates and returns false when the conversion fails, in which case callers leave
        /// their rectangle unchanged.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ClientToScreen")]
        public static extern bool ClientToScreen(IntPtr hWnd, ref POINT lpPoint);

        /// <summary>         
        /// This method populates the UI widgets on the right hand side part of the 
        /// show graphic dialog which already have initial values left by earlier usages
        /// of the show graphic and so on
        /// </summary>
        /// <param name="graphicInfo">graphic info to be retrieved from</param>
        /// <returns>true -- success, false -- failure</returns>
        internal bool ShowGraphic(aaGraphic.GraphicInfo graphicInfo)
        {
            // parentForm is only a local here; the real parent form lookup happens in
            // LoadElementRectangles.
            Form parentForm = null;
            // Always update placement info each time when showing script graphic
            if (showPopupInfo != null && graphicElement.m_container != null)
            {
                // Placement data is refreshed only when the element has a container; otherwise the
                // values left by the previous call stay in the reused popup info.
                showPopupInfo.ParentHandle = graphicElement.m_container.HostHwnd;

                // The reference point is the element's centre, its bounding rectangle origin plus
                // half its base size; for example X 100 with a base width of 50 gives 125.
                showPopupInfo.MosueDownPt = new Point((int)(graphicElement.m_boundingRect.X + graphicElement.m_baseRect.Width / 2),
                            (int)(graphicElement.m_boundingRect.Y + graphicElement.m_baseRect.Height / 2));

                // Control.MouseButtons reports the buttons held down right now, so this records
                // whether the script ran during a mouse press.
                showPopupInfo.MouseBtnPressed = (Control.MouseButtons != MouseButtons.None);
                showPopupInfo.HasParentForm = ( parentForm != null );    

            }
            // Mapping must come first because Execute reads the name expression that
            // MapGraphicInfo writes.
            MapGraphicInfo(showPopupInfo, graphicInfo, graphicElement);
            bool ret = Execute(graphicElement, graphicInfo.OwningObject);
            // The script graphic info is cleared after Execute on both success and failure, since
            // Execute catches its own exceptions and returns false.
            graphicInfo.ClearScriptGraphicInfo();
            return ret;
        }

        /// <summary>
        /// This static method transmogrifies the popup info struct into the colloqulial form
        /// which is understood and manipulated by the dialog
        /// </summary>
        /// <param name="showPopupInfo">popup info struct to be populated</param>
        /// <param name="graphicInfo">graphic info struct to be transmogrified </param>
        public static void MapGraphicInfo(aaShowPopupInfo showPopupInfo, aaGraphic.GraphicInfo graphicInfo, aaGraphicElement ge)
        {
            // The popup info keeps a reference to the same GraphicInfo object, and later steps in
            // this method change some of its fields in place.
            showPopupInfo.GraphicSymbolInfo = graphicInfo;

            // Name is checked for null because this static method can be called with any popup
            // info, not only the one built by the constructor.
            if (showPopupInfo.Name != null)
            {
                showPopupInfo.Name.ExpressionString = graphicInfo.GraphicName;
            }
            showPopupInfo.HasCaption = graphicInfo.HasTitleBar;

            showPopupInfo.AllowResize = graphicInfo.Resizable;

            // With a title bar the symbol name is the default title, and any non-null WindowTitle
            // overrides it as both expression and compiled constant; without a title bar the title
            // fields keep whatever a previous call left.
            if (graphicInfo.HasTitleBar)
            {
                showPopupInfo.UseSymbolNameForTitle = true;
                if (graphicInfo.WindowTitle != null )
                {
                    showPopupInfo.UseSymbolNameForTitle = false;
                    if (showPopupInfo.TitleText != null)
                    {
                        showPopupInfo.TitleText.ExpressionString = graphicInfo.WindowTitle;
                        showPopupInfo.TitleText.SetCompiledConstant(graphicInfo.WindowTitle);
                    }
                }
            }

            showPopupInfo.StartSizePercentage = graphicInfo.ScalePercentage;
            showPopupInfo.CloseButton = graphicInfo.HasCloseButton;

            // NONE and any value not listed fall through to default and make the popup modal;
            // Normal and Modeless both make it modeless.
            switch (graphicInfo.WindowType)
            {
                // NONE and NULL default to MODAL (preexisting behavior)
                case aaGraphic.WindowType.NONE:
                case aaGraphic.WindowType.Modal:
                default:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic WindowType: Modal"));
                    showPopupInfo.Modal = true;
                    break;
                case aaGraphic.WindowType.Normal:
                case aaGraphic.WindowType.Modeless:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic WindowType: Modeless"));
                    showPopupInfo.Modal = false;
                    break;
            }

            // If Location is one of the below values and WindowRelativePosition is unset,
            // force the WindowRelativePosition to window so that the window displays in the presumed location
            if (graphicInfo.WindowLocation == aaGraphic.WindowLocation.Above ||
                graphicInfo.WindowLocation == aaGraphic.WindowLocation.LeftOf ||
                graphicInfo.WindowLocation == aaGraphic.WindowLocation.RightOf ||
                graphicInfo.WindowLocation == aaGraphic.WindowLocation.Below)
            {
                // This writes back into graphicInfo, so the later relative-position mapping sees
                // Window rather than NONE for the four edge-adjacent locations.
                if (graphicInfo.WindowRelativePosition == aaGraphic.WindowRelativePosition.NONE)
                {
                    graphicInfo.WindowRelativePosition = aaGraphic.WindowRelativePosition.Window;
                }
            }

            // If WindowRelativePosition is one of the below, we need to clear width/height parameters passed in
            if (graphicInfo.WindowRelativePosition == aaGraphic.WindowRelativePosition.Mouse 
                || graphicInfo.WindowRelativePosition == aaGraphic.WindowRelativePosition.DesktopXY 
                || graphicInfo.WindowRelativePosition == aaGraphic.WindowRelativePosition.WindowXY
                || graphicInfo.WindowRelativePosition == aaGraphic.WindowRelativePosition.ClientAreaXY)
            {
                // Stretching to screen width or height is dropped for the mouse and explicit X/Y
                // positions, and because graphicInfo itself is changed, StretchHeight and
                // StretchWidth below read false for these modes.
                if (graphicInfo.StretchWindowToScreenWidth)
                {
                    graphicInfo.StretchWindowToScreenWidth = false;
                }
                if (graphicInfo.StretchWindowToScreenHeight)
                {
                    graphicInfo.StretchWindowToScreenHeight = false;
                }
            }

            // Only the three X/Y modes carry coordinates; Mouse clears stretching above but uses
            // no X or Y.
            if (graphicInfo.WindowRelativePosition == aaGraphic.WindowRelativePosition.DesktopXY
                || graphicInfo.WindowRelativePosition == aaGraphic.WindowRelativePosition.WindowXY
                || graphicInfo.WindowRelativePosition == aaGraphic.WindowRelativePosition.ClientAreaXY)
            {
                showPopupInfo.RelativeToX = graphicInfo.X;
                showPopupInfo.RelativeToY = graphicInfo.Y;
            }

            // WindowRealtivePosition, StretchSymbol, StretchHeight, and StretchWidth
            // all set RelativeTo to be the same
            MapWindowRelativePosition(showPopupInfo, graphicInfo.WindowRelativePosition);

            // A scale at or below 100 always stretches the symbol; for example 75 or 100 set
            // StretchSymbol true, while 150 takes StretchGraphicToFitWindowSize as given.
            if ( graphicInfo.ScalePercentage <= DefaultScalePercentage )
            {
                showPopupInfo.StretchSymbol = true;
            }
            else
            {
                showPopupInfo.StretchSymbol = graphicInfo.StretchGraphicToFitWindowSize;
            }

            // These read the stretch flags after the clearing step above, so their order matters.
            showPopupInfo.StretchHeight = graphicInfo.StretchWindowToScreenHeight;
            showPopupInfo.StretchWidth = graphicInfo.StretchWindowToScreenWidth;

            MapWindowLocation(showPopupInfo, graphicInfo.WindowLocation);

            // NONE, Parent and any unlisted value size the popup relative to the symbol; Window
            // sizes it relative to the parent; CustomizedWidthHeight uses the script's width and
            // height.
            switch (graphicInfo.RelativeTo )
            {
                // NONE or default defaults to symbol (preexisting behavior)
                case aaGraphic.RelativeTo.NONE:
                case aaGraphic.RelativeTo.Parent:
                default:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic RelativeTo: Graphic"));                    
                    showPopupInfo.StartSize = aaSymbolWindowSize.RelativeToSymbol;
                    break;
                
                case aaGraphic.RelativeTo.Window:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic RelativeTo: Window"));
                    showPopupInfo.StartSize = aaSymbolWindowSize.RelativeToParent;
                    break;

                case aaGraphic.RelativeTo.CustomizedWidthHeight:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic RelativeTo: CustomizedWidthHeight"));
                    showPopupInfo.StartSize = aaSymbolWindowSize.CustomWidthHeight;
                    showPopupInfo.StartWidth = graphicInfo.Width;
                    showPopupInfo.StartHeight = graphicInfo.Height;
                    // Oversized values are only logged against the primary screen bounds and are
                    // still stored unchanged; for example a width of 2500 on a 1920 pixel wide
                    // primary screen logs a warning but StartWidth stays 2500.
                    if (graphicInfo.Width > Screen.PrimaryScreen.Bounds.Width)
                    {
                        string warnMessage = string.Format(CultureInfo.CurrentCulture, "Identity={0}, GraphicName={1}, Graphic width {2} cannot be more than desktop width {3}. Rounding off", graphicInfo.Identity, graphicInfo.GraphicName, graphicInfo.Width, Screen.PrimaryScreen.Bounds.Width);
                        ElleLix.Diagnostics.Logger.LogWarning(aaShowGraphicWindow.FormattingShowHideGraphicMsg(ge, warnMessage, null, true));
                    }
                    if (graphicInfo.Height > Screen.PrimaryScreen.Bounds.Height)
                    {
                        string warnMessage = string.Format(CultureInfo.CurrentCulture, "Identity={0}, GraphicName={1}, Graphic height {2} cannot be more than desktop heigh {3}. Rounding off", graphicInfo.Identity, graphicInfo.GraphicName, graphicInfo.Height, Screen.PrimaryScreen.Bounds.Height);
                        ElleLix.Diagnostics.Logger.LogWarning(aaShowGraphicWindow.FormattingShowHideGraphicMsg(ge, warnMessage, null, true));

                    }
                    break;
            }

            // Pass custom properties
            showPopupInfo.GraphicSymbolInfo.CustomProperties = graphicInfo.CustomProperties;
            // Logs the graphic info after this method's own adjustments to relative position and
            // stretch flags.
            aaGraphicWindowManager.GetInstance().LogShowGraphicInfo(graphicInfo);
        }

        /// <summary>
        /// This static method transmogrifies the popup info struct into the colloqulial form
        /// which is understood and manipulated by the dialog
        /// </summary>
        /// <param name="showPopupInfo">popup info struct to be populated</param>
        /// <param name="popupInfo">graphic info struct to be transmogrified </param>
        public static void MapParentSymbolInfo(aaShowPopupInfo showPopupInfo,
                                                aaShowPopupInfo popupInfo)
        {
            // Copies the four screen rectangles and mouse-down point from another popup info, so a
            // new popup can be placed against the same parent geometry without calling
            // LoadElementRectangles again.
            showPopupInfo.ParentElementRect = popupInfo.ParentElementRect;
            showPopupInfo.ParentSymbolRect = popupInfo.ParentSymbolRect;
            showPopupInfo.ParentClientAreaRect = popupInfo.ParentClientAreaRect;
            showPopupInfo.ParentRect = popupInfo.ParentRect;
            showPopupInfo.MosueDownPt = popupInfo.MosueDownPt;
        }

        /// <summary>         
        /// This method maps the window location to the popupinfo structure
        /// </summary>
        /// <param name="showPopupInfo">aaShowPopupInfo to be mapped to</param>
        /// <param name="location">string representation of the window location</param>
        private static void MapWindowLocation(aaShowPopupInfo showPopupInfo,
                                                    aaGraphic.WindowLocation location)
        {
            // Each case logs the chosen location and sets one start location; NONE and any
            // unlisted value centre the window. Above, Below, LeftOf and RightOf map to the "of
            // parent" locations, while Top, Bottom, LeftSide, RightSide and the corners map to
            // positions on the parent.
            switch (location)
            {
                case aaGraphic.WindowLocation.Above:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Location: Above"));
                    showPopupInfo.StartLocation =  aaSymbolStartLocation.AboveParent;
                    break;
                case aaGraphic.WindowLocation.Below:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Location: Below"));
                    showPopupInfo.StartLocation =  aaSymbolStartLocation.BelowParent;
                    break;
                case aaGraphic.WindowLocation.Bottom:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Location: Bottom"));
                    showPopupInfo.StartLocation =  aaSymbolStartLocation.BottomParent;
                    break;
                case aaGraphic.WindowLocation.BottomRightCorner:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Location: BottomRightCorner"));
                    showPopupInfo.StartLocation =  aaSymbolStartLocation.BottomRightParent;
                    break;
                case aaGraphic.WindowLocation.BottomLeftCorner:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Location: BottomLeftCorner"));
                    showPopupInfo.StartLocation =  aaSymbolStartLocation.BottomLeftParent;
                    break;
                case aaGraphic.WindowLocation.NONE:
                default: // Center window
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Location: Center"));
                    showPopupInfo.StartLocation = aaSymbolStartLocation.Center;
                    break;
                case aaGraphic.WindowLocation.LeftOf:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Location: LeftOf"));
                    showPopupInfo.StartLocation =  aaSymbolStartLocation.LeftOfParent;
                    break;
                case aaGraphic.WindowLocation.LeftSide:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Location: LeftSide"));
                    showPopupInfo.StartLocation =  aaSymbolStartLocation.LeftParent;
                    break;
                case aaGraphic.WindowLocation.RightOf:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Location: RightOf"));
                    showPopupInfo.StartLocation =  aaSymbolStartLocation.RightOfParent;
                    break;
                case aaGraphic.WindowLocation.RightSide:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Location: RightSide"));
                    showPopupInfo.StartLocation =  aaSymbolStartLocation.RightParent;
                    break;
                case aaGraphic.WindowLocation.Top:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Location: Top"));
                    showPopupInfo.StartLocation =  aaSymbolStartLocation.TopParent;
                    break;
                case aaGraphic.WindowLocation.TopLeftCorner:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Location: TopLeftCorner"));
                    showPopupInfo.StartLocation =  aaSymbolStartLocation.TopLeftParent;
                    break;
                case aaGraphic.WindowLocation.TopRightCorner:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Location: TopRightCorner"));
                    showPopupInfo.StartLocation =  aaSymbolStartLocation.TopRightParent;
                    break;
            }
        }

        /// <summary>         
        /// This static method maps the popup info RelativeTo parameter
        /// </summary>
        /// <param name="showPopupInfo">aaShowPopupInfo to be mapped to</param>
        /// <param name="relPosition">string representation of the window location</param>
        private static void MapWindowRelativePosition(aaShowPopupInfo showPopupInfo,
                                                        aaGraphic.WindowRelativePosition relPosition)
        {
            // NONE and any unlisted value place the popup relative to the whole screen. Parent
            // maps to the element, ParentGraphic to the symbol, DesktopXY to ScreenXY, and the
            // other names map to the value of the same name.
            switch(relPosition)
            {
                // NONE and unset are defaulted to Desktop (std pref)
                case aaGraphic.WindowRelativePosition.NONE:
                default:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Relative Position: Desktop"));
                    showPopupInfo.RelativeTo = aaSymbolRelativeTo.Screen;
                    break;
                case aaGraphic.WindowRelativePosition.ClientArea:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Relative Position: ClientArea"));
                    showPopupInfo.RelativeTo = aaSymbolRelativeTo.ClientArea;
                    break;
                case aaGraphic.WindowRelativePosition.ClientAreaXY:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Relative Position: ClientAreaXY"));
                    showPopupInfo.RelativeTo = aaSymbolRelativeTo.ClientAreaXY;
                    break;                
                case aaGraphic.WindowRelativePosition.Parent:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Relative Position: ParentElement"));
                    showPopupInfo.RelativeTo = aaSymbolRelativeTo.Element;
                    break;
                case aaGraphic.WindowRelativePosition.ParentGraphic:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Relative Position: ParentGraphic"));
                    showPopupInfo.RelativeTo = aaSymbolRelativeTo.Symbol;
                    break;
                case aaGraphic.WindowRelativePosition.Mouse:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Relative Position: Mouse"));
                    showPopupInfo.RelativeTo = aaSymbolRelativeTo.Mouse;
                    break;
                case aaGraphic.WindowRelativePosition.DesktopXY:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Relative Position: DesktopXY"));
                    showPopupInfo.RelativeTo = aaSymbolRelativeTo.ScreenXY;
                    break;
                case aaGraphic.WindowRelativePosition.WindowXY:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Relative Position: WindowXY"));
                    showPopupInfo.RelativeTo = aaSymbolRelativeTo.WindowXY;
                    break;
                case aaGraphic.WindowRelativePosition.Window:
                    aaGraphicWindowManager.GetInstance().LogShowHideGraphicMessage(String.Format(CultureInfo.CurrentCulture, "Script - ShowGraphic Window Relative Position: Window"));
                    showPopupInfo.RelativeTo = aaSymbolRelativeTo.Window;
                    break;
            }
        }

        /// <summary>
        /// Field order Left, Top, Right, Bottom follows the native RECT layout, which the
        /// GetWindowRect and GetClientRect imports rely on.
        /// </summary>
        internal struct RECT
        {
            internal int Left;
            internal int Top;
            internal int Right;
            internal int Bottom;
        }

        /// <summary>
        /// GetWindowRect returns the whole window, frame included, in screen coordinates.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// GetClientRect returns the client area in client coordinates, so its top-left is the
        /// window's own client origin and must be converted with ClientToScreen.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetClientRect")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetClientRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// This method is the most intriguing method in this assembly,
        /// it pulls out all the element rectangles from the aaGraphicElement passed in
        /// and initializes the popnfo
        /// </summary>
        /// <param name="ge">aaGraphicElement to be populated from </param>
        /// <param name="owningObjectTagName">OwningObjectTagName of the Embedded Graphic was owned by from script</param>
        /// <returns>true -- success, false -- failure</returns>
        protected bool Execute(aaGraphicElement ge, string owningObjectTagName)
        {
            // Stays false when ge is null, when the container or name check fails, or when any
            // step throws.
            bool ret = false;
            if (ge != null)
            {
                try
                {
                    // The name comes from the expression string that MapGraphicInfo set from
                    // GraphicName.
                    string embeddedGraphicDisplayName = showPopupInfo.Name.ExpressionString;

                    aaGraphicContainer container = ge.OwningContainer;
                    // An embedded symbol is itself a container, so it is used directly instead of
                    // its owning container.
                    if (ge is aaEmbeddedSymbol)
                    {
                        container = ge as aaGraphicContainer;
                    }

                    // Without a container or a non-empty name there is nothing to show, so the
                    // method returns false before touching the popup info.
                    if (container == null ||
                        embeddedGraphicDisplayName == null ||
                        embeddedGraphicDisplayName.Length < 1)
                    {
                        return false;
                    }

                    string primaryContainerOwningObject = container.OwningObjectTagname;
                    bool isVisualElementReferenceFromLibrary = false;

                    // For a relative reference, the parent symbol container (or the root container
                    // when there is none) is checked; if it comes from the visual element library,
                    // the id is taken from that library symbol and the container map lookup below
                    // is skipped.
                    if (aaPackageSupport.IsRelativeVisualElementReference(embeddedGraphicDisplayName))
                    {
                        // If owing object of the opened Dialog is itself from Visual Element, 
                        // find the element id form the VisualElementMap of its Library Symbol
                        aaEmbeddedSymbol visualElementSymbol = null;
                        aaGraphicContainer parentContainer = ge.ParentSymbolContainer;
                        if (parentContainer == null)
                        {
                            parentContainer = ge.RootContainer;
                        }
                        visualElementSymbol = parentContainer as aaEmbeddedSymbol;

                        if (visualElementSymbol != null && visualElementSymbol.SymbolLocation == aaGraphicLocation.VisualElementLibrary)
                        {
                            int visualElementId = visualElementSymbol.GetEmbeddedLibrarySymbolVisualElementId(embeddedGraphicDisplayName);
                            this.showPopupInfo.SymbolVisualElementId = visualElementId;
                            isVisualElementReferenceFromLibrary = true;
                        }
                        
                        // A relative reference is resolved to an absolute one against the owning
                        // object of the primary container.
                        this.showPopupInfo.AbsoluteSymbolReference = aaPackageSupport.GetAbsoluteVisualElementReference(embeddedGraphicDisplayName, primaryContainerOwningObject);
                    }
                    else
                    {
                        this.showPopupInfo.AbsoluteSymbolReference = embeddedGraphicDisplayName;
                    }

                    // Otherwise the id is read from the container's map at symbolInternalId; that
                    // field starts at -1 and is not changed in this class, so unless a subclass
                    // sets it the bounds check fails and the id becomes 0.
                    if (!isVisualElementReferenceFromLibrary)
                    {
                        aaVisualElementReference[] visualElementMap = container.EmbeddedVisualElementsIdMap;
                        aaVisualElementReference visualElementReference = null;

                        if (visualElementMap != null && visualElementMap.Length > 0 &&
                            this.symbolInternalId >= 0 &&
                            this.symbolInternalId < visualElementMap.Length)
                        {
                            visualElementReference = container.EmbeddedVisualElementsIdMap[this.symbolInternalId];
                        }

                        this.showPopupInfo.SymbolVisualElementId = (visualElementReference != null) ? visualElementReference.VisualElementId : 0;
                    }

                    // A tag name passed by the script wins; otherwise the owning object is derived
                    // from the reference and the container's owning object.
                    if (!string.IsNullOrEmpty(owningObjectTagName))
                    {
                        this.showPopupInfo.RuntimeSymbolOwningObject = owningObjectTagName;
                    }
                    else
                    {
                        this.showPopupInfo.RuntimeSymbolOwningObject = aaPackageSupport.GetObjectNameFromVisualElementReference(embeddedGraphicDisplayName, primaryContainerOwningObject);
                    }

                    // For a hierarchical reference the absolute reference is split at its last
                    // dot; for example "Area1.Pump.Detail" gives hierarchy "Area1.Pump" and symbol
                    // "Detail", and the hierarchy part is replaced by the tag name that the parent
                    // embedded symbol resolves.
                    if (aaPackageSupport.IsVisualElementReferenceHierarchical(embeddedGraphicDisplayName))
                    {
                        // First get the tagname for the hierarchical instance name
                        // parent.child.symbolname
                        // -> parent.child is the hierarchy name
                        string absoluteSymbolReference = this.showPopupInfo.AbsoluteSymbolReference;
                        int lastDotIndex = absoluteSymbolReference.LastIndexOf('.');
                        string hierarchyName = absoluteSymbolReference.Substring(0, lastDotIndex);
                        string symbolName = absoluteSymbolReference.Substring(lastDotIndex + 1);

                        aaEmbeddedSymbol parentContainer = ge as aaEmbeddedSymbol;
                        if (parentContainer == null)
                        {
                            parentContainer = ge.ParentSymbolContainer as aaEmbeddedSymbol;
                        }

                        if (parentContainer != null)
                        {
                            string tagName = parentContainer.GetTagnameFromHierarchicalName(hierarchyName);
                            this.showPopupInfo.AbsoluteSymbolReference = tagName + "." + symbolName;

                            // The resolved tag name becomes the owning object only when the script
                            // gave none, so an explicit owning object is kept.
                            if (string.IsNullOrEmpty(owningObjectTagName))
                            {
                                this.showPopupInfo.RuntimeSymbolOwningObject = tagName;
                            }
                        }
                    }
                    
                    // The animation ID lets a script be matched to the popup this instance opened.
                    showPopupInfo.AnimationID = runtimeAnimationID;

                    showPopupInfo.UniqueSymbolMoniker = ge.HierarchicalName;

                    showPopupInfo.m_OwningElement = ge;

                    // Rectangles are read right before showing so they reflect the current window
                    // and element positions.
                    LoadElementRectangles(ge);                        

                    // repaint the element as the popup is simple initialized yet
                    ge.Invalidate();

                    // Backup the previous value of Modal
                    bool oldModal = showPopupInfo.Modal;

                    // The Modal value is captured before this call, so after a modal popup
                    // returns, focus goes back to the host window no matter what the call does to
                    // the popup info.
                    ret = container.ShowGraphicPopup(showPopupInfo, this);
                    
                    // Restore focus to main window.
                    if (oldModal && (container.Host != null))
                        container.Host.Focus();
                }
                catch (Exception ex)
                {
                    // Any failure is logged as a warning with this type's full name and the
                    // exception message, and the method reports false.
                    ElleLix.Diagnostics.Logger.LogWarning(
                                    String.Format(
                                    @"Error: '{0}' failed for 
                                                the following reason: {1}",
                                    GetType().FullName, ex.Message));
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Populates all rectangle info of elements relevant to the script
        /// graphic
        /// </summary>
        /// <param name="ge">graphic element to be populated from</param>
        internal void LoadElementRectangles(aaGraphicElement ge)
        {
            // Screen rectangles are found in one of two ways: through a visible .NET parent form,
            // or through the native host window handle with Win32 calls.
            aaGraphicContainer container = ge.OwningContainer;
            Form parentForm = null;
            // This is a hack to test the properties feature of this dialog in the Graphic Designer
            if (container.Host != null &&
               container.Host is DesignerPanel)
            {
                // A DesignerPanel is not a Form, so its ParentForm is used instead.
                parentForm = ((DesignerPanel)container.Host).ParentForm;

            }
            else
            {
                parentForm = container.Host as Form;
            }

            // update mouse position
            showPopupInfo.MousePosition = new Point(
                Cursor.Position.X, Cursor.Position.Y);

            // For an element inside a group, the group's parent container supplies the host form;
            // container keeps that parent and is also the fallback parent symbol below.
            if (ge.OwningContainer is aaGroup)
            {
                container = ge.ParentContainer;
                if (container.Host != null &&
                   container.Host is DesignerPanel)
                {
                    parentForm = ((DesignerPanel)container.Host).ParentForm;
                }
                else
                {
                    parentForm = container.Host as Form;
                }
            }

            // Only a visible form is used, because RectangleToScreen needs a live window for the
            // conversion.
            if (parentForm != null && parentForm.Visible)
            {
                showPopupInfo.ParentRect = parentForm.DesktopBounds;
                showPopupInfo.ParentClientAreaRect = parentForm.RectangleToScreen(parentForm.ClientRectangle);
                // The element's X and Y are treated as client coordinates of the form and
                // converted to screen coordinates.
                showPopupInfo.ParentElementRect
                    = parentForm.RectangleToScreen(
                        new Rectangle(ge.X, ge.Y, ge.Width, ge.Height));
                // When the element has no parent symbol, the container chosen above stands in for
                // it.
                aaGraphicElement parentSymbol = ge.ParentSymbolContainer;
                if (parentSymbol == null)
                {
                    parentSymbol = container;
                }

                showPopupInfo.ParentSymbolRect = parentForm.RectangleToScreen(
                        new Rectangle(parentSymbol.X, parentSymbol.Y,
                                      parentSymbol.Width, parentSymbol.Height));
            }
            else
            {
                // This container is embedded to a window/script group contained graphic 
                container = ge.OwningContainer;
                // The owning container's host handle is tried first, then the root container's; if
                // both are zero, every rectangle keeps the value left by the previous call.
                IntPtr parentHandle = container.HostHwnd;
                if ( parentHandle == IntPtr.Zero)
                {
                    parentHandle = ge.RootContainer.HostHwnd;
                }

                if ( parentHandle != IntPtr.Zero)
                {
                    RECT r;
                    if ( GetWindowRect(parentHandle, out r))
                    {
                        // Native edges become width and height; for example Left 100 and Right 900
                        // give a width of 800.
                        showPopupInfo.ParentRect 
                            = new Rectangle(r.Left, r.Top, r.Right - r.Left, r.Bottom - r.Top);
                    }
                    if (GetClientRect(parentHandle, out r))
                    {
                        // The client origin from GetClientRect is mapped to the screen to get the
                        // client area's top-left, and each failed Win32 call leaves its rectangle
                        // unchanged.
                        POINT p = new POINT(r.Left, r.Top);
                        if (ClientToScreen(parentHandle, ref p))
                        {
                            showPopupInfo.ParentClientAreaRect = new Rectangle(p.X, p.Y, (r.Right - r.Left), (r.Bottom - r.Top)); 
                        }
                    }

                    // The element's own position is mapped as a client point of the host window,
                    // keeping the element's width and height.
                    POINT p2 = new POINT(ge.X, ge.Y);
                    if ( ClientToScreen(parentHandle, ref p2))
                    {
                        showPopupInfo.ParentElementRect = new Rectangle(p2.X, p2.Y, ge.Width, ge.Height); 
                    }
                    aaGraphicElement parentSymbol = ge.ParentSymbolContainer;
                    if (parentSymbol == null)
                    {
                        parentSymbol = container;
                    }
                    // The same point variable is reused for the parent symbol's origin before a
                    // second conversion.
                    p2.X = parentSymbol.X;
                    p2.Y = parentSymbol.Y;
                    if (ClientToScreen(parentHandle, ref p2))
                    {
                        showPopupInfo.ParentSymbolRect = new Rectangle(p2.X, p2.Y, parentSymbol.Width, parentSymbol.Height);
                    }
                }
            }
        }

        /// <summary>
        /// tangential reference to the associated aaGraphicElement
        /// </summary>
        private aaGraphicElement graphicElement;

        /// <summary>
        /// internal instance of the aaShowPopup Info struct which these methods initialize
        /// </summary>
        internal aaShowPopupInfo showPopupInfo;

        /// <summary>
        /// This is part of the scripting ShowGraphics enhancement in 3.1.
        /// It stores the unique ID of the runtime Popup,
        /// The ID is used to cross reference to which popup(from diff Window) a Script belongs.
        /// </summary>
        protected int runtimeAnimationID;
        /// <summary>
        /// Static and shared by all instances; it only ever increases.
        /// </summary>
        private static int runtimeAnimationIDCount;
        /// <summary>
        /// Scale percentages at or below this value force the symbol to stretch in MapGraphicInfo.
        /// </summary>
        private const int DefaultScalePercentage = 100;

        /// <summary>
        /// Index into the container's EmbeddedVisualElementsIdMap; -1 means no entry, which makes
        /// Execute use id 0.
        /// </summary>
        protected int symbolInternalId = -1;
        #region IDisposable Members

        /// <summary>
        /// Object disposer
        /// </summary>
        public void Dispose()
        {
            // Releases the popup info now instead of waiting for the finalizer.
            Dispose(true);
            // Suppressing finalization keeps the finalizer from logging a dispose error for an
            // instance that was disposed properly.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed Cleanup code
        /// </summary>
        /// <param name="disposing">True when user called Dispose implicitly</param>
        protected virtual void Dispose(bool disposing)
        {
            // The null check lets Dispose run more than once, because the field is nulled after
            // the first call.
            if (showPopupInfo != null)
            {
                showPopupInfo.Dispose();
                showPopupInfo = null;
            }

            // Dropping the element reference stops this object from keeping the element alive.
            graphicElement = null;
        }

        #endregion


    }
}
