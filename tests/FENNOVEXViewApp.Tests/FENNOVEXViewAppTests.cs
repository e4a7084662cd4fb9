/*
 * Checks by reflection that FENNOVEXViewApp carries the object declaration attributes and that a
 * new instance holds the expected default values. Every public field must have an AAttrName, since
 * the dictionary built from them throws on a field without one or on two fields sharing a name.
 */
using System;
using System.Linq;
using System.Reflection;
using ElleLix.Core;
using ElleLix.Toolkit.Attributes;
using ElleLix.Toolkit.FENNOVEX;
using ElleLix.Toolkit.ObjectAttributes;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Toolkit.FENNOVEX.Tests
{
    [TestClass]
    public class FENNOVEXViewAppTests
    {
        [TestMethod]
        public void PlatformReadsTheObjectDeclarationAndDefaults()
        {
            Type type = typeof(FENNOVEXViewApp);
            Assert.IsNotNull(type.GetCustomAttribute<AObject>());
            Assert.AreEqual("FENNOVEXViewApp", type.GetCustomAttribute<Name>().Value);
            Assert.AreEqual(20, type.GetCustomAttribute<MajorVersion>().Value);
            Assert.AreEqual("FENNOVEXViewApp20.aaDCT", type.GetCustomAttribute<Dictionary>().Value);
            // Only the count is checked, not which primitives are referenced.
            Assert.AreEqual(2, type.GetCustomAttributes<AReusablePrimitiveRef>().Count());
            // Of the dependent files, exactly one must be of the RUNTIME_X86 kind.
            Assert.AreEqual(1, type.GetCustomAttributes<ADependentFile>().Count(f => f.Kind == ADependentFileEnum.RUNTIME_X86));

            var instance = new FENNOVEXViewApp();
            // Each public field keyed by its AAttrName value; 30 fields are expected.
            var attributes = type.GetFields().ToDictionary(f => (string)f.GetCustomAttribute<AAttrName>().Value);
            Assert.AreEqual(30, attributes.Count);
            Assert.AreEqual("127.0.0.1", ((CMxValue)attributes["Device.Ip"].GetValue(instance)).Value);
            Assert.AreEqual(1234, ((CMxValue)attributes["Device.Port"].GetValue(instance)).Value);
            // The defaults are read from a new instance, so they come from field initializers and
            // not from any deployed configuration.
            Assert.AreEqual(true, ((CMxValue)attributes["Project.DerivedTemplate"].GetValue(instance)).Value);
            Assert.AreEqual(917117959, ((CMxCustomStruct)attributes["Project.Store.Application"].GetValue(instance)).StructId);
            // Password is both configuration and protected, while Log.Level has no category
            // attribute at all.
            Assert.AreEqual(MxAttributeCategory.Cfg | MxAttributeCategory.Protected,
                attributes["Project.Password"].GetCustomAttribute<AAttrCategory>().Value);
            Assert.IsNull(attributes["Log.Level"].GetCustomAttribute<AAttrCategory>());
        }
    }
}
