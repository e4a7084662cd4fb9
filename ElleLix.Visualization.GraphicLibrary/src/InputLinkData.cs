namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// How a user input was started: by a click (where, on which window) or by a key.
    /// </summary>
    internal class InputLinkData
    {
        internal IntPtr ParentHandle;
        internal Point MosueDownPt;
        internal bool MouseBtnPressed;
        internal bool HasParentForm;
        internal Keys KeyPressed;
        internal Keys KeyData;
    }
}
