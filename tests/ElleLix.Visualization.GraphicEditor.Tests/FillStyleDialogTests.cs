/*
 * Tests the fill-style dialog two ways: through the color type editor, using a hand-made pair of
 * property-grid rows, and through the color button's ShowStyleDialog. SelectedElement puts one
 * rectangle on a graphic in a new editor and selects it through the editor's selection service.
 * WhenDialogShows must start before the blocking call that shows the dialog. Its timer keeps
 * ticking inside the dialog's modal message loop; once the dialog is visible, it stops itself,
 * runs the test's action and closes the dialog if the action left it open. Each test then checks
 * the element's fill style after the dialog returns.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor.ColorPicker;
using ElleLix.Visualization.GraphicEditor.CommonControls;
using ElleLix.Visualization.GraphicEditor.PropertyEditors;
using ElleLix.Visualization.GraphicLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class FillStyleDialogTests
    {
        // The property grid's rows: the element's fill color row, and its Color1 row below it.
        private class Row : GridItem, ITypeDescriptorContext
        {
            /// <summary>
            /// Links the Color1 row to the fill color row above it; the fill row itself has no
            /// parent.
            /// </summary>
            private readonly GridItem m_parent;
            private readonly object m_value;
            public Row(GridItem parent, PropertyDescriptor property, object instance, object value)
            {
                m_parent = parent;
                PropertyDescriptor = property;
                // The object whose property the row edits: the rectangle for the fill row, the
                // fill style for the Color1 row.
                Instance = instance;
                // Returned from Value: the fill row passes the rectangle itself, and the Color1
                // row passes Color.White.
                m_value = value;
            }
            public override GridItemCollection GridItems => null;
            public override GridItemType GridItemType => GridItemType.Property;
            public override string Label => PropertyDescriptor.Name;
            public override GridItem Parent => m_parent;
            public override PropertyDescriptor PropertyDescriptor { get; }
            public override object Value => m_value;
            /// <summary>
            /// There is no grid, so selecting a row always succeeds.
            /// </summary>
            public override bool Select() => true;
            public IContainer Container => null;
            public object Instance { get; }
            /// <summary>
            /// The context offers no services to the type editor.
            /// </summary>
            public object GetService(Type serviceType) => null;
            public void OnComponentChanged() { }
            /// <summary>
            /// Returning true lets a change go ahead.
            /// </summary>
            public bool OnComponentChanging() => true;
        }

        // A named property of the element for the fill color row.
        private class FillColorProperty : PropertyDescriptor
        {
            /// <summary>
            /// The name becomes the fill row's Label through Row.Label; there are no attributes.
            /// </summary>
            public FillColorProperty() : base("FillColor", null) { }
            public override Type ComponentType => typeof(aaGraphicElement);
            public override bool IsReadOnly => true;
            public override Type PropertyType => typeof(aaFillStyle);
            public override bool CanResetValue(object component) => false;
            /// <summary>
            /// Reads the current fill style each time, so the row follows a style that is later
            /// replaced.
            /// </summary>
            public override object GetValue(object component) => ((aaGraphicElement)component).FillStyleData.FillStyle;
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { }
            public override bool ShouldSerializeValue(object component) => false;
        }

        // An element on a graphic open in the editor, selected.
        private static aaRectangle SelectedElement(out aaGraphicEditorForm editor)
        {
            var graphic = new aaGraphicContainer();
            var rect = new aaRectangle(10, 10, 100, 50);
            graphic.Add(rect);
            // The editor is never shown; the first test discards it, and the second hands it to
            // the color button.
            editor = new aaGraphicEditorForm(graphic);
            var selection = (ISelectionService)editor.ServiceProvider.GetService(typeof(ISelectionService));
            selection.SetSelectedComponents(new object[] { rect });
            return rect;
        }

        // The user's part: once the dialog is up, act on it.
        private static void WhenDialogShows(Action<aaFillStyleSelectionDialog> act)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The dialog can be open before it is visible, so visibility is checked on the
                // next line.
                var dialog = Application.OpenForms.OfType<aaFillStyleSelectionDialog>().FirstOrDefault();
                if (dialog == null || !dialog.Visible)
                    return;
                // The timer is stopped before the action runs, so the action runs only once even
                // if it pumps messages.
                timer.Stop();
                timer.Dispose();
                try
                {
                    act(dialog);
                }
                finally
                {
                    // If the action left the dialog open, for example after a failed assert,
                    // closing it ends the modal call the test is blocked in.
                    if (dialog.Visible)
                        dialog.Close();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Single throws unless exactly one control has the name.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        [TestMethod]
        public void ColorEditorChoosesASolidColorForTheElementsFill()
        {
            var rect = SelectedElement(out _);
            rect.FillStyleData.FillStyle = new aaFillStyle(new aaColor(Color.White));
            // The fill row's value is the rectangle itself, and its instance is the rectangle too.
            var fillRow = new Row(null, new FillColorProperty(), rect, rect);
            var color1 = TypeDescriptor.GetProperties(typeof(aaFillStyle))["Color1"];
            var colorRow = new Row(fillRow, color1, rect.FillStyleData.FillStyle, Color.White);

            string caption = null;
            // This must be set up before EditValue, which blocks while the dialog is open.
            WhenDialogShows(dialog =>
            {
                caption = dialog.Text;
                // Editing a single color shows the dialog with one tab only.
                Assert.AreEqual(1, Find<TabControl>(dialog, "m_tabControl1").TabCount);
                Find<aaNumericUpDown>(dialog, "m_nudRed").Value = 255;
                Find<aaNumericUpDown>(dialog, "m_nudGreen").Value = 0;
                // The red, green and blue fields are set to 255, 0 and 0, giving pure red.
                Find<aaNumericUpDown>(dialog, "m_nudBlue").Value = 0;
                Find<Button>(dialog, "m_btnOK").PerformClick();
            });
            object value = new aaColorTypeEditor().EditValue(colorRow, colorRow, Color.White);
            // EditValue only returns the chosen color; the test writes it into the fill style
            // itself, as a grid would.
            color1.SetValue(rect.FillStyleData.FillStyle, value);

            // ToArgb compares the color values only, since Color equality also compares whether a
            // color was made from a name.
            Assert.AreEqual(Color.FromArgb(255, 0, 0).ToArgb(), ((Color)value).ToArgb());
            Assert.AreEqual(aaFillType.Solid, rect.FillStyleData.FillStyle.FillType);
            Assert.AreEqual(Color.FromArgb(255, 0, 0).ToArgb(), rect.FillStyleData.FillStyle.Color1.ToArgb());
            // The caption must begin with the resource text for choosing Color1.
            StringAssert.StartsWith(caption, aaGraphicEditorResource.GetString("StyleDialogCaption.SelectColor1"));
        }

        [TestMethod]
        public void StyleDialogChoosesAGradientAndAPatternAsTheElementsFillAndCancelTakesItBack()
        {
            var rect = SelectedElement(out var editor);
            rect.FillStyleData.FillStyle = new aaFillStyle(new aaColor(Color.White));
            // The button works on the rectangle's own fill style, changing its fill, with the
            // unshown editor as its editor form.
            var button = new aaColorButton { EditorForm = editor, FillStyle = rect.FillStyleData.FillStyle, FillStyleChange = aaFillStyleChangeType.Fill };

            // A vertical gradient of two colors.
            WhenDialogShows(dialog =>
            {
                Find<TabControl>(dialog, "m_tabControl1").SelectedTab = Find<TabPage>(dialog, "m_tabPageGradient");
                // Choosing two colors gives the gradient two stops, which is checked below.
                Find<RadioButton>(dialog, "m_rbTwoColors").PerformClick();
                Find<RadioButton>(dialog, "m_rbVertical").PerformClick();
                Find<Button>(dialog, "m_btnOK").PerformClick();
            });
            Assert.AreEqual(DialogResult.OK, button.ShowStyleDialog());
            Assert.AreEqual(aaFillType.Gradient, rect.FillStyleData.FillStyle.FillType);
            Assert.AreEqual(aaGradientType.Vertical, rect.FillStyleData.FillStyle.GradientFill.GradientType);
            Assert.AreEqual(2, rect.FillStyleData.FillStyle.GradientFill.GradientStops.Length);
            // The button's own FillStyle must follow the new gradient too.
            Assert.AreEqual(aaFillType.Gradient, button.FillStyle.FillType);

            // A pattern: the square clicked on the pattern page.
            HatchStyle clicked = HatchStyle.Horizontal;
            WhenDialogShows(dialog =>
            {
                Find<TabControl>(dialog, "m_tabControl1").SelectedTab = Find<TabPage>(dialog, "m_tabPagePattern");
                var patterns = Find<PatternPanel>(dialog, "m_patternPanel");
                // The point works out to (72, 12); the pattern it selects is read back from the
                // panel rather than assumed.
                var square = new Point(4 + 3 * 20 + 8, 4 + 8);
                // OnMouseDown is protected, so reflection raises MouseDown as a user's click
                // would.
                typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(patterns, new object[] { new MouseEventArgs(MouseButtons.Left, 1, square.X, square.Y, 0) });
                clicked = patterns.SelectedColorSquare.Pattern;
                Find<Button>(dialog, "m_btnOK").PerformClick();
            });
            Assert.AreEqual(DialogResult.OK, button.ShowStyleDialog());
            Assert.AreEqual(aaFillType.Pattern, rect.FillStyleData.FillStyle.FillType);
            Assert.AreEqual(clicked, rect.FillStyleData.FillStyle.PatternFill.PatternType);
            // Starting from Horizontal, this assert shows that the click really selected a
            // different square.
            Assert.AreNotEqual(HatchStyle.Horizontal, clicked);

            // The preview shows a solid fill on the element; Cancel gives the pattern back.
            WhenDialogShows(dialog =>
            {
                // Switching to the colors tab previews a solid fill on the element while the
                // dialog is still open.
                Find<TabControl>(dialog, "m_tabControl1").SelectedTab = Find<TabPage>(dialog, "m_tabPageColors");
                Assert.AreEqual(aaFillType.Solid, rect.FillStyleData.FillStyle.FillType);
                Find<Button>(dialog, "m_btnCancel").PerformClick();
            });
            Assert.AreEqual(DialogResult.Cancel, button.ShowStyleDialog());
            // After Cancel, the pattern chosen earlier must be back on the element unchanged.
            Assert.AreEqual(aaFillType.Pattern, rect.FillStyleData.FillStyle.FillType);
            Assert.AreEqual(clicked, rect.FillStyleData.FillStyle.PatternFill.PatternType);
        }
    }
}
