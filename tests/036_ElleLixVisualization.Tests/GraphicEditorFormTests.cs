using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class GraphicEditorFormTests
    {
        [TestMethod]
        public void AnimationAddedThroughTheSideBarIsConfiguredAndKeptByTheElement()
        {
            var graphic = new aaGraphicContainer();
            var rect = new aaRectangle(10, 10, 100, 50) { Name = "Tank1Level" };
            graphic.Add(rect);
            using (var editor = new aaGraphicEditorForm(graphic))
            {
                editor.Show();
                // The design surface's part: the user clicks the rectangle.
                ((ISelectionService)editor.ServiceProvider.GetService(typeof(ISelectionService))).SetSelectedComponents(new object[] { rect });
                Application.DoEvents();

                var sideBar = EditorHost.Descendants(editor).OfType<AnimationManagerSiderBarControl2>().Single();
                var list = EditorHost.Find<aaAnimationListView>(sideBar, "m_animationListView");
                var toolStrip = EditorHost.Find<ToolStrip>(sideBar, "m_toolStrip");
                string dialogList = null;
                bool done = false;
                var steps = new Queue<Func<bool>>(new Func<bool>[]
                {
                    () => { editor.BeginInvoke((Action)(() => toolStrip.Items["m_listViewDropDownButton"].PerformClick())); return true; },
                    () => { var menu = Application.OpenForms.OfType<aaAddAnimationDropDown>().FirstOrDefault(f => f.Visible);
                            if (menu == null) return false;
                            var item = (aaAddAnimationMenuItem)menu.Controls.Find("m_visibilityLabel", true).Single();
                            editor.BeginInvoke((Action)(() => item.PerformClick())); return true; },
                    () => { var dialog = Application.OpenForms.OfType<aaAnimationEditorDialog>().FirstOrDefault(f => f.Visible);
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
                var visibility = (aaVisibilityAnimation)rect.Animations[aaAnimationType.Visibility];
                Assert.AreEqual("Tank1.Level > 50", visibility.Expression.ExpressionString);
                Assert.IsTrue(graphic.IsModified);
                Assert.AreEqual("Visibility", string.Join("|", list.Items.Cast<ListViewItem>().Select(i => i.Text)));

                // One step to undo takes it off again.
                Assert.IsTrue(graphic.UndoManager.Undo());
                Assert.IsNull(rect.Animations[aaAnimationType.Visibility]);
            }
        }
    }
}
