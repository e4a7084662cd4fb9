namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;

    /// <summary>
    /// How a popup window shows a symbol: the symbol (by name and resolved reference), the
    /// window's caption, frame and modality, its start size and location and what they are
    /// relative to, and the screen rectangles of the element, symbol and window it was opened
    /// from.
    /// </summary>
    public class aaShowPopupInfo : IDisposable
    {
        public aaShowPopupInfo()
        {
            Name = new aaExpression();
            TitleText = new aaExpression();
        }

        /// <summary>
        /// The name of the symbol shown.
        /// </summary>
        public aaExpression Name { get; private set; }

        /// <summary>
        /// The window title, used when UseSymbolNameForTitle is off.
        /// </summary>
        public aaExpression TitleText { get; private set; }

        /// <summary>
        /// The settings of the script call that opened the popup.
        /// </summary>
        public aaGraphic.GraphicInfo GraphicSymbolInfo { get; set; }

        /// <summary>
        /// The one who opens popup windows for the host.
        /// </summary>
        public IShowPopupClient Client { get; set; }

        public bool HasCaption { get; set; } = true;

        public bool UseSymbolNameForTitle { get; set; } = true;

        public bool CloseButton { get; set; } = true;

        public bool AllowResize { get; set; }

        public bool Modal { get; set; }

        public aaSymbolWindowSize StartSize { get; set; } = aaSymbolWindowSize.RelativeToSymbol;

        public int StartSizePercentage { get; set; } = 100;

        public int StartWidth { get; set; }

        public int StartHeight { get; set; }

        public bool StretchSymbol { get; set; }

        public bool StretchWidth { get; set; }

        public bool StretchHeight { get; set; }

        public aaSymbolStartLocation StartLocation { get; set; } = aaSymbolStartLocation.Center;

        public aaSymbolRelativeTo RelativeTo { get; set; } = aaSymbolRelativeTo.Screen;

        /// <summary>
        /// The offset of the window from what it is placed relative to, for the XY placements.
        /// </summary>
        public int RelativeToX { get; set; }

        public int RelativeToY { get; set; }

        public Rectangle ParentRect { get; set; }

        public Rectangle ParentClientAreaRect { get; set; }

        public Rectangle ParentElementRect { get; set; }

        public Rectangle ParentSymbolRect { get; set; }

        /// <summary>
        /// The window the popup was opened from.
        /// </summary>
        public IntPtr ParentHandle { get; set; }

        public bool HasParentForm { get; set; }

        public Point MosueDownPt { get; set; }

        public bool MouseBtnPressed { get; set; }

        public Point MousePosition { get; set; }

        /// <summary>
        /// The reference the symbol is loaded under, with a relative "Me" resolved.
        /// </summary>
        public string AbsoluteSymbolReference { get; set; } = string.Empty;

        public int SymbolVisualElementId { get; set; }

        /// <summary>
        /// The object the symbol runs for.
        /// </summary>
        public string RuntimeSymbolOwningObject { get; set; } = string.Empty;

        /// <summary>
        /// The number of the script that opened the popup.
        /// </summary>
        public int AnimationID { get; set; }

        /// <summary>
        /// The hierarchical name of the element the popup was opened from.
        /// </summary>
        public string UniqueSymbolMoniker { get; set; } = string.Empty;

        public int LocaleId { get; set; } = System.Globalization.CultureInfo.CurrentUICulture.LCID;

        internal aaGraphicElement m_OwningElement;

        public void Dispose()
        {
            Name.Dispose();
            TitleText.Dispose();
            m_OwningElement = null;
            GraphicSymbolInfo = null;
        }
    }
}
