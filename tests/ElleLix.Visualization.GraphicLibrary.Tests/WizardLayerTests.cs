/*
 * Tests wizard layers the way the editor's layers view sets them up. NewSymbol builds a symbol
 * with Body and Valve rectangles and one wizard option, Manual, so each test starts from the same
 * symbol. AddLayer puts a layer in its manager's list and then names it. One test sets a rule,
 * saves the layer to XML and loads it into a second symbol built the same way; there the element
 * association resolves by name to that symbol's element ID. The other test checks that bad names
 * and rules are refused and leave the old value in place.
 */
using System;
using System.Xml;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.SymbolWizard;
using ElleLix.Visualization.WizardOptions;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// A wizard layer of a symbol, as the editor's layers view sets it up: named, given a rule
    /// over the symbol's wizard options, associated with elements, saved and loaded into the same
    /// symbol opened again.
    /// </summary>
    [TestClass]
    public class WizardLayerTests
    {
        private static aaSymbolDisplayContainerBase NewSymbol()
        {
            var symbol = new aaSymbolDisplayContainerBase { Name = "Pump" };
            symbol.Add(new aaRectangle(0, 0, 10, 10) { Name = "Body" });
            symbol.Add(new aaRectangle(0, 0, 10, 10) { Name = "Valve" });
            aaWizardManager wizard = symbol.GraphicWizardManager;
            // Manual is the only option, so a rule that names Manual is accepted while the rule
            // Automatic, used at the end of the rule tests, is refused.
            var manual = new aaWizardOption(wizard.WizardOptionsList) { Type = NodeType.Option };
            manual.Name = "Manual";
            wizard.WizardOptionsList.Add(manual);
            return symbol;
        }

        private static aaWizardLayer AddLayer(aaWizardManager wizard, string name)
        {
            // The layer is in the list before it is named, and the later test shows a name already
            // held by another layer in that list is refused.
            var layer = new aaWizardLayer(wizard);
            wizard.WizardLayerList.Add(layer);
            layer.Name = name;
            return layer;
        }

        [TestMethod]
        public void LayerIsConfiguredSavedAndLoaded()
        {
            aaSymbolDisplayContainerBase symbol = NewSymbol();
            aaWizardManager wizard = symbol.GraphicWizardManager;
            aaWizardLayer layer = AddLayer(wizard, "ManualParts");
            string changed = null;
            wizard.WizardLayerList.LayerPropertyChanged += (l, property, oldValue, newValue) => changed = property + ":" + newValue;
            // The rule is stored trimmed, and LayerPropertyChanged reports it under the property
            // name Rule, so " Manual " arrives as "Rule:Manual".
            layer.WizardExpressionString = " Manual ";
            Assert.AreEqual("Rule:Manual", changed);
            // The layer stores the element ID that ResolveScopedElement returns for the name
            // Valve.
            layer.GraphicElementIndexes.Add(symbol.ResolveScopedElement("Valve", aaCompileContext.ActionScript, false, false).ElementID);

            var doc = new XmlDocument();
            XmlNode node = doc.AppendChild(doc.CreateElement("WizardLayer"));
            layer.Save(doc, node);
            StringAssert.Contains(node.OuterXml, "Name=\"ManualParts\" Rule=\"Manual\"");
            // The saved association holds the element's name, not its ID, which lets it load into
            // another symbol.
            StringAssert.Contains(node.OuterXml, "<ElementAssociation Name=\"Valve\" />");

            aaSymbolDisplayContainerBase reopened = NewSymbol();
            var loaded = new aaWizardLayer(reopened.GraphicWizardManager);
            // Loading into the reopened symbol resolves "Valve" to that symbol's own element ID,
            // which is compared below.
            loaded.Load(node, aaGraphicElement.CurrentGraphicVersion);
            Assert.AreEqual("ManualParts", loaded.Name);
            Assert.AreEqual("Manual", loaded.WizardExpressionString);
            CollectionAssert.AreEqual(new[] { reopened.ResolveScopedElement("Valve", aaCompileContext.ActionScript, false, false).ElementID }, loaded.GraphicElementIndexes);
        }

        [TestMethod]
        public void BadNamesAndRulesAreRefused()
        {
            aaWizardManager wizard = NewSymbol().GraphicWizardManager;
            aaWizardLayer first = AddLayer(wizard, "Layer1");
            aaWizardLayer second = AddLayer(wizard, "Layer2");

            // Names are compared without regard to case, so "LAYER1" duplicates Layer1, while the
            // first layer checking its own name gets Success.
            Assert.AreEqual(ValidationState.Duplicate, second.ValidateLayerName("LAYER1"));
            Assert.AreEqual(ValidationState.Success, first.ValidateLayerName("layer1"));
            // A space is an invalid character, a name without letters gets NoAlpha, and 659
            // letters is too long.
            Assert.AreEqual(ValidationState.InvalidCharacter, second.ValidateLayerName("1 2"));
            Assert.AreEqual(ValidationState.NoAlpha, second.ValidateLayerName("_12#"));
            Assert.AreEqual(ValidationState.InvalidLength, second.ValidateLayerName(new string('a', 659)));
            // Assigning a refused name throws and leaves the earlier name in place.
            Assert.ThrowsException<Exception>(() => second.Name = "Layer1");
            Assert.AreEqual("Layer2", second.Name);

            // Renaming frees the old name.
            first.Name = "Renamed";
            Assert.AreEqual(ValidationState.Success, second.ValidateLayerName("Layer1"));

            // A rule that names no wizard option throws, and the rule stays empty.
            Assert.ThrowsException<Exception>(() => second.WizardExpressionString = "Automatic");
            Assert.AreEqual(string.Empty, second.WizardExpressionString);
        }
    }
}
