/*
 * Asks the host window of a graphic's root container to show or hide a window named by an
 * "InTouch:" identity, passing a length-prefixed binary copy of the graphic info through unmanaged
 * memory. ShowHideInTouchWindow takes the window name from the identity and hands off to
 * ShowInTouchWindowAt when a position or manual placement is set; otherwise it sends the setup
 * message itself. Both paths serialize with SerializeGraphicInfo, send synchronously, then free
 * their buffers. DeserializeGraphicInfo reads the same field order back, and HideSelfInTouchWindow
 * sends a parameterless hide message when the container is not hosting a popup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
namespace ElleLix.Visualization.GraphicLibrary
{
    class ShowGraphicInTouchWindowHelper
    {
        /// <summary>
        /// Placement codes copied into SHOWAT.options by ShowInTouchWindowAt; Center and TopLeft
        /// are the only locations mapped to a code.
        /// </summary>
        const int SAO_TOP_LEFT = 17;
        const int SAO_CENTER = 16;

        /// <summary>
        /// Message numbers are offsets from 0x400, the Win32 WM_USER base, so for example
        /// WM_SHOW_WINDOW_SETUP is 0x400 + 92 = 0x45C; the receiving host window must use the same
        /// numbers.
        /// </summary>
        const int WW_USER = 0x400;
        const int WM_SHOW_WINDOW_SETUP = WW_USER + 92;
        public const int WM_HIDE_WINDOW_SETUP = WW_USER + 93;
        const int WM_SHOW_WINDOW_AT = WW_USER + 31;
        const int WM_HIDE_SELF = WW_USER + 11;

        /// <summary>
        /// Overload taking an int wParam, used only by HideSelfInTouchWindow; the other sends go
        /// through Win32.SendMessage.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
        /// <summary>
        /// Selects which setup message ShowHideInTouchWindow sends; any other value sends nothing,
        /// yet the method still returns true.
        /// </summary>
        internal enum EnumScriptInTouchWindowType
        {
            ShowWindow = 0,
            HideWindow = 1
        };

        /// <summary>
        /// Returns true whenever the element is non-null and the identity starts with "InTouch:"
        /// (case-insensitive), even when no container or host window is found and nothing is sent;
        /// returns false otherwise.
        /// </summary>
        public static bool ShowHideInTouchWindow(aaGraphic.GraphicInfo graphicInfo, aaGraphicElement graphicElement, EnumScriptInTouchWindowType scriptInTouchWidnowType)
        {
            string identity = graphicInfo.Identity;
            string graphicName = string.IsNullOrWhiteSpace(graphicInfo.GraphicName) ? string.Empty : graphicInfo.GraphicName;
            if (graphicElement != null
                && !string.IsNullOrWhiteSpace(identity)
                && identity.StartsWith("InTouch:", StringComparison.OrdinalIgnoreCase))
            {
                // Takes the text between the first and second colon, e.g. "InTouch:Overview:Extra"
                // gives "Overview"; an identity of exactly "InTouch:" gives an empty name.
                string windowName = identity.Split(new char[] { ':' })[1];
                //
                // If x and y are zero then we can ignore that the window needs to be popup at specific location
                //
                if (graphicInfo.X != 0 || graphicInfo.Y != 0 || graphicInfo.WindowLocation == aaGraphic.WindowLocation.Manual)
                {
                    // This path sends WM_SHOW_WINDOW_AT and does not look at the requested
                    // show/hide type.
                    ShowInTouchWindowAt(graphicInfo, graphicElement);
                    return true;
                }
                //
                // Both windowname and custom properties are embedded into the identity
                // Since the componet won't handle this identity string, we need send the identity string over
                // Also, the componet will set up customproperties itself after popup, so send it in lone the identity string
                //

                byte[] GraphicInfoBytes = SerializeGraphicInfo(graphicInfo);
                // The window name travels as a null-terminated ANSI string in lParam, and the
                // serialized info buffer travels in wParam.
                IntPtr lParam = Marshal.StringToHGlobalAnsi(identity.Split(new char[] { ':' })[1]);
                // Marshal.SizeOf of a byte is 1, so this allocates exactly the serialized length,
                // including its 8-byte length prefix.
                IntPtr wParam = Marshal.AllocHGlobal(GraphicInfoBytes.Length * Marshal.SizeOf(GraphicInfoBytes[0]));
                Marshal.Copy(GraphicInfoBytes, 0, wParam, GraphicInfoBytes.Length);

                aaGraphicContainer container = graphicElement.RootContainer;
                if (container != null)
                {
                    IWin32Window iWin = container.GraphicContainerHost as IWin32Window;
                    if (iWin != null)
                    {
                        // SendMessage is synchronous, so the host has returned from handling the
                        // message before both buffers are freed below.
                        switch (scriptInTouchWidnowType) {
                            case EnumScriptInTouchWindowType.ShowWindow:  Win32.SendMessage(iWin.Handle, WM_SHOW_WINDOW_SETUP, wParam, lParam);  break;
                            case EnumScriptInTouchWindowType.HideWindow:  Win32.SendMessage(iWin.Handle, WM_HIDE_WINDOW_SETUP, wParam, lParam);  break;
                            default : break;
                        }
                    }
                }
                // Both buffers are freed on every path here, including when no container or window
                // handle was found.
                Marshal.FreeHGlobal(lParam);
                Marshal.FreeHGlobal(wParam);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Layout: an 8-byte body length, then GraphicName and Identity as BinaryWriter
        /// length-prefixed strings, an Int32 property count, and per property Name, Value and an
        /// IsConstant bool. Null or whitespace strings are written as empty. For example,
        /// GraphicName "A" (2 bytes), Identity "InTouch:W" (10 bytes) and count 0 (4 bytes) make a
        /// 16-byte body.
        /// </summary>
        internal static byte[] SerializeGraphicInfo(aaGraphic.GraphicInfo graphicInfo)
        {
            // serializing CustomProperty array can cause overflow, so serialized it manually
            List<byte> arrByte = new List<byte>();
            MemoryStream ms = new MemoryStream();

            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                writer.Write(string.IsNullOrWhiteSpace(graphicInfo.GraphicName) ? string.Empty : graphicInfo.GraphicName);
                writer.Write(string.IsNullOrWhiteSpace(graphicInfo.Identity) ? string.Empty : graphicInfo.Identity);
                // The count includes null entries, which are written below as placeholders so the
                // entries still match it.
                writer.Write(graphicInfo.CustomProperties == null ? 0 : graphicInfo.CustomProperties.Length);
                if (graphicInfo.CustomProperties != null)
                {
                    foreach (var prop in graphicInfo.CustomProperties)
                    {
                        if (prop != null)
                        {
                            writer.Write(string.IsNullOrWhiteSpace(prop.Name) ? string.Empty : prop.Name);
                            writer.Write(string.IsNullOrWhiteSpace(prop.Value) ? string.Empty : prop.Value);
                            writer.Write(prop.IsConstant);
                        }
                        else
                        {
                            writer.Write(string.Empty);
                            writer.Write(string.Empty);
                            writer.Write(true);
                        }
                    }
                }
                // put legth info to the head
                arrByte.AddRange(BitConverter.GetBytes(ms.Length));
                arrByte.AddRange(ms.ToArray());
                return arrByte.ToArray();
            }
        }

        /// <summary>
        /// Reads fields in the order SerializeGraphicInfo writes them but starts at offset zero, so
        /// the 8-byte length prefix has to be stripped from bytes first. Null input yields a fresh
        /// GraphicInfo with nothing read into it.
        /// </summary>
        internal static void DeserializeGraphicInfo(byte[] bytes, out aaGraphic.GraphicInfo graphicInfo)
        {
            graphicInfo = new aaGraphic.GraphicInfo();
            if (bytes != null)
            {
                MemoryStream ms = new MemoryStream(bytes);

                using (BinaryReader reader = new BinaryReader(ms))
                {
                    graphicInfo.GraphicName = reader.ReadString();
                    graphicInfo.Identity = reader.ReadString();
                    int customPropCount = reader.ReadInt32();
                    // A count of zero or less leaves CustomProperties as the GraphicInfo
                    // constructor set it.
                    if (customPropCount > 0)
                    {
                        List<aaGraphic.CustomPropertyValuePair> customPropList = new List<aaGraphic.CustomPropertyValuePair>();
                        for (int i = 0; i < customPropCount; i++)
                        {
                            try
                            {
                                aaGraphic.CustomPropertyValuePair customProp = new aaGraphic.CustomPropertyValuePair();
                                customProp.Name = reader.ReadString();
                                customProp.Value = reader.ReadString();
                                customProp.IsConstant = reader.ReadBoolean();
                                // Entries with empty names, including the placeholders written for
                                // null properties, are dropped, so the array can be shorter than
                                // the count.
                                if (!string.IsNullOrWhiteSpace(customProp.Name))
                                {
                                    customPropList.Add(customProp);
                                }
                            }
                            catch (EndOfStreamException)
                            {
                                break;
                            }
                        }
                        graphicInfo.CustomProperties = customPropList.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Returns false if hostSymbol has no root container, if that container is hosting a popup,
        /// or if its host is not an IWin32Window.
        /// </summary>
        public static bool HideSelfInTouchWindow(aaGraphicElement hostSymbol)
        {
            aaGraphicContainer container = hostSymbol.RootContainer;
            // If the script is running on the symbol in InTouch window, it needs to tell componet to hide itself
            if (container!=null && !container.HostingPopupWindow)
            {
                IWin32Window iWin = container.GraphicContainerHost as IWin32Window;
                if (iWin!=null)
                {
                    SendMessage(iWin.Handle, WM_HIDE_SELF, 0, IntPtr.Zero);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        //
        // Used to show graphic in InTouch Window at specifc position
        //
        /// </summary>
        public static void ShowInTouchWindowAt(aaGraphic.GraphicInfo graphicInfo, aaGraphicElement graphicElement)
        {
            // Unlike ShowHideInTouchWindow, this calls StartsWith on Identity directly, so
            // Identity must be non-null here.
            if (graphicElement != null
                && graphicInfo.Identity.StartsWith("InTouch:", StringComparison.OrdinalIgnoreCase))
            {
                SHOWAT at = new SHOWAT();
                // SHOWAT.name is a 34-character inline buffer, so a longer window name is cut to
                // 33 characters plus a terminator when marshaled.
                at.name = graphicInfo.Identity.Split(new char[] { ':' })[1];
                at.x = graphicInfo.X;
                at.y = graphicInfo.Y;
                // Manual and any other location leave options at zero, so only X and Y place the
                // window.
                switch (graphicInfo.WindowLocation)
                {
                    case aaGraphic.WindowLocation.Center:
                        at.options = SAO_CENTER;
                        break;
                    case aaGraphic.WindowLocation.TopLeft:
                        at.options = SAO_TOP_LEFT;
                        break;
                }
                IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(at));
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // structure.
                Marshal.StructureToPtr(at, lParam, false);
                aaGraphicContainer container = graphicElement.RootContainer;

                //
                // Both windowname and custom properties are embedded into the identity
                // Since the componet won't handle this identity string, we need send the identity string over
                // Also, the componet will set up customproperties itself after popup, so send it in lone the identity string
                //

                byte[] GraphicInfoBytes = SerializeGraphicInfo(graphicInfo);
                IntPtr wParam = Marshal.AllocHGlobal(GraphicInfoBytes.Length * Marshal.SizeOf(GraphicInfoBytes[0]));
                Marshal.Copy(GraphicInfoBytes, 0, wParam, GraphicInfoBytes.Length);

                if (container != null)
                {
                    IWin32Window iWin = container.GraphicContainerHost as IWin32Window;
                    if (iWin != null)
                    {
                        // lParam carries the SHOWAT block and wParam the length-prefixed info
                        // bytes.
                        Win32.SendMessage(iWin.Handle, WM_SHOW_WINDOW_AT, wParam, lParam);
                    }
                }
                Marshal.FreeHGlobal(wParam);
                Marshal.FreeHGlobal(lParam);
            }
        }
        /// <summary>
        /// Field order and sizes form the block sent with WM_SHOW_WINDOW_AT: three 4-byte unsigned
        /// values followed by a 34-character inline string; negative coordinates keep their bit
        /// pattern as U4.
        /// </summary>
        public struct SHOWAT
        {
            [MarshalAs(UnmanagedType.U4)]
            public int x;

            [MarshalAs(UnmanagedType.U4)]
            public int y;

            [MarshalAs(UnmanagedType.U4)]
            public int options;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
            public string name;
        }
    }
}
