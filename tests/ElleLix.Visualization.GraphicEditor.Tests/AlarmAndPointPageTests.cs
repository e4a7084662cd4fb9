/*
 * Tests two animation editor pages inside an editor host. InEditor places the element in a
 * container and builds a host for it. EditorHost.Open shows a page for an animation and host and
 * is disposed when the test ends. The alarm page derives its standard references from the object
 * expression and switches to custom references on request. The point page lists an X row and a Y
 * row for each point, and SaveData writes the edited cell back to the matching point expression.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class AlarmAndPointPageTests
    {
        /// <summary>
        /// The element joins a container before the host takes it, so it has a parent graphic as it
        /// would in the editor.
        /// </summary>
        private static EditorHost.Host InEditor(aaGraphicElement element)
        {
            var graphic = new aaGraphicContainer();
            graphic.Add(element);
            return new EditorHost.Host { GraphicElement = element };
        }

        [TestMethod]
        public void AlarmPageFillsTheStandardReferencesAndSavesCustomOnes()
        {
            var host = InEditor(new aaRectangle(10, 10, 100, 50));
            var animation = (aaAlarmAnimation)host.GraphicElement.Animations.Add(aaAnimationType.AlarmBorder);
            animation.Attribute.ExpressionString = "Tank1";
            var page = new aaAlarmPage();
            using (EditorHost.Open(page, animation, host))
            {
                // Standard references follow from the object; only the object can be edited.
                Assert.AreEqual("Tank1", EditorHost.ExpressionBox(page, "m_expressionEdit").Text);
                // A standard reference is the object expression plus a fixed suffix; for example,
                // "Tank1" gives "Tank1.AlarmMostUrgentAcked".
                Assert.AreEqual("Tank1.AlarmMostUrgentAcked", EditorHost.ExpressionBox(page, "m_AckedExpressionEdit").Text);
                Assert.IsFalse(EditorHost.Find<aaExpressionEdit>(page, "m_AlarmExpressionEdit").Enabled);

                EditorHost.ExpressionBox(page, "m_expressionEdit").Text = "Tank2";
                // Editing the object updates the derived boxes at once.
                Assert.AreEqual("Tank2.AlarmMostUrgentSeverity", EditorHost.ExpressionBox(page, "m_SeverityExpressionEdit").Text);

                // Choosing custom references unchecks the standard option and enables the alarm
                // box.
                EditorHost.Find<RadioButton>(page, "rbCustomReferences").PerformClick();
                Assert.IsTrue(EditorHost.Find<aaExpressionEdit>(page, "m_AlarmExpressionEdit").Enabled);
                Assert.IsFalse(EditorHost.Find<RadioButton>(page, "rbStdReferences").Checked);
                EditorHost.ExpressionBox(page, "m_AlarmExpressionEdit").Text = "Tank2.HiHi.InAlarm";
                page.SaveData();

                // After saving custom references, RestrictInputValues is false.
                Assert.IsFalse(animation.RestrictInputValues);
                Assert.AreEqual("Tank2", animation.Attribute.ExpressionString);
                Assert.AreEqual("Tank2.HiHi.InAlarm", animation.AlarmMessage.ExpressionString);
                // The mode reference was not edited, so it keeps the form derived from the new
                // object.
                Assert.AreEqual("Tank2.AlarmMostUrgentMode", animation.ModeMessage.ExpressionString);
            }
        }

        [TestMethod]
        public void PointPageListsXAndYOfEachPointAndSavesTheOneEdited()
        {
            var line = new aaPolyShape(aaGraphicElementType.PolyLine, new[] { new PointF(10, 10), new PointF(60, 40), new PointF(110, 10) });
            var host = InEditor(line);
            var animation = (aaPointAnimation)line.Animations.Add(aaAnimationType.PointAnimation);
            // Point expressions alternate X and Y for each point, so index 5 is point 2's Y and
            // index 2 is point 1's X.
            animation.PointExpressions[5].ExpressionString = "Tank.Y";
            var page = new aaPointPage();
            using (var form = EditorHost.Open(page, animation, host))
            {
                var grid = EditorHost.Descendants(page).OfType<aaCustomDataGrid>().Single();
                var rows = ((System.Collections.IList)grid.DataSource).Cast<aaPointGridItem>().ToList();
                // Three points give six rows, in the same X-then-Y order as PointExpressions.
                Assert.AreEqual("Point 0 X|Point 0 Y|Point 1 X|Point 1 Y|Point 2 X|Point 2 Y", string.Join("|", rows.Select(r => r.TextDisplay)));
                Assert.AreEqual("Tank.Y", rows[5].ExpressionString);

                // The user types into the expression cell of point 1's X, then moves on.
                grid.Focus();
                // DataGridCell takes row then column: row 2 is point 1's X, and column 1 is the
                // expression cell.
                grid.CurrentCell = new DataGridCell(2, 1);
                Application.DoEvents();
                // Entering the cell shows an inline expression editor, the only visible one in the
                // grid.
                var box = EditorHost.Descendants(grid).OfType<aaExpressionEdit>().Single(b => b.Visible);
                box.InlineTextBox.Text = "Tank.X";
                // Moving focus back to the grid ends the edit, so the typed text reaches the row
                // before SaveData reads it.
                grid.Focus();
                Application.DoEvents();
                page.SaveData();

                Assert.AreEqual("Tank.X", animation.PointExpressions[2].ExpressionString);
                Assert.AreEqual("Tank.Y", animation.PointExpressions[5].ExpressionString);
                // A point that was not touched saves as empty text.
                Assert.AreEqual("", animation.PointExpressions[0].ExpressionString);
            }
        }
    }
}
