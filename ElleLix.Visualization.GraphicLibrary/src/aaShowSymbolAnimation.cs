/*
 * Keeps a click animation's popup settings (the symbol and title expressions plus the window's
 * frame, placement and size choices), stores them in binary and XML, and on a click hands them to
 * the graphic's host as popup info. The constructor and ClearConfigurationAndResetDefaultValues
 * both go through SetDefaults. CreatePopupInfo copies the settings and maps the editor's placement
 * and size values onto the popup window's values. Execute finds the host's IShowPopupClient
 * through the element's root container, adds the parent handle and mouse position, and calls
 * ShowPopup. Binary Save and Load must keep one field order, and XML Save splits its output by the
 * format flags.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Opens a symbol in a popup window when its element is clicked: the symbol, the window's
    /// title and frame, whether it is modal, where it opens and how big. The graphic's host shows
    /// the popup (as an IShowPopupClient).
    /// </summary>
    public class aaShowSymbolAnimation : aaClickAnimation
    {
        /// <summary>
        /// Both expressions live as long as the animation, are listed by Expressions and are
        /// disposed in Dispose. CreatePopupInfo copies only their expression strings into the popup
        /// info's own expressions.
        /// </summary>
        private readonly aaExpression m_symbolExpression = new aaExpression();
        private readonly aaExpression m_titleText = new aaExpression();

        internal aaShowSymbolAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            // CreatePopupInfo sets the same flag on the popup info's Name, so both copies of the
            // symbol expression carry this setting.
            m_symbolExpression.UseAnimationCompile = true;
            // The title is text and may be empty, because the symbol name is the title by default.
            m_titleText.ExpectedExpressionType = GraphicLibraryPublic.aaExpressionType.Text;
            m_titleText.AllowEmpty = true;
            // SetDefaults runs after the expression settings above and also clears both expression
            // strings.
            SetDefaults();
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.ShowSymbol; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("ShowSymbolAnimation"); }
        }

        /// <summary>
        /// The symbol to show.
        /// </summary>
        public aaExpression SymbolExpression
        {
            get { return m_symbolExpression; }
        }

        public aaExpression TitleText
        {
            get { return m_titleText; }
        }

        public bool HasCaption { get; set; }

        public bool UseSymbolNameForTitleText { get; set; }

        public bool Modal { get; set; }

        public bool CloseButton { get; set; }

        public bool AllowResize { get; set; }

        public aaSymbolStartLocation StartLocation { get; set; }

        public aaSymbolRelativeTo RelativeTo { get; set; }

        public int RelativeToX { get; set; }

        public int RelativeToY { get; set; }

        public aaSymbolWindowSize StartSize { get; set; }

        public int StartSizePercentage { get; set; }

        public int StartSizeWidth { get; set; }

        public int StartSizeHeight { get; set; }

        public bool StretchSymbol { get; set; }

        public bool StretchWidth { get; set; }

        public bool StretchHeight { get; set; }

        public override aaExpression[] Expressions
        {
            // A new array is built on each call, with the symbol first and then the title.
            get { return new[] { m_symbolExpression, m_titleText }; }
        }

        protected override aaAnimation CreateAnimation()
        {
            // The copy is made for the same element but starts from defaults; no setting is copied
            // here.
            return new aaShowSymbolAnimation(m_graphicElement);
        }

        /// <summary>
        /// These are the editor's values, not the popup's. RelativeTo ParentWindow and StartSize
        /// Container reach the popup as ClientArea and RelativeToSymbol through CreatePopupInfo.
        /// StartSizeWidth and StartSizeHeight default to 100 here, while the popup info's own
        /// defaults are 0.
        /// </summary>
        private void SetDefaults()
        {
            m_symbolExpression.ExpressionString = string.Empty;
            m_titleText.ExpressionString = string.Empty;
            HasCaption = true;
            UseSymbolNameForTitleText = true;
            Modal = false;
            CloseButton = true;
            AllowResize = false;
            StartLocation = aaSymbolStartLocation.Center;
            RelativeTo = aaSymbolRelativeTo.ParentWindow;
            RelativeToX = RelativeToY = 0;
            StartSize = aaSymbolWindowSize.Container;
            StartSizePercentage = 100;
            StartSizeWidth = StartSizeHeight = 100;
            StretchSymbol = StretchWidth = StretchHeight = false;
        }

        public override void ClearConfigurationAndResetDefaultValues()
        {
            // Base settings are reset first, then this animation's own fields.
            base.ClearConfigurationAndResetDefaultValues();
            SetDefaults();
        }

        /// <summary>
        /// The popup the animation opens: its settings, with the editor's placement choices
        /// turned into the popup window's placements.
        /// </summary>
        internal aaShowPopupInfo CreatePopupInfo()
        {
            // The info gets fresh expressions holding copies of the strings, so disposing the info
            // leaves this animation's expressions alone.
            aaShowPopupInfo info = new aaShowPopupInfo();
            info.Name.ExpressionString = m_symbolExpression.ExpressionString;
            info.Name.UseAnimationCompile = true;
            info.TitleText.ExpressionString = m_titleText.ExpressionString;
            info.HasCaption = HasCaption;
            info.UseSymbolNameForTitle = UseSymbolNameForTitleText;
            info.Modal = Modal;
            info.CloseButton = CloseButton;
            info.AllowResize = AllowResize;
            info.RelativeToX = RelativeToX;
            info.RelativeToY = RelativeToY;
            info.StartSizePercentage = StartSizePercentage;
            info.StartWidth = StartSizeWidth;
            info.StartHeight = StartSizeHeight;
            info.StretchSymbol = StretchSymbol;
            info.StretchWidth = StretchWidth;
            info.StretchHeight = StretchHeight;
            // The popup info's Dispose sets this reference back to null.
            info.m_OwningElement = m_graphicElement;

            // Editor values become popup values; any unlisted value passes through as it is. For
            // example, the default ParentWindow becomes ClientArea, so the dialog's GetParentRect
            // places the window on ParentClientAreaRect.
            switch (RelativeTo)
            {
                case aaSymbolRelativeTo.All: info.RelativeTo = aaSymbolRelativeTo.Screen; break;
                case aaSymbolRelativeTo.ApplicationWindow: info.RelativeTo = aaSymbolRelativeTo.Window; break;
                case aaSymbolRelativeTo.ParentWindow: info.RelativeTo = aaSymbolRelativeTo.ClientArea; break;
                case aaSymbolRelativeTo.XamlVisual: info.RelativeTo = aaSymbolRelativeTo.Symbol; break;
                default: info.RelativeTo = RelativeTo; break;
            }
            switch (StartLocation)
            {
                case aaSymbolStartLocation.TopLeft: info.StartLocation = aaSymbolStartLocation.TopLeftParent; break;
                case aaSymbolStartLocation.Left: info.StartLocation = aaSymbolStartLocation.LeftOfParent; break;
                case aaSymbolStartLocation.BottomLeft: info.StartLocation = aaSymbolStartLocation.BottomLeftParent; break;
                // Cursor overrides the RelativeTo chosen above with Mouse, so this switch must run
                // after the first one. GetParentRect then gives a zero-size rectangle at
                // MousePosition, and TopLeftParent puts the window's top-left corner on the
                // pointer.
                case aaSymbolStartLocation.Cursor:
                    info.StartLocation = aaSymbolStartLocation.TopLeftParent;
                    info.RelativeTo = aaSymbolRelativeTo.Mouse;
                    break;
                default: info.StartLocation = StartLocation; break;
            }
            // Container sizes to the symbol, ContainerPercent to the parent, and DynamicSize to
            // the custom width and height. Other values pass through.
            switch (StartSize)
            {
                case aaSymbolWindowSize.Container: info.StartSize = aaSymbolWindowSize.RelativeToSymbol; break;
                case aaSymbolWindowSize.ContainerPercent: info.StartSize = aaSymbolWindowSize.RelativeToParent; break;
                case aaSymbolWindowSize.DynamicSize: info.StartSize = aaSymbolWindowSize.CustomWidthHeight; break;
                default: info.StartSize = StartSize; break;
            }
            return info;
        }

        /// <summary>
        /// Hands the popup to the graphic's host to show.
        /// </summary>
        protected override bool Execute(Form parentForm)
        {
            // The call returns false and shows nothing when there is no element, no root, a host
            // that is not an IShowPopupClient, or an empty symbol expression.
            aaGraphicContainer root = m_graphicElement != null ? m_graphicElement.RootContainer : null;
            IShowPopupClient client = root != null ? root.m_graphicContainerHost as IShowPopupClient : null;
            if (client == null || m_symbolExpression.ExpressionString.Length == 0)
                return false;
            aaShowPopupInfo info = CreatePopupInfo();
            // Here root is not null, because a client was found through it.
            info.ParentHandle = root.HostHwnd;
            // This is the pointer's screen position at the click, which the Mouse placement uses.
            info.MousePosition = Control.MousePosition;
            client.ShowPopup(parentForm, info);
            return true;
        }

        /// <summary>
        /// Load reads in this exact order: base, symbol, title, eight booleans, then eight
        /// integers. Any change here must be matched there.
        /// </summary>
        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            m_symbolExpression.Save(w);
            m_titleText.Save(w);
            foreach (bool flag in new[] { HasCaption, UseSymbolNameForTitleText, Modal, CloseButton, AllowResize, StretchSymbol, StretchWidth, StretchHeight })
                w.Write(flag);
            // Enums are written as their integer values, in the same order that Load casts them
            // back.
            foreach (int number in new[] { (int)StartLocation, (int)RelativeTo, RelativeToX, RelativeToY, (int)StartSize, StartSizePercentage, StartSizeWidth, StartSizeHeight })
                w.Write(number);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_symbolExpression.Load(r, graphicVersion, compiledBinaries);
            m_titleText.Load(r, graphicVersion, compiledBinaries);
            HasCaption = r.ReadBoolean();
            UseSymbolNameForTitleText = r.ReadBoolean();
            Modal = r.ReadBoolean();
            CloseButton = r.ReadBoolean();
            AllowResize = r.ReadBoolean();
            StretchSymbol = r.ReadBoolean();
            StretchWidth = r.ReadBoolean();
            StretchHeight = r.ReadBoolean();
            // These casts read back the integers Save wrote for the enums.
            StartLocation = (aaSymbolStartLocation)r.ReadInt32();
            RelativeTo = (aaSymbolRelativeTo)r.ReadInt32();
            RelativeToX = r.ReadInt32();
            RelativeToY = r.ReadInt32();
            StartSize = (aaSymbolWindowSize)r.ReadInt32();
            StartSizePercentage = r.ReadInt32();
            StartSizeWidth = r.ReadInt32();
            StartSizeHeight = r.ReadInt32();
        }

        /// <summary>
        /// Writes the symbol and title as child nodes and the window settings as attributes.
        /// </summary>
        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            // The base is saved even when doc or node is null; only this class's part is skipped.
            if (doc == null || node == null)
                return;
            // Each flag selects what is written. NonLocalizable brings the symbol and the Window
            // element, and LocalizableText brings the title. A save with only LocalizableText
            // writes just TitleText.
            if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
                SaveExpression(doc, node, "Symbol", m_symbolExpression, eFormat);
            if ((eFormat & aaXMLFormat.LocalizableText) != 0)
                SaveExpression(doc, node, "TitleText", m_titleText, eFormat);
            if ((eFormat & aaXMLFormat.NonLocalizable) == 0)
                return;
            // Booleans and integers go through XmlConvert, giving culture-independent text such as
            // "true" or "-5". Enums are written by member name.
            XmlElement window = (XmlElement)node.AppendChild(doc.CreateElement("Window"));
            window.SetAttribute("HasCaption", XmlConvert.ToString(HasCaption));
            window.SetAttribute("UseSymbolNameForTitleText", XmlConvert.ToString(UseSymbolNameForTitleText));
            window.SetAttribute("Modal", XmlConvert.ToString(Modal));
            window.SetAttribute("CloseButton", XmlConvert.ToString(CloseButton));
            window.SetAttribute("AllowResize", XmlConvert.ToString(AllowResize));
            window.SetAttribute("StartLocation", StartLocation.ToString());
            window.SetAttribute("RelativeTo", RelativeTo.ToString());
            window.SetAttribute("RelativeToX", XmlConvert.ToString(RelativeToX));
            window.SetAttribute("RelativeToY", XmlConvert.ToString(RelativeToY));
            window.SetAttribute("StartSize", StartSize.ToString());
            window.SetAttribute("StartSizePercentage", XmlConvert.ToString(StartSizePercentage));
            window.SetAttribute("StartSizeWidth", XmlConvert.ToString(StartSizeWidth));
            window.SetAttribute("StartSizeHeight", XmlConvert.ToString(StartSizeHeight));
            window.SetAttribute("StretchSymbol", XmlConvert.ToString(StretchSymbol));
            window.SetAttribute("StretchWidth", XmlConvert.ToString(StretchWidth));
            window.SetAttribute("StretchHeight", XmlConvert.ToString(StretchHeight));
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            if (node == null)
                return;
            // Both expressions are read whatever format produced the node. If there is no Window
            // element, the current values, for example the defaults, stay.
            LoadExpression(node, "Symbol", m_symbolExpression, graphicVersion);
            LoadExpression(node, "TitleText", m_titleText, graphicVersion);
            XmlElement window = node.SelectSingleNode("Window") as XmlElement;
            if (window == null)
                return;
            // Once Window exists, each attribute must be there: GetAttribute returns an empty
            // string for a missing one, and XmlConvert and Enum.Parse throw on that.
            HasCaption = XmlConvert.ToBoolean(window.GetAttribute("HasCaption"));
            UseSymbolNameForTitleText = XmlConvert.ToBoolean(window.GetAttribute("UseSymbolNameForTitleText"));
            Modal = XmlConvert.ToBoolean(window.GetAttribute("Modal"));
            CloseButton = XmlConvert.ToBoolean(window.GetAttribute("CloseButton"));
            AllowResize = XmlConvert.ToBoolean(window.GetAttribute("AllowResize"));
            // Names are matched without regard to case, as written by StartLocation.ToString() in
            // Save.
            StartLocation = (aaSymbolStartLocation)Enum.Parse(typeof(aaSymbolStartLocation), window.GetAttribute("StartLocation"), true);
            RelativeTo = (aaSymbolRelativeTo)Enum.Parse(typeof(aaSymbolRelativeTo), window.GetAttribute("RelativeTo"), true);
            RelativeToX = XmlConvert.ToInt32(window.GetAttribute("RelativeToX"));
            RelativeToY = XmlConvert.ToInt32(window.GetAttribute("RelativeToY"));
            StartSize = (aaSymbolWindowSize)Enum.Parse(typeof(aaSymbolWindowSize), window.GetAttribute("StartSize"), true);
            StartSizePercentage = XmlConvert.ToInt32(window.GetAttribute("StartSizePercentage"));
            StartSizeWidth = XmlConvert.ToInt32(window.GetAttribute("StartSizeWidth"));
            StartSizeHeight = XmlConvert.ToInt32(window.GetAttribute("StartSizeHeight"));
            StretchSymbol = XmlConvert.ToBoolean(window.GetAttribute("StretchSymbol"));
            StretchWidth = XmlConvert.ToBoolean(window.GetAttribute("StretchWidth"));
            StretchHeight = XmlConvert.ToBoolean(window.GetAttribute("StretchHeight"));
        }

        public override void Dispose()
        {
            // The own expressions are disposed before the base animation is disposed.
            m_symbolExpression.Dispose();
            m_titleText.Dispose();
            base.Dispose();
        }
    }
}
