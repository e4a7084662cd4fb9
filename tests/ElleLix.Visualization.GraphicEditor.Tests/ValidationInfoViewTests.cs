/*
 * Checks the editor's validation view against a GalaxyRepository that holds one object, Tank1,
 * with a Level attribute. The repository is handed to the editor through GalaxyServices as its
 * IaaGalaxyConfiguration. Three rectangles carry animations: a valid comparison on Tank1.Level,
 * the same comparison with an unbalanced parenthesis, and a Disable on Valve7.Open, which the
 * repository does not hold. After the form is shown, each grid row is read as its first three
 * cells joined with "|", and only the broken and unknown elements are expected.
 */
using System.Linq;
using System.Windows.Forms;
using ElleLix.Core;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryInternal;
using GalaxyProxy;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class ValidationInfoViewTests
    {
        [TestMethod]
        public void ValidationViewListsTheElementsInErrorAndTheReferencesTheGalaxyLacks()
        {
            var galaxy = new GalaxyProxy.GalaxyRepository();
            galaxy.AddObject("Tank1", "Area1.Tank1", null).AddAttribute("Level", 0.0, MxDataType.MxDouble, MxAttributeCategory.Cfg);
            var services = new GalaxyServices();
            services.Add(typeof(IaaGalaxyConfiguration), galaxy);
            var graphic = new aaSymbolDisplayContainerBase();
            var good = new aaRectangle(10, 10, 50, 50) { Name = "Good" };
            ((aaVisibilityAnimation)good.Animations.Add(aaAnimationType.Visibility)).Expression.ExpressionString = "Tank1.Level > 50";
            var broken = new aaRectangle(70, 10, 50, 50) { Name = "Broken" };
            ((aaVisibilityAnimation)broken.Animations.Add(aaAnimationType.Visibility)).Expression.ExpressionString = "Tank1.Level > (50";
            var unknown = new aaRectangle(130, 10, 50, 50) { Name = "Unknown" };
            ((aaDisableAnimation)unknown.Animations.Add(aaAnimationType.Disable)).Expressions[0].ExpressionString = "Valve7.Open";
            graphic.Add(good);
            graphic.Add(broken);
            graphic.Add(unknown);
            // Services is set in the object initializer, before Show, so validation can consult
            // the repository when the form first appears.
            using (var editor = new aaGraphicEditorForm(graphic) { Services = services })
            {
                editor.Show();
                Application.DoEvents();
                var view = EditorHost.Find<aaValidationInfoView>(editor, "m_validationInfoView");
                var grid = EditorHost.Find<DataGridView>(view, "m_validationInfoGrid");
                // Each row becomes one string such as "Unknown|Disable|Valve7.Open".
                var rows = Enumerable.Range(0, grid.RowCount).Select(r => grid.Rows[r].Cells[0].Value + "|" + grid.Rows[r].Cells[1].Value + "|" + grid.Rows[r].Cells[2].Value).ToList();

                // On a wrong count the message lists the rows; the element named Good must produce
                // none.
                Assert.AreEqual(2, rows.Count, string.Join("\n", rows));
                // Only the start of the broken row is fixed; its third cell is not asserted.
                StringAssert.StartsWith(rows[0], "Broken|Visibility|");
                Assert.AreEqual("Unknown|" + aaAnimationType.Disable + "|Valve7.Open", rows[1]);
            }
        }
    }
}
