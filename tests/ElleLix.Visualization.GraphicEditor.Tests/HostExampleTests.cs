/*
 * Runs the editor as the host example opens it on the repository from EditorHost.BoilerRepository
 * and acts as a user would, by clicking elements, typing into grid rows, and opening row editors,
 * dialogs and the element browser. Each test passes RunExample a sequence of steps that take the
 * editor. A step returns false while the window it acts on is not yet visible, and true once it
 * has acted. Values the steps capture are asserted after the run returns. The helpers find the
 * selection service, a sibling element by name and the visible form of a type, and wrap fill style
 * dialog actions as such steps.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ElleLix.IDE.GalaxyBrowser.Public;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicEditor.ColorPicker;
using ElleLix.Visualization.GraphicEditor.CommonControls;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicEditor.UIDropDowns;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.SymbolWizard;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    // The editor as the host example opens it on the tests' repository: symbol Boiler (Drum,
    // Burner, Pipe and Label), galaxy objects Boiler1, Pump1 and Valve7, named styles Hot and
    // Cold.
    [TestClass]
    public class HostExampleTests
    {
        /// <summary>
        /// The selection lives in the editor's service provider; tests both read it and set it
        /// there.
        /// </summary>
        private static ISelectionService Selection(aaGraphicEditorForm editor) =>
            (ISelectionService)editor.ServiceProvider.GetService(typeof(ISelectionService));

        // The user clicks the element at the point of the design surface; it is selected.
        private static aaGraphicElement ClickElement(aaGraphicEditorForm editor, int x, int y)
        {
            EditorHost.ClickAt(EditorHost.Descendants(editor).OfType<aaDesignerPanel>().Single(), x, y);
            // The element is read back from the selection, so the caller gets whatever the editor
            // selected for that click.
            return (aaGraphicElement)Selection(editor).PrimarySelection;
        }

        /// <summary>
        /// Looks up an element by name in the same parent container; Single throws when no element,
        /// or more than one, has that name.
        /// </summary>
        private static aaGraphicElement Element(aaGraphicElement beside, string name) =>
            beside.ParentContainer.Cast<aaGraphicElement>().Single(e => e.Name == name);

        /// <summary>
        /// Returns the first visible open form of the type, or null while none shows; hidden
        /// instances are skipped.
        /// </summary>
        private static T Shown<T>() where T : Form => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);

        // The step of the user acting on the fill style dialog once it shows.
        private static Func<aaGraphicEditorForm, bool> OnFillStyleDialog(Action<aaFillStyleSelectionDialog> act) => editor =>
        {
            // Returns false until the dialog is visible, so the action only ever receives a shown
            // dialog.
            var dialog = Shown<aaFillStyleSelectionDialog>();
            if (dialog == null)
                return false;
            act(dialog);
            return true;
        };

        [TestMethod]
        public void GridRowsOfAnElementUseTheEditorsConvertersAndEditors()
        {
            aaGraphicElement drum = null;
            string xRefused = null, transparencyRefused = null, caption = null;
            EditorHost.RunExample(EditorHost.BoilerRepository(), "Boiler",
                editor => { drum = ClickElement(editor, 100, 60); return true; },
                editor =>
                {
                    // TypeInRow returns the text shown when the grid refuses a value, and null
                    // when the value is accepted, as the undo test asserts.
                    xRefused = EditorHost.TypeInRow(EditorHost.GridRow(editor, "X"), "12.5");
                    // The value is far beyond the 0–100 range that the refusal message names.
                    transparencyRefused = EditorHost.TypeInRow(EditorHost.GridRow(editor, "FillColor/Transparency"), "99999999999");
                    // Opening this row's editor brings up the fill style dialog that the next step
                    // waits for.
                    EditorHost.OpenRowEditor(editor, EditorHost.GridRow(editor, "FillColor/Color1"));
                    return true;
                },
                OnFillStyleDialog(dialog =>
                {
                    caption = dialog.Text;
                    EditorHost.Find<Button>(dialog, "m_btnCancel").PerformClick();
                }));

            Assert.AreEqual("Drum", drum.Name);
            StringAssert.Contains(xRefused, "The value is not a valid whole number.");
            StringAssert.Contains(transparencyRefused, "Transparency must be between 0 and 100.");
            // The refused 12.5 left X at 40.
            Assert.AreEqual(40, drum.X);
            // The caption joins the select-color-1 text with the fill color name, both taken from
            // the editor's resources.
            Assert.AreEqual(aaGraphicEditorResource.GetString("StyleDialogCaption.SelectColor1") + aaGraphicEditorResource.GetString("GraphicEditor.FillColor"), caption);
            // Cancel kept the drum's white fill.
            Assert.AreEqual(Color.White.ToArgb(), drum.FillColor.Color1.ToArgb());
        }

        [TestMethod]
        public void NamedStyleRowListsTheGalaxysStylesAndGivesThePickedOneToTheSelectedElements()
        {
            aaGraphicElement drum = null, pipe = null;
            EditorHost.RunExample(EditorHost.BoilerRepository(), "Boiler",
                editor =>
                {
                    drum = ClickElement(editor, 100, 60);
                    pipe = Element(drum, "Pipe");
                    // Both elements are selected, so the picked style goes to each of them.
                    Selection(editor).SetSelectedComponents(new object[] { drum, pipe });
                    EditorHost.OpenRowEditor(editor, EditorHost.GridRow(editor, "NamedStyleID"));
                    return true;
                },
                editor =>
                {
                    // The drop-down is a control inside some open form, so the descendants of
                    // every open form are searched for a visible one.
                    var list = Application.OpenForms.Cast<Form>().SelectMany(EditorHost.Descendants).OfType<aaNamedStylesDropDown>().FirstOrDefault(l => l.Visible);
                    if (list == null)
                        return false;
                    Assert.AreEqual("Default|Hot|Cold", string.Join("|", list.Items.Cast<aaNamedStyleInfo>().Select(s => s.Name)));
                    // Index 1 is Hot, the entry after Default.
                    list.SelectedIndex = 1;
                    EditorHost.Click(list);
                    return true;
                },
                editor => drum.NamedStyleID != 0);

            // The last step waits until the drum's style ID leaves 0; the pipe then has ID 1, and
            // the asserted fill color and line weight come from the picked style.
            Assert.AreEqual((ushort)1, pipe.NamedStyleID);
            Assert.AreEqual(Color.Orange.ToArgb(), drum.FillColor.Color1.ToArgb());
            Assert.AreEqual(3, pipe.LineWeight);
        }

        [TestMethod]
        public void EachGridEditIsOneUndoStepThatPutsTheOldValueBack()
        {
            aaGraphicElement drum = null, pipe = null;
            EditorHost.RunExample(EditorHost.BoilerRepository(), "Boiler",
                editor =>
                {
                    drum = ClickElement(editor, 100, 60);
                    pipe = Element(drum, "Pipe");
                    var undo = EditorHost.MenuItem(editor, "Undo");

                    // Null means the grid accepted the value.
                    Assert.IsNull(EditorHost.TypeInRow(EditorHost.GridRow(editor, "Width"), "150"));
                    Assert.AreEqual(150, drum.Width);
                    Assert.IsTrue(undo.Enabled);
                    undo.PerformClick();
                    Assert.AreEqual(200, drum.Width);
                    // Undo is disabled once that change is reverted, so the width edit was a
                    // single step.
                    Assert.IsFalse(undo.Enabled);

                    EditorHost.TypeInRow(EditorHost.GridRow(editor, "Name"), "Drum2");
                    undo.PerformClick();
                    Assert.AreEqual("Drum", drum.Name);

                    // Two elements: one step.
                    Selection(editor).SetSelectedComponents(new object[] { drum, pipe });
                    // One entry sets both heights; one undo then restores each element's own old
                    // height, 90 and 16.
                    EditorHost.TypeInRow(EditorHost.GridRow(editor, "Height"), "40");
                    Assert.AreEqual(40, pipe.Height);
                    undo.PerformClick();
                    Assert.AreEqual(90, drum.Height);
                    Assert.AreEqual(16, pipe.Height);
                    Assert.IsFalse(undo.Enabled);

                    Selection(editor).SetSelectedComponents(new object[] { drum });
                    EditorHost.OpenRowEditor(editor, EditorHost.GridRow(editor, "FillColor/Color1"));
                    return true;
                },
                OnFillStyleDialog(dialog =>
                {
                    // Starting from white (255, 255, 255), zeroing green and blue leaves (255, 0,
                    // 0), the red that the next step waits for.
                    EditorHost.Find<aaNumericUpDown>(dialog, "m_nudGreen").Value = 0;
                    EditorHost.Find<aaNumericUpDown>(dialog, "m_nudBlue").Value = 0;
                    EditorHost.Find<Button>(dialog, "m_btnOK").PerformClick();
                }),
                editor =>
                {
                    // Returns false until OK has applied the color; after that, undo restores
                    // white.
                    if (drum.FillColor.Color1.ToArgb() != Color.Red.ToArgb())
                        return false;
                    EditorHost.MenuItem(editor, "Undo").PerformClick();
                    return true;
                });

            Assert.AreEqual(Color.White.ToArgb(), drum.FillColor.Color1.ToArgb());
        }

        [TestMethod]
        public void SymbolSavedWithTwoWizardLayersShowsThemOnTheLayersPageOpenedAgain()
        {
            string repository = EditorHost.BoilerRepository();
            // The test edits the symbol file in the repository before the editor opens it.
            string file = Path.Combine(repository, "Boiler.aaDisp");
            var doc = new XmlDocument();
            doc.Load(file);
            // Loaded into a separate container only to get element IDs and a wizard manager for
            // the new layers.
            var symbol = new aaSymbolDisplayContainerBase();
            using (var definition = File.OpenRead(file))
                aaEmbeddedSymbol.LoadDefinition(symbol, definition, null);
            // The layers are appended under the document root as WizardLayers, with one
            // WizardLayer child per layer.
            XmlNode layers = doc.DocumentElement.AppendChild(doc.CreateElement("WizardLayers"));
            // Each pair is a layer name and the one element that layer holds: Firing holds Burner,
            // and Storage holds Drum.
            foreach (var pair in new[] { new[] { "Firing", "Burner" }, new[] { "Storage", "Drum" } })
            {
                var layer = new aaWizardLayer(symbol.GraphicWizardManager);
                symbol.GraphicWizardManager.WizardLayerList.Add(layer);
                layer.Name = pair[0];
                // The layer stores the element's ID rather than its name, so the ID is taken from
                // the loaded definition.
                layer.GraphicElementIndexes.Add(symbol.Cast<aaGraphicElement>().Single(e => e.Name == pair[1]).ElementID);
                layer.Save(doc, layers.AppendChild(doc.CreateElement("WizardLayer")));
            }
            // Saved over the file, so the editor loads the symbol with both layers.
            doc.Save(file);

            object selected = null;
            EditorHost.RunExample(repository, "Boiler",
                editor =>
                {
                    EditorHost.MenuItem(editor, "SymbolWizard").PerformClick();
                    var view = EditorHost.Find<aaLayersOptionsView>(editor, "m_layersOptionsView");
                    // The list is read only after switching to the wizard layers tab and pumping
                    // messages.
                    EditorHost.Find<TabControl>(view, "m_tabControl").SelectedTab = EditorHost.Find<TabPage>(view, "m_wizardLayersTabPage");
                    Application.DoEvents();
                    var list = EditorHost.Find<ListView>(view, "m_layerList");
                    Assert.AreEqual("Firing|Storage", string.Join("|", list.Items.Cast<ListViewItem>().Select(i => i.Text)));
                    // Selecting the Firing layer moves the editor's selection to that layer's
                    // element, which the final assert checks is Burner.
                    list.Items[0].Selected = true;
                    Application.DoEvents();
                    selected = Selection(editor).PrimarySelection;
                    return true;
                });

            Assert.AreEqual("Burner", ((aaGraphicElement)selected).Name);
        }

        [TestMethod]
        public void ElementBrowserFillsTheReferenceOfTheElementPicked()
        {
            string expression = null;
            EditorHost.RunExample(EditorHost.BoilerRepository(), "Boiler",
                editor => { ClickElement(editor, 100, 270); return true; },
                editor => EditorHost.OpenAnimation(editor, animation => true)(),
                editor =>
                {
                    var dialog = EditorHost.AnimationDialog();
                    if (dialog == null)
                        return false;
                    // The browse button sits inside the expression edit on the dialog's current
                    // page; its click is posted so this step returns while the browser is open.
                    var browse = EditorHost.Find<Button>(EditorHost.Find<aaExpressionEdit>(dialog.CurrentPage, "m_expressionEdit"), "m_browserButton");
                    dialog.BeginInvoke((Action)(() => browse.PerformClick()));
                    return true;
                },
                editor =>
                {
                    var browser = Shown<GalaxyBrowserDialog>();
                    if (browser == null)
                        return false;
                    var tabs = EditorHost.Find<TabControl>(browser, "m_tabs");
                    // The tab picked is the one whose first control is the element browser.
                    tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Controls[0] is aaElementBrowserControl);
                    var tree = EditorHost.Find<aaElementBrowserTreeControl>(browser, "m_treeviewElements");
                    // Burner is found among the siblings of the element the tree has selected at
                    // first.
                    tree.SelectedElement = Element(tree.SelectedElement, "Burner");
                    return true;
                },
                editor =>
                {
                    // Once the list shows Burner's properties.
                    var browser = Shown<GalaxyBrowserDialog>();
                    var list = EditorHost.Find<aaElementBrowserListControl>(browser, "m_listViewAttributes");
                    // Reading the property back shows whether the list holds Visible yet; if it
                    // does not, the step returns false.
                    list.SelectedProperty = "Visible";
                    if (list.SelectedProperty != "Visible")
                        return false;
                    EditorHost.Find<Button>(browser, "m_ok").PerformClick();
                    return true;
                },
                editor =>
                {
                    var dialog = EditorHost.AnimationDialog();
                    if (dialog == null)
                        return false;
                    // OK in the browser wrote the element and property into the expression box,
                    // which is read here before the dialog closes.
                    expression = EditorHost.ExpressionBox(dialog.CurrentPage, "m_expressionEdit").Text;
                    // The step's result is whatever CloseAnimationDialog returns.
                    return EditorHost.CloseAnimationDialog();
                });

            Assert.AreEqual("Burner.Visible", expression);
        }
    }
}
