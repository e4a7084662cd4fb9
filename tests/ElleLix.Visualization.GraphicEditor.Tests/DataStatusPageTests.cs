/*
 * Checks that the data status page lists an animation's existing references and appends one picked
 * in the galaxy browser. A rectangle with a one-reference data status animation is selected in the
 * editor by a click, and its animation is opened. One step reads the page's grid and posts the
 * browse button's click. PickAttribute then waits for the browser and picks Pump1.Speed.
 * CloseAnimationDialog waits until the browser has gone and presses OK. The kept animation must
 * hold both references in order.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class DataStatusPageTests
    {
        [TestMethod]
        public void DataStatusPageListsItsReferencesAndAddsOnePickedInTheBrowser()
        {
            var graphic = new aaGraphicContainer();
            var rect = new aaRectangle(10, 10, 100, 50) { Name = "Tank1Status" };
            var status = (aaDataStatusAnimation)rect.Animations.Add(aaAnimationType.DataStatus);
            // The animation starts with one known reference, so the grid's contents can be checked
            // exactly.
            status.SetExpressions(1, new[] { new aaExpression { ExpressionString = "Tank1.Level" } }, new ArrayList());
            graphic.Add(rect);
            using (var editor = new aaGraphicEditorForm(graphic) { Services = GalaxyBrowserTests.Services() })
            {
                editor.Show();
                Application.DoEvents();
                // The point (50, 30) lies within the rectangle placed at (10, 10) with size 100 by
                // 50, so the click selects it.
                EditorHost.ClickAt(EditorHost.Descendants(editor).OfType<aaDesignerPanel>().Single(), 50, 30);
                string listed = null;
                EditorHost.RunToEnd(
                    EditorHost.OpenAnimation(editor, animation => true),
                    () => { var dialog = EditorHost.AnimationDialog();
                            if (dialog == null) return false;
                            var grid = EditorHost.Find<DataGrid>(dialog.CurrentPage, "m_datagrid");
                            listed = string.Join("|", ((IList)grid.DataSource).Cast<aaExpressionEditHolder>().Select(h => h.ExpressionString));
                            var browse = EditorHost.Find<ToolStrip>(dialog.CurrentPage, "m_toolStrip").Items["m_displayAttributeBrowser"];
                            // The browser is modal, so its button click is posted with
                            // BeginInvoke; the next step waits until it is visible.
                            dialog.BeginInvoke((Action)(() => browse.PerformClick()));
                            return true; },
                    EditorHost.PickAttribute("Pump1", "Speed"),
                    EditorHost.CloseAnimationDialog);

                Assert.AreEqual("Tank1.Level", listed);
                var kept = (aaDataStatusAnimation)rect.Animations[aaAnimationType.DataStatus];
                // The picked reference is appended after the one already there.
                Assert.AreEqual("Tank1.Level|Pump1.Speed", string.Join("|", kept.Expressions.Select(e => e.ExpressionString)));
            }
        }
    }
}
