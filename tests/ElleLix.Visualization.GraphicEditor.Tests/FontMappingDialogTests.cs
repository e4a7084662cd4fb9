/*
 * Drives the graphic editor end to end to check that a font mapping chosen for a label's font is
 * stored with the galaxy's configuration and shown again when the dialog reopens. The label uses a
 * font name the machine does not have. The editor gets a site whose configuration lives in a fresh
 * temp folder. A queue of steps opens the Font Mapping dialog, picks an installed font, confirms,
 * then reopens the dialog to read the rows. Each step returns false while the window it needs is
 * not yet visible and true once it has acted, and the last step sets the flag the message loop
 * waits on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElleLix.Configuration;
using ElleLix.IDE.Extensibility;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicFileDBManager.GraphicConfiguration;
using ElleLix.Visualization.GraphicLibrary;
using GalaxyProxy;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class FontMappingDialogTests
    {
        // The IDE's site over the configuration of a repository folder, as the host example gives it.
        internal class Site : IGraphicEditorSite
        {
            public object Configuration;
            /// <summary>
            /// Answers only IGalaxyConfiguration, with the configuration the test assigns; every
            /// other service type gets null.
            /// </summary>
            public object GetService(Type serviceType) => serviceType == typeof(IGalaxyConfiguration) ? Configuration : null;
        }

        [TestMethod]
        public void FontMappingChosenInTheEditorIsKeptInTheGalaxyAndReadBack()
        {
            // A new folder per run, named with a GUID, so the mapping file checked at the end can
            // only come from this run.
            string folder = Path.Combine(Path.GetTempPath(), "fontmap" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var configuration = new ConfigurationManager("Galaxy", folder, 0, 0, 0);
            var services = new GalaxyServices();
            services.Add(typeof(IGraphicEditorSite), new Site { Configuration = configuration });
            var graphic = new aaGraphicContainer();
            var label = new aaTextBox(10, 10, 100, 20) { Name = "Label1", Text = "Tank" };
            label.TextStyleData.Font = new aaFont("NoSuchFont", 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            graphic.Add(label);
            // Any installed family will do as the mapped target; the last one listed is taken so
            // the second reading can be compared with it by name.
            string installed = System.Drawing.FontFamily.Families.Last().Name;
            using (var editor = new aaGraphicEditorForm(graphic) { Services = services })
            {
                editor.Show();
                Application.DoEvents();
                string firstRows = null, secondRows = null;
                bool done = false;
                // Posted with BeginInvoke so the step returns at once and the dialog the menu item
                // opens does not hold it up; the same step opens the dialog on both visits.
                Func<bool> open = () => { editor.BeginInvoke((Action)(() => EditorHost.MenuItem(editor, "FontMapping").PerformClick())); return true; };
                Func<aaFontMappingDialog> dialog = () => Application.OpenForms.OfType<aaFontMappingDialog>().FirstOrDefault(f => f.Visible);
                // Renders the dialog's mappings as unsupported>mapped pairs joined by '|'; the
                // single row here gives "NoSuchFont>" followed by the mapped family name.
                Func<aaFontMappingDialog, string> rows = d => string.Join("|", d.FontMappingList.Cast<aaFontMapping>().Select(m => m.UnsupportedFont + ">" + m.MappedFont));
                EditorHost.Run(new Queue<Func<bool>>(new Func<bool>[]
                {
                    open,
                    () => { var d = dialog(); if (d == null) return false;
                            firstRows = rows(d);
                            // The user takes the mapped font cell and opens its font list.
                            EditorHost.Find<DataGrid>(d, "m_dataGrid").CurrentCell = new DataGridCell(0, 1);
                            var button = EditorHost.Find<Button>(d, "m_btnFontSelection");
                            // Posted rather than clicked directly, so this step returns while the
                            // font list is showing.
                            d.BeginInvoke((Action)(() => button.PerformClick()));
                            return true; },
                    () => { var fonts = Application.OpenForms.OfType<aaSupportedFontSelection>().FirstOrDefault(f => f.Visible); if (fonts == null) return false;
                            // Selects the installed family by name and confirms, so the mapping
                            // row takes it.
                            EditorHost.Find<ListBox>(fonts, "m_fontList").SelectedItem = installed;
                            EditorHost.Find<Button>(fonts, "m_btnOK").PerformClick();
                            return true; },
                    () => { var d = dialog(); if (d == null || Application.OpenForms.OfType<aaSupportedFontSelection>().Any(f => f.Visible)) return false;
                            Assert.IsTrue(d.IsSaveFontMapping);
                            EditorHost.Find<Button>(d, "m_btnOK").PerformClick();
                            return true; },
                    () => dialog() == null,
                    open,
                    () => { var d = dialog(); if (d == null) return false;
                            secondRows = rows(d);
                            // Cancel on the second visit, so whatever is read here and found on
                            // disk was saved by the first OK.
                            EditorHost.Find<Button>(d, "m_btnCancel").PerformClick();
                            return true; },
                    () => done = true,
                }));
                while (!done)
                    Application.DoEvents();

                // Before any choice the missing font maps to the system default font; after OK and
                // reopening it maps to the picked family, and the mapping file exists in the
                // configuration folder.
                Assert.AreEqual("NoSuchFont>" + System.Drawing.SystemFonts.DefaultFont.Name, firstRows);
                Assert.AreEqual("NoSuchFont>" + installed, secondRows);
                Assert.IsTrue(File.Exists(Path.Combine(folder, "FontMapping.galaxydata")));
            }
            Directory.Delete(folder, true);
        }
    }
}
