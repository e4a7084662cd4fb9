/*
 * Drives the container script editor on a symbol named Tank that holds one rectangle. The test
 * shows the editor form and opens the script dialog from its menu. It writes the first predefined
 * script, adds a named script with a label, trigger expression and text, and presses OK. It then
 * checks that the symbol holds both scripts and is marked modified.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicEditor.ContainerScript;
using ElleLix.Visualization.GraphicLibrary;
using EllelixEditorFramework;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class ContainerScriptEditorTests
    {
        [TestMethod]
        public void ScriptEditorKeepsAPredefinedScriptAndANewNamedScriptOfTheSymbol()
        {
            var graphic = new aaSymbolDisplayContainerBase { Name = "Tank" };
            graphic.Add(new aaRectangle(10, 10, 100, 50) { Name = "Body" });
            using (var editor = new aaGraphicEditorForm(graphic))
            {
                editor.Show();
                // DoEvents lets the shown form handle its pending messages before the steps start.
                Application.DoEvents();
                EditorHost.RunToEnd(
                    () => { editor.BeginInvoke((Action)(() => EditorHost.MenuItem(editor, "ScriptEditor").PerformClick())); return true; },
                    () => { var dialog = Application.OpenForms.OfType<aaContainerScriptEditor>().FirstOrDefault(f => f.Visible);
                            if (dialog == null) return false;
                            // The predefined scripts are shown first: the user writes the one shown.
                            var predefined = EditorHost.Find<aaScriptControl>(dialog, "m_PredefinedScriptControl");
                            // Index 0 of the trigger list is the trigger that the assert below
                            // reads back as Startup.
                            EditorHost.Find<ComboBox>(predefined, "triggerTypeComboBox").SelectedIndex = 0;
                            EditorHost.Find<QuickEditTextEditor>(predefined, "scriptsRichEditControl").Text = "Level = 0;";
                            // ... adds a named script, names it and writes it.
                            EditorHost.Click(EditorHost.Find<Control>(dialog, "m_buttonAdd"));
                            var list = EditorHost.Find<ListView>(dialog, "m_listviewScripts");
                            // The add button is expected to leave the new item selected.
                            ListViewItem added = list.SelectedItems[0];
                            var named = new LabelEditEventArgs(added.Index, "FillTank");
                            // OnAfterLabelEdit is protected, so it is called through reflection,
                            // as if the user had finished typing a label; a handler can set
                            // CancelEdit to reject the name.
                            typeof(ListView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { named });
                            // Calling OnAfterLabelEdit directly only raises the event, so the item
                            // text is set here, and only when the edit was not cancelled.
                            if (!named.CancelEdit)
                                added.Text = named.Label;
                            var namedEditor = EditorHost.Find<aaNamedScriptEditorControl>(dialog, "m_aaNamedScriptEditorControl");
                            EditorHost.ExpressionBox(namedEditor, "m_expressionEdit").Text = "Level > 90";
                            EditorHost.Find<QuickEditTextEditor>(namedEditor, "m_scriptText").Text = "Valve = 0;";
                            EditorHost.Find<Button>(dialog, "m_buttonOK").PerformClick();
                            return true; });

                Assert.AreEqual("Level = 0;", ((aaScript)graphic.Scripts[aaScriptType.Startup]).ScriptText);
                // Single throws unless the symbol holds exactly one named script, the one just
                // added.
                var fill = graphic.NamedScripts.Values.Cast<aaNamedScript>().Single();
                Assert.AreEqual("FillTank", fill.Name);
                Assert.AreEqual("Level > 90", fill.Expression.ExpressionString);
                Assert.AreEqual("Valve = 0;", fill.Script.ScriptText);
                // The new script is the symbol's own, not released with the dialog.
                Assert.AreEqual(1, fill.Expression.ReferenceDataList.Count);
                // The dialog's changes must also mark the symbol as modified.
                Assert.IsTrue(graphic.IsModified);
            }
        }
    }
}
