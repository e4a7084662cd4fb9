/*
 * Checks that an attribute picked in the galaxy browser reaches whatever asked for it: once
 * through the graphic editor's animation dialog, and once through an attribute edit on its own.
 * Both tests use the browser built by Services and script the user with EditorHost.RunToEnd. A
 * click that opens a modal window goes through BeginInvoke, so that the step returns and the later
 * steps can run inside that window's message loop.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ElleLix.Core;
using ElleLix.IDE.GalaxyBrowser.Common;
using ElleLix.IDE.GalaxyBrowser.Public;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;
using GalaxyProxy;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class GalaxyBrowserTests
    {
        // The IDE's part: its galaxy browser over the galaxy proxy's repository.
        internal static GalaxyServices Services()
        {
            // Each object has one double configuration attribute. PickAttribute looks nodes up by
            // tagname and then by attribute, so the tree must have keys Tank1/Level and
            // Pump1/Speed.
            var galaxy = new GalaxyProxy.GalaxyRepository();
            galaxy.AddObject("Tank1", "Area1.Tank1", null).AddAttribute("Level", 0.0, MxDataType.MxDouble, MxAttributeCategory.Cfg);
            galaxy.AddObject("Pump1", "Area1.Pump1", null).AddAttribute("Speed", 0.0, MxDataType.MxDouble, MxAttributeCategory.Cfg);
            var services = new GalaxyServices();
            services.Add(typeof(IGalaxyBrowser), new ElleLix.IDE.GalaxyBrowser.Public.GalaxyBrowser(galaxy));
            return services;
        }

        [TestMethod]
        public void AttributePickedInTheGalaxyBrowserLandsInTheExpression()
        {
            var graphic = new aaGraphicContainer();
            var rect = new aaRectangle(10, 10, 100, 50) { Name = "Tank1Level" };
            rect.Animations.Add(aaAnimationType.Visibility);
            graphic.Add(rect);
            using (var editor = new aaGraphicEditorForm(graphic) { Services = Services() })
            {
                editor.Show();
                Application.DoEvents();
                // The click at (50, 30) falls inside the rectangle, as a user's click on it would.
                EditorHost.ClickAt(EditorHost.Descendants(editor).OfType<aaDesignerPanel>().Single(), 50, 30);
                string pages = null, expression = null;
                EditorHost.RunToEnd(
                    // The user double-clicks the animation in the side bar.
                    EditorHost.OpenAnimation(editor, animation => true),
                    () => { var dialog = EditorHost.AnimationDialog();
                            // AnimationDialog stays null until a page shows and no browser covers
                            // it, so this step waits for both.
                            if (dialog == null) return false;
                            var browse = EditorHost.Find<Button>(EditorHost.Find<aaExpressionEdit>(dialog.CurrentPage, "m_expressionEdit"), "m_browserButton");
                            // Called directly, the click would not return until the modal browser
                            // closed, so this step would never leave the queue while the browser
                            // waited for PickAttribute.
                            dialog.BeginInvoke((Action)(() => browse.PerformClick()));
                            return true; },
                    EditorHost.PickAttribute("Tank1", "Level", browser =>
                        pages = string.Join("|", EditorHost.Find<TabControl>(browser, "m_tabs").TabPages.Cast<TabPage>().Select(p => p.Controls[0].GetType().Name))),
                    () => { var dialog = EditorHost.AnimationDialog();
                            // This is null again while the browser is still visible, so the text
                            // is read only after the browser has closed.
                            if (dialog == null) return false;
                            expression = EditorHost.ExpressionBox(dialog.CurrentPage, "m_expressionEdit").Text;
                            return EditorHost.CloseAnimationDialog(); });

                // The browser offered its attributes page and the editor's elements page.
                Assert.AreEqual("TreeView|aaElementBrowserControl", pages);
                // The pick shows as tagname.attribute, first in the expression box and then, after
                // OK, in the rectangle's Visibility animation.
                Assert.AreEqual("Tank1.Level", expression);
                Assert.AreEqual("Tank1.Level", ((aaVisibilityAnimation)rect.Animations[aaAnimationType.Visibility]).Expression.ExpressionString);
            }
        }

        [TestMethod]
        public void AttributeEditBrowsesTheGalaxyAndTakesTheAttributePicked()
        {
            var edit = new aaAttributeEdit();
            edit.Initialize((IGalaxyBrowser)Services()[typeof(IGalaxyBrowser)]);
            string changed = null;
            edit.AttributeChanged += (sender, e) => changed = e.Attribute;
            using (var form = new Form())
            {
                form.Controls.Add(edit);
                form.Show();
                bool returned = false;
                var pick = EditorHost.PickAttribute("Pump1", "Speed");
                EditorHost.RunToEnd(
                    // The user clicks the edit's browse button, then picks in the browser once it shows.
                    () => { form.BeginInvoke((Action)(() => { EditorHost.Find<Button>(edit, "m_showGalaxyBrowserButton").PerformClick(); returned = true; }));
                            return true; },
                    () => returned || pick(),
                    () => returned);
            }
            Assert.AreEqual("Pump1.Speed", edit.Text);
            Assert.AreEqual("Pump1.Speed", changed);
        }
    }
}
