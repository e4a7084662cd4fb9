// Stand-in for the IDE, which is not part of this repository: how a page is plugged into the galaxy browser.
namespace ElleLix.IDE.Extensibility
{
    using System;

    /// <summary>
    /// Marks a page the IDE can plug in, with its ID.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class aaPluginAttribute : Attribute
    {
        public aaPluginAttribute(string guid)
        {
            Guid = new Guid(guid);
        }

        public Guid Guid { get; private set; }
    }
}

namespace ElleLix.IDE.GalaxyBrowser.Extensibility
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using ElleLix.IDE.Extensibility;

    public delegate void OnAcceptEventHandler(object sender, EventArgs e);

    /// <summary>
    /// The galaxy browser as its pages see it: OK (its accept), whether OK may be pressed, and
    /// the result the page gives the browser.
    /// </summary>
    public interface IaaBrowserContainer
    {
        event OnAcceptEventHandler ContainerAccept;

        bool AcceptEnabled { get; set; }

        DialogResult ContainerDialogResult { get; set; }
    }

    /// <summary>
    /// The browser's status bar, its panes by name.
    /// </summary>
    public interface IaaStatusbar
    {
        aaStatusbarPanels Panels { get; }
    }

    public class aaStatusbarPanels
    {
        private readonly StatusStrip m_statusStrip;

        public aaStatusbarPanels(StatusStrip statusStrip)
        {
            m_statusStrip = statusStrip;
        }

        public aaStatusbarPanel this[string name]
        {
            get { return new aaStatusbarPanel((ToolStripStatusLabel)m_statusStrip.Items[name]); }
        }
    }

    public class aaStatusbarPanel
    {
        private readonly ToolStripStatusLabel m_label;

        public aaStatusbarPanel(ToolStripStatusLabel label)
        {
            m_label = label;
        }

        public string Text
        {
            get { return m_label.Text; }
            set { m_label.Text = value; }
        }

        public string TooltipText
        {
            get { return m_label.ToolTipText; }
            set { m_label.ToolTipText = value; }
        }
    }

    /// <summary>
    /// A page plugged into the galaxy browser: the browser gives it its site and what it starts
    /// with, tells it when it is shown and left, and takes its return values on OK.
    /// </summary>
    public class aaBaseBrowserControl : UserControl
    {
        protected IaaServiceProvider m_site;

        /// <summary>
        /// What the browsing asked the page to start with.
        /// </summary>
        protected internal object m_InitialParameters;

        /// <summary>
        /// What the page returns on OK.
        /// </summary>
        protected internal object[] m_ReturnValues;

        public Color BackgroundColor1 { get; set; } = SystemColors.Control;

        public Color BackgroundColor2 { get; set; } = SystemColors.Control;

        public virtual void Initialize(IaaServiceProvider site)
        {
            m_site = site;
        }

        public virtual void Uninitialize()
        {
            m_site = null;
        }

        public virtual void OnActivated()
        {
        }

        public virtual void OnDeActivated()
        {
        }

        protected virtual void OnUpdateThemeColors()
        {
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (Brush brush = new LinearGradientBrush(ClientRectangle.IsEmpty ? new Rectangle(0, 0, 1, 1) : ClientRectangle,
                                                         BackgroundColor1, BackgroundColor2, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }
    }
}

namespace ElleLix.UI.CommonControls
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public enum IDEBackgroundStyle
    {
        Flat,
        SimpleGradient,
        Border
    }

    /// <summary>
    /// The IDE's label.
    /// </summary>
    public class IDELabel : Label
    {
    }

    /// <summary>
    /// The IDE's panel: flat in its first color, a gradient of its two colors, or a border in its
    /// first color.
    /// </summary>
    public class IDECustomBorderPanel : Panel
    {
        public IDEBackgroundStyle BackgroundStyle { get; set; }

        public Color BackColor1 { get; set; } = SystemColors.Control;

        public Color BackColor2 { get; set; } = SystemColors.Control;

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle.IsEmpty ? new Rectangle(0, 0, 1, 1) : ClientRectangle;
            if (BackgroundStyle == IDEBackgroundStyle.SimpleGradient)
            {
                using (Brush brush = new LinearGradientBrush(bounds, BackColor1, BackColor2, LinearGradientMode.Vertical))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            else
            {
                base.OnPaintBackground(e);
                if (BackgroundStyle == IDEBackgroundStyle.Border)
                {
                    using (Pen pen = new Pen(BackColor1))
                        e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                }
            }
        }
    }
}
