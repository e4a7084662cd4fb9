/*
 * Shows a graphic symbol in its own popup form when a ShowGraphic script runs, and manages that
 * form from load to disposal. Static helpers check the script's names and window parameters, clamp
 * sizes, and write warnings prefixed with the element, script and event that started the request.
 * LoadDisplay builds a display container holding one embedded symbol, starts its data
 * subscriptions, and registers the window in aaGraphicWindowManager under its Identity, closing
 * any earlier window with that Identity. It then sizes and places the form through
 * AdjustSizeOfForm and CalculateWindowHeightWidth. While a dialog-type window is open, its parent
 * ShowGraphic window has IsScriptBlocked set, and CleanupCurrentDisplay or HidePopupSymbol clears
 * it again. With the popup cache enabled, HidePopupSymbol parks a shut-down window in the cache
 * and ShowPopupSymbol brings it back; security prompts are passed on to the IShowGraphicManager
 * set through SetShowGraphicManager.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization;
using ElleLix.MessageExchange;
using ElleLix.Scripting;
using ElleLix.Visualization.GraphicLibrary.Interfaces;
using ElleLix.Visualization.GraphicLibrary.Common;
using ElleLix.Visualization.GraphicScriptTypes;
using ElleLix.QuickScript.Contracts;
using static ElleLix.Visualization.GraphicLibrary.aaGraphic;


namespace ElleLix.Visualization.GraphicLibrary
{
    public class aaShowGraphicWindow : aaShowSymbolAnimationDialog, IRuntimeContainerHostUI, IPopupSymbol
    {

        /// <summary>
        /// Values passed as the type argument of IsValidName. Besides appearing in the warning
        /// text, they choose the rules: only IDENTITY gets past the empty-name check, and only
        /// OWNINGOBJECTNAME skips the length limit and accepts ':'.
        /// </summary>
        public static string IDENTITY = "Identity";
        public static string GRAPHICNAME = "Graphic Name";
        public static string OWNINGOBJECTNAME = "Owning Object Name";

        /// <summary>
        /// Native user32 PostMessage. LoadDisplay uses it to notify the root container's host
        /// window without waiting, so a slow host cannot stall the load.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// GUID string created once per instance in the constructor. Dispose compares it with the
        /// window registered under the same Identity, so a newer window that replaced this one in
        /// the manager is not removed.
        /// </summary>
        public string GraphicWindowUniqueID
        {
            get { return m_windowUniqueID; }
        }

        /// <summary>
        /// The ref parameter is only read. The reference is kept as GraphicInfo and later read by
        /// Dispose, LoadDisplay and the popup cache methods, so it must be set before those run.
        /// TopMost is copied only when the info is non-null.
        /// </summary>
        public aaShowGraphicWindow(ref aaGraphic.GraphicInfo graphicInfo)
        {
            GraphicInfo = graphicInfo;
            //Create a unique id for each instance of the graphic window
            m_windowUniqueID = Guid.NewGuid().ToString();
            if (graphicInfo != null)
            {
                TopMost = graphicInfo.m_topMost;
            }
        }

        /// <summary>
        /// Only logs through aaVisLogger. Dispose calls GC.SuppressFinalize, so this log entry
        /// appears only for windows that were never disposed.
        /// </summary>
        ~aaShowGraphicWindow()
        {
            aaVisLogger.LogDisposeError(this.GetType());
        }

        /// <summary>
        /// Base disposal runs first. The window is then removed from the manager only if it is
        /// still the registered instance for its Identity. After that, references to the shared
        /// data, the script helper and the manager are dropped. SuppressFinalize comes last so that
        /// the finalizer's log keeps reporting only undisposed windows.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            // The manager keys windows by Identity and keeps at most one per Identity, because
            // LoadDisplay and ShowPopupSymbol remove the old entry before adding a new one.
            aaShowGraphicWindow graphicWindow = aaGraphicWindowManager.GetInstance().GetGraphicWindow(GraphicInfo.Identity);
            if (graphicWindow != null)
            {
                //Added a check to make sure that the graphic window corresponds to same instance
                //in certain scenarios the original graphic window is replaced in cache for the same graphic identity.  
                //Hence, the dispose method has to make sure that the cached graphic window is disposed only if its 
                //corresponding to the same instance of the graphic window
                if (String.Equals(graphicWindow.GraphicWindowUniqueID, this.GraphicWindowUniqueID, StringComparison.CurrentCultureIgnoreCase))
                {
                    aaGraphicWindowManager.GetInstance().RemoveGraphicWindow(GraphicInfo.Identity);
                }
            }

            sharedAmbientData = null;
            // Once InitializeGraphicWindow has stored the script helper, this window owns it. It
            // is disposed and set to null here so a second Dispose call skips it.
            if (ScriptShowGraphic != null)
            {
                ScriptShowGraphic.Dispose();
                ScriptShowGraphic = null;
            }

            m_ShowGraphicManager = null;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// ShowGraphic parameters for this window. UpdateCachedWindow replaces them when a cached
        /// window is reused for a new request.
        /// </summary>
        private aaGraphic.GraphicInfo GraphicInfo;
        // const 
        private const int MinWindowPostion = 0;
        /// <summary>
        /// Range limits used by ValidateGraphicParams. Width and height are clamped to 0..10000 and
        /// the scale percentage to 0..1000.
        /// </summary>
        private const int MinScalePercentage = 0;
        private const int MaxWindowPosition = 10000;
        private const int MaxScalePercentage = 1000;
        /// <summary>
        /// IsValidName rejects graphic names and identities longer than this; owning object names
        /// are exempt.
        /// </summary>
        private const int MaxValidNameLength = 373;
        /// <summary>
        /// These labels only name the parameter in ValidateGraphicParams warnings, for example
        /// "Window Size: Width is out of range 12000".
        /// </summary>
        private const string WindowPosLeft = "Window Position: Left";
        private const string WindowPosTop = "Window Position: Top";
        private const string WindowSizeWidth = "Window Size: Width";
        private const string WindowSizeHeight = "Window Size: Height";
        private const string WindowScalePercentage = "Window Scale Percentage";
        /// <summary>
        /// Backing field for GraphicMouseButtons. This class only stores it and hands it back.
        /// </summary>
        private MouseButtons mouseButtons;
        /// <summary>
        /// This flag will be used to prevent execution of HideGrahpic script onhide.
        /// This value can be set while closing window due to the following reasons
        /// 1. When the identity of the graphic is already open in the window. In this case we close the existing window and open a new one.
        /// 2. When the parent (HideGraphic symbol has gone to a different user than ShowGraphic symbol)
        /// </summary>
        internal bool OnHideRecursionPreventFlag = false;
        /// <summary>
        /// Taken from the owning container in InitializeGraphicWindow. LoadDisplay may replace it
        /// with the owning or root container's data, or a new instance, before passing it to the
        /// display container.
        /// </summary>
        private aaSharedAmbientData sharedAmbientData;
        private aaScriptShowGraphic ScriptShowGraphic;
        /// <summary>
        /// Makes AdjustSizeOfForm do its sizing only once per show. HidePopupSymbol clears it so
        /// that a window reused from the cache is sized again.
        /// </summary>
        private bool FormSizeAdjusted = false;
        /// <summary>
        /// Target of the IRuntimeContainerHostUI calls below. While it is null, those calls return
        /// fixed defaults.
        /// </summary>
        private IShowGraphicManager m_ShowGraphicManager;
        private bool m_bScriptBlocked = false;

        //Used for cache
        private Size m_IntialSymbolSize;

        /// <summary>
        /// Exposes the mouse interaction variable to the outside world.
        /// </summary>
        public MouseButtons GraphicMouseButtons
        {
            get
            {
                return mouseButtons;
            }
            set
            {
                mouseButtons = value;
            }
        }
        /// <summary>
        /// Exposes data shared between the container and child symbols.
        /// </summary>
        public aaSharedAmbientData SharedAmbientData
        {
            set { sharedAmbientData = value; }
        }
        /// <summary>
        /// This will return true, while ShowGraphic scripts are being processed.
        /// This is utilized to restrict recursive calling of ShowGraphic.
        /// Upon unblock, pending HideGraphic containerEvents shall occur.  
        /// </summary>
        public bool IsScriptBlocked
        {
            get
            {
                return m_bScriptBlocked;
            }
            set
            {
                m_bScriptBlocked = value;
            }
        }
        /// <summary>
        /// Returns window from which ShowGraphic is triggered
        /// </summary>
        private aaShowGraphicWindow ParentGraphicWindow
        {
            // Walks from the owning element to its root container and that container's host
            // control, then asks aaGraphicContainer for the popup window hosting it. The result is
            // null when any link is missing or when the host popup is not a ShowGraphic window.
            get
            {
                if (m_owningElement != null)
                {
                    aaGraphicContainer container = m_owningElement.RootContainer;
                    if (container != null && container.Host != null)
                    {
                        return aaGraphicContainer.GetPopupWndowFromConatinerHost(container.Host) as aaShowGraphicWindow;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Returns graphic element from which ShowGraphic is triggered
        /// </summary>
        public aaGraphicElement OwningElement
        {
            get
            {
                return m_owningElement;
            }
            set
            {
                m_owningElement = value;
            }
        }
        /// <summary>
        /// HidePopupSymbol and DeletePopupSymbol set the backing flag before they close a window
        /// they are discarding.
        /// </summary>
        public bool MarkForDelete
        {
            get
            {
                return m_bMarkForDelete;
            }
            set
            {
                m_bMarkForDelete = value;
            }
        }
        /// <summary>
        /// Read-only internal access to the stored GraphicInfo.
        /// </summary>
        internal GraphicInfo GraphicSymbolInfo
        {
            get
            {
                return GraphicInfo;
            }
        }
        /// <summary>
        /// Test whether a name (graphic name, identity) is valid or not.
        /// </summary>
        public static bool IsValidGraphic(aaGraphicElement ge, ref GraphicInfo gInfo)
        {
            if (!IsValidName(gInfo.GraphicName, GRAPHICNAME, ge, gInfo, true))
            {
                return false;
            }

            // An empty Identity defaults to the graphic name. For example, a graphic "Pump1" with
            // no Identity gets Identity "Pump1", so repeated calls without an Identity reuse one
            // window per graphic name.
            if (string.IsNullOrEmpty(gInfo.Identity))
            {
                gInfo.Identity = gInfo.GraphicName;
            }

            if (!IsValidName(gInfo.Identity, IDENTITY, ge, gInfo, true))
            {
                return false;
            }

            // An invalid owning object does not fail validation. IsValidName logs its warning, the
            // value is cleared, and the method still returns true.
            if (!string.IsNullOrEmpty(gInfo.OwningObject) && !IsValidName(gInfo.OwningObject, OWNINGOBJECTNAME, ge, gInfo, true))
            {
                gInfo.OwningObject = string.Empty;
            }

            return true;
        }

        /// <summary>
        /// Rules are applied in order and the first failure logs one warning and returns false. A
        /// non-Identity name must not be empty; names other than owning objects must not exceed
        /// MaxValidNameLength; every character must be a letter, digit, '_', '$', '.' or '#' (plus
        /// ':' for owning objects); and at least one letter must be present. For example, "Tank_01"
        /// passes, "123" fails the letter rule, "A-B" fails on '-', and "Obj:Attr" passes only as
        /// an owning object.
        /// </summary>
        public static bool IsValidName(string name, string type, aaGraphicElement ge, aaGraphic.GraphicInfo graphicInfo, bool bShowGraphic)
        {
            if (type != aaShowGraphicWindow.IDENTITY && String.IsNullOrEmpty(name))
            {
                string strErrorMsg = string.Format(CultureInfo.CurrentCulture, "Identity={0}, {1} cannot be empty", graphicInfo.Identity, type);
                ElleLix.Diagnostics.Logger.LogWarning(FormattingShowHideGraphicMsg(ge, strErrorMsg, null, bShowGraphic));
                return false;
            }
            // An empty Identity gets past the first check, but with length 0 the loop never sets
            // bAlpha, so it is rejected by the alphabetic-character rule below.
            if (!string.Equals(type, aaShowGraphicWindow.OWNINGOBJECTNAME) && (name.Length > aaShowGraphicWindow.MaxValidNameLength))
            {
                string strErrorMsg;
                // For ShowGraphic messages, the context names the other field: Identity errors
                // show the GraphicName, GraphicName errors show the Identity, and owning object
                // errors show both. HideGraphic messages name only the type.
                if (bShowGraphic)
                {
                    if (type == IDENTITY)
                    {
                        strErrorMsg = string.Format(CultureInfo.CurrentCulture, "GraphicName={0}, {1} cannot be more than 329 characters long", graphicInfo.GraphicName, type);
                    }
                    else if (type == GRAPHICNAME)
                    {
                        strErrorMsg = string.Format(CultureInfo.CurrentCulture, "Identity={0}, {1} cannot be more than 329 characters long", graphicInfo.Identity, type);
                    }
                    else
                    {
                        strErrorMsg = string.Format(CultureInfo.CurrentCulture, "Identity={0}, GraphicName={1}, {2} cannot be more than 329 characters long", graphicInfo.Identity, graphicInfo.GraphicName, type);
                    }
                }
                else
                {
                    strErrorMsg = string.Format(CultureInfo.CurrentCulture, "{0} cannot be more than 329 characters long", type);
                }
                ElleLix.Diagnostics.Logger.LogWarning(FormattingShowHideGraphicMsg(ge, strErrorMsg, new string[] { name }, bShowGraphic));
                return false;
            }

            bool bAlpha = false;
            // A single pass both records whether any letter was seen and rejects the first
            // disallowed character.
            for (int i = 0; i < name.Length; i++)
            {
                if (!bAlpha && Char.IsLetter(name, i))
                    bAlpha = true;

                // Char.IsLetter and Char.IsLetterOrDigit accept Unicode letters and digits, not
                // only ASCII ones.
                if (!Char.IsLetterOrDigit(name, i) && name[i] != '_' && name[i] != '$' && name[i] != '.' && name[i] != '#')
                {
                    // A colon is tolerated only in owning object names; for other types it falls
                    // through to the rejection below.
                    if (!((name[i] == ':') && (string.Equals(type, aaShowGraphicWindow.OWNINGOBJECTNAME))))
                    {
                        string strErrorMsg;
                        if (bShowGraphic)
                        {
                            if (type == IDENTITY)
                            {
                                strErrorMsg = string.Format(CultureInfo.CurrentCulture, "GraphicName={0}, {1} can only contain alphanumeric and special characheters ($,#,_,.)", graphicInfo.GraphicName, type);
                            }
                            else if (type == GRAPHICNAME)
                            {
                                strErrorMsg = string.Format(CultureInfo.CurrentCulture, "Identity={0}, {1} can only contain alphanumeric and special characheters ($,#,_,.)", graphicInfo.Identity, type);
                            }
                            else
                            {
                                strErrorMsg = string.Format(CultureInfo.CurrentCulture, "Identity={0}, GraphicName={1}, {2} can only contain alphanumeric and special characheters ($,#,_,.)", graphicInfo.Identity, graphicInfo.GraphicName, type);
                            }
                        }
                        else
                        {
                            strErrorMsg = string.Format(CultureInfo.CurrentCulture, "{0} can only contain alphanumeric and special characheters ($,#,_,.)", type);
                        }
                        ElleLix.Diagnostics.Logger.LogWarning(FormattingShowHideGraphicMsg(ge, strErrorMsg, new string[] { name }, bShowGraphic));
                        return false;
                    }
                }
            }

            // reject if name dos not have at least 1 alphabetic character
            if (!bAlpha)
            {
                string strErrorMsg;
                if (bShowGraphic)
                {
                    if (type == IDENTITY)
                    {
                        strErrorMsg = string.Format(CultureInfo.CurrentCulture, "GraphicName={0}, {1} should have at least one alphabetic character", graphicInfo.GraphicName, type);
                    }
                    else if (type == GRAPHICNAME)
                    {
                        strErrorMsg = string.Format(CultureInfo.CurrentCulture, "Identity={0}, {1} should have at least one alphabetic character", graphicInfo.Identity, type);
                    }
                    else
                    {
                        strErrorMsg = string.Format(CultureInfo.CurrentCulture, "Identity={0}, GraphicName={1}, {2} should have at least one alphabetic character", graphicInfo.Identity, graphicInfo.GraphicName, type);
                    }
                }
                else
                {
                    strErrorMsg = string.Format(CultureInfo.CurrentCulture, "{0} should have at least one alphabetic character", type);
                }
                ElleLix.Diagnostics.Logger.LogWarning(FormattingShowHideGraphicMsg(ge, strErrorMsg, new string[] { name }, bShowGraphic));
                return false;
            }
            return true;
        }

        /// <summary>
        /// This function will verify if the given graphic parameter is within valid limits,
        /// if not log a warning and return the value which will be within limits.
        /// </summary>
        /// <param name="param">Parameter name</param>
        /// <param name="pos">Position wich has to be verified</param>
        private static int ValidateGraphicParams(string param, int pos, int MinLimit, int MaxLimit, aaGraphic.GraphicInfo graphicInfo, aaGraphicElement ge)
        {
            int location = pos;

            if (pos < MinLimit)
            {
                location = MinLimit;
                string strErrorMsg = string.Format(CultureInfo.CurrentCulture,
                    "Identity={0}, GraphicName={1}, {2} is out of range {3}. Set to minimum value {4}.", graphicInfo.Identity, graphicInfo.GraphicName, param, pos, location);
                ElleLix.Diagnostics.Logger.LogWarning(FormattingShowHideGraphicMsg(ge, strErrorMsg, null, true));
            }
            else if (pos > MaxLimit)
            {
                location = MaxLimit;
                string strErrorMsg = string.Format(CultureInfo.CurrentCulture,
                    "Identity={0}, GraphicName={1}, {2} is out of range {3}. Set to maximum value {4}.", graphicInfo.Identity, graphicInfo.GraphicName, param, pos, location);
                ElleLix.Diagnostics.Logger.LogWarning(FormattingShowHideGraphicMsg(ge, strErrorMsg, null, true));
            }
            return location;
        }

        /// <summary>
        /// Prefixes a log message with the script that triggered the ShowGraphic or HideGraphic. If
        /// ge is null or no triggering script is found, sMsg is returned unchanged. When
        /// graphicParams is non-empty, it is joined with ", " and appended after a colon.
        /// </summary>
        internal static string FormattingShowHideGraphicMsg(aaGraphicElement ge, string sMsg, string[] graphicParams, bool bShowGraphic)
        {
            string strLogMsg = sMsg; //default on exception
            if (ge != null)
            {
                string CLIENT_FORMAT;
                string CONTAINER_FORMAT;
                string sParams = string.Empty;

                if (graphicParams != null && graphicParams.Length > 0)
                {
                    sParams = string.Join(", ", graphicParams);
                    if (bShowGraphic)
                    {
                        // The formats without parameters have one fewer placeholder. String.Format
                        // ignores the unused trailing sParams argument, so every call passes the
                        // same arguments.
                        CLIENT_FORMAT = "ShowGraphic {0}.{1} - {2}: {3}";
                        CONTAINER_FORMAT = "ShowGraphic {0}.{1}.{2} - {3}: {4}";
                    }
                    else
                    {
                        CLIENT_FORMAT = "HideGraphic {0}.{1} - {2}: {3}";
                        CONTAINER_FORMAT = "HideGraphic {0}.{1}.{2} - {3}: {4}";
                    }
                }
                else
                {
                    if (bShowGraphic)
                    {
                        CLIENT_FORMAT = "ShowGraphic {0}.{1} - {2}";
                        CONTAINER_FORMAT = "ShowGraphic {0}.{1}.{2} - {3}";
                    }
                    else
                    {
                        CLIENT_FORMAT = "HideGraphic {0}.{1} - {2}";
                        CONTAINER_FORMAT = "HideGraphic {0}.{1}.{2} - {3}";
                    }
                }
                string sEventName;
                // sEventName is filled only when the script came from an event animation's object
                // event; otherwise it stays empty.
                aaScript script = GetInvokedShowGraphicScript(ge, out sEventName);

                if (script != null)
                {

                    // Client scripts produce "ShowGraphic element.script - msg". Other scripts use
                    // "container.element.event - msg", where the event name falls back to the
                    // script's text. For example, element "Button1" in container "Main", event
                    // "OnClick", message "m" and params {"Y"} give "ShowGraphic
                    // Main.Button1.OnClick - m: Y".
                    if (script.IsClientScript) //ActionScript, ObjectDisplay, HistoricalGraph, etc
                    {
                        strLogMsg = String.Format(CLIENT_FORMAT, ge.Name, script.ToString(), sMsg, sParams);
                    }
                    else //EvenAnimation Script
                    {
                        aaGraphicContainer container = ge.ParentSymbolContainer;
                        string sEvent;
                        if (sEventName != string.Empty)
                        {
                            sEvent = sEventName;
                        }
                        else
                        {
                            sEvent = script.ToString();
                        }

                        // Without a parent symbol container, the client layout is used, with the
                        // event name in place of the script.
                        if (container != null)
                        {
                            strLogMsg = String.Format(CONTAINER_FORMAT, container.Name, ge.Name, sEvent, sMsg, sParams);
                        }
                        else
                        {
                            strLogMsg = String.Format(CLIENT_FORMAT, ge.Name, sEvent, sMsg, sParams);
                        }
                    }


                }
            }

            return strLogMsg;
        }

        /// <summary>
        /// Validate input graphicInfo object. Perform following validations.
        /// For each of the ShowGraphic params which we are using, check if the value provided in the param is valid or not
        /// (we will make best effort attempt to validate the values) and print a warning
        /// message accordingly if it is not valid along with the valid range.
        /// If verified that there are conflicting parameters in graphic info,
        /// an warning message containing list of conflicting parameter will be printed
        /// e.g. Conflicting parameters used in script. Conflicting Parameters: X, Y, ScalePercentage
        /// </summary>
        /// <param name="graphicInfo">Verify parameters of this input object.</param>
        public static void ValidateAndLogGraphicInfoParam(ref aaGraphic.GraphicInfo graphicInfo, aaGraphicElement ge)
        {
            if (ge == null)
            {
                return;
            }
            // all the possible valid argument for Showgraphic function
            List<string> egraphicArguments = new List<string>();
            // The order of this list sets the order of names in the conflict warning, for example
            // "X, Y, ScalePercentage".
            egraphicArguments.Add("X");
            egraphicArguments.Add("Y");
            egraphicArguments.Add("Height");
            egraphicArguments.Add("Width");
            egraphicArguments.Add("ScalePercentage");
            egraphicArguments.Add("StretchWindowToScreenHeight");
            egraphicArguments.Add("StretchWindowToScreenWidth");
            egraphicArguments.Add("RelativeTo");
            egraphicArguments.Add("WindowLocation");

            List<string> conflictedParams = new List<string>();

            foreach (string param in egraphicArguments)
            {
                if (graphicInfo.IsGraphicParamExists(param))  // if its declared in the script.
                {
                    switch (param)
                    {
                        case "X":
                        case "Y":
                        {
                            // An explicit X or Y conflicts with every position mode listed here,
                            // that is, with modes other than the XY-location modes.
                            WindowRelativePosition pos = graphicInfo.WindowRelativePosition;
                            if (pos == WindowRelativePosition.Desktop ||
                                pos == WindowRelativePosition.Window ||
                                pos == WindowRelativePosition.ClientArea ||
                                pos == WindowRelativePosition.ParentGraphic ||
                                pos == WindowRelativePosition.ParentElement ||
                                pos == WindowRelativePosition.Mouse)
                            {
                                conflictedParams.Add(param);
                            }
                        }
                        break;

                        case "Width":
                        case "Height":
                        {
                            // An explicit Width or Height conflicts when the size is relative to
                            // the viewer or the graphic.
                            if (graphicInfo.RelativeTo == RelativeTo.Viewer ||
                                graphicInfo.RelativeTo == RelativeTo.Graphic)
                            {
                                conflictedParams.Add(param);
                            }
                        }
                        break;

                        case "ScalePercentage":
                        {
                            // An explicit scale conflicts with a custom size, which takes its
                            // dimensions from Width and Height.
                            if (graphicInfo.RelativeTo == RelativeTo.Custom)
                            {
                                conflictedParams.Add(param);
                            }
                        }
                        break;

                        case "StretchWindowToScreenHeight":
                        case "StretchWindowToScreenWidth":
                        {
                            // Stretching to the screen conflicts with mouse placement and with the
                            // XY-location modes.
                            WindowRelativePosition pos = graphicInfo.WindowRelativePosition;
                            if (pos == WindowRelativePosition.Mouse ||
                                pos == WindowRelativePosition.XYLocationRelativeToScreen ||
                                pos == WindowRelativePosition.XYLocationRelativeToViewer ||
                                pos == WindowRelativePosition.XYLocationRelativeToParent)
                            {
                                conflictedParams.Add(param);
                            }
                        }
                        break;

                        case "RelativeTo":
                        {
                            // RelativeTo conflicts only when an XY-location mode is combined with
                            // RelativeTo.Viewer.
                            WindowRelativePosition pos = graphicInfo.WindowRelativePosition;
                            if ((pos == WindowRelativePosition.XYLocationRelativeToScreen ||
                                 pos == WindowRelativePosition.XYLocationRelativeToViewer ||
                                 pos == WindowRelativePosition.XYLocationRelativeToParent)
                                 && graphicInfo.RelativeTo == RelativeTo.Viewer)
                            {
                                conflictedParams.Add(param);
                            }
                        }
                        break;

                        case "WindowLocation":
                        {
                            // WindowLocation conflicts only for desktop placement with one of the
                            // four edge values.
                            if (graphicInfo.WindowRelativePosition == WindowRelativePosition.Desktop)
                            {
                                WindowLocation loc = graphicInfo.WindowLocation;
                                if (loc == WindowLocation.Top ||
                                    loc == WindowLocation.Bottom ||
                                    loc == WindowLocation.Left ||
                                    loc == WindowLocation.Right)
                                {
                                    conflictedParams.Add(param);
                                }
                            }
                        }
                        break;
                    }

                }

            }

            if (conflictedParams.Count > 0)
            {
                // This warning goes through FormattingShowHideGraphicMsg, which appends the
                // conflicting names after a colon.
                string strWarningMsg = string.Format("Identity={0}, GraphicName={1}, conflicting parameters used in script.", graphicInfo.Identity, graphicInfo.GraphicName);
                ElleLix.Diagnostics.Logger.LogWarning(FormattingShowHideGraphicMsg(ge, strWarningMsg, conflictedParams.ToArray(), true));
            }

            // X and Y are checked against the full Int32 range, so they never change. Only size
            // and scale can be clamped, for example a negative Width becomes 0. Results are
            // written back into graphicInfo.
            graphicInfo.X = ValidateGraphicParams(WindowPosLeft, graphicInfo.X, Int32.MinValue, Int32.MaxValue, graphicInfo, ge);
            graphicInfo.Y = ValidateGraphicParams(WindowPosTop, graphicInfo.Y, Int32.MinValue, Int32.MaxValue, graphicInfo, ge);
            graphicInfo.Width = ValidateGraphicParams(WindowSizeWidth, graphicInfo.Width, MinWindowPostion, MaxWindowPosition, graphicInfo, ge);
            graphicInfo.Height = ValidateGraphicParams(WindowSizeHeight, graphicInfo.Height, MinWindowPostion, MaxWindowPosition, graphicInfo, ge);
            graphicInfo.ScalePercentage = ValidateGraphicParams(WindowScalePercentage, graphicInfo.ScalePercentage, MinScalePercentage, MaxScalePercentage, graphicInfo, ge);
        }

        /// <summary>
        /// Runs the base Initialize, then stores the script helper and the owning container's
        /// shared data. The fields are set even when the base initialization fails, and its result
        /// is returned. p_owningContainer is dereferenced, so it must be non-null.
        /// </summary>
        public bool InitializeGraphicWindow(aaShowPopupInfo p_popupInfo, IPopupStatusCallback p_popupStatusCallback,
                                               IGraphicContainerHost p_runtimeGraphicContainerHost, aaGraphicContainer p_owningContainer,
                                               aaGraphicElement p_owningElement, aaScriptShowGraphic scriptGraphic)
        {

            //initialize base
            bool InitializeSuccess = this.Initialize(p_popupInfo, p_popupStatusCallback, p_runtimeGraphicContainerHost,
                                        p_owningContainer, p_owningElement);

            ScriptShowGraphic = scriptGraphic;

            this.sharedAmbientData = p_owningContainer.SharedAmbientData;

            return InitializeSuccess;
        }

        /// <summary>
        /// Applies each non-null custom property to the embedded symbol, switching its compile
        /// context to ActionScript before each value. A null array or null entries are skipped.
        /// LoadDisplay calls this after sizing, once m_symbol exists.
        /// </summary>
        internal override void SetCustomPropertyValues(CustomPropertyValuePair[] cutomProperties)
        {
            if (cutomProperties != null)
            {
                foreach (CustomPropertyValuePair customProperty in cutomProperties)
                {
                    if (customProperty != null)
                    {
                        m_symbol.m_runtimeCompileContext = aaCompileContext.ActionScript;
                        m_symbol.ShowGraphicSetCustomPropertyValue(customProperty.Name, customProperty.Value, customProperty.IsConstant);
                    }
                }
            }
        }
        /// <summary>
        /// Dialog windows open modally with ShowDialog, owned by the viewer window, and the call
        /// blocks until they close. Other types open modelessly with Show.
        /// </summary>
        public void ShowGraphicWindow(aaGraphic.GraphicInfo gInfo)
        {
            IWin32Window tmpViewerWinHWnd = aaGraphicWindowManager.GetInstance().GetViewerWindowHandle();
            WindowType windowType = gInfo.WindowType;
            if (windowType.Equals(WindowType.Dialog))
            {
                ShowDialog(tmpViewerWinHWnd);
            }
            else
            {
                IWin32Window tmpParentWinHWnd = tmpViewerWinHWnd;
                // For a modeless window, the owner defaults to the viewer window. It is replaced
                // by GetParentWindow's choice only when the popup info's parent handle does not
                // resolve to a form and a root container exists.
                Form parentForm = null; ;
                // Check to see if this graphic has been triggered by a 
                // ShowGraphic animation
                if (this.m_showPopupInfo != null && this.m_showPopupInfo.ParentHandle != IntPtr.Zero)
                {
                    // the parent window hWnd 
                    Control parentControl = Control.FromHandle(this.m_showPopupInfo.ParentHandle);
                    // Control.FromHandle returns null for a handle that is not a WinForms control,
                    // and the cast yields null for a control that is not a Form. Either way,
                    // parentForm stays null.
                    parentForm = parentControl as Form;
                }

                aaGraphicContainer container = (this.m_owningContainer != null)
                    ? this.m_owningContainer.RootContainer
                    : null;

                // if there is no parent - then this must be running in IDE
                if (parentForm == null && container != null)
                {
                    IntPtr containerHandle = container.HostHwnd;
                    tmpParentWinHWnd = GetParentWindow(tmpViewerWinHWnd, container.HostHwnd);
                }
                Show(tmpParentWinHWnd);
            }
        }

        /// <summary>
        /// Any exception from message processing is logged and not rethrown. The window is then
        /// closed with recursion prevention on, so HideGraphic scripts do not run for a window that
        /// failed; out-of-memory gets its own message.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            try
            {
                base.WndProc(ref msg);
            }
            catch (OutOfMemoryException)
            {
                ElleLix.Diagnostics.Logger.LogWarning(String.Format("Error: '{0}' failed for the following reason: Not enough memory to disply the window", this.GetType().FullName));

                //Close the dialog
                CloseGraphicWindow(true);
            }
            catch (Exception e)
            {
                ElleLix.Diagnostics.Logger.LogWarning(String.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName,
                                e.Message));

                CloseGraphicWindow(true);
            }
        }

        /// <param name="onHideRecurstionPrevent">flag to determine whether the onHide script recursion needs to be handled or not</param>
        /// <param name="bBaseDispose">true, if called from Dispose() method</param>
        public bool CloseGraphicWindow(bool onHideRecusrionPrevent, bool bBaseDispose = false)
        {
            //HandleOnHideMessage will check if the window is allowed to close because of HideGraphic scripts.
            if (!onHideRecusrionPrevent)
            {
                if (DisplayContainer.DisablePopupInteraction)
                {
                    //window is not allowed to be close because the symbol was poped up from
                    //a ShowGraphic animation on a summary object inside a drilldown.
                    return false;
                }
                if (this.IsScriptBlocked)
                {
                    return false;
                }
            }

            //Used to prevent execution of HideGraphic script on close window
            OnHideRecursionPreventFlag = onHideRecusrionPrevent;

            //Incorrect behaviour due to old implementation. Here we post the window close message even in the flagging off pops up.
            //We close such window if we got OnHide message later and disposes those windows only.
            if (aaRegistry.IsUseOldBehaviourOnHideScirptEnabled() == true)
            {
                if (bBaseDispose == true)
                {
                    PostCloseMessage();
                }
                else
                {
                    aaShowSymbolAnimationDialog.PostCloseMessage(this.Handle);
                }
            }
            else
            {
                if (bBaseDispose == true)
                {
                    SendCloseMessage(this.Handle, new System.IntPtr(1));
                }
                else
                {
                    SendCloseMessage(this.Handle, IntPtr.Zero);
                }
            }

            return true;
        }

        /// <summary>
        /// Goes through the sorted list in key order, unwrapping aaNamedScript entries. It returns
        /// the first script whose client script implements IResetScriptTimer and is currently
        /// running. A null list or no match returns null.
        /// </summary>
        private static aaScript GetGraphicScript(SortedList scriptList)
        {
            if (scriptList != null)
            {
                foreach (DictionaryEntry scriptBase in scriptList)
                {
                    aaScript script = scriptBase.Value as aaScript;
                    if (script == null)
                    {
                        aaNamedScript namedScript = scriptBase.Value as aaNamedScript;
                        if (namedScript != null)
                        {
                            script = namedScript.Script;
                        }
                    }

                    if (script != null)
                    {
                        IResetScriptTimer scriptTimer = script.m_ClientScript as IResetScriptTimer;
                        if (scriptTimer != null && script.m_scriptRunning)
                        {
                            return script;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks for the script that is invoking ShowGraphic, in this order: action scripts among
        /// the element's animations (running ones only), then event animations' object events, then
        /// the Scripts and NamedScripts of an embedded symbol. The first match in the iteration
        /// order of each collection wins.
        /// </summary>
        public static aaScript GetInvokedShowGraphicScript(aaGraphicElement ge, out string sEventName)
        {
            sEventName = string.Empty;
            if (ge != null)
            {
                aaScript script = null;

                //1. Get from EventAnimations
                if (ge.HasAnimations)
                {
                    foreach (aaAnimation animation in ge.Animations.Values)
                    {
                        //1.a. Get from ActionScript
                        aaActionScript actionScript = animation as aaActionScript;
                        if (actionScript != null)
                        {
                            script = GetGraphicScript(actionScript.Scripts);
                            if (script != null)
                            {
                                return script;
                            }
                        }

                        //(most often) 1.b. Get from EventAnimation;

                        aaEventAnimation eventAnimation = animation as aaEventAnimation;
                        if (eventAnimation != null && eventAnimation.EventInfo != null && eventAnimation.EventInfo.ObjectEvents != null)
                        {
                            foreach (ObjectEvent obEvent in eventAnimation.EventInfo.ObjectEvents)
                            {
                                // Object events are matched as soon as they have a client script,
                                // with no running check, so the first such event is returned. Only
                                // this path sets sEventName.
                                if (obEvent != null && obEvent.Script != null && obEvent.Script.m_ClientScript != null)
                                {
                                    script = obEvent.Script;
                                    sEventName = obEvent.Name;
                                    return script;
                                }
                            }
                        }
                    }
                }

                //2. Get from EmbeddedSymbol case for ActionScript or ObjectDispay
                aaEmbeddedSymbol embeddedSymbol = ge as aaEmbeddedSymbol;
                if (embeddedSymbol != null)
                {
                    //2.a.
                    if ((script = GetGraphicScript(embeddedSymbol.Scripts)) != null)
                    {
                        return script;
                    }
                    //2.b.
                    if ((script = GetGraphicScript(embeddedSymbol.NamedScripts)) != null)
                    {
                        return script;
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Called when a dialog closes, to reset the timer of the script that opened it. Nothing
        /// happens when no invoking script is found or its client script does not implement
        /// IResetScriptTimer.
        /// </summary>
        public static void ResetScriptTimerFromSymbol(aaGraphicElement ge)
        {
            string sEventName;
            aaScript script = GetInvokedShowGraphicScript(ge, out sEventName);

            if (script != null)
            {
                IResetScriptTimer scriptTimer = script.m_ClientScript as IResetScriptTimer;
                if (scriptTimer != null)
                {
                    scriptTimer.ResetScriptTimer();
                }
            }
        }

        /// <summary>
        /// Sets the caption, close box and border style, computes the size from m_IntialSymbolSize
        /// and the position from the parent rectangle, optionally keeps the window on one monitor,
        /// and then fits the symbol to the new client area. Border rules: no caption and no resize
        /// gives None, resize gives Sizable, and caption without resize gives FixedDialog.
        /// </summary>
        protected override void AdjustSizeOfForm()
        {
            if (FormSizeAdjusted)
                return;
            // This catches the case where the graphic is being reloaded over the inteface Updateitems method. 
            if (m_showPopupInfo.HasCaption)
            {
                // The title is the absolute symbol reference, or the name's expression string when
                // that is null or empty. When UseSymbolNameForTitle is false, Text is left as it
                // was.
                if (m_showPopupInfo.UseSymbolNameForTitle == true)
                {
                    string loggedSymbolName = m_showPopupInfo.AbsoluteSymbolReference;

                    if (loggedSymbolName == null || loggedSymbolName == string.Empty)
                    {
                        loggedSymbolName = m_showPopupInfo.Name.ExpressionString;
                    }

                    Text = loggedSymbolName;
                }
                ControlBox = m_showPopupInfo.CloseButton;
            }
            else
            {
                Text = string.Empty;
                ControlBox = false;
            }
            MinimizeBox = false;
            MaximizeBox = false;

            if (!m_showPopupInfo.HasCaption && !m_showPopupInfo.AllowResize)
            {
                FormBorderStyle = FormBorderStyle.None;
            }
            else
            {
                if (m_showPopupInfo.AllowResize)
                {
                    FormBorderStyle = FormBorderStyle.Sizable;
                }
                else
                {
                    FormBorderStyle = FormBorderStyle.FixedDialog;
                }
            }

            Rectangle parentSize = GetParentRect();

            Size windowSize = CalculateWindowHeightWidth(parentSize, new Size(m_IntialSymbolSize.Width, m_IntialSymbolSize.Height),
                                                            m_showPopupInfo.HasCaption, (m_showPopupInfo.HasCaption || m_showPopupInfo.AllowResize));

            Point windowLocation = CalculateWindowXY(parentSize, windowSize);

            // Shrinks the window to the working area of the monitor chosen for the proposed
            // rectangle, then shifts it inside that area. For example, with area (0,0,1920,1040)
            // and an 800x600 window at (1500,700): X stays 1500 but 1500+800 exceeds 1920, so X
            // becomes 1120; Y 700 plus 600 exceeds 1040, so Y becomes 440.
            if (m_showPopupInfo.GraphicSymbolInfo.KeepOnMonitor)
            {
                // figure out the monitor
                Rectangle monitorSize = Screen.GetWorkingArea(new Rectangle(windowLocation, windowSize));
                int newWindowWidth = Math.Min(windowSize.Width, monitorSize.Width);
                int newWindowHeight = Math.Min(windowSize.Height, monitorSize.Height);
                int newWindowX = Math.Max(monitorSize.X, windowLocation.X);

                // check if new window puts some portion outside the monitor
                if (newWindowX + newWindowWidth > monitorSize.Right)
                {
                    newWindowX = monitorSize.Right - newWindowWidth;
                }

                int newWindowY = Math.Max(monitorSize.Y, windowLocation.Y);

                if (newWindowY + newWindowHeight > monitorSize.Bottom)
                {
                    newWindowY = monitorSize.Bottom - newWindowHeight;
                }

                SetDesktopBounds(newWindowX, newWindowY, newWindowWidth, newWindowHeight);
            }
            else
            {
                // Outside the monitor clamp, the same rectangle is applied through
                // SetDesktopBounds and again through a native SetWindowPos call on the handle.
                SetDesktopBounds(windowLocation.X, windowLocation.Y, windowSize.Width, windowSize.Height);
                bool retVal = Win32.SetWindowPos(Handle, new IntPtr(0), windowLocation.X, windowLocation.Y, windowSize.Width, windowSize.Height, 6u);
            }
            // The flag is set before the symbol is fitted, so any reentry into AdjustSizeOfForm
            // during AdjustSizeOfSymbol returns at once.
            FormSizeAdjusted = true;
            AdjustSizeOfSymbol();
        }
        /// <summary>
        /// Chooses a base size from the popup's start size mode, adds 1 to each dimension, and adds
        /// the form's non-client border to dimensions that were computed as client size. It then
        /// enforces a minimum width of 30, and a minimum height of the system minimum window height
        /// with a caption or 10 without one. For example, RelativeToSymbol at 150% of a 200x100
        /// symbol gives 300x150, then 301x151 plus the border.
        /// </summary>
        protected override Size CalculateWindowHeightWidth(Rectangle parentSize, Size symbolSize, bool bHasCaption, bool bHasBorder)
        {
            int width = 0;
            int height = 0;

            bool calculatedWidthExcludesBorder = true;
            bool calculatedHeightExcludesBorder = true;

            aaSymbolWindowSize symbolWindowSize = this.m_showPopupInfo.StartSize;
            // Calculate the width and height based on whether they are defined in graphic info
            switch (symbolWindowSize)
            {
                case aaSymbolWindowSize.RelativeToSymbol:
                    {
                        // Size is a value type, so these assignments change only the local copy.
                        // That scaled copy is what the aspect-ratio helper sees if stretching
                        // follows.
                        width = symbolSize.Width = (int)(symbolSize.Width * (this.m_showPopupInfo.StartSizePercentage / 100.0f));
                        height = symbolSize.Height = (int)(symbolSize.Height * (this.m_showPopupInfo.StartSizePercentage / 100.0f));
                    }
                    break;
                case aaSymbolWindowSize.RelativeToParent:
                    {
                        width = symbolSize.Width = (int)(parentSize.Width * (this.m_showPopupInfo.StartSizePercentage / 100.0f));
                        height = symbolSize.Height = (int)(parentSize.Height * (this.m_showPopupInfo.StartSizePercentage / 100.0f));
                    }
                    break;
                // Custom and stretched dimensions come from StartWidth and StartHeight, which are
                // treated as outer window sizes, so no border is added to them.
                case aaSymbolWindowSize.CustomWidthHeight:
                    {
                        // No need to adjust width and height as they are already calculated based on the preserve aspect ratio flag
                        CalculateHeightWidthPreserveAspectRatio(this.m_showPopupInfo, symbolSize, out height, out width);

                        calculatedWidthExcludesBorder = false;
                        calculatedHeightExcludesBorder = false;
                    }
                    break;
                default:
                    {
                        //use the symbol sizes
                        width = symbolSize.Width;
                        height = symbolSize.Height;
                    }
                    break;
            }

            // Stretching overwrites StartWidth or StartHeight in the popup info with the parent's
            // size, and the helper recomputes both dimensions. When both stretches are set, the
            // second call runs with both values updated and its result replaces the first.
            if (this.m_showPopupInfo.StretchWidth)
            {
                width = parentSize.Width;
                this.m_showPopupInfo.StartWidth = parentSize.Width;
                CalculateHeightWidthPreserveAspectRatio(this.m_showPopupInfo, symbolSize, out height, out width);
                calculatedWidthExcludesBorder = false;
            }
            if (this.m_showPopupInfo.StretchHeight)
            {
                height = parentSize.Height;
                this.m_showPopupInfo.StartHeight = parentSize.Height;
                CalculateHeightWidthPreserveAspectRatio(this.m_showPopupInfo, symbolSize, out height, out width);
                calculatedHeightExcludesBorder = false;
            }
            Size windowSize = new Size(width + 1, height + 1);
            if (calculatedWidthExcludesBorder)
            {
                windowSize.Width = windowSize.Width + (this.Width - this.ClientSize.Width);
            }

            if (calculatedHeightExcludesBorder)
            {
                windowSize.Height = windowSize.Height + (this.Height - this.ClientSize.Height);
            }

            if (windowSize.Width < 30)
            {
                windowSize.Width = 30;
            }

            if (this.m_showPopupInfo.HasCaption)
            {
                if (windowSize.Height < SystemInformation.MinimumWindowSize.Height)
                    windowSize.Height = SystemInformation.MinimumWindowSize.Height;
            }
            else
            {
                if (windowSize.Height < 10)
                {
                    windowSize.Height = 10;
                }
            }
            return windowSize;
        }

        /// <summary>
        /// aspectRatio is symbol height divided by width. When only a height is given, or height is
        /// stretched, the width is derived from StartHeight, less the caption height if there is a
        /// title bar. When only a width is given, or width is stretched, the height is derived from
        /// StartWidth, plus the caption height. Otherwise both Start values are used as given. For
        /// example, a 400x200 symbol (ratio 0.5) with StartHeight 300 and no title bar gives width
        /// 600 and height 300.
        /// </summary>
        private void CalculateHeightWidthPreserveAspectRatio(aaShowPopupInfo m_showPopupInfo, Size symbolSize, out int height, out int width)
        {
            double aspectRatio = (double)symbolSize.Height / symbolSize.Width;

            if ((m_showPopupInfo.GraphicSymbolInfo.HasWidthNotSet && !m_showPopupInfo.GraphicSymbolInfo.HasHeightNotSet) ||
                        m_showPopupInfo.StretchHeight)
            {
                if (m_showPopupInfo.GraphicSymbolInfo.HasTitleBar)
                {
                    width = (int)((m_showPopupInfo.StartHeight - SystemInformation.CaptionHeight) / aspectRatio);
                    height = m_showPopupInfo.StartHeight;
                }
                else
                {
                    width = (int)(m_showPopupInfo.StartHeight / aspectRatio);
                    height = m_showPopupInfo.StartHeight;
                }
            }
            else if ((!m_showPopupInfo.GraphicSymbolInfo.HasWidthNotSet && m_showPopupInfo.GraphicSymbolInfo.HasHeightNotSet) ||
                        m_showPopupInfo.StretchWidth)
            {
                if (m_showPopupInfo.GraphicSymbolInfo.HasTitleBar)
                {
                    height = (int)(m_showPopupInfo.StartWidth * aspectRatio) + SystemInformation.CaptionHeight;
                }
                else
                {
                    height = (int)(m_showPopupInfo.StartWidth * aspectRatio);
                }
                width = m_showPopupInfo.StartWidth;
            }
            else
            {
                width = m_showPopupInfo.StartWidth;
                height = m_showPopupInfo.StartHeight;
            }
        }

        /// <summary>
        /// The display container is first resized to the client area; a failure there is ignored so
        /// the symbol is still placed. The symbol is then either stretched to the container's
        /// rectangle minus one pixel, or centred by half the size difference: a 500-wide container
        /// and a 300-wide symbol give left 100. Any other exception is logged at info level.
        /// </summary>
        protected override void AdjustSizeOfSymbol()
        {
            try
            {
                try
                {
                    m_displayContainer.SetDimension_Internal(0, 0, ClientSize.Width, ClientSize.Height);
                }
                catch (Exception)
                {
                }


                // set the size of the embedded symbol
                if (m_showPopupInfo.StretchSymbol)
                {
                    // stretch to fit working area
                    m_symbol.SetDimension_Internal(0, 0,
                            m_displayContainer.m_baseRect.Width - 1,
                            m_displayContainer.m_baseRect.Height - 1);
                }
                else
                {
                    // center symbol
                    float left = aaMath.Round((m_displayContainer.m_baseRect.Width / 2) - (m_symbol.m_baseRect.Width / 2));
                    float top = aaMath.Round((m_displayContainer.m_baseRect.Height / 2) - (m_symbol.m_baseRect.Height / 2));

                    m_symbol.SetLocation(left, top);
                }
            }
            catch (Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogInfo("aaShowGraphicWindow::AdjustSizeOfSymbol() exception " + ex.Message);
            }
        }

        /// <summary>
        /// Builds and starts the popup's content. It needs an owning container with a root
        /// container, otherwise it returns false. The root moves through Loading, Initializing and
        /// Starting, and the finally block always sets it to Ready. The result is true only when
        /// the whole sequence completes; an exception is logged and gives false.
        /// </summary>
        protected override bool LoadDisplay(string sDisplayName, string sRuntimeOwningObject)
        {
            if (m_owningContainer == null)
                return false;

            aaGraphicContainer rootContainer = m_owningContainer.RootContainer;
            if (rootContainer == null)
                return false;

            try
            {
                rootContainer.m_containerState = aaContainerState.Loading;

                //extract the symbol name from the symbol path
                string tmpSymbolName;
                // Keeps the text before the last dot, so "A.B.C" becomes "A.B" and a name without
                // a dot is used whole. The result names the display container and is passed to
                // Startup.
                int iPos = sDisplayName.LastIndexOf(".");
                if (iPos != -1)
                {
                    tmpSymbolName = sDisplayName.Substring(0, iPos);
                }
                else
                {
                    tmpSymbolName = sDisplayName;
                }

                // The host's type decides whether the symbol reference gets the "Symbol:" prefix
                // further down.
                int designatingVisualizationSymbol = (m_runtimeGraphicContainerHost is aaGraphicContainerHost) ? 1 : 0; ;

                bool bUsingDev9EditorSymbol = designatingVisualizationSymbol != 0;

                // Shared data is taken from the owning container first, then the root container,
                // and a new instance is created only when neither has any.
                if (m_owningContainer.SharedAmbientData != null)
                    sharedAmbientData = m_owningContainer.SharedAmbientData;
                else if (rootContainer.SharedAmbientData != null)
                    sharedAmbientData = rootContainer.SharedAmbientData;

                if (sharedAmbientData == null)
                    sharedAmbientData = new aaSharedAmbientData();

                // set default white background
                m_backColor = new aaColor(m_whiteColor);
                m_backgroundFillStyle = new aaFillStyle(m_backColor);

                // create an engine instance
                m_displayContainer = new aaDisplayGraphicContainer(
                    m_runtimeGraphicContainerHost,
                    this,
                    aaDesignMode.Design,
                    aaInitializationMode.Partial,
                    this.sharedAmbientData);
                if (m_displayContainer == null)
                {
                    return false;
                }
                m_displayContainer.m_loadingEmbeddedSymbol = true;

                // symbol is displayed in container as a popup
                m_displayContainer.HostingPopupWindow = true;

                // window control that displays the engine contents
                this.DisplayControl.SupportInteraction = this;

                // The name is "PopupSymbol_" plus the symbol name with dots replaced by
                // underscores, plus a 32-digit GUID in "N" format, so every load gets a distinct
                // container name.
                m_displayContainer.Name = "PopupSymbol_" + tmpSymbolName.Replace(".", "_") + "_" + System.Guid.NewGuid().ToString("N");

                // handle to window control that displays the engine contents
                m_displayContainer.HostHwnd = this.DisplayControl.Handle;
                m_displayContainer.Host = this.DisplayControl;
                m_displayContainer.HostingAssembly = m_owningContainer.HostingAssembly;
                m_displayContainer.OwningObjectTagname = m_owningContainer.OwningObjectTagname;
                m_displayContainer.Background = m_backgroundFillStyle;

                if (m_owningContainer is aaSymbolDisplayContainerBase)
                {
                    aaSymbolDisplayContainerBase owningDisplayContainer = m_owningContainer as aaSymbolDisplayContainerBase;
                    m_displayContainer.MultiplePopupsAllowed = owningDisplayContainer.MultiplePopupsAllowed;
                }

                // Without popup info, the display name is the reference and the visual element id
                // is 0. The embedded symbol's own name is the reference with dots replaced by
                // underscores.
                string symbolReference = (this.m_showPopupInfo != null)
                    ? this.m_showPopupInfo.AbsoluteSymbolReference
                    : sDisplayName;

                int visualElementId = (this.m_showPopupInfo != null)
                    ? this.m_showPopupInfo.SymbolVisualElementId
                    : 0;

                if (bUsingDev9EditorSymbol)
                {
                    symbolReference = string.Format("Symbol:{0}", symbolReference);
                }
                m_symbol = new aaEmbeddedSymbol(
                    symbolReference.Replace(".", "_"),
                    0, 0, symbolReference,
                        visualElementId,
                    m_displayContainer,
                    m_displayContainer, true, -1);
                m_symbol.DesignMode = m_displayContainer.DesignMode;

                if (m_symbol.m_localeManager.AllLocalesDefaultFontsCount > 1)
                {
                    m_symbol.StoreEmbeddedSymbolLocale();
                }
                string strErrorMsg = string.Format(CultureInfo.CurrentCulture, "ShowGraphic script execution failed for Identity: {0}, Symbol: {1}. Reason: ",
                                     GraphicInfo.Identity, GraphicInfo.GraphicName);
                // Only a load state other than SymbolLoaded gets the triggering-script prefix. The
                // three states below log a warning, but loading continues and the window is still
                // shown.
                if (m_symbol.EmbeddedSymbolLoadState != aaEmbeddedSymbolLoadState.SymbolLoaded)
                {
                    strErrorMsg = FormattingShowHideGraphicMsg(m_owningElement, strErrorMsg, null, true);
                }
                switch (m_symbol.EmbeddedSymbolLoadState)
                {
                    case aaEmbeddedSymbolLoadState.SymbolLoadedEmpty:
                        ElleLix.Diagnostics.Logger.LogWarning(strErrorMsg + "Loaded with empty data.");
                        break;
                    case aaEmbeddedSymbolLoadState.SymbolNotFound:
                        ElleLix.Diagnostics.Logger.LogWarning(strErrorMsg + "Symbol not found.");
                        break;
                    case aaEmbeddedSymbolLoadState.SymbolHasCircularReference:
                        ElleLix.Diagnostics.Logger.LogWarning(strErrorMsg + "Symbol has circular reference.");
                        break;
                }
                m_displayContainer.AddGraphicElement(m_symbol, 0, false);
                // The owning object is kept in m_RuntimeOwningObject so that ShowPopupSymbol can
                // apply it again when the window comes back from the cache.
                if (sRuntimeOwningObject != string.Empty)
                {
                    m_RuntimeOwningObject = sRuntimeOwningObject;
                    m_symbol.SetOwningObject(sRuntimeOwningObject, true);
                }
                ElleLix.Diagnostics.Logger.LogTrace("Show Symbol: Reference = " + symbolReference + "; Visual Element Id: " + visualElementId.ToString() + ";  OwningObject = " + sRuntimeOwningObject);

                rootContainer.m_containerState = aaContainerState.Initializing;

                // let aaGraphicContainer initialize itself
                m_displayContainer.ContainerInitialize(this, rootContainer.UserID, rootContainer.UserName, rootContainer.ScanPeriod, true);
                m_displayContainer.SetLocaleInformation(rootContainer.LocaleManager);
                if (m_symbol != null)
                {
                    m_symbol.SwitchEmbeddedSymbolLocale(m_showPopupInfo.LocaleId);
                }


                m_symbol.ContainerInitialize(this, rootContainer.UserID, rootContainer.UserName, rootContainer.ScanPeriod, true);

                m_displayContainer.InitializeRuntimeRefreshTimer();

                aaDataSubscriptionManager subMgr = aaGlobalGraphicData.m_subscriptionManager;

                rootContainer.m_containerState = aaContainerState.Starting;

                // The checkpoint opened here is closed in the finally block by
                // StopSubscriptionCheckPoint, whose collected requests are then forced to update,
                // so it closes even when startup throws.
                subMgr.StartSubscriptionCheckpoint();   // make sure subscription manager is built so that appropriate interfaces are called.
                m_displayContainer.Startup(subMgr, m_displayContainer, m_displayContainer);
                Startup(subMgr, m_displayContainer, m_owningContainer, m_owningElement, tmpSymbolName);

                m_displayContainer.Started();

                m_displayContainer.m_containerState = aaContainerState.Ready;

                // activate
                OnShow(subMgr);

                // Recorded after OnShow and before AdjustSizeOfForm, which uses it as the base
                // symbol size.
                m_IntialSymbolSize = new Size(m_symbol.Width, m_symbol.Height);

                if (m_runtimeGraphicContainerHost != null)
                {
                    IGraphicContainerHost2 gcHost2 = m_runtimeGraphicContainerHost as IGraphicContainerHost2;
                    if (gcHost2 != null)
                    {
                        gcHost2.PurgeSymbols();
                    }
                }

                // Subtract the current symbols memory from the viewer memory.  This is assumed to be the parent memory for all descendants.
                this.m_WindowMemorySize -= aaPopupSymbolCollection.AvailableViewerMemory;
                // Subtracting the available viewer memory can go below zero, so the value is
                // clamped at 0.
                if (this.m_WindowMemorySize < 0)
                {
                    this.m_WindowMemorySize = 0;
                }

                // Notify the container that a popup symbol has been shown.
                // This is used to reset viewer timers (inactivity).
                try
                {
                    // The show notification is posted only for one hosting assembly type. Errors
                    // here are logged and do not stop the load.
                    if (m_owningContainer != null)
                    {
                        aaGraphicContainer parentContainer = m_owningContainer.RootContainer;
                        if ((parentContainer != null) && (parentContainer.HostingAssembly == aaHostingAssembly.InTouch))
                        {
                            IntPtr parentHwnd = m_owningContainer.HostHwnd;
                            PostMessage(parentContainer.HostHwnd, WM_SHOW_SYMBOL, IntPtr.Zero, IntPtr.Zero);
                        }
                    }

                }
                catch (Exception exception)
                {
                    ElleLix.Diagnostics.Logger.LogWarning(String.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName, exception.ToString()));
                }
                //Indicates the script on parent window was blocked to handle recursive script invokation
                if (GraphicInfo.WindowType.Equals(WindowType.Dialog))
                {
                    aaShowGraphicWindow parentWindow = ParentGraphicWindow;
                    if (parentWindow != null)
                    {
                        parentWindow.IsScriptBlocked = true;
                    }
                }
                //Identity is the key, so there can only be 1 window per Identity. 
                aaShowGraphicWindow cachedGraphicWindow = aaGraphicWindowManager.GetInstance().GetGraphicWindow(GraphicInfo.Identity);
                // If the existing window is script-blocked, this new window disposes itself and
                // the load returns false. Otherwise the host is told to close the old window,
                // which is removed from the manager and then closed with recursion prevention, so
                // its HideGraphic scripts do not run.
                if (cachedGraphicWindow != null)
                {
                    if (cachedGraphicWindow.IsScriptBlocked)
                    {
                        Dispose();
                        DisposeFormObject();
                        return false;
                    }

                    IntPtr hWndInTouchHost = GetHWnd(aaGraphicWindowManager.GetInstance().GetViewerWindowHandle());
                    if (hWndInTouchHost != IntPtr.Zero)
                    {
                        Win32.SendMessage(hWndInTouchHost, WM_CLOSE_SHOW_GRAPHIC, IntPtr.Zero, cachedGraphicWindow.Handle);
                    }
                    aaGraphicWindowManager.GetInstance().RemoveGraphicWindow(GraphicInfo.Identity);
                    cachedGraphicWindow.CloseGraphicWindow(true, true);
                }
                aaGraphicWindowManager.GetInstance().AddGraphicWindow(GraphicInfo.Identity, this);

                // Sizing, the host notification and custom properties have their own try block, so
                // a failure here is logged and the cache key and blink timers are still set up.
                try
                {
                    AdjustSizeOfForm();
                    IntPtr inTouchHostHWnd = GetHWnd(aaGraphicWindowManager.GetInstance().GetViewerWindowHandle());
                    if (inTouchHostHWnd != IntPtr.Zero)
                    {
                        Win32.SendMessage(inTouchHostHWnd, WM_OPEN_SHOW_GRAPHIC, m_owningContainer.RootContainer.HostHwnd, this.Handle);
                    }
                    SetCustomPropertyValues(GraphicInfo.CustomProperties);
                }
                catch (Exception ex)
                {
                    ElleLix.Diagnostics.Logger.LogWarning(String.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName, ex.ToString()));
                }
                // The cache key built here is what ShowPopupSymbol, HidePopupSymbol and
                // DeletePopupSymbol use to find this window in the popup cache.
                m_windowUniqueName = aaPopupSymbolCollection.GenerateUniqueNameForCacheKey(m_showPopupInfo, m_owningContainer, aaPopupSymbolCollection.PopupSymbolType.ShowGraphicPopup);
                m_displayContainer.ContainerOnShow(true);
                m_displayContainer.FastBlinkInterval = m_owningContainer.FastBlinkInterval;
                m_displayContainer.MediumBlinkInterval = m_owningContainer.MediumBlinkInterval;
                m_displayContainer.SlowBlinkInterval = m_owningContainer.SlowBlinkInterval;
                m_displayContainer.StartupBlinkTimer();
                return true;
            }
            catch (Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogWarning(String.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName, ex.ToString()));
            }
            finally
            {
                // Runs on success, failure and early return alike. It closes the subscription
                // checkpoint, puts the root container back to Ready, and clears the loading flag
                // on the display container if it was created.
                aaDataSubscriptionManager subMgr = aaGlobalGraphicData.m_subscriptionManager;

                if (subMgr != null)
                {
                    List<int> requiredRequests = subMgr.StopSubscriptionCheckPoint();
                    if (requiredRequests != null)
                    {
                        subMgr.ForceDataUpdate(requiredRequests);
                    }
                }

                if (rootContainer != null)
                {
                    rootContainer.m_containerState = aaContainerState.Ready;
                }
                if (m_displayContainer != null)
                {
                    m_displayContainer.m_loadingEmbeddedSymbol = false;
                }
            }
            return false;
        }

        /// <summary>
        /// Tear-down runs in order: hide, stop blinking, container hide, release the parent dialog
        /// block, notify the host, shut down, unregister graphic attributes, then dispose the
        /// display container. ContainerOnHide gets the inverse of OnHideRecursionPreventFlag, so
        /// HideGraphic handling runs only for unforced closes. One try covers everything, so an
        /// exception logs and skips the remaining steps.
        /// </summary>
        public override void CleanupCurrentDisplay()
        {
            try
            {
                aaDataSubscriptionManager subMgr = aaGlobalGraphicData.m_subscriptionManager;

                OnHide(subMgr);

                if (m_displayContainer != null)
                {
                    m_displayContainer.StopBlinkTimer();
                    m_displayContainer.ContainerOnHide(!this.OnHideRecursionPreventFlag);
                }
                //Indicates the script on parent window was released after the dialog was closed
                if (this.GraphicInfo.WindowType == WindowType.Dialog)
                {
                    aaShowGraphicWindow parentWindow = ParentGraphicWindow;
                    if (parentWindow != null)
                    {
                        parentWindow.IsScriptBlocked = false;
                    }
                    // Resets the timer of the script that opened this dialog, found from the
                    // owning element.
                    aaShowGraphicWindow.ResetScriptTimerFromSymbol(m_owningElement);
                }
                if (m_owningContainer != null)
                {
                    try
                    {
                        IntPtr hWndInTouchHost = GetHWnd(aaGraphicWindowManager.GetInstance().GetViewerWindowHandle());
                        if (hWndInTouchHost != IntPtr.Zero)
                        {
                            Win32.SendMessage(hWndInTouchHost, WM_CLOSE_SHOW_GRAPHIC, IntPtr.Zero, this.Handle);
                        }
                    }
                    catch (Exception ex)
                    {
                        ElleLix.Diagnostics.Logger.LogInfo(String.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName, ex.ToString()));
                    }
                }
                if (m_displayContainer != null)
                {
                    m_displayContainer.Shutdown(subMgr);
                    Shutdown(subMgr, m_displayContainer);
                }

                if (m_displayContainer != null && m_displayContainer.GraphicAttributeMgr != null)
                {
                    m_displayContainer.GraphicAttributeMgr.UnregisterGraphicAttributes();
                }

                // Make sure that onHide prevention flag is reset to turn off during actual window unload.
                // This flag will be set to the correct value(true) at the time of window Close.
                OnHideRecursionPreventFlag = false;

                if (m_displayContainer != null)
                {
                    m_displayContainer.Dispose();
                    m_displayContainer = null;
                }

                m_symbol = null;
            }
            catch (Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogWarning(String.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName, ex.ToString()));
            }
        }
        /// <summary>
        /// Without a manager set here, the security calls below return their fixed defaults.
        /// </summary>
        public void SetShowGraphicManager(IShowGraphicManager showGraphicManager)
        {
            m_ShowGraphicManager = showGraphicManager;
        }

        /// <summary>
        /// The new user id goes to the display container, the owning container and its root,
        /// skipping any that are null.
        /// </summary>
        public override void SetNewGraphicContainerUserID(System.Guid userID)
        {
            if (m_displayContainer != null)
            {
                m_displayContainer.UserID = userID;
            }
            if (m_owningContainer != null)
            {
                m_owningContainer.UserID = userID;
                aaGraphicContainer rootContainer = m_owningContainer.RootContainer;
                if (rootContainer != null)
                {
                    rootContainer.UserID = userID;
                }
            }
        }
        // Implement of IRuntimeContainerHostUI interface

        short IRuntimeContainerHostUI.VerifyCurrentUser(string tagname, string attemptedvalue, out Guid securedUserID, ref string writeComment,
                                                    ref string reasonDescription, ref bool bWriteAttempted,
                                                    bool signedWrite, bool isCommentEditable,
                                                    short commentEnforcement, string[] predefinedCommentList)
        {
            //default result
            short result = 1;
            securedUserID = Guid.Empty;

            if (this.m_ShowGraphicManager != null)
            {
                return this.m_ShowGraphicManager.VerifyCurrentUser(tagname, attemptedvalue, out securedUserID, ref writeComment,
                                                    ref reasonDescription, ref bWriteAttempted,
                                                    signedWrite, isCommentEditable,
                                                    commentEnforcement, predefinedCommentList);
            }

            return result;
        }

        /// <summary>
        /// Same forwarding as VerifyCurrentUser. Without a manager, both user ids are empty and the
        /// result is 1.
        /// </summary>
        short IRuntimeContainerHostUI.ValidateCurrentUser(string tagname, string attemptedvalue, out Guid securedUserID, out Guid verifiedUserID, ref string writeComment,
                                                        ref string reasonDescription, ref bool bWriteAttempted,
                                                        bool signedWrite, bool isCommentEditable,
                                                        short commentEnforcement, string[] predefinedCommentList)
        {
            //default result
            short result = 1;
            securedUserID = Guid.Empty;
            verifiedUserID = Guid.Empty;

            if (this.m_ShowGraphicManager != null)
            {
                return this.m_ShowGraphicManager.ValidateCurrentUser(tagname, attemptedvalue, out securedUserID, out verifiedUserID, ref writeComment,
                                                    ref reasonDescription, ref bWriteAttempted,
                                                    signedWrite, isCommentEditable,
                                                    commentEnforcement, predefinedCommentList);
            }

            return result;
        }

        /// <summary>
        /// Without a manager, it returns 1 and an empty id, so the acknowledgement is not blocked.
        /// </summary>
        short IRuntimeContainerHostUI.VerifyAckAlarm(bool isSignatureRequired, ref string ackComment, bool isAckCommentEditable, string titleBarCaption, string messageCaption, out Guid uuid)
        {
            //default result is success
            short result = 1;
            uuid = Guid.Empty;

            if (m_ShowGraphicManager != null)
            {
                return m_ShowGraphicManager.VerifyAckAlarm(isSignatureRequired, ref ackComment, isAckCommentEditable, titleBarCaption, messageCaption, out uuid);
            }

            return result;
        }

        void IRuntimeContainerHostUI.SendReasonDescriptionInfo(string strReasonDescription)
        {
            if (m_ShowGraphicManager != null)
            {
                m_ShowGraphicManager.SendReasonDescriptionInfo(strReasonDescription);
            }
        }

        /// <summary>
        /// Reports false unless a manager is set and says otherwise.
        /// </summary>
        bool IRuntimeContainerHostUI.IsNoneSecurityActive()
        {
            bool bCheckNoneSecurity = false;
            if (m_ShowGraphicManager != null)
            {
                bCheckNoneSecurity = m_ShowGraphicManager.IsNoneSecurityActive();
            }
            return bCheckNoneSecurity;
        }

        /// <summary>
        /// Gets the IntPtr from the specified implementation.
        /// </summary>
        /// <param name="win32Window">The window IWin32Window handle.</param>
        /// <returns>The IntPtr value.</returns>
        public static IntPtr GetHWnd(IWin32Window win32Window)
        {
            // Callers compare the result with IntPtr.Zero and skip their SendMessage when there is
            // no viewer window.
            return (win32Window == null) ? IntPtr.Zero : win32Window.Handle;
        }

        #region IPopupSymbol Implementation

        /// <summary>
        /// Acts only while the window is hidden. When showing from the cache and the cache returns
        /// a window for m_windowUniqueName, it repeats LoadDisplay's dialog block and Identity
        /// replacement, registering that cached window, then applies the owning object and the
        /// root's login credentials again. ShowPopupSymbolInternal runs in both the cached and the
        /// non-cached case.
        /// </summary>
        void IPopupSymbol.ShowPopupSymbol(bool bShowFromCache, IWin32Window owningWindow)
        {
            if (this.Visible == false)
            {
                if (bShowFromCache == true)
                {
                    aaShowGraphicWindow newWindow = aaPopupSymbolCollection.Instance.GetPopupSymbol(this.m_windowUniqueName) as aaShowGraphicWindow;
                    if (newWindow != null)
                    {
                        //Indicates the script on parent window was blocked to handle recursive script invokation
                        if (this.GraphicInfo.WindowType.Equals(WindowType.Dialog))
                        {
                            aaShowGraphicWindow parentWindow = ParentGraphicWindow;
                            if (parentWindow != null)
                            {
                                parentWindow.IsScriptBlocked = true;
                            }
                        }

                        //Identity is the key, so there can only be 1 window per Identity            
                        aaGraphicWindowManager graphicWindowManager = aaGraphicWindowManager.GetInstance();
                        aaShowGraphicWindow cachedGraphicWindow = graphicWindowManager.GetGraphicWindow(this.GraphicInfo.Identity);
                        if (cachedGraphicWindow != null)
                        {
                            // A blocked window holding the same Identity stops the show: a warning
                            // is logged and the method returns before ShowPopupSymbolInternal.
                            if (cachedGraphicWindow.IsScriptBlocked)
                            {
                                // Failed to pass ScriptBlock check. Just return without showing the graphic.
                                if (m_showPopupInfo != null && m_showPopupInfo.m_OwningElement != null)
                                {
                                    ElleLix.Diagnostics.Logger.LogWarning(FormattingShowHideGraphicMsg(m_showPopupInfo.m_OwningElement,
                                        string.Format(CultureInfo.CurrentCulture, "ShowGraphic script execution failed for Identity: {0}, Symbol: {1}.",
                                        this.GraphicInfo.Identity, this.GraphicInfo.GraphicName), null, true));
                                }
                                return;
                            }
                            graphicWindowManager.RemoveGraphicWindow(this.GraphicInfo.Identity);
                            cachedGraphicWindow.CloseGraphicWindow(true, true);
                        }
                        graphicWindowManager.AddGraphicWindow(this.GraphicInfo.Identity, newWindow);

                        if (!string.IsNullOrEmpty(this.RuntimeOwningObject))
                        {
                            m_symbol.SetOwningObject(this.RuntimeOwningObject, true);
                        }

                        aaGraphicContainer rootContainer = this.m_owningContainer.RootContainer;
                        if (rootContainer != null)
                        {
                            this.m_displayContainer.UpdateLoginCredentials(rootContainer.UserID, rootContainer.UserName,
                                                                                rootContainer.ScanPeriod);
                        }
                    }
                }

                ShowPopupSymbolInternal(bShowFromCache, owningWindow);
            }
        }

        /// <summary>
        /// Acts only when the cache is enabled and the window is visible. If the cache accepts the
        /// window, it is deregistered, notified as closed, shut down, has its dialog block released
        /// and its sizing flag cleared, and is hidden rather than closed. If the cache refuses it,
        /// the window is closed for deletion only when another popup already holds the key or the
        /// symbol loaded empty; otherwise it stays as it is.
        /// </summary>
        void IPopupSymbol.HidePopupSymbol()
        {
            if (aaPopupSymbolCollection.Instance.IsPopupCacheEnabled == true && this.Visible == true)
            {
                // Add this back to the cache.
                if (aaPopupSymbolCollection.Instance.AddPopupSymbol(this.m_windowUniqueName, this) == true)
                {
                    // already adjusted for modal or not modal.
                    aaGraphicWindowManager.GetInstance().RemoveGraphicWindow(this.GraphicInfo.Identity);

                    //Shutdown the symbol
                    aaDataSubscriptionManager subMgr = aaGlobalGraphicData.m_subscriptionManager;

                    if (m_popupStatusCallback != null)
                        m_popupStatusCallback.OnPopupClosed(m_showPopupInfo);

                    OnHide(subMgr);

                    m_displayContainer.ContainerOnHide(true);
                    m_displayContainer.ContainerShutdown();

                    //Indicates the script on parent window was released after the dialog was closed
                    m_bSymbolShownFromCache = false;
                    if (m_showPopupInfo.Modal)
                    {
                        aaShowGraphicWindow parentWindow = ParentGraphicWindow;
                        if (parentWindow != null)
                        {
                            parentWindow.IsScriptBlocked = false;
                        }

                        aaShowGraphicWindow.ResetScriptTimerFromSymbol(m_owningElement);
                    }
                    // Clearing this lets AdjustSizeOfForm size the window again the next time it
                    // is shown from the cache.
                    this.FormSizeAdjusted = false;
                    if (m_owningElement != null)
                    {
                        aaGraphicContainer parentContainer = m_owningElement.RootContainer;
                        if (parentContainer != null)
                        {
                            parentContainer.m_bHasModalPopup = false;
                        }
                    }

                    this.Hide();
                }
                else
                {
                    // See if the cache already contains a new symbol that matches this key.
                    IPopupSymbol storedPopupSymbol = aaPopupSymbolCollection.Instance.GetPopupSymbol(this.m_windowUniqueName);
                    // The cache holds a different popup under this key (the unique ids differ), so
                    // this window cannot be parked and is closed for good.
                    if (storedPopupSymbol != null && (!string.Equals(storedPopupSymbol.PopupSymbolUniqueId, this.PopupSymbolUniqueId, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        ElleLix.Diagnostics.Logger.LogWarning("HidePopupSymbol:Adding Popup symbol to cache failed. Deleting Window from memory");
                        this.m_bMarkForDelete = true;
                        this.CloseGraphicWindow(true, true);
                    }
                    else if (m_symbol.EmbeddedSymbolLoadState == aaEmbeddedSymbolLoadState.SymbolLoadedEmpty)
                    {
                        this.m_bMarkForDelete = true;
                        this.CloseGraphicWindow(true, true);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the cache is enabled. After a successful removal, the window is marked
        /// for deletion and then either closed, if visible, or disposed directly, if hidden. When
        /// removal fails, only a warning is logged and the window is untouched.
        /// </summary>
        void IPopupSymbol.DeletePopupSymbol()
        {
            //Remove from PopupManager and close it.
            if (aaPopupSymbolCollection.Instance.IsPopupCacheEnabled == true)
            {
                if (aaPopupSymbolCollection.Instance.RemovePopupSymbol(this.m_windowUniqueName) == true)
                {
                    this.m_bMarkForDelete = true;
                    if (this.Visible == true)
                    {
                        this.CloseGraphicWindow(true, true);
                    }
                    else
                    {
                        this.Dispose();
                        this.DisposeFormObject();
                    }
                }
                else
                {
                    ElleLix.Diagnostics.Logger.LogWarning(string.Format("DeletePopupSymbol:Could not dispose popup symbol:{0}",
                                                        this.m_windowUniqueName));
                }
            }
        }

        #endregion IPopupSymbol Implementation

        /// <summary>
        /// Points a cached window at a new request. It replaces GraphicInfo, changes TopMost only
        /// when it differs, copies the parent symbol rectangle only when the start location
        /// changed, maps the new parent and graphic info into the existing popup info, and restarts
        /// the owning element through Shutdown and Startup. The final AdjustSizeOfForm resizes only
        /// when FormSizeAdjusted is false, as it is after HidePopupSymbol.
        /// </summary>
        internal void UpdateCachedWindow(aaShowPopupInfo popupinfo, aaGraphic.GraphicInfo newGraphicInfo)
        {
            this.GraphicInfo = newGraphicInfo;

            if (this.TopMost != newGraphicInfo.m_topMost)
            {
                UpdateWindowTopMostStatus(newGraphicInfo.m_topMost);
            }

            if (m_showPopupInfo.StartLocation != popupinfo.StartLocation)
            {
                // don't override the parent Location.  It will already be fixed internally.
                m_showPopupInfo.ParentSymbolRect = popupinfo.ParentSymbolRect;
            }

            aaScriptShowGraphic.MapParentSymbolInfo(m_showPopupInfo, popupinfo);
            aaScriptShowGraphic.MapGraphicInfo(m_showPopupInfo, newGraphicInfo, m_owningElement);

            aaDataSubscriptionManager subMgr = aaGlobalGraphicData.m_subscriptionManager;

            Shutdown(subMgr, m_owningElement);

            Startup(subMgr, m_displayContainer, m_owningContainer, m_owningElement, m_showPopupInfo.Name.ExpressionString);

            AdjustSizeOfForm();
        }
        /// <summary>
        /// Use setTopMost to set the window mode to TopMost or set the background window as the active window.
        /// </summary>
        /// <param name="topMost">Bool value set for window mode</param>
        private void UpdateWindowTopMostStatus(bool topMost)
        {
            TopMost = topMost;
        }
    }
}
