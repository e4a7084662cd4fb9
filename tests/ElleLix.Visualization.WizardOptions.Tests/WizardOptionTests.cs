/*
 * Builds a small tree of wizard options and checks how renames, rules, the compiled property
 * object and the saved formats keep it consistent. Before each test, fresh expression and option
 * lists are built, holding the choice group Pump with choices On and Off, plus a plain option
 * Manual. WizardOptionMap then keys each option by a hierarchical name such as "Pump.On". Rules
 * are expression strings that name other options. They are checked when set, and the options they
 * name record the referring expressions. Later tests compile the list into a property object, save
 * and load it in binary and XML, and call the name converter from several threads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.WizardOptions.Tests
{
    [TestClass]
    public class WizardOptionTests
    {
        /// <summary>
        /// Shared by every option built in BuildOptions. TestInitialize replaces it before each
        /// test, so rules registered by one test do not carry into the next.
        /// </summary>
        private aaWizardExpressionList expressions;
        /// <summary>
        /// Holds the top-level options. Its WizardOptionMap is what the Option helper reads.
        /// </summary>
        private aaWizardOptionList options;

        // A choice group Pump with the choices On and Off, and an option Manual, added as the
        // options editor adds them.
        [TestInitialize]
        public void BuildOptions()
        {
            expressions = new aaWizardExpressionList();
            // The option list is handed the same expression list that the group and its choices
            // get through WizardExpressionManager.
            options = new aaWizardOptionList(expressions);
            // The group goes into the list before its ChildNodes list exists. Its choices are
            // attached only through ChildNodes with Parent set, yet the map still lists them as
            // "Pump.On" and "Pump.Off", as the later tests show.
            var pump = new aaWizardOption(options) { Type = NodeType.ChoiceGroup, WizardExpressionManager = expressions };
            pump.Name = "Pump";
            options.Add(pump);
            pump.ChildNodes = new List<aaWizardOption>();
            // Parent is set on each choice, and the map then lists the choice under the group's
            // name.
            foreach (string name in new[] { "On", "Off" })
            {
                var choice = new aaWizardOption(options) { Type = NodeType.Choice, Parent = pump, WizardExpressionManager = expressions };
                choice.Name = name;
                pump.ChildNodes.Add(choice);
            }
            // Manual is a top-level option and, unlike the group and its choices, is given no
            // WizardExpressionManager.
            var manual = new aaWizardOption(options) { Type = NodeType.Option };
            manual.Name = "Manual";
            options.Add(manual);
        }

        /// <summary>
        /// Top-level options are keyed by their bare name and choices as Group.Choice, so after a
        /// rename only the new name finds the option.
        /// </summary>
        private aaWizardOption Option(string hierarchicalName) => options.WizardOptionMap[hierarchicalName];

        [TestMethod]
        public void OptionsCompileToAPropertyObjectWhoseRulesFollowTheValues()
        {
            // On's rule is the negation of Manual. With no overrides, Manual is false, so the rule
            // holds and Pump starts on On.
            Option("Pump.On").WizardExpressionString = "NOT Manual";
            var properties = new WizardOptionsProperties();
            properties.SetWizardOptionList(options);
            // Custom rule 1 is the expression "Pump.Off", read back by GetCustomRuleValue(1), so
            // it is true only while Pump is Off.
            properties.SetCustomizedRules(new Dictionary<int, string> { { 1, "Pump.Off" } });
            int changes = 0;

            // The callback counts changes made through the property descriptors. Assigning
            // OverriddenValues does not call it, because the count is exactly 1 after the single
            // SetValue below.
            object instance = properties.GetWizardOptionInstance(() => changes++);

            Assert.IsNotNull(instance);
            // Only browsable properties count. There are two, and exactly one of them is an enum,
            // which stands for Pump and lists its choices in their order.
            PropertyDescriptor[] grid = TypeDescriptor.GetProperties(instance).Cast<PropertyDescriptor>().Where(p => p.IsBrowsable).ToArray();
            Assert.AreEqual(2, grid.Length);
            PropertyDescriptor pump = grid.Single(p => p.PropertyType.IsEnum);
            Assert.AreEqual("On", pump.Converter.ConvertToString(pump.GetValue(instance)));
            CollectionAssert.AreEqual(new[] { "On", "Off" }, pump.Converter.GetStandardValues().Cast<object>().Select(pump.Converter.ConvertToString).ToArray());
            // With no overrides, rule 1 is false and OverriddenValues is empty, so values derived
            // from rules alone are not listed as overrides.
            Assert.IsFalse(properties.GetCustomRuleValue(1));
            Assert.AreEqual(0, properties.OverriddenValues.Count);

            // Manual makes the rule of On false, so Pump moves on to Off.
            properties.OverriddenValues = new Dictionary<string, string> { { "Manual", "True" } };
            // Assigning OverriddenValues re-evaluates the rules. Manual True makes NOT Manual
            // false, so Pump moves to Off and rule 1 becomes true. The derived Pump value then
            // appears in OverriddenValues beside the given Manual.
            Assert.IsTrue(properties.GetCustomRuleValue(1));
            Assert.AreEqual("Off", properties.OverriddenValues["Pump"]);
            Assert.AreEqual("True", properties.OverriddenValues["Manual"]);

            // Setting a value through the descriptor, as a property grid does, calls the change
            // callback once.
            pump.SetValue(instance, pump.Converter.ConvertFromString("On"));
            Assert.AreEqual(1, changes);
            // Assigning null clears the overrides, and the getter then returns an empty collection
            // rather than null.
            properties.OverriddenValues = null;
            Assert.AreEqual(0, properties.OverriddenValues.Count);
        }

        // Four threads ask at once for the names of the same new options.
        [TestMethod]
        public void ThreadsAskingForTheSameNewOptionGetOneInternalName()
        {
            // GetInternalName must give one internal name per option name even when several
            // threads create it at once, and GetOptionName must map it back.
            var converter = new InternalNameConverter();
            var results = new string[4, 2000];
            var errors = new List<Exception>();
            // All four threads meet at the barrier before each of the 2000 rounds. Every round
            // they therefore ask at the same moment for the same new name "Option" + i, so its
            // first creation races.
            var barrier = new System.Threading.Barrier(4);
            var threads = Enumerable.Range(0, 4).Select(t => new System.Threading.Thread(() =>
            {
                for (int i = 0; i < 2000; i++)
                {
                    barrier.SignalAndWait();
                    // An exception is collected and the loop goes on. A thread that left the loop
                    // would stop signalling, and the other three would wait at the barrier
                    // forever.
                    try { results[t, i] = converter.GetInternalName("Option" + i); }
                    catch (Exception e) { lock (errors) errors.Add(e); }
                }
            })).ToArray();
            foreach (var thread in threads) thread.Start();
            foreach (var thread in threads) thread.Join();

            // The text of the first collected error becomes the failure message.
            Assert.AreEqual(0, errors.Count, errors.FirstOrDefault()?.ToString());
            for (int i = 0; i < 2000; i++)
            {
                // Thread 0's name is the reference: threads 1 to 3 must match it, and it must
                // convert back to "Option" + i.
                for (int t = 1; t < 4; t++) Assert.AreEqual(results[0, i], results[t, i]);
                Assert.AreEqual("Option" + i, converter.GetOptionName(results[0, i]));
            }
        }

        [TestMethod]
        public void BadNamesAreRefused()
        {
            aaWizardOption manual = Option("Manual");
            // Each of these five names must throw ArgumentException: one with a dot, one starting
            // with an underscore and holding $, the word and, the name of the existing group Pump,
            // and one of 374 characters.
            foreach (string name in new[] { "A.B", "_1$", "and", "Pump", new string('x', 374) })
            {
                Assert.ThrowsException<ArgumentException>(() => manual.Name = name, name);
            }
            // A refused name leaves the previous name in place.
            Assert.AreEqual("Manual", manual.Name);

            // Renaming Manual drops its old key, and renaming a choice changes its key under the
            // group, so the map holds exactly these four keys.
            manual.Name = "Auto_2";
            Option("Pump.On").Name = "Run";
            CollectionAssert.AreEquivalent(new[] { "Pump", "Pump.Run", "Pump.Off", "Auto_2" }, options.WizardOptionMap.Keys.ToArray());
        }

        [TestMethod]
        public void RulesAreValidatedAndFollowRenames()
        {
            aaWizardOption manual = Option("Manual");
            // Each refused rule is paired with the exact message it must raise: broken syntax, a
            // rule naming the group Pump, Manual naming itself, and a name no option has.
            var refused = new Dictionary<string, string>
            {
                { "Pump.On AND", "Invalid expression syntax" },
                { "Pump", "Invalid rule. Choice Group item can not refer to any of its decendant's value" },
                { "Manual", "Invalid rule. Wizard option can not refer to itself" },
                { "Ghost", "This operation is not allowed" },
            };
            foreach (var rule in refused)
            {
                // MSTest's ThrowsException<Exception> passes only for exactly the type Exception,
                // not a subclass, so these rules are refused with plain Exceptions.
                Assert.AreEqual(rule.Value, Assert.ThrowsException<Exception>(() => manual.WizardExpressionString = rule.Key).Message);
            }
            // A refused rule leaves the rule text empty.
            Assert.AreEqual(string.Empty, manual.WizardExpressionString);

            manual.WizardExpressionString = "Pump.On OR NOT Pump.Off";
            // Pump.On is named once, so it holds one referring expression. The group Pump holds
            // two, as the rule names two of its choices.
            Assert.AreEqual(1, Option("Pump.On").RefExpressionList.Count);
            Assert.AreEqual(2, Option("Pump").RefExpressionList.Count);
            // A choice may not take a rule that names its sibling in the same group.
            Assert.ThrowsException<Exception>(() => Option("Pump.Off").WizardExpressionString = "Pump.On");

            // Renames rewrite the stored text of every rule that refers to the renamed option,
            // both for a group and for one of its choices.
            Option("Pump").Name = "Motor";
            Assert.AreEqual("Motor.On OR NOT Motor.Off", manual.WizardExpressionString);
            Option("Motor.Off").Name = "Stop";
            Assert.AreEqual("Motor.On OR NOT Motor.Stop", manual.WizardExpressionString);
        }

        [TestMethod]
        public void BinarySaveAndLoadKeepOptionsRulesAndTheCompiledObject()
        {
            // A rule, Manual's default of true and Pump's default choice Off are set so that each
            // has something to survive the round trip.
            Option("Manual").WizardExpressionString = "Pump.Off";
            Option("Manual").DefaultValueForOption = true;
            Option("Pump").DefaultValueForChoiceGroup = Option("Pump.Off");
            var properties = new WizardOptionsProperties();
            properties.SetWizardOptionList(options);
            properties.SetCustomizedRules(new Dictionary<int, string> { { 4, "Manual" } });
            // The property object is compiled before saving. After loading, it is expected not to
            // be empty.
            properties.GetWizardOptionInstance(() => { });
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // Expressions, options, then properties are written into one stream in this order.
            // They are read back in the same order, each Load getting the same number, 211.
            expressions.Save(writer);
            options.Save(writer);
            properties.Save(writer);

            stream.Position = 0;
            var reader = new BinaryReader(stream);
            var loadedExpressions = new aaWizardExpressionList();
            loadedExpressions.Load(reader, 211);
            var loaded = new aaWizardOptionList(loadedExpressions);
            loaded.Load(reader, 211);
            var loadedProperties = new WizardOptionsProperties();
            loadedProperties.Load(reader, 211);

            // The reader must stop exactly where the writer stopped. Any field that was written
            // but not read, or read twice, would leave the position elsewhere.
            Assert.AreEqual(stream.Length, stream.Position);
            CollectionAssert.AreEquivalent(options.WizardOptionMap.Keys.ToArray(), loaded.WizardOptionMap.Keys.ToArray());
            Assert.AreEqual("Pump.Off", loaded.GetWizardOption("Manual").WizardExpressionString);
            Assert.IsTrue(loaded.GetWizardOption("Manual").DefaultValueForOption);
            Assert.AreEqual("Off", loaded.GetWizardOption("Pump").DefaultValueForChoiceGroup.Name);
            Assert.IsFalse(loadedProperties.IsEmpty);
            // Custom rule 4 is just "Manual", so it is true through Manual's saved default.
            Assert.IsTrue(loadedProperties.GetCustomRuleValue(4));
        }

        [TestMethod]
        public void XmlSaveAndLoadKeepOptionsAndSkipABadRule()
        {
            Option("Manual").WizardExpressionString = "Pump.Off";
            Option("Pump").DefaultValueForChoiceGroup = Option("Pump.Off");
            var document = new XmlDocument();
            // Options are written beneath the given parent node. A rule becomes a Rule attribute,
            // and a group's default choice becomes a DefaultValue attribute holding the choice's
            // name.
            XmlNode symbol = document.AppendChild(document.CreateElement("Symbol"));
            options.Save(document, symbol);
            Assert.AreEqual("Pump.Off", symbol.SelectSingleNode("WizardOptions/Option[@Name='Manual']/@Rule").Value);
            Assert.AreEqual("Off", symbol.SelectSingleNode("WizardOptions/ChoiceGroup/@DefaultValue").Value);

            ((XmlElement)symbol.SelectSingleNode("WizardOptions/ChoiceGroup/Choice[@Name='On']")).SetAttribute("Rule", "Manual AND");
            // On's saved rule was replaced with broken text. Load must skip that rule, leaving On
            // with an empty rule while the other options keep theirs.
            var loaded = new aaWizardOptionList(new aaWizardExpressionList());
            loaded.Load(symbol, 1);

            CollectionAssert.AreEquivalent(new[] { "Pump", "Pump.On", "Pump.Off", "Manual" }, loaded.WizardOptionMap.Keys.ToArray());
            Assert.AreEqual("Pump.Off", loaded.WizardOptionMap["Manual"].WizardExpressionString);
            Assert.AreEqual(string.Empty, loaded.WizardOptionMap["Pump.On"].WizardExpressionString);
            Assert.AreEqual("Off", loaded.WizardOptionMap["Pump"].DefaultValueForChoiceGroup.Name);
        }

        [TestMethod]
        public void XmlSaveWritesAChoiceGroupWhoseChoicesWereAllRemoved()
        {
            // With every choice removed, the group has no default. It is still written, with
            // DefaultValue present as an empty attribute rather than left out.
            Option("Pump").ChildNodes.Clear();
            var document = new XmlDocument();
            XmlNode symbol = document.AppendChild(document.CreateElement("Symbol"));
            options.Save(document, symbol);
            Assert.AreEqual(string.Empty, symbol.SelectSingleNode("WizardOptions/ChoiceGroup[@Name='Pump']/@DefaultValue").Value);
        }

        // Version 207 stored each option as name, rule id, type and its children.
        [TestMethod]
        public void Version207FileWithTheSameChoiceInTwoGroupsLoads()
        {
            // The stream is built by hand in that layout: a count of 2, then for each group its
            // name, -1, its type byte and a child count of 1, followed by the child On written the
            // same way with 0 children.
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write(2);
            foreach (string group in new[] { "Pump", "Fan" })
            {
                writer.Write(group); writer.Write(-1); writer.Write((byte)NodeType.ChoiceGroup); writer.Write(1);
                writer.Write("On"); writer.Write(-1); writer.Write((byte)NodeType.Choice); writer.Write(0);
            }
            stream.Position = 0;
            var loaded = new aaWizardOptionList(new aaWizardExpressionList());
            loaded.Load(new BinaryReader(stream), 207);

            Assert.AreEqual(stream.Length, stream.Position);
            // Both groups load in file order, each with its own On, even though the two choices
            // share one name.
            CollectionAssert.AreEqual(new[] { "Pump", "Fan" }, loaded.Select(o => o.Name).ToArray());
            Assert.AreEqual("On", loaded[1].ChildNodes.Single().Name);
        }
    }
}
