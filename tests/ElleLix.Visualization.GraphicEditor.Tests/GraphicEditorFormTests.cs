/*
 * Opens the graphic editor form on small graphics and checks what the user sees and what the
 * element keeps. One test loads a symbol definition from a file, draws the design surface into a
 * bitmap to probe pixels, then clicks to check the selection and the animation list. The other
 * test adds a Visibility animation through the side bar's drop-down, its editor dialog and OK, and
 * then undoes it. Dialogs are driven by a queue of steps that return false until their window is
 * visible. A message loop is pumped until the last step sets the done flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class GraphicEditorFormTests
    {
        // The example repository's symbol, as the IDE hands it to the editor.
        internal static aaGraphicContainer LoadTank()
        {
            // The file is read from the test's working directory; the definition is loaded into an
            // empty container named Tank.
            var graphic = new aaGraphicContainer { Name = "Tank" };
            using (var definition = File.OpenRead("Tank.aaDisp"))
                aaEmbeddedSymbol.LoadDefinition(graphic, definition, null);
            return graphic;
        }

        [TestMethod]
        public void EditorShowsTheSymbolsElementsAndAClickSelectsOne()
        {
            var graphic = LoadTank();
            using (var editor = new aaGraphicEditorForm(graphic))
            {
                editor.Show();
                Application.DoEvents();
                var designer = EditorHost.Descendants(editor).OfType<aaDesignerPanel>().Single();
                using (var picture = new Bitmap(designer.Width, designer.Height))
                {
                    // Renders the panel alone, so the probed pixels are in the panel's own
                    // coordinates, the same ones ClickAt uses.
                    designer.DrawToBitmap(picture, new Rectangle(Point.Empty, designer.Size));
                    // The outlines of the tank, the level and the label; white inside and beside them.
                    Assert.AreEqual(Color.Black.ToArgb(), picture.GetPixel(20, 100).ToArgb());
                    Assert.AreEqual(Color.Black.ToArgb(), picture.GetPixel(170, 80).ToArgb());
                    Assert.AreEqual(Color.Black.ToArgb(), picture.GetPixel(100, 190).ToArgb());
                    Assert.AreEqual(Color.White.ToArgb(), picture.GetPixel(80, 100).ToArgb());
                    Assert.AreEqual(Color.White.ToArgb(), picture.GetPixel(155, 100).ToArgb());
                }

                var selection = (ISelectionService)editor.ServiceProvider.GetService(typeof(ISelectionService));
                // Clicks at panel coordinates; (200, 80) falls on the level element, and the
                // result is read back through the editor's ISelectionService.
                EditorHost.ClickAt(designer, 200, 80);
                Assert.AreEqual("Tank1Level", ((aaGraphicElement)selection.PrimarySelection).Name);
                var list = EditorHost.Find<aaAnimationListView>(editor, "m_animationListView");
                // The animation list follows the selection and shows the level's single Visibility
                // animation.
                Assert.AreEqual("Visibility", string.Join("|", list.Items.Cast<ListViewItem>().Select(i => i.Text)));

                // Empty canvas selects the graphic itself.
                EditorHost.ClickAt(designer, 400, 300);
                Assert.AreSame(graphic, selection.PrimarySelection);
            }
        }

        [TestMethod]
        public void AnimationAddedThroughTheSideBarIsConfiguredAndKeptByTheElement()
        {
            var graphic = new aaGraphicContainer();
            var rect = new aaRectangle(10, 10, 100, 50) { Name = "Tank1Level" };
            graphic.Add(rect);
            using (var editor = new aaGraphicEditorForm(graphic))
            {
                editor.Show();
                Application.DoEvents();
                // (50, 30) lies inside the rectangle placed at 10,10, so it is selected before the
                // side bar is used.
                EditorHost.ClickAt(EditorHost.Descendants(editor).OfType<aaDesignerPanel>().Single(), 50, 30);

                var sideBar = EditorHost.Descendants(editor).OfType<AnimationManagerSiderBarControl2>().Single();
                var list = EditorHost.Find<aaAnimationListView>(sideBar, "m_animationListView");
                var toolStrip = EditorHost.Find<ToolStrip>(sideBar, "m_toolStrip");
                string dialogList = null;
                bool done = false;
                // Steps run in order: open the add drop-down, pick Visibility, then fill in the
                // dialog's expression and press OK; clicks that open windows are posted with
                // BeginInvoke so the step returns at once.
                var steps = new Queue<Func<bool>>(new Func<bool>[]
                {
                    () => { editor.BeginInvoke((Action)(() => toolStrip.Items["m_listViewDropDownButton"].PerformClick())); return true; },
                    () => { var menu = Application.OpenForms.OfType<aaAddAnimationDropDown>().FirstOrDefault(f => f.Visible);
                            if (menu == null) return false;
                            var item = (aaAddAnimationMenuItem)menu.Controls.Find("m_visibilityLabel", true).Single();
                            editor.BeginInvoke((Action)(() => item.PerformClick())); return true; },
                    () => { var dialog = Application.OpenForms.OfType<aaAnimationEditorDialog>().FirstOrDefault(f => f.Visible);
                            // Waits for CurrentPage too, because the expression box is looked up
                            // on that page.
                            if (dialog == null || dialog.CurrentPage == null) return false;
                            dialogList = string.Join("|", EditorHost.Find<aaAnimationListView>(dialog, "m_animationListView").Items.Cast<ListViewItem>().Select(i => i.Text));
                            EditorHost.ExpressionBox(dialog.CurrentPage, "m_expressionEdit").Text = "Tank1.Level > 50";
                            EditorHost.Find<Button>(dialog, "m_buttonOK").PerformClick();
                            return true; },
                    () => done = true,
                });
                EditorHost.Run(steps);
                while (!done)
                    Application.DoEvents();

                // The editor's dialog showed the new animation; OK gave it to the element.
                Assert.AreEqual("Visibility", dialogList);
                // Animations is indexed by animation type; the entry is cast to the Visibility
                // type to read back the expression that OK stored.
                var visibility = (aaVisibilityAnimation)rect.Animations[aaAnimationType.Visibility];
                Assert.AreEqual("Tank1.Level > 50", visibility.Expression.ExpressionString);
                // The change made through the dialog marks the graphic as modified.
                Assert.IsTrue(graphic.IsModified);
                Assert.AreEqual("Visibility", string.Join("|", list.Items.Cast<ListViewItem>().Select(i => i.Text)));

                // One step to undo takes it off again.
                Assert.IsTrue(graphic.UndoManager.Undo());
                Assert.IsNull(rect.Animations[aaAnimationType.Visibility]);
            }
        }
    }
}
