using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryInternal;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    // The editor host's side of the animation pages: the element edited, its tooltip, compiler and
    // galaxy browser settings, the calls back, and what the host does to open a page.
    internal static class EditorHost
    {
        internal class Host : IAnimationEditor
        {
            public aaGraphicElement GraphicElement { get; set; }
            public bool IsReadOnly => false;
            public ToolTip ToolTip { get; } = new ToolTip();
            public aaExpressionClientScriptCompiler Compiler { get; } = new aaExpressionClientScriptCompiler();
            public IaaServices Services => null;
            public aaGalaxyBrowserInitialization GalaxyBrowserInit { get; } = new aaGalaxyBrowserInitialization();
            public void ErrorStateChanged(bool recompile) { }
            public void ValidateCurrentAnimation() { }
            public void UpdateAnimationDescription() { }
        }

        // Initialize, load and show the page on the animation.
        internal static Form Open(aaAnimationPage page, aaAnimation animation, Host host)
        {
            var form = new Form { Size = new Size(700, 560) };
            page.Dock = DockStyle.Fill;
            form.Controls.Add(page);
            page.Initialize(host, animation);
            page.LoadData();
            page.LoadGraphicElementData(host.GraphicElement);
            form.Show();
            Application.DoEvents();
            return form;
        }

        internal static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        internal static IEnumerable<Control> Descendants(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        internal static TextBox ExpressionBox(Control parent, string edit) => Find<aaExpressionEdit>(parent, edit).InlineTextBox;

        // The user's part: each step runs once the window it needs is up (a step returns false to be
        // tried again); a step that opens a modal window does so through BeginInvoke.
        internal static void Run(Queue<Func<bool>> steps)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (steps.Count == 0) { timer.Stop(); return; }
                if (steps.Peek()()) steps.Dequeue();
            };
            timer.Start();
        }

        // The item of the editor's menu that runs the command of the given name.
        internal static ToolStripMenuItem MenuItem(Form editor, string command) =>
            Find<MenuStrip>(editor, "m_menu").Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>())
                .OfType<ToolStripMenuItem>().Single(i => i.Name == command);

        // A mouse click at a point of the control, as the user makes it.
        internal static void ClickAt(Control control, int x, int y)
        {
            var args = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
            Application.DoEvents();
        }

        internal static void DoubleClick(Control control) =>
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });

        // A click as the user makes it (a check box has no PerformClick).
        internal static void Click(Control control) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
    }
}
