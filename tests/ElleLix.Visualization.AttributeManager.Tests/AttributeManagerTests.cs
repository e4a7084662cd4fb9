/*
 * Tests configuration-time attributes and the binary tables they are saved to.
 * AttributeManagerConfigTime holds named groups, and an attribute added without a group goes into
 * its default group. A group saves to a stream, or publishing writes one file, and
 * AttributeGroupRuntime loads either back. AttributeConfigTime checks its initial value against
 * its simple type, and its name against the naming rules and the other names in its group. It
 * keeps the rejected text along with the last valid value or name to revert to.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ElleLix.Visualization.AttributeManager;
using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace AttributeManager.Tests
{
    [TestClass]
    public class AttributeManagerTests
    {
        [TestInitialize]
        public void InvariantCulture()
        {
            // Fixed per test so that the expected number and date texts do not depend on the
            // machine's culture settings.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [TestMethod]
        public void AttributesGoToTheDefaultGroupUnlessAGroupIsGiven()
        {
            using (var manager = new AttributeManagerConfigTime())
            {
                manager.AddAttribute("Speed");
                var alarms = new AttributeGroupCollection("Alarms");
                manager.AddAttributeGroup(alarms);
                manager.AddAttribute(new AttributeConfigTime("Limit"), alarms);

                // The default group is listed under the key "DefaultAttributeGroup".
                Assert.AreSame(manager.DefaultGroup, manager.AttributeGroups["DefaultAttributeGroup"]);
                // Attribute names match regardless of case, and a null group means the default
                // group.
                Assert.IsTrue(manager.ContainsAttribute("speed", null));
                Assert.IsTrue(manager.ContainsAttribute("Limit", "ALARMS"));
                Assert.IsFalse(manager.ContainsAttribute("Limit", null));
                // Limit lives only in Alarms; asking about an unknown group returns false and does
                // not create that group.
                Assert.IsFalse(manager.ContainsAttribute("Limit", "Trends"));
                Assert.IsFalse(manager.AttributeGroups.ContainsKey("Trends"));
                Assert.AreSame(manager.DefaultGroup, manager.GetAttribute("Speed").ParentGroup);
                // GetAttribute looks only in the default group, so an attribute in Alarms is not
                // found.
                Assert.IsNull(manager.GetAttribute("Limit"));

                manager.RemoveAttribute(manager.GetAttribute("Speed"));
                Assert.IsFalse(manager.ContainsAttribute("Speed", null));
            }
        }

        [TestMethod]
        public void GroupTableSavedIsLoadedBack()
        {
            var group = new AttributeGroupCollection("Tank");
            group.AddAttribute(Attribute("Level", SimpleAttributeType.Double, "12.5", retentive: true));
            group.AddAttribute(Attribute("Running", SimpleAttributeType.Boolean, "true", readOnly: true));
            group.AddAttribute(Attribute("Name", SimpleAttributeType.String, "North tank"));

            // Save returns a result carrying either a stream or an error message; as Level shows,
            // a successful save clears the dirty flag.
            ViewAppContentResult saved = group.Save(0);
            Assert.IsTrue(saved.IsSuccess, saved.ErrorMessage);
            Assert.IsFalse(group.GetAttribute("Level").IsDirty);

            var loaded = new AttributeGroupRuntime("Loaded");
            // The saved stream is passed straight in; the test does not rewind it.
            loaded.Load(saved.Stream, 0);

            // Names, types, values, retentive and read-only flags, and descriptions survive the
            // round trip, and keys are looked up regardless of case.
            CollectionAssert.AreEquivalent(new[] { "Level", "Running", "Name" }, loaded.AttributeCollection.Keys.ToArray());
            AttributeRuntime level = loaded.AttributeCollection["level"];
            Assert.AreEqual(DataType.Double, level.AttributeType);
            Assert.AreEqual(12.5, level.AttributeValue.ValueInternal.ValueAsDouble);
            Assert.IsTrue(level.Retentive);
            Assert.AreEqual("Tank level", level.Description);
            AttributeRuntime running = loaded.AttributeCollection["Running"];
            Assert.IsTrue(running.AttributeValue.ValueInternal.ValueAsBool);
            Assert.IsTrue(running.AttributeReadOnly);
            Assert.AreEqual("North tank", loaded.AttributeCollection["Name"].AttributeValue.ValueInternal.ValueAsString);
            // The loaded group keeps the name it was constructed with, not "Tank".
            Assert.AreEqual("Loaded", loaded.Name);
        }

        [TestMethod]
        public void PublishWritesTheDefaultGroupsTable()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (var manager = new AttributeManagerConfigTime())
                {
                    manager.AddAttribute(Attribute("Count", SimpleAttributeType.Integer, "7"));
                    // Publish writes the default group to DefaultAttributeGroup.bin in the given
                    // folder.
                    manager.Publish(folder);
                }

                var loaded = new AttributeGroupRuntime("Published");
                using (var file = File.OpenRead(Path.Combine(folder, "DefaultAttributeGroup.bin")))
                {
                    loaded.Load(file, 0);
                }

                Assert.AreEqual(7, loaded.AttributeCollection["Count"].AttributeValue.ValueInternal.ValueAsInt32);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [TestMethod]
        public void ValuesOutsideTheirTypesRangeGiveTheMinMaxMessage()
        {
            var attribute = Attribute("Count", SimpleAttributeType.Integer, "1");

            // 3000000000 is above int.MaxValue, 2147483647, so the value is out of range.
            attribute.InitialValue = "3000000000";
            // The indexer returns the error text for the named property, as a data-error binding
            // would ask for it; in the message, argument 1 is the minimum and argument 0 the
            // maximum.
            Assert.AreEqual(string.Format("The value must lie between {1} and {0}.", int.MaxValue, int.MinValue), attribute[nameof(AttributeConfigTime.InitialValue)]);
            Assert.IsTrue(attribute.HasInvalidInitialValue);
            Assert.AreEqual("3000000000", attribute.InitialValue, "the typed text is kept");

            // Reverting restores the last valid value, "1", and clears the error.
            attribute.RevertToEarlierValue();
            Assert.AreEqual("1", attribute.InitialValue);
            Assert.IsFalse(attribute.HasInvalidInitialValue);

            attribute.SimpleAttributeType = SimpleAttributeType.Float;
            // 1e39 is above float's largest value of about 3.4e38, while 1e38 fits.
            attribute.InitialValue = "1e39";
            Assert.AreEqual(string.Format(CultureInfo.InvariantCulture, "The value must lie between {1} and {0}.", float.MaxValue, float.MinValue), attribute.ValueErrorMessage);
            attribute.InitialValue = "1e38";
            Assert.AreEqual(string.Empty, attribute.ValueErrorMessage);

            attribute.SimpleAttributeType = SimpleAttributeType.Double;
            // 1e309 is above double's largest value of about 1.8e308.
            attribute.InitialValue = "1e309";
            Assert.AreEqual(string.Format(CultureInfo.InvariantCulture, "The value must lie between {1} and {0}.", double.MaxValue, double.MinValue), attribute.ValueErrorMessage);
        }

        [TestMethod]
        public void ValuesThatDoNotReadAsTheirTypeAreRefused()
        {
            var attribute = Attribute("Flag", SimpleAttributeType.Boolean, "true");
            // "yes" does not read as a Boolean.
            attribute.InitialValue = "yes";
            Assert.AreEqual("The value is not a valid Boolean.", attribute.ValueErrorMessage);

            attribute.SimpleAttributeType = SimpleAttributeType.Time;
            // Time values before the year 1601 are refused.
            attribute.InitialValue = "01/01/1600 00:00:00";
            Assert.AreEqual("The year must be 1601 or later.", attribute.ValueErrorMessage);

            attribute.SimpleAttributeType = SimpleAttributeType.String;
            // Strings may hold up to 1024 characters: 1025 fails and 1024 passes.
            attribute.InitialValue = new string('x', 1025);
            Assert.AreEqual("The text may have at most 1024 characters.", attribute.ValueErrorMessage);
            attribute.InitialValue = new string('x', 1024);
            Assert.AreEqual(string.Empty, attribute.ValueErrorMessage);
        }

        [TestMethod]
        public void ChangingTheTypeConvertsTheValue()
        {
            var attribute = Attribute("Value", SimpleAttributeType.String, "12.5");

            // Changing the type converts the current value; "12.5" is not an integer, so it
            // becomes "0", and AttributeType follows the new type.
            attribute.SimpleAttributeType = SimpleAttributeType.Integer;
            Assert.AreEqual("0", attribute.InitialValue, "12.5 is no integer");
            Assert.AreEqual(DataType.Integer, attribute.AttributeType);

            attribute.SimpleAttributeType = SimpleAttributeType.ElapsedTime;
            // InputValue shows the elapsed-time zero as hours, minutes and seconds with seven
            // fractional digits.
            Assert.AreEqual("00:00:00.0000000", attribute.InputValue);

            attribute.InitialValue = "1.5";
            attribute.SimpleAttributeType = SimpleAttributeType.Float;
            Assert.AreEqual("1.5", attribute.InitialValue);

            attribute.SimpleAttributeType = SimpleAttributeType.Boolean;
            // "1.5" does not become a Boolean, so the value falls back to "false"; converting that
            // to String then gives empty text.
            Assert.AreEqual("false", attribute.InitialValue);
            attribute.SimpleAttributeType = SimpleAttributeType.String;
            Assert.AreEqual(string.Empty, attribute.InitialValue);
        }

        [TestMethod]
        public void RenamesAreValidatedAndRenameTheAttributeInItsGroup()
        {
            var group = new AttributeGroupCollection("Tank");
            var level = Attribute("Level", SimpleAttributeType.Double, "1");
            group.AddAttribute(level);
            group.AddAttribute(Attribute("Volume", SimpleAttributeType.Double, "2"));

            // Uniqueness is checked regardless of case, so "volume" clashes with "Volume", and
            // LastValidName keeps "Level".
            level.AttributeName = "volume";
            Assert.AreEqual("An attribute named 'volume' already exists in this group.", level.NameErrorMessage);
            Assert.IsTrue(level.HasInvalidName);
            Assert.AreEqual("Level", level.LastValidName);

            level.AttributeName = "Tank Level";
            // A space is refused; only letters, digits and '_' are allowed.
            Assert.AreEqual("The name may not contain ' ': use letters, digits and '_'.", level[nameof(AttributeConfigTime.AttributeName)]);
            level.AttributeName = new string('L', 33);
            // The name limit is 32 characters, so 33 fails.
            Assert.AreEqual("The name may have at most 32 characters.", level.NameErrorMessage);
            level.AttributeName = "TRUE";
            Assert.AreEqual("'TRUE' is a reserved word.", level.NameErrorMessage);
            level.AttributeName = " ";
            // A name made only of whitespace counts as empty.
            Assert.AreEqual("The name must not be empty.", level.NameErrorMessage);

            // RevertToEarlierName restores LastValidName and clears the error.
            level.RevertToEarlierName();
            Assert.AreEqual("Level", level.AttributeName);
            Assert.IsFalse(level.HasInvalidName);

            level.AttributeName = "Height";
            // A valid rename re-keys the attribute in its group, so the old name no longer finds
            // it.
            Assert.AreSame(level, group.GetAttribute("Height"));
            Assert.IsNull(group.GetAttribute("Level"));
            Assert.AreEqual("Height", level.LastValidName);
        }

        /// <summary>
        /// The type is set before the initial value so the value is checked against that type; only
        /// Level gets a description, which the load test reads back.
        /// </summary>
        private static AttributeConfigTime Attribute(string name, SimpleAttributeType type, string value, bool retentive = false, bool readOnly = false)
        {
            return new AttributeConfigTime(name)
            {
                SimpleAttributeType = type,
                InitialValue = value,
                Retentive = retentive,
                AttributeReadOnly = readOnly,
                Description = name == "Level" ? "Tank level" : string.Empty,
            };
        }
    }
}
