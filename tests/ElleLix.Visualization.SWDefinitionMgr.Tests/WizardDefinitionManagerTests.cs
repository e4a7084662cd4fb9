/*
 * Checks the symbol wizard definition: options and choice groups feed boolean rules on layers, and
 * each layer whose rule is false hides its elements, named scripts and custom properties.
 * BuildDefinition gives a fixture with one option, one choice group and three layers; each
 * ApplyOverrides call evaluates every layer with the override values applied over the definition's
 * defaults, and the GetInvisible methods report the result of the latest call. Other tests cover
 * the rule parser's precedence, unknown names and syntax errors, and the binary Save and Load,
 * including a hand-built version 2 stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.SWDefinitionMgr.Tests
{
    [TestClass]
    public class WizardDefinitionManagerTests
    {
        // A symbol with an option Alarm and a choice group Pump (On, Off), and three layers:
        // element 1 shows with Alarm, element 2 with Pump.On but no Alarm, element 3 with Pump.Off or Alarm.
        private static WizardDefinitionManager BuildDefinition()
        {
            // Version 7 is checked after the reload and passed to Option.Load below.
            var manager = new WizardDefinitionManager { SymbolWizardVersion = 7, GUID = Guid.NewGuid() };
            ISWConfigMappingTable table = manager.ConfigMappingTable;
            manager.WizardOptions.Add(new Option(table) { Name = "Alarm" });
            var pump = new ChoiceGroup(table) { Name = "Pump", CurrentChoice = "On" };
            pump.Choices.Add(new Choice(table) { Name = "On" });
            pump.Choices.Add(new Choice(table) { Name = "Off" });
            manager.WizardOptions.Add(pump);
            AddLayer(manager, "Alarm", 1, "Blink", "AlarmColor");
            // Rules are given both as bare names with AND/NOT and as bracketed names with ||; both
            // forms must parse.
            AddLayer(manager, "Pump.On AND NOT Alarm", 2, "Run", "Speed");
            AddLayer(manager, "[Pump.Off] || [Alarm]", 3, "Stop", "StopColor");
            return manager;
        }

        private static void AddLayer(WizardDefinitionManager manager, string rule, uint element, string script, string customProperty)
        {
            var layer = new WizardLayer(manager.ConfigMappingTable) { ExpressionString = rule };
            layer.GraphicElementIndexes.Add(element);
            layer.NamedScripts.Add(script);
            layer.CustomProperties.Add(customProperty);
            manager.WizardLayers.Add(layer);
        }

        [TestMethod]
        public void VisibleElementsFollowTheChosenOptions()
        {
            WizardDefinitionManager manager = BuildDefinition();

            // With defaults (Alarm false, Pump On) layer 1 is false, layer 2 is On AND NOT false =
            // true, and layer 3 is false || false, so elements 1 and 3 are hidden; a null
            // dictionary still returns true.
            Assert.IsTrue(manager.ApplyOverrides(null));
            CollectionAssert.AreEquivalent(new uint[] { 1, 3 }, manager.GetInvisibleGraphicElementIndexes().ToArray());
            CollectionAssert.AreEquivalent(new[] { "Blink", "Stop" }, manager.GetInvisibleNamedScripts().ToArray());
            CollectionAssert.AreEquivalent(new[] { "AlarmColor", "StopColor" }, manager.GetInvisibleCustomPropertyNames().ToArray());

            // Lower-case "off" selects the choice Off: layers 1 and 2 are false and layer 3 true,
            // hiding 1 and 2.
            Assert.IsTrue(manager.ApplyOverrides(new Dictionary<string, string> { { "Pump", "off" } }));
            CollectionAssert.AreEquivalent(new uint[] { 1, 2 }, manager.GetInvisibleGraphicElementIndexes().ToArray());

            Assert.IsTrue(manager.ApplyOverrides(new Dictionary<string, string> { { "Alarm", "True" } }));
            // Alarm true with Pump still On: layers 1 and 3 are true and layer 2 false, so only 2
            // is hidden.
            CollectionAssert.AreEquivalent(new uint[] { 2 }, manager.GetInvisibleGraphicElementIndexes().ToArray());

            // The overrides went to copies: the definition still holds its own values.
            Assert.IsFalse(((Option)manager.WizardOptions[0]).Value);
            Assert.AreEqual("On", ((ChoiceGroup)manager.WizardOptions[1]).CurrentChoice);
        }

        [TestMethod]
        public void OverridesThatMatchNoOptionOrAreNoValueChangeNothing()
        {
            WizardDefinitionManager manager = BuildDefinition();
            manager.ApplyOverrides(new Dictionary<string, string> { { "Alarm", "True" } });

            // An override naming no option returns false and leaves the previous result, {2}, in
            // place.
            Assert.IsFalse(manager.ApplyOverrides(new Dictionary<string, string> { { "Valve", "Open" } }));
            CollectionAssert.AreEquivalent(new uint[] { 2 }, manager.GetInvisibleGraphicElementIndexes().ToArray());

            // A value that is no choice still counts as an override, and the rest is evaluated from the defaults.
            Assert.IsTrue(manager.ApplyOverrides(new Dictionary<string, string> { { "Pump", "Sideways" } }));
            // Pump keeps On, since Sideways is no choice, and Alarm is back to false because the
            // earlier override was not kept: the default result {1, 3}.
            CollectionAssert.AreEquivalent(new uint[] { 1, 3 }, manager.GetInvisibleGraphicElementIndexes().ToArray());
        }

        [TestMethod]
        public void RulesEvaluateWithPrecedenceAndUnknownNames()
        {
            var values = new Dictionary<string, bool?> { { "A", true }, { "B", true }, { "C", false }, { "Two words", true } };
            // Names missing from the dictionary resolve to null.
            ReferenceResolver resolver = name => values.TryGetValue(name, out bool? value) ? value : null;

            // NOT binds before AND, and AND before OR: (true AND NOT true) || false is false.
            Assert.AreEqual(false, new BooleanExpression("A AND NOT B || C").Evaluate(resolver));
            // A AND NOT (true || false) is false, but single | is also OR, and the bracketed name
            // with a space is true.
            Assert.AreEqual(true, new BooleanExpression("A AND NOT (B || C) | [Two words]").Evaluate(resolver));
            Assert.AreEqual(true, new BooleanExpression("!C && !!A").Evaluate(resolver));
            values["B"] = false;
            // Keywords are accepted in lower case; with B now false, A and not B is true.
            Assert.AreEqual(true, new BooleanExpression("A and not B or C").Evaluate(resolver));
            // An unknown name makes the result null even though A alone already makes the OR true.
            Assert.IsNull(new BooleanExpression("A || Ghost").Evaluate(resolver));

            var layer = new WizardLayer(new SWConfigMappingTable()) { ExpressionString = "Ghost" };
            Assert.IsNull(layer.Evaluate(resolver));
            Assert.IsFalse(layer.IsVisible);
        }

        [TestMethod]
        public void BadRulesAreRefused()
        {
            // The texts have a doubled operator, a trailing operator, an unclosed parenthesis,
            // reversed parentheses, two operands without an operator and a lone negation; each is
            // reported invalid and Evaluate throws even with a resolver answering true.
            foreach (string text in new[] { "[A] && && [B]", "[A] ||", "([A]", ")[A](", "[A] [B]", "!" })
            {
                Assert.IsFalse(new BooleanExpression(text).SyntaxStatus.IsValid, text);
                Assert.ThrowsException<ApplicationException>(() => new BooleanExpression(text).Evaluate(name => true), text);
            }
        }

        [TestMethod]
        public void DefinitionSavesAndLoadsBack()
        {
            WizardDefinitionManager manager = BuildDefinition();
            ((Option)manager.WizardOptions[0]).Value = true;
            var stream = new MemoryStream();
            manager.Save(new BinaryWriter(stream));

            stream.Position = 0;
            var loaded = new WizardDefinitionManager();
            loaded.Load(new BinaryReader(stream));

            // Load must consume exactly what Save wrote.
            Assert.AreEqual(stream.Length, stream.Position);
            Assert.AreEqual(7u, loaded.SymbolWizardVersion);
            Assert.AreEqual(manager.GUID, loaded.GUID);
            Assert.IsTrue(((Option)loaded.WizardOptions[0]).Value);
            var pump = (ChoiceGroup)loaded.WizardOptions[1];
            Assert.AreEqual("On", pump.CurrentChoice);
            CollectionAssert.AreEqual(new[] { "On", "Off" }, pump.Choices.Select(c => c.Name).ToArray());
            // Rules come back normalized: brackets dropped and || written as OR; doubled spaces
            // are collapsed before comparing.
            CollectionAssert.AreEqual(new[] { "Alarm", "Pump.On AND NOT Alarm", "Pump.Off OR Alarm" }, loaded.WizardLayers.Select(l => l.ExpressionString.Replace("  ", " ")).ToArray());
            CollectionAssert.AreEqual(new uint[] { 3 }, loaded.WizardLayers[2].GraphicElementIndexes.ToArray());

            // Alarm false and Pump Off make layers 1 and 2 false and layer 3 true, hiding 1 and 2.
            Assert.IsTrue(loaded.ApplyOverrides(new Dictionary<string, string> { { "Alarm", "False" }, { "Pump", "Off" } }));
            CollectionAssert.AreEquivalent(new uint[] { 1, 2 }, loaded.GetInvisibleGraphicElementIndexes().ToArray());

            // A copy of an option saves its rule too.
            var copied = new MemoryStream();
            ((Option)new Option(manager.ConfigMappingTable) { Name = "Lamp", ExpressionString = "[Alarm]" }.Clone()).Save(new BinaryWriter(copied));
            copied.Position = 0;
            var lamp = new Option(manager.ConfigMappingTable);
            lamp.Load(new BinaryReader(copied), 7);
            Assert.AreEqual("Alarm", lamp.ExpressionString);
        }

        [TestMethod]
        public void AVersionTwoDefinitionKeepsItsRulesWhenSavedAgain()
        {
            // Version 2 stores rules as text and has no mapping table.
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write((short)2);
            writer.Write(1);
            writer.Write("[Alarm]");
            writer.Write(1);
            writer.Write(5u);
            writer.Write(0);
            writer.Write(0);
            writer.Write(1);
            writer.Write((byte)NodeType.Option);
            writer.Write("Alarm");
            writer.Write(string.Empty);
            writer.Write(false);
            writer.Write(9u);
            writer.Write(16);
            writer.Write(Guid.NewGuid().ToByteArray());
            stream.Position = 0;
            var old = new WizardDefinitionManager();
            // Loads a stream holding the rule as text, which the next Save must write in the
            // current format.
            old.Load(new BinaryReader(stream));

            var saved = new MemoryStream();
            old.Save(new BinaryWriter(saved));
            saved.Position = 0;
            var loaded = new WizardDefinitionManager();
            loaded.Load(new BinaryReader(saved));

            // The rule survives the round trip, read back without its brackets.
            Assert.AreEqual("Alarm", loaded.WizardLayers[0].ExpressionString);
            Assert.IsTrue(loaded.ApplyOverrides(null));
            // The Alarm option was stored as false, so the layer showing element 5 is hidden.
            CollectionAssert.AreEquivalent(new uint[] { 5 }, loaded.GetInvisibleGraphicElementIndexes().ToArray());
        }
    }
}
