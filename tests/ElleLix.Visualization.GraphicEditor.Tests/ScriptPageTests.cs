using System.Linq;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;
using EllelixEditorFramework;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class ScriptPageTests
    {
        [TestMethod]
        public void ScriptPageRefusesAnUnclosedStringAtItsPlaceAndKeepsAValidScript()
        {
            var graphic = new aaGraphicContainer();
            var rect = new aaRectangle(10, 10, 100, 50) { Name = "FillButton" };
            rect.Animations.Add(aaAnimationType.ActionScript);
            graphic.Add(rect);
            using (var editor = new aaGraphicEditorForm(graphic))
            {
                editor.Show();
                Application.DoEvents();
                EditorHost.ClickAt(EditorHost.Descendants(editor).OfType<aaDesignerPanel>().Single(), 50, 30);
                aaScriptType trigger = default(aaScriptType);
                string refusedError = null;
                int refusedLine = 0;
                bool stayed = false;
                EditorHost.RunToEnd(
                    EditorHost.OpenAnimation(editor, animation => animation.Type == aaAnimationType.ActionScript),
                    () => { var dialog = EditorHost.AnimationDialog();
                            if (dialog == null) return false;
                            // The trigger first shown in the combo is recorded so that the stored
                            // script can be read back under the same aaScriptType after the dialog
                            // closes.
                            trigger = ((aaScript)EditorHost.Find<ComboBox>(dialog.CurrentPage, "triggerTypeComboBox").SelectedItem).ScriptType;
                            var script = EditorHost.Find<QuickEditTextEditor>(dialog.CurrentPage, "scriptsRichEditControl");
                            script.Text = "Level = 10;\nLogMessage(\"Tank full);";
                            EditorHost.Find<Button>(dialog, "m_buttonOK").PerformClick();
                            // Visibility is read straight after the OK click; staying visible is
                            // how the refusal shows.
                            stayed = dialog.Visible;
                            refusedError = EditorHost.Find<Label>(dialog.CurrentPage, "scriptsStatusLabel").Text;
                            refusedLine = script.CurrentLine;
                            // The text is corrected before CloseAnimationDialog, so the close and
                            // save can go through with a valid script.
                            script.Text = "Level = 10;\nLogMessage(\"Tank full\");";
                            return EditorHost.CloseAnimationDialog(); });

                Assert.IsTrue(stayed);
                Assert.AreNotEqual(string.Empty, refusedError);
                Assert.AreEqual(2, refusedLine);
                var kept = (aaActionScript)rect.Animations[aaAnimationType.ActionScript];
                // "\r\n" is folded to "\n" so the comparison holds whichever line break the stored
                // text uses.
                Assert.AreEqual("Level = 10;\nLogMessage(\"Tank full\");", kept[trigger].ScriptText.Replace("\r\n", "\n"));
            }
        }

        [TestMethod]
        public void ScriptPageKeepsTheEditedDataTimeoutOfADelayedScript()
        {
            var graphic = new aaGraphicContainer();
            var rect = new aaRectangle(10, 10, 100, 50) { Name = "FillButton" };
            rect.Animations.Add(aaAnimationType.ActionScript);
            ((aaActionScript)rect.Animations[aaAnimationType.ActionScript]).SetScriptText(aaScriptType.MouseDown, "Level = 10;", 0, 500, null);
            graphic.Add(rect);
            using (var editor = new aaGraphicEditorForm(graphic))
            {
                editor.Show();
                Application.DoEvents();
                EditorHost.ClickAt(EditorHost.Descendants(editor).OfType<aaDesignerPanel>().Single(), 50, 30);
                EditorHost.RunToEnd(
                    EditorHost.OpenAnimation(editor, animation => animation.Type == aaAnimationType.ActionScript),
                    () => { var dialog = EditorHost.AnimationDialog();
                            if (dialog == null) return false;
                            // Text typed into the box named triggerPeriodTextBox is expected to
                            // come back as DataTimeout, not as TriggerPeriod.
                            EditorHost.Find<TextBox>(dialog.CurrentPage, "triggerPeriodTextBox").Text = "800";
                            return EditorHost.CloseAnimationDialog(); });

                var kept = ((aaActionScript)rect.Animations[aaAnimationType.ActionScript])[aaScriptType.MouseDown];
                Assert.AreEqual(800, kept.DataTimeout);
                Assert.AreEqual(0, kept.TriggerPeriod);
            }
        }
    }
}
