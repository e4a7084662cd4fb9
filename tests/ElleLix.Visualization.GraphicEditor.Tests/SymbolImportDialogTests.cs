/*
 * Builds a symbol import folder on disk under the temp path and checks that a symbol picked from
 * it in the import dialog ends up in the graphic as a group. Under Symbols/Valve the folder holds
 * a binary "symbol" record, an XML body with two rectangles and a bitmap; a binary folder index
 * sits in Symbols. aaAccessibilityTestData is pointed at the folder before the import menu command
 * runs. A queued step selects the first tree node and the first listed symbol and presses OK. The
 * group's name and child names are then checked, and the finally block resets the test flag and
 * deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class SymbolImportDialogTests
    {
        // A string as the symbol data file keeps it: its length in a byte, then its characters.
        private static void WriteString(BinaryWriter writer, string text)
        {
            writer.Write((byte)text.Length);
            writer.Write(Encoding.ASCII.GetBytes(text));
        }

        [TestMethod]
        public void SymbolPickedFromAnImportFolderIsAddedToTheGraphic()
        {
            // The "N" format gives 32 hex digits without hyphens, so each run works in its own
            // folder.
            string folder = Path.Combine(Path.GetTempPath(), "import" + Guid.NewGuid().ToString("N"));
            string symbolFolder = Path.Combine(folder, "Symbols", "Valve");
            Directory.CreateDirectory(symbolFolder);
            using (var writer = new BinaryWriter(File.Create(Path.Combine(symbolFolder, "symbol"))))
            {
                // Write(1) puts the int 1 down as four little-endian bytes, ahead of the four
                // length-prefixed strings.
                writer.Write(1);
                WriteString(writer, "{0}");
                WriteString(writer, "Valve");
                WriteString(writer, string.Empty);
                WriteString(writer, "ElleLix Symbols/");
            }
            // The folder tree's index: one root folder.
            using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, "Symbols", "Symbols."))))
            {
                // The index mixes four-byte ints with BinaryWriter.Write(string). That prefixes
                // its UTF-8 text with a 7-bit encoded length, unlike the one-byte ASCII form
                // written by WriteString.
                writer.Write(1);
                writer.Write(1);
                writer.Write(0);
                writer.Write(0);
                writer.Write("ElleLix Symbols");
                writer.Write(0);
            }
            File.WriteAllText(Path.Combine(symbolFolder, "symbol.xml"),
                "<Symbol Width=\"40\" Height=\"30\"><Rectangle Name=\"Body\" X=\"0\" Y=\"0\" Width=\"40\" Height=\"20\" /><Rectangle Name=\"Stem\" X=\"15\" Y=\"20\" Width=\"10\" Height=\"10\" /></Symbol>");
            // A 40 by 30 bitmap, matching the Width and Height given in the symbol XML.
            using (var picture = new Bitmap(40, 30, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                picture.Save(Path.Combine(symbolFolder, "symbol.bmp"), System.Drawing.Imaging.ImageFormat.Bmp);
            var graphic = new aaGraphicContainer();
            try
            {
                using (var editor = new aaGraphicEditorForm(graphic))
                {
                    editor.Show();
                    // The test flag and folder are set after Show and before the menu command that
                    // opens the import dialog; the finally block turns the flag off even when an
                    // assertion fails.
                    aaAccessibilityTestData.Instance.TestsRunning = true;
                    aaAccessibilityTestData.Instance.TestData = folder;
                    string listed = null;
                    bool done = false;
                    EditorHost.Run(new Queue<Func<bool>>(new Func<bool>[]
                    {
                        () => { editor.BeginInvoke((Action)(() => EditorHost.MenuItem(editor, "ImportSymbol").PerformClick())); return true; },
                        () => { var dialog = Application.OpenForms.OfType<InTouchGraphicImportDialog>().FirstOrDefault(f => f.Visible);
                                if (dialog == null) return false;
                                var tree = EditorHost.Find<TreeView>(dialog, "tvFolders");
                                tree.SelectedNode = tree.Nodes[0];
                                var list = EditorHost.Find<ListView>(dialog, "listViewGraphics");
                                // The item texts are joined with "|" so one string comparison
                                // checks both the names and their count.
                                listed = string.Join("|", list.Items.Cast<ListViewItem>().Select(i => i.Text));
                                list.Items[0].Selected = true;
                                EditorHost.Find<Button>(dialog, "btnOK").PerformClick();
                                return true; },
                        () => done = true,
                    }));
                    while (!done)
                        Application.DoEvents();

                    Assert.AreEqual("Valve", listed);
                    // The imported symbol is expected as the first element of the graphic; if it
                    // is not an aaGroup, the cast throws InvalidCastException.
                    var group = (aaGroup)graphic[0];
                    Assert.AreEqual("Valve", group.Name);
                    Assert.AreEqual("Body|Stem", string.Join("|", group.Select(e => e.Name)));
                }
            }
            finally
            {
                aaAccessibilityTestData.Instance.TestsRunning = false;
                // The recursive delete removes the symbol files and the index along with the
                // folder.
                Directory.Delete(folder, true);
            }
        }
    }
}
