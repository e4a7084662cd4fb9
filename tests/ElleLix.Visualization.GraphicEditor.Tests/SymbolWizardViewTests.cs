/*
 * Checks that picking a wizard layer in the symbol wizard's layers view selects that layer's
 * elements on the design surface. Two rectangles are added, and a layer "Open" listing only the
 * first one's ElementID is registered with the container's wizard manager before the editor is
 * built. The test then turns on the symbol wizard from the menu, switches to the wizard layers
 * tab, selects the layer, and reads the editor's ISelectionService.
 */
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.SymbolWizard;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class SymbolWizardViewTests
    {
        [TestMethod]
        public void LayerPickedInTheSymbolWizardViewSelectsItsElements()
        {
            var graphic = new aaGraphicContainer();
            var open = new aaRectangle(10, 10, 40, 40) { Name = "OpenValve" };
            var closed = new aaRectangle(60, 10, 40, 40) { Name = "ClosedValve" };
            graphic.Add(open);
            graphic.Add(closed);
            var manager = graphic.GraphicWizardManager;
            var layer = new aaWizardLayer("Open", 0, manager);
            layer.GraphicElementIndexes.Add(open.ElementID);
            // The layer is registered before the editor form exists, so the view must list it when
            // the wizard opens.
            manager.WizardLayerList.Add(layer);
            using (var editor = new aaGraphicEditorForm(graphic))
            {
                editor.Show();
                EditorHost.MenuItem(editor, "SymbolWizard").PerformClick();
                Application.DoEvents();
                var view = EditorHost.Find<aaLayersOptionsView>(editor, "m_layersOptionsView");
                Assert.IsTrue(view.Visible);
                var tabs = EditorHost.Find<TabControl>(view, "m_tabControl");
                tabs.SelectedTab = EditorHost.Find<TabPage>(view, "m_wizardLayersTabPage");
                // Messages are pumped after each UI change so the view can handle them before the
                // next check.
                Application.DoEvents();
                var layers = EditorHost.Find<ListView>(view, "m_layerList");
                Assert.AreEqual("Open", string.Join("|", layers.Items.Cast<ListViewItem>().Select(i => i.Text)));

                layers.Items[0].Selected = true;
                Application.DoEvents();
                var selection = (ISelectionService)editor.ServiceProvider.GetService(typeof(ISelectionService));
                Assert.AreSame(open, selection.PrimarySelection);
                // AreSame together with a count of 1 shows the layer selected the open valve
                // alone, not ClosedValve as well.
                Assert.AreEqual(1, selection.SelectionCount);
            }
        }
    }
}
