// Stand-in for the IDE, which is not part of this repository: its script function browser and the browser support it offers a script editor.
namespace ElleLix.IDE
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ElleLix.Configuration;

    /// <summary>
    /// Lists the functions a script can call; OK hands out the one picked as a call to put in the
    /// script. The stand-in knows only the functions that show and hide graphics.
    /// </summary>
    public class ScriptFunctionBrowserDlg : Form
    {
        private static readonly string[] s_functions = { "ShowGraphic(GraphicInfo)", "HideGraphic(Identity)", "HideSelf()" };
        private readonly ListBox m_functions = new ListBox { Name = "m_functions", Dock = DockStyle.Fill };

        public ScriptFunctionBrowserDlg()
            : this(null)
        {
        }

        public ScriptFunctionBrowserDlg(IGalaxyConfiguration configuration)
        {
            Text = "Script Functions";
            ClientSize = new Size(320, 240);
            StartPosition = FormStartPosition.CenterParent;
            m_functions.Items.AddRange(s_functions);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Name = "m_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Name = "m_ok", Text = "OK" };
            ok.Click += (sender, e) =>
            {
                FunctionString = m_functions.SelectedItem as string;
                DialogResult = DialogResult.OK;
            };
            m_functions.DoubleClick += (sender, e) => ok.PerformClick();
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(m_functions);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The call picked, or null.</summary>
        public string FunctionString { get; private set; }
    }
}

namespace ElleLix.GalaxyBrowser
{
    /// <summary>
    /// The IDE's browsing help a script editor's reference manager is given; the stand-in IDE
    /// offers none (the editor browses through its galaxy browser).
    /// </summary>
    public interface IBrowserSupport
    {
    }
}
