/*
 * Drives the custom properties dialog opened from the editor's menu and checks that what is
 * entered there ends up in the graphic's attribute manager. InDialog posts the menu click through
 * BeginInvoke so the dialog's modal loop does not block the step. Its next step then waits for the
 * visible dialog, runs the test's action and presses OK. AddProperty presses Add and names the
 * newly selected row by raising the list's label-edit event, so the dialog's own handler sees the
 * name. The two tests set a plain integer property and a history summary property, then read the
 * result back from the graphic after OK.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElleLix.Visualization.CommonControls;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class CustomPropertiesDialogTests
    {
        // The user adds a property to the dialog's list and names it (the list takes the name as
        // the label edit does).
        private static ListView AddProperty(Form dialog, string name)
        {
            // The Add button leaves the new item selected, and SelectedItems[0] relies on that.
            EditorHost.Click(EditorHost.Find<Control>(dialog, "m_buttonAdd"));
            var list = EditorHost.Find<ListView>(dialog, "m_listviewAttributes");
            ListViewItem added = list.SelectedItems[0];
            var named = new LabelEditEventArgs(added.Index, name);
            // OnAfterLabelEdit is protected, so reflection raises AfterLabelEdit with the new name
            // and the dialog's handler can check or cancel it.
            typeof(ListView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { named });
            // If a handler cancels the edit, the item keeps its earlier text.
            if (!named.CancelEdit)
                added.Text = named.Label;
            return list;
        }

        // The editor's Edit menu opens the dialog; the step runs once it is up.
        private static void InDialog(aaGraphicEditorForm editor, Action<Form> step)
        {
            EditorHost.RunToEnd(
                () => { editor.BeginInvoke((Action)(() => EditorHost.MenuItem(editor, "CustomPropertiesEditor").PerformClick())); return true; },
                () => { var dialog = Application.OpenForms.OfType<aaCustomPropertiesDialog>().FirstOrDefault(f => f.Visible);
                        // Returning false makes the timer retry on its next tick until the dialog
                        // is visible.
                        if (dialog == null) return false;
                        step(dialog);
                        // OK is pressed only after the step has run, so the graphic's attributes
                        // are read after the dialog has applied them.
                        EditorHost.Find<Button>(dialog, "m_buttonOK").PerformClick();
                        return true; });
        }

        [TestMethod]
        public void CustomPropertyAddedInTheDialogIsKeptByTheGraphic()
        {
            var graphic = new aaGraphicContainer { Name = "Tank" };
            graphic.Add(new aaRectangle(10, 10, 100, 50) { Name = "Body" });
            using (var editor = new aaGraphicEditorForm(graphic))
            {
                editor.Show();
                Application.DoEvents();
                string listed = null;
                InDialog(editor, dialog =>
                {
                    var list = AddProperty(dialog, "TankLevel");
                    // ... gives it a type and a value, and leaves the value.
                    EditorHost.Find<ComboBox>(dialog, "m_comboValueDataType").SelectedValue = CustomPropertyTypes.Integer;
                    var value = EditorHost.Find<aaGenericExpressionEdit>(dialog, "m_expressionControl").InlineTextBox;
                    value.Text = "75";
                    // Setting Text raises no Leave event. Raising OnLeave through reflection
                    // stands in for the user moving focus out of the box, and the list is read
                    // after that.
                    typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(value, new object[] { EventArgs.Empty });
                    // Each row becomes name=value from its first two columns, so one property
                    // gives "TankLevel=75".
                    listed = string.Join("|", list.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text));
                });

                Assert.AreEqual("TankLevel=75", listed);
                // The attribute manager is indexed by property name.
                aaGraphicAttribute level = graphic.GraphicAttributeMgr["TankLevel"];
                Assert.IsNotNull(level);
                Assert.AreEqual(aaDataType.Integer, level.DataType);
                Assert.AreEqual("75", level.Value);
                // Adding the property through the dialog must mark the graphic modified.
                Assert.IsTrue(graphic.IsModified);
            }
        }

        [TestMethod]
        public void HistorySummaryPropertyKeepsItsReferenceStatisticAndDuration()
        {
            var graphic = new aaGraphicContainer { Name = "Tank" };
            graphic.Add(new aaRectangle(10, 10, 100, 50) { Name = "Body" });
            using (var editor = new aaGraphicEditorForm(graphic))
            {
                editor.Show();
                Application.DoEvents();
                InDialog(editor, dialog =>
                {
                    AddProperty(dialog, "LevelAverage");
                    EditorHost.Find<ComboBox>(dialog, "m_comboValueDataType").SelectedValue = CustomPropertyTypes.HistorySummary;
                    // Find throws unless exactly one control in the dialog has this name.
                    var summary = EditorHost.Find<aaHistorySummaryEditControl>(dialog, "aaHistorySummaryEditControl");
                    EditorHost.Find<aaGenericExpressionEdit>(summary, "expressionEditReference").InlineTextBox.Text = "Tank1.Level";
                    EditorHost.Find<ComboBox>(summary, "comboBoxStatistics").SelectedValue = aaHistoryStatProxy.Average;
                    EditorHost.Find<aaGenericExpressionEdit>(summary, "expressionEditDuration").InlineTextBox.Text = "10";
                });

                // The `as` cast gives null for any other attribute kind, so the next assert also
                // checks that the property became a history summary.
                var average = graphic.GraphicAttributeMgr["LevelAverage"] as aaHistorySummaryGraphicAttribute;
                Assert.IsNotNull(average);
                Assert.AreEqual("Tank1.Level", average.ReferenceTag.ExpressionString);
                Assert.AreEqual(aaHistoryStatProxy.Average, average.HistoryStat);
                Assert.AreEqual("10", average.Duration.ExpressionString);
            }
        }
    }
}
