using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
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

        // Runs the steps and waits for the last one.
        internal static void RunToEnd(params Func<bool>[] steps)
        {
            bool done = false;
            Run(new Queue<Func<bool>>(steps.Concat(new Func<bool>[] { () => done = true })));
            while (!done)
                Application.DoEvents();
        }

        // The step of the user double-clicking an animation in the editor's side bar.
        internal static Func<bool> OpenAnimation(Form editor, Func<aaAnimation, bool> which) => () =>
        {
            var list = Find<aaAnimationListView>(editor, "m_animationListView");
            list.Items.Cast<ListViewItem>().First(i => which((aaAnimation)i.Tag)).Selected = true;
            editor.BeginInvoke((Action)(() => DoubleClick(list)));
            return true;
        };

        // The animation dialog once it shows a page, and alone (no galaxy browser over it).
        internal static aaAnimationEditorDialog AnimationDialog()
        {
            var dialog = Application.OpenForms.OfType<aaAnimationEditorDialog>().FirstOrDefault(f => f.Visible);
            bool browsing = Application.OpenForms.OfType<ElleLix.IDE.GalaxyBrowser.Public.GalaxyBrowserDialog>().Any(f => f.Visible);
            return dialog == null || dialog.CurrentPage == null || browsing ? null : dialog;
        }

        // The step of the user picking an object's attribute in the galaxy browser.
        internal static Func<bool> PickAttribute(string tagname, string attribute, Action<Form> look = null) => () =>
        {
            var browser = Application.OpenForms.OfType<ElleLix.IDE.GalaxyBrowser.Public.GalaxyBrowserDialog>().FirstOrDefault(f => f.Visible);
            if (browser == null)
                return false;
            look?.Invoke(browser);
            var tree = Find<TreeView>(browser, "m_attributeTree");
            tree.SelectedNode = tree.Nodes[tagname].Nodes[attribute];
            Find<Button>(browser, "m_ok").PerformClick();
            return true;
        };

        // The step of the user pressing the animation dialog's OK.
        internal static bool CloseAnimationDialog()
        {
            var dialog = AnimationDialog();
            if (dialog == null)
                return false;
            Find<Button>(dialog, "m_buttonOK").PerformClick();
            return true;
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

        // A copy of the tests' repository (symbol Boiler).
        internal static string BoilerRepository()
        {
            string folder = Path.Combine(Path.GetTempPath(), "Boiler" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles("BoilerRepository"))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            return folder;
        }

        // The host example (the IDE's part) opens the repository's symbol in the editor; the user's
        // steps run in the editor once it shows (as in Run; a step fails after 10 s of waiting), and
        // the windows are closed after the last step or a failed one.
        internal static void RunExample(string repository, string symbol, params Func<aaGraphicEditorForm, bool>[] steps)
        {
            var queue = new Queue<Func<aaGraphicEditorForm, bool>>(steps);
            Exception failure = null;
            var timer = new Timer { Interval = 50 };
            aaGraphicEditorForm editor = null;
            int tries = 0;
            timer.Tick += (s, e) =>
            {
                editor = editor ?? Application.OpenForms.OfType<aaGraphicEditorForm>().FirstOrDefault(f => f.Visible);
                if (editor == null)
                    return;
                if (queue.Count == 0)
                {
                    // The windows close one a tick after the last step, the last opened first, so
                    // that a modal one has ended before the editor closes.
                    Form last = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible) ?? editor;
                    last.Close();
                    if (last == editor)
                        timer.Stop();
                    return;
                }
                try
                {
                    if (queue.Peek()(editor))
                    {
                        queue.Dequeue();
                        tries = 0;
                    }
                    else if (++tries == 200)
                        throw new TimeoutException("Step " + (steps.Length - queue.Count + 1) + " waited 10 s in vain.");
                }
                catch (Exception ex)
                {
                    failure = ex;
                    queue.Clear();
                }
            };
            timer.Start();
            GraphicEditorHostExample.Program.Main(new[] { repository, symbol });
            timer.Dispose();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        // The row of the editor's property grid at the path of labels ("FillColor/Color1"), each
        // opened on the way, selected.
        internal static GridItem GridRow(Form editor, string path)
        {
            var grid = Descendants(editor).OfType<PropertyGrid>().Single();
            GridItem row = grid.SelectedGridItem;
            while (row.Parent != null)
                row = row.Parent;
            foreach (string label in path.Split('/'))
            {
                row = row.GridItems.Cast<GridItem>().SelectMany(i => i.GridItemType == GridItemType.Category ? i.GridItems.Cast<GridItem>() : new[] { i })
                    .Single(i => i.Label == label);
                row.Expanded = true;
            }
            row.Select();
            return row;
        }

        // The user types the text in the grid's row and presses Enter: what the grid refuses it
        // with, or null.
        internal static string TypeInRow(GridItem row, string text)
        {
            var args = new object[] { text, null };
            row.GetType().GetMethod("SetValue", new[] { typeof(object), typeof(string).MakeByRefType() }).Invoke(row, args);
            return (string)args[1];
        }

        // The user clicks the button of the grid's row: its editor shows (a dialog or a list).
        internal static void OpenRowEditor(Form editor, GridItem row)
        {
            var view = Descendants(editor).OfType<PropertyGrid>().SelectMany(Descendants).OfType<IWindowsFormsEditorService>().Single();
            editor.BeginInvoke((Action)(() => row.GetType().GetMethod("EditValue").Invoke(row, new object[] { view })));
        }

        internal static void DoubleClick(Control control) =>
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });

        // A click as the user makes it (a check box has no PerformClick).
        internal static void Click(Control control) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
    }
}
