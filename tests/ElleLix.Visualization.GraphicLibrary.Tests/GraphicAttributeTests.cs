/*
 * Builds custom properties on a graphic's attribute manager and compiles them. It checks how a
 * value text is classified as an expression or a reference, what each compile appends to a shared
 * error list, and how an animation on a child element resolves a property name to a
 * custom-property data source. The second test covers refusals: a bad or duplicate name throws on
 * Add, an out-of-range or broken value fails Compile, and compiling the whole manager reports a
 * cycle between two properties once.
 */
using System.Collections;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// Custom properties of a graphic, bound to expressions the way the editor's custom property
    /// dialog sets them up.
    /// </summary>
    [TestClass]
    public class GraphicAttributeTests
    {
        /// <summary>
        /// Passes the manager to the constructor and sets name, type and value before Add, so Add
        /// can check the name against the properties it already holds.
        /// </summary>
        private static aaGraphicAttribute AddProperty(aaGraphicAttributeManager manager, string name, aaDataType type, string value)
        {
            var attribute = new aaGraphicAttribute(manager) { Name = name, DataType = type, Value = value };
            manager.Add(attribute);
            return attribute;
        }

        [TestMethod]
        public void CustomPropertyBindsToAnExpressionThatAnimationsRead()
        {
            var graphic = new aaGraphicContainer { Name = "Pump" };
            var rect = new aaRectangle(0, 0, 50, 20) { Name = "Body" };
            graphic.Add(rect);
            aaGraphicAttributeManager properties = graphic.GraphicAttributeMgr;

            aaGraphicAttribute speed = AddProperty(properties, "Speed", aaDataType.Double, "Motor1.Rpm * 2");
            var errors = new ArrayList();
            // The errors are joined into the assertion message so a failed compile shows them.
            Assert.IsTrue(speed.Compile(errors), string.Join("|", errors.ToArray()));
            Assert.IsTrue(speed.IsExpression);
            Assert.AreEqual(aaGraphicAttributeType.Expression, speed.Type);
            // A property on the root graphic has its bare name as its hierarchical name.
            Assert.AreEqual("Speed", speed.HierarchicalName);

            aaGraphicAttribute source = AddProperty(properties, "Source", aaDataType.String, "Motor1.Name");
            Assert.IsTrue(source.Compile(errors));
            Assert.IsTrue(source.IsReference);

            // A property left unbound has no value yet, and so no time.
            aaGraphicAttribute unbound = AddProperty(properties, "Spare", aaDataType.Double, aaGraphicAttribute.EMPTY_REFERENCE_STRING);
            Assert.AreEqual(default(System.DateTime), unbound.TimeStamp);

            // An animation on an element of the graphic reads the custom property.
            var visibility = (aaVisibilityAnimation)rect.Animations.Add(aaAnimationType.Visibility);
            visibility.Expression.ExpressionString = "Speed > 100";
            // Compiled with the property manager's compiler, so the name Speed is looked up among
            // the graphic's custom properties.
            Assert.IsTrue(visibility.Compile(properties.Compiler, rect, false, new aaCompiledData(false) { Errors = errors }));
            var dataSource = (aaDataSource)visibility.Expression.ReferenceDataList[0];
            Assert.AreEqual("Speed", dataSource.DataSourceTag);
            Assert.AreEqual(aaDataSourceType.CustomProperty, dataSource.DataSourceType);
            // The element resolves the name to the same attribute object added above.
            Assert.AreSame(speed, rect.ResolveCustomProperty("Speed"));
        }

        [TestMethod]
        public void CustomPropertyRulesRefuseBadNamesValuesAndCycles()
        {
            var graphic = new aaGraphicContainer();
            aaGraphicAttributeManager properties = graphic.GraphicAttributeMgr;
            var errors = new ArrayList();

            // A name that starts with a digit throws on Add.
            Assert.ThrowsException<System.ArgumentException>(() => AddProperty(properties, "1st", aaDataType.Integer, "1"));
            AddProperty(properties, "Count", aaDataType.Integer, "1");
            // The duplicate check ignores case, so COUNT clashes with Count.
            Assert.ThrowsException<System.ArgumentException>(() => AddProperty(properties, "COUNT", aaDataType.Integer, "2"));

            // 3000000000 does not fit the Integer type, so compiling fails and adds an out of
            // range message as the last error.
            aaGraphicAttribute tooLarge = AddProperty(properties, "Limit", aaDataType.Integer, "3000000000");
            Assert.IsFalse(tooLarge.Compile(errors));
            StringAssert.Contains((string)errors[errors.Count - 1], "out of range");

            aaGraphicAttribute broken = AddProperty(properties, "Broken", aaDataType.Double, "Motor1.Rpm *");
            Assert.IsFalse(broken.Compile(errors));

            // A cycle is found once both ends are compiled, as the editor compiles all properties.
            var cycle = new aaGraphicContainer().GraphicAttributeMgr;
            AddProperty(cycle, "A", aaDataType.Double, "B + 1");
            AddProperty(cycle, "B", aaDataType.Double, "A");
            var cycleErrors = new ArrayList();
            // Compiling the manager compiles every property, so both ends of the A and B cycle are
            // known; exactly one error is reported, and it names B.
            Assert.IsFalse(cycle.Compile(cycleErrors));
            Assert.AreEqual(1, cycleErrors.Count);
            StringAssert.Contains((string)cycleErrors[0], "B refers to itself");
        }
    }
}
