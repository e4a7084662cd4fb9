/*
 * Calls the line cap, line pattern, named style and image editors directly, with Grid playing the
 * property grid. Grid is both the context, whose Instance is one element or an array of elements,
 * and the provider, whose drop-down clicks a fixed list index. Each test checks what EditValue
 * returns for the grid to set and what the editor itself wrote on the elements.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ElleLix.Visualization.GraphicLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class PropertyGridEditorTests
    {
        // The property grid's part: the row being edited, and the drop-down it shows below it, where
        // the user clicks the item at the given index.
        private class Grid : ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
        {
            /// <summary>
            /// The list index clicked when a drop-down opens. A value of -1 leaves nothing
            /// selected, as when the list is closed without a pick.
            /// </summary>
            private readonly int m_click;
            public Grid(object instance, int click) { Instance = instance; m_click = click; }
            public IContainer Container => null;
            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor { get; set; }
            /// <summary>
            /// Only IWindowsFormsEditorService is served, and by this same object; any other
            /// service request gets null.
            /// </summary>
            public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            public void OnComponentChanged() { }
            public bool OnComponentChanging() => true;
            /// <summary>
            /// Set while a drop-down is open. The first cap assertion expects the editor to have
            /// closed it again.
            /// </summary>
            public bool Dropped;
            public void CloseDropDown() => Dropped = false;
            public void DropDownControl(Control control)
            {
                Dropped = true;
                // The cast assumes each editor drops down a ListBox; any other control throws
                // InvalidCastException here.
                var list = (ListBox)control;
                list.SelectedIndex = m_click;
                // OnClick is protected, so it is called through reflection, after SelectedIndex is
                // set, to raise the list's Click as a user's click would.
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            }
            /// <summary>
            /// Any dialog an editor opens is answered as cancelled and never shown.
            /// </summary>
            public DialogResult ShowDialog(Form dialog) => DialogResult.Cancel;
        }

        [TestMethod]
        public void CapAndPatternEditorsSetTheChoiceOnOneOrSeveralLines()
        {
            var graphic = new aaGraphicContainer();
            var line1 = new aaLine(new PointF(0, 0), new PointF(50, 0));
            var line2 = new aaLine(new PointF(0, 10), new PointF(50, 10));
            graphic.Add(line1);
            graphic.Add(line2);
            // The form supplies the component change service, whose ComponentChanged event marks
            // the multi-line write.
            using (var editor = new aaGraphicEditorForm(graphic))
            {
                bool changed = false;
                ((IComponentChangeService)editor.ServiceProvider.GetService(typeof(IComponentChangeService))).ComponentChanged += (s, e) => changed = true;

                // One line: the chosen cap comes back for the grid to set.
                var grid = new Grid(line1, 7);
                // The test expects ArrowAnchor at index 7. With one line the choice is returned in
                // place of the Flat passed in, and the drop-down is closed afterwards.
                Assert.AreEqual(aaLineCapType.ArrowAnchor, new aaLineEndCapEditor().EditValue(grid, grid, aaLineCapType.Flat));
                Assert.IsFalse(grid.Dropped);

                // Both lines: the editor sets the cap and the pattern on each, as one change.
                var both = new Grid(new object[] { line1, line2 }, 2);
                // With an object array as Instance, the editor writes the Round at index 2 on each
                // line and raises ComponentChanged.
                Assert.AreEqual(aaLineCapType.Round, new aaLineStartCapEditor().EditValue(both, both, null));
                Assert.AreEqual(aaLineCapType.Round, line1.LineStyleData.StartCap);
                Assert.AreEqual(aaLineCapType.Round, line2.LineStyleData.StartCap);
                Assert.IsTrue(changed);
                // Both lines, the drop-down closed with no cap taken: the grid gets its value back.
                var cancelled = new Grid(new object[] { line1, line2 }, -1);
                // An index of -1 selects nothing, so the Round passed in comes back unchanged.
                Assert.AreEqual(aaLineCapType.Round, new aaLineEndCapEditor().EditValue(cancelled, cancelled, aaLineCapType.Round));
                // The context and the provider differ here. both supplies the two lines, and the
                // new Grid clicks the index equal to Dot's enum value, so the test relies on the
                // list following enum order.
                new aaLinePatternEditor().EditValue(both, new Grid(null, (int)aaLinePattern.Dot), null);
                Assert.AreEqual(aaLinePattern.Dot, line2.LineStyleData.LinePattern);
                // The Round start cap written earlier also shows on line1's pen as the GDI+
                // LineCap.
                Assert.AreEqual(System.Drawing.Drawing2D.LineCap.Round, line1.LinePen.StartCap);
            }
        }

        [TestMethod]
        public void NamedStyleEditorGivesTheSelectedElementsTheStylePicked()
        {
            var styles = new ElleLix.Visualization.GraphicLibraryInternal.aaGlobalNamedStyleCollectionInfo();
            styles.Add(new aaNamedStyleInfo { Id = 5, Name = "Alarm" });
            // The container host carries the style collection that the editor lists.
            var graphic = new aaGraphicContainer { GraphicContainerHost = new aaGraphicContainerHost(null, styles) };
            var tank = new aaRectangle(10, 10, 50, 50) { Name = "Tank1" };
            graphic.Add(tank);
            using (var editor = new aaGraphicEditorForm(graphic))
            {
                editor.Show();
                // The click falls inside the rectangle, so the tank is the selected element.
                EditorHost.ClickAt(EditorHost.Descendants(editor).OfType<UIComponents.aaDesignerPanel>().Single(), 30, 30);
                var grid = new Grid(tank, 1);
                // The pick comes back as the style's Id in text, "5", and the tank's NamedStyleID
                // becomes 5.
                Assert.AreEqual("5", new aaNamedStyleSelectionEditor().EditValue(grid, grid, "0"));
                Assert.AreEqual((ushort)5, tank.NamedStyleID);
            }
        }

        [TestMethod]
        public void ImageEditorLoadsThePictureIntoTheElements()
        {
            // A GUID in the name keeps separate runs from sharing the file.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pump" + Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new Bitmap(4, 3))
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            try
            {
                var graphic = new aaGraphicContainer();
                var image = new aaImage(0, 0, 40, 30);
                var button = new aaButton(50, 0, 40, 30);
                graphic.Add(image);
                graphic.Add(button);
                // The test harness answers the open-file dialog.
                aaAccessibilityTestData.Instance.TestsRunning = true;
                aaAccessibilityTestData.Instance.TestData = file;
                var grid = new Grid(image, 0);
                var picture = (Image)new aaImageEditor().EditValue(grid, grid, null);
                Assert.AreEqual(new Size(4, 3), picture.Size);
                Assert.AreEqual(System.IO.Path.GetFileName(file), image.ImageData.Name);
                // The open consumes the harness answer, so it is set again before the second edit.
                Assert.IsNull(aaAccessibilityTestData.Instance.TestData);

                aaAccessibilityTestData.Instance.TestData = file;
                // With a button among the elements, PropertyDescriptor names DownImage as the
                // property to fill.
                var both = new Grid(new object[] { image, button }, 0) { PropertyDescriptor = TypeDescriptor.GetProperties(typeof(aaButton))["DownImage"] };
                // With several elements nothing is returned. The picture goes straight into
                // DownImage, and UpImage stays empty.
                Assert.IsNull(new aaImageEditor().EditValue(both, both, null));
                Assert.AreEqual(new Size(4, 3), button.DownImage.Size);
                Assert.IsNull(button.UpImage);
            }
            finally
            {
                // This runs even when an assertion fails, so the harness is off and the file gone
                // for later tests.
                aaAccessibilityTestData.Instance.TestsRunning = false;
                System.IO.File.Delete(file);
            }
        }
    }
}
